// Stand-in for the Mintegral ads SDK's Unity plugin (Mintegral, MintegralManager, MTGTemplate).
// A plain stand-in: calls are recorded in Mintegral.Calls and logged through UnityEngine.Debug.Log; no ad is
// ever ready by itself. A test's own call plays the native side: SetVideoReady, and MintegralManager.Send*
// raise the rewarded-video events as the SDK's native callbacks would.
using System;
using System.Collections.Generic;

public static class Mintegral
{
    public static readonly List<string> Calls = new List<string>();
    static readonly HashSet<string> ready = new HashSet<string>();
    static int consent;

    static void Note(string call)
    {
        Calls.Add(call);
        UnityEngine.Debug.Log("[Mintegral stand-in] " + call);
    }

    public static void setConsentStatusInfoType(int status) { consent = status; Note("setConsentStatusInfoType(" + status + ")"); }
    public static int getConsentStatusInfoType() { Note("getConsentStatusInfoType"); return consent; }
    public static void initMTGSDK(string appId, string apiKey) { Note("initMTGSDK(" + appId + "," + apiKey + ")"); }
    public static void loadRewardedVideoPluginsForAdUnits(string[] adUnits) { Note("loadRewardedVideoPluginsForAdUnits(" + string.Join(",", adUnits) + ")"); }
    public static void requestRewardedVideo(string adUnit) { Note("requestRewardedVideo(" + adUnit + ")"); }
    public static bool isVideoReadyToPlay(string adUnit) { Note("isVideoReadyToPlay(" + adUnit + ")"); return ready.Contains(adUnit); }

    public static void showRewardedVideo(string adUnit, string rewardId, string userId)
    {
        Note("showRewardedVideo(" + adUnit + "," + rewardId + "," + userId + ")");
        ready.Remove(adUnit);
    }

    public static void cleanAllVideoFileCache(string adUnit) { Note("cleanAllVideoFileCache(" + adUnit + ")"); }

    // Test hooks: the native side reporting an ad unit as ready (until shown); clearing all state and subscribers.
    public static void SetVideoReady(string adUnit, bool isReady) { if (isReady) ready.Add(adUnit); else ready.Remove(adUnit); }
    public static void ResetStandIn() { Calls.Clear(); ready.Clear(); consent = 0; MintegralManager.ClearHandlers(); }
}

public class MintegralManager
{
    public class MTGRewardData
    {
        public bool converted;
        public override string ToString() { return "MTGRewardData(converted=" + converted + ")"; }
    }

    public static event Action<string> onRewardedVideoLoadSuccessEvent;
    public static event Action<string> onRewardedVideoLoadedEvent;
    public static event Action<string> onRewardedVideoFailedEvent;
    public static event Action<string> onRewardedVideoShownFailedEvent;
    public static event Action onRewardedVideoShownEvent;
    public static event Action<string> onRewardedVideoClickedEvent;
    public static event Action<MTGRewardData> onRewardedVideoClosedEvent;

    // Test hooks: raise the events as the native callbacks would.
    public static void SendRewardedVideoLoaded(string adUnit) { if (onRewardedVideoLoadedEvent != null) onRewardedVideoLoadedEvent(adUnit); }
    public static void SendRewardedVideoFailed(string error) { if (onRewardedVideoFailedEvent != null) onRewardedVideoFailedEvent(error); }
    public static void SendRewardedVideoShownFailed(string adUnit) { if (onRewardedVideoShownFailedEvent != null) onRewardedVideoShownFailedEvent(adUnit); }
    public static void SendRewardedVideoClosed(MTGRewardData data) { if (onRewardedVideoClosedEvent != null) onRewardedVideoClosedEvent(data); }

    internal static void ClearHandlers()
    {
        onRewardedVideoLoadSuccessEvent = null; onRewardedVideoLoadedEvent = null; onRewardedVideoFailedEvent = null;
        onRewardedVideoShownFailedEvent = null; onRewardedVideoShownEvent = null; onRewardedVideoClickedEvent = null;
        onRewardedVideoClosedEvent = null;
    }

    // Test hook: how many handlers are subscribed across the seven events.
    public static int HandlerCount
    {
        get
        {
            Delegate[] all = { onRewardedVideoLoadSuccessEvent, onRewardedVideoLoadedEvent, onRewardedVideoFailedEvent,
                onRewardedVideoShownFailedEvent, onRewardedVideoShownEvent, onRewardedVideoClickedEvent, onRewardedVideoClosedEvent };
            int n = 0;
            foreach (Delegate d in all) if (d != null) n += d.GetInvocationList().Length;
            return n;
        }
    }
}

// Only named as a field type by the scripts' serializable wrappers.
[Serializable]
public class MTGTemplate { }
