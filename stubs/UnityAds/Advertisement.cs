// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), an ad service that is not rebuilt:
// Initialize makes the placements ready, a show plays through at once and uses the placement up.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public enum PlacementState { Ready, NotAvailable, Waiting }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static Dictionary<string, PlacementState> placements = new Dictionary<string, PlacementState>();

        public static void Initialize(string gameId)
        {
            placements["rewardedVideo"] = PlacementState.Ready;
            placements["video"] = PlacementState.Ready;
            Debug.Log("UnityAds: initialized " + gameId + ", placements ready");
        }

        public static PlacementState GetPlacementState(string placementId)
        {
            PlacementState state;
            return placements.TryGetValue(placementId, out state) ? state : PlacementState.NotAvailable;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            bool ready = GetPlacementState(placementId) == PlacementState.Ready;
            // Only another Initialize sets the placement back to Ready. The Unity Ads SDK loads a
            // new ad for it by itself.
            if (ready)
                placements[placementId] = PlacementState.Waiting;
            Debug.Log("UnityAds: show " + placementId + (ready ? " finished" : " failed, not ready"));
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
