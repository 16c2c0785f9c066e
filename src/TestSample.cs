/*
 * A debug IMGUI panel: OnGUI draws five buttons every frame, and each button calls AdManager. The
 * first button registers the Unity Ads adapter and subscribes a logging reward handler. Press it
 * before the others, since load and show only reach registered adapters. Pressing it again skips
 * the duplicate registration but subscribes the handler a second time, so each reward is logged
 * twice.
 */
using UnityEngine;

public class TestSample : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void OnGUI()
    {
        if (GUILayout.Button("Add Ad Platform", GUILayout.Width(300), GUILayout.Height(120)))
        {
            AdManager.Instance.AddAdPlantform(AdEnum.UnityAd, "YOUR_UNITY_ADS_GAME_ID");
            AdManager.Instance.HandleRewardBasedVideoRewarded += Instance_HandleRewardBasedVideoRewarded;
        }

        if (GUILayout.Button("Load Reward Video Ad", GUILayout.Width(300), GUILayout.Height(120)))
        {
            AdManager.Instance.LoadRewardVideoAd();
        }

        if (GUILayout.Button("Show Reward Video Ad", GUILayout.Width(300), GUILayout.Height(120)))
        {
            AdManager.Instance.ShowRewardVideoAd();
        }

        if (GUILayout.Button("Load Interstitial Ad", GUILayout.Width(300), GUILayout.Height(120)))
        {
            AdManager.Instance.LoadIntersitialAd();
        }
        
        if (GUILayout.Button("Show Interstitial Ad", GUILayout.Width(300), GUILayout.Height(120)))
        {
            AdManager.Instance.ShowIntersitialAd();
        }
    }

    private void Instance_HandleRewardBasedVideoRewarded(string type, double amount, object obj)
    {
        Debug.Log("SDLFKJDF");
    }
}
