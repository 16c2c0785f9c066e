/*
 * Settlement screen host: on game over it shows the content root and routes the message to the
 * normal or endless sub-panel by msg.Normal, and it hides the content again when a level starts.
 * The money label follows player money, and the buttons relay to game events or the store.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettlePanel : MonoBehaviour {
	[SerializeField]
	private SettleNormalPanenl m_SettleNormalPanenl;
	[SerializeField]
	private SettleEndlessPanel m_SettleEndlessPanel;

	[SerializeField]
	private GameObject m_Content;

	[SerializeField]
	private StoreUI m_Store;

	[SerializeField]
	private Text moneyText;

	/// <summary>
	/// Level id of the last game over; stays -1 until one arrives, and NextLevel uses it to look up
	/// the following level.
	/// </summary>
	private int id = -1;

	private void Awake () {
		m_SettleNormalPanenl.Init ();
		m_SettleEndlessPanel.Init ();
		m_Content.gameObject.SetActive (false);

		GameEvent.EventBase<NotifyGameOver>.AddEventListener (GameOver);

		GameEvent.EventBase<NotifyPlayerMoneyChange>.AddEventListener ((NotifyPlayerMoneyChange e) => {
			moneyText.text = Singleton<GameData>.instance.PlayerMoney.ToString ();
		});

		// Sets the money label once so it is correct before any change event fires.
		moneyText.text = Singleton<GameData>.instance.PlayerMoney.ToString ();

		GameEvent.EventBase<NotifyStartLevel>.AddEventListener ((NotifyStartLevel msg) => {
			m_Content.SetActive (false);
		});
	}

	private void GameOver (NotifyGameOver msg) {
		// Saved for NextLevel, which runs later from a button.
		id = msg.LevelId;
		Debug.LogError ("游戏结束");
		m_Content.gameObject.SetActive (true);
		if (msg.Normal) {
			m_SettleNormalPanenl.Show (msg);
			m_SettleEndlessPanel.Hide ();
		} else {
			m_SettleNormalPanenl.Hide ();
			m_SettleEndlessPanel.Show (msg);
		}
	}

	public void ChooseLevel () {
		GameEvent.EventBase<NotifyOpenLevelUI>.defaultInstance.Trigger ();
	}

	public void Replay () {
		GameEvent.EventBase<NotifyGameRestart>.defaultInstance.Trigger ();
	}

	public void ReplayEndless () {
		var notice = GameEvent.EventBase<NotifyEndlessGame>.defaultInstance;
		notice.Trigger ();
	}

	public void NextLevel () {
		var notice = GameEvent.EventBase<NotifySelectLevel>.Build ();
		notice.LevelData = Singleton<GameData>.instance.NextLevelConfigForID (id);
		notice.Trigger ();
	}

	public void Share () {
		GameEvent.EventBase<NotifyOpenShareUI>.defaultInstance.Trigger ();
	}

	public void Store () {
		m_Store.OnClickOpen ();
	}

	public void WatchTv () {
		Debug.LogError ("观看视频");
	}
}
