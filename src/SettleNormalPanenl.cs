/*
 * Settlement view for normal levels: Show activates the panel, sets the level title and the win or
 * lose labels and buttons, then fades each visible child text and image in from zero alpha to its
 * own alpha with DOTween.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SettleNormalPanenl : MonoBehaviour {


	[SerializeField]
	private GameObject m_Replay;
	[SerializeField]
	private GameObject m_NextLevel;

	[SerializeField]
	private Text m_LevelText;

	[SerializeField]
	private GameObject m_WinLabel;

	[SerializeField]
	private GameObject m_LoseLabel;

	[SerializeField]
	private GameObject shareButton;

	[SerializeField]
	private float showAnimationDuration = 0.5f;

	public void Init () {
		this.gameObject.SetActive (false);
	}

	public void Show (NotifyGameOver msg) {
		// Activation comes first because GetComponentsInChildren skips inactive objects, so the
		// fade would otherwise find nothing.
		this.gameObject.SetActive (true);
		GameResult (msg);
		shareButton.SetActive (PlatformController.instance.UseShare);
	}

	public void Hide () {
		this.gameObject.SetActive (false);
	}

	private void GameResult (NotifyGameOver msg) {
		// The level number is padded to two digits, so LevelId 7 gives the label followed by 07.
		m_LevelText.text = Singleton<Localization>.instance.GetLable ("Level") + " " + msg.LevelId.ToString ("00");

		m_LoseLabel.gameObject.SetActive (!msg.Win);
		m_WinLabel.gameObject.SetActive (msg.Win);
		m_Replay.gameObject.SetActive (!msg.Win);
		m_NextLevel.gameObject.SetActive (msg.Win);

		// Runs after the win and lose toggles, so only the labels and buttons now active are
		// collected and faded.
		Text[] texts = GetComponentsInChildren<Text> ();
		if (texts != null) {
			foreach (var item in texts) {
				Color color = item.color;
				var a = color.a;
				color.a = 0;
				item.color = color;
				color.a = a;
				item.DOBlendableColor (color, showAnimationDuration);
			}
		}

		Image[] images = GetComponentsInChildren<Image> ();
		if (images != null) {
			foreach (var item in images) {
				Color color = item.color;
				var a = color.a;
				color.a = 0;
				item.color = color;
				color.a = a;
				item.DOBlendableColor (color, showAnimationDuration);
			}
		}
	}
}
