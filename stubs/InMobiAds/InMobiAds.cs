// Stand-in for the InMobi ads SDK's Unity plugin (InMobiAds.Api: InMobiPlugin, RewardedVideoAd and its event args).
// A plain stand-in: calls are recorded in InMobiPlugin.Calls and logged through UnityEngine.Debug.Log; no ad is
// ever ready by itself. A test's own call plays the native side: RewardedVideoAd.Last is the ad built last,
// SetReady marks it ready, and its Send* methods raise its events as the SDK's callbacks would.
using System;
using System.Collections.Generic;

namespace InMobiAds.Api
{
    public class InMobiPlugin
    {
        public static readonly List<string> Calls = new List<string>();

        internal static void Note(string call)
        {
            Calls.Add(call);
            UnityEngine.Debug.Log("[InMobi stand-in] " + call);
        }

        public InMobiPlugin(string accountId) { Note("InMobiPlugin(" + accountId + ")"); }
        public void SetLogLevel(string level) { Note("SetLogLevel(" + level + ")"); }
        public void SetAge(int age) { Note("SetAge(" + age + ")"); }

        // Test hook: forget recorded calls and the last ad.
        public static void ResetStandIn() { Calls.Clear(); RewardedVideoAd.Last = null; }
    }

    public class AdLoadFailedEventArgs : EventArgs { }
    public class AdInteractionEventArgs : EventArgs { }
    public class AdRewardActionCompletedEventArgs : EventArgs { }

    public class RewardedVideoAd
    {
        public static RewardedVideoAd Last;
        public readonly string PlacementId;
        bool ready;

        public event EventHandler<EventArgs> OnAdLoadSucceeded;
        public event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;
        public event EventHandler<EventArgs> OnAdDisplayed;
        public event EventHandler<EventArgs> OnAdDismissed;
        public event EventHandler<AdInteractionEventArgs> OnAdInteraction;
        public event EventHandler<EventArgs> OnUserLeftApplication;
        public event EventHandler<EventArgs> OnAdReceived;
        public event EventHandler<EventArgs> OnAdDisplayFailed;
        public event EventHandler<EventArgs> OnAdWillDisplay;
        public event EventHandler<AdRewardActionCompletedEventArgs> OnAdRewardActionCompleted;

        public RewardedVideoAd(string placementId)
        {
            PlacementId = placementId;
            Last = this;
            InMobiPlugin.Note("RewardedVideoAd(" + placementId + ")");
        }

        public void LoadAd() { InMobiPlugin.Note("LoadAd(" + PlacementId + ")"); }
        public bool isReady() { return ready; }

        public void Show()
        {
            InMobiPlugin.Note("Show(" + PlacementId + ")");
            ready = false;
        }

        // Test hooks: the native side's answers.
        public void SetReady(bool isReady) { ready = isReady; }
        public void SendAdLoadSucceeded() { if (OnAdLoadSucceeded != null) OnAdLoadSucceeded(this, EventArgs.Empty); }
        public void SendAdLoadFailed() { if (OnAdLoadFailed != null) OnAdLoadFailed(this, new AdLoadFailedEventArgs()); }
        public void SendAdDisplayed() { if (OnAdDisplayed != null) OnAdDisplayed(this, EventArgs.Empty); }
        public void SendAdDismissed() { if (OnAdDismissed != null) OnAdDismissed(this, EventArgs.Empty); }
        public void SendAdInteraction() { if (OnAdInteraction != null) OnAdInteraction(this, new AdInteractionEventArgs()); }
        public void SendUserLeftApplication() { if (OnUserLeftApplication != null) OnUserLeftApplication(this, EventArgs.Empty); }
        public void SendAdReceived() { if (OnAdReceived != null) OnAdReceived(this, EventArgs.Empty); }
        public void SendAdDisplayFailed() { if (OnAdDisplayFailed != null) OnAdDisplayFailed(this, EventArgs.Empty); }
        public void SendAdWillDisplay() { if (OnAdWillDisplay != null) OnAdWillDisplay(this, EventArgs.Empty); }
        public void SendAdRewardActionCompleted() { if (OnAdRewardActionCompleted != null) OnAdRewardActionCompleted(this, new AdRewardActionCompletedEventArgs()); }
    }
}
