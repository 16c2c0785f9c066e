/*
 * Draws four large buttons and passes each click to the shared AdManager instance, to show or
 * close a native ad or to show a reward video or interstitial ad.
 */
using UnityEngine;

public class TestClose : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnGUI()
    {
        // Button returns true only on the GUI event that completes a click, so each press makes
        // one call even though OnGUI runs many times.
        if (GUILayout.Button("Show Native Ad", GUILayout.Width(500), GUILayout.Height(200)))
        {
            AdManager.Instance.ShowNativeAd();
        }
        if (GUILayout.Button("Close Native Ad", GUILayout.Width(500), GUILayout.Height(200)))
        {
            AdManager.Instance.CloseNativeAd();
        }
        if (GUILayout.Button("Open Reward Ad", GUILayout.Width(500), GUILayout.Height(200)))
        {
            AdManager.Instance.ShowRewardVideoAd();
        }
        if (GUILayout.Button("Open Intersitial Ad", GUILayout.Width(500), GUILayout.Height(200)))
        {
            AdManager.Instance.ShowIntersitialAd();
        }
    }
}
