/*
 * Settlement view for non-normal games: Show reveals the share and ad buttons as platform and ad
 * state allow, records the run's score, and displays the stored best score.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettleEndlessPanel : MonoBehaviour {

	[SerializeField]
	private GameObject shareButton;
	[SerializeField]
	private GameObject watchAdButton;

	[SerializeField]
	private Text m_Score;

	public void Init () {
		this.gameObject.SetActive(false);
	}

	public void Show (NotifyGameOver msg) {
		this.gameObject.SetActive(true);

		shareButton.SetActive(PlatformController.instance.UseShare);

		watchAdButton.SetActive(AdManager.Instance.UseAd && AdManager.Instance.IsLoadRewardVideoAd());


		Singleton<GameData>.instance.SetBestScore(msg.Score);
		// Formats with two decimals, so 12.5 shows as 12.50.
		m_Score.text = Singleton<GameData>.instance.BestScore.ToString("0.00");
	}

	public void Hide () {
		this.gameObject.SetActive(false);
	}
}
