/*
 * Offer panel for earning money from a reward video. Watch hooks reward and close handlers and
 * shows the ad when ads are on, then hides the panel either way; the reward adds its amount to
 * player money.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoUI : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	private void OnEnable () {
		Singleton<AnalysisManager>.instance.Analysis ("屏幕浏览", "AdUI");
	}

	public void Watch () {
		if (AdManager.Instance.UseAd) {
			Singleton<AnalysisManager>.instance.Analysis ("AdUI", "点击", "WatchVideo");
			AdManager.Instance.HandleRewardBasedVideoRewarded += OnRewardBasedVideoRewarded;
			AdManager.Instance.HandleRewardVideoCloseAction += OnRewardBasedVideoClose;
			AdManager.Instance.ShowRewardVideoAd ();
		}
		this.gameObject.SetActive (false);
	}

	private void OnRewardBasedVideoRewarded (string type, double amount, object obj) {
		// Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5 adds 2 and 3.5
		// adds 4.
		Singleton<GameData>.instance.SetPlayerMoney (Singleton<GameData>.instance.PlayerMoney + System.Convert.ToInt32 (amount));
		AdManager.Instance.HandleRewardBasedVideoRewarded -= OnRewardBasedVideoRewarded;
	}

	private void OnRewardBasedVideoClose () {
		// Unhooks both so a closed ad that gave no reward leaves no handler behind for the next
		// video.
		AdManager.Instance.HandleRewardBasedVideoRewarded -= OnRewardBasedVideoRewarded;
		AdManager.Instance.HandleRewardVideoCloseAction -= OnRewardBasedVideoClose;
	}

	public void Close () {
		Singleton<AnalysisManager>.instance.Analysis ("AdUI", "点击", "Close");
		this.gameObject.SetActive (false);
	}
}
