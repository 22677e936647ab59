// Stand-in for Unity Ads' Monetization API (UnityEngine.Monetization: Monetization, PlacementContent,
// ShowAdPlacementContent, ShowAdCallbacks, ShowResult). A plain stand-in: calls are recorded in Monetization.Calls
// and logged through UnityEngine.Debug.Log; supported only on Android and iOS (Application.platform); no ad is ever
// ready by itself. A test's own call plays the service: SetReady marks a placement ready once initialized, and
// ShowAdPlacementContent.Showing.Finish(result) ends the ad being shown with that result.
using System;
using System.Collections.Generic;

namespace UnityEngine.Monetization
{
    public enum ShowResult { Finished, Skipped, Failed }

    public delegate void ShowAdFinishCallback(ShowResult result);

    public class ShowAdCallbacks
    {
        public ShowAdFinishCallback finishCallback;
    }

    public class PlacementContent
    {
        public readonly string placementId;
        public PlacementContent(string placementId) { this.placementId = placementId; }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public static ShowAdPlacementContent Showing;
        ShowAdCallbacks callbacks;

        public ShowAdPlacementContent(string placementId) : base(placementId) { }

        public void Show(ShowAdCallbacks showCallbacks)
        {
            Monetization.Note("Show(" + placementId + ")");
            callbacks = showCallbacks;
            Showing = this;
        }

        // Test hook: the ad ends with this result and the finish callback hears it.
        public void Finish(ShowResult result)
        {
            if (Showing == this) Showing = null;
            if (callbacks != null && callbacks.finishCallback != null) callbacks.finishCallback(result);
        }
    }

    public static class Monetization
    {
        public static readonly List<string> Calls = new List<string>();
        static readonly HashSet<string> ready = new HashSet<string>();
        static bool initialized;

        internal static void Note(string call)
        {
            Calls.Add(call);
            Debug.Log("[Unity Monetization stand-in] " + call);
        }

        public static bool isSupported
        {
            get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
        }

        public static void Initialize(string gameId, bool testMode)
        {
            Note("Initialize(" + gameId + "," + testMode + ")");
            initialized = true;
        }

        public static bool IsReady(string placementId) { return initialized && ready.Contains(placementId); }

        public static PlacementContent GetPlacementContent(string placementId)
        {
            Note("GetPlacementContent(" + placementId + ")");
            return new ShowAdPlacementContent(placementId);
        }

        // Test hooks: the service reporting a placement ready; clearing all state.
        public static void SetReady(string placementId, bool isReady) { if (isReady) ready.Add(placementId); else ready.Remove(placementId); }
        public static void ResetStandIn() { Calls.Clear(); ready.Clear(); initialized = false; ShowAdPlacementContent.Showing = null; }
    }
}
