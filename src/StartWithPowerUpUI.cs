/*
 * Pre-game boost offer. When enabled with ads on and a reward video loaded, it shows one of three
 * random boosts; otherwise it starts the game at once. Accepting plays the reward video: the
 * reward callback applies the chosen boost and the close callback starts the game, so play begins
 * after the ad closes whether or not a reward came. StartGame resets the battlefield and player
 * and reactivates GameObjs, which the game-over listener hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartWithPowerUpUI : MonoBehaviour {
	/// <summary>
	/// Chosen in OnEnable and read again by the reward handler to decide which boost to apply.
	/// </summary>
	private int boostIndex;
	[SerializeField]
	private Text iconDescText;
	[SerializeField]
	private Image iconImage;

	[SerializeField]
	private GameObject[] GameObjs;

	[SerializeField]
	private BulletCreater bulletCreater;

	[SerializeField]
	private Player player;

	[SerializeField]
	private Sprite[] sprite;
	private void Awake () {
		GameEvent.EventBase<NotifyGameOver>.AddEventListener ((NotifyGameOver e) => {
			foreach (var item in GameObjs) {
				item.SetActive (false);
			}
		});
	}

	private void OnEnable () {
		if (AdManager.Instance.UseAd && AdManager.Instance.IsLoadRewardVideoAd ()) {
			Singleton<AnalysisManager>.instance.Analysis ("屏幕浏览", "WatchVideoToBoostUI");
			// Picks 0, 1 or 2, since the upper bound is exclusive. The same index chooses the label,
			// sprite[boostIndex] and the boost granted on reward, so sprite needs at least three entries
			// in that order.
			boostIndex = Random.Range (0, 3);
			if (boostIndex == 0) {
				iconDescText.text = Singleton<Localization>.instance.GetLable ("SpeedUp").ToUpper ();
			} else if (boostIndex == 1) {
				iconDescText.text = Singleton<Localization>.instance.GetLable ("PowerUp").ToUpper ();
			} else if (boostIndex == 2) {
				iconDescText.text = Singleton<Localization>.instance.GetLable ("RecoverySpeedUp").ToUpper ();
			}
			iconImage.sprite = sprite[boostIndex];
		} else {
			// Going through OnClickClose also records a Close click in analytics before starting.
			OnClickClose ();
		}
	}

	public void OnClickOk () {
		Singleton<AnalysisManager>.instance.Analysis ("WatchVideoToBoostUI", "点击", "OK");
		AdManager.Instance.HandleRewardBasedVideoRewarded += Instance_HandleRewardBasedVideoRewarded;
		AdManager.Instance.HandleRewardVideoCloseAction += Instance_HandleRewardVideoCloseAction;
		AdManager.Instance.ShowRewardVideoAd ();
	}

	private void Instance_HandleRewardVideoCloseAction () {
		// Removing the reward handler again does nothing if it already removed itself, since
		// removing an absent delegate has no effect.
		AdManager.Instance.HandleRewardBasedVideoRewarded -= Instance_HandleRewardBasedVideoRewarded;
		AdManager.Instance.HandleRewardVideoCloseAction -= Instance_HandleRewardVideoCloseAction;

		StartGame ();
	}

	private void Instance_HandleRewardBasedVideoRewarded (string type, double amount, object obj) {
		if (boostIndex == 0) {
			Singleton<GameData>.instance.Temp_SetPlayerSpeed (0.015f);
		} else if (boostIndex == 1) {
			Singleton<GameData>.instance.Temp_SetMaxTimeBack (1.5f);
		} else if (boostIndex == 2) {
			Singleton<GameData>.instance.Temp_SetRecoverSpeed (0.0045f);
		}

		AdManager.Instance.HandleRewardBasedVideoRewarded -= Instance_HandleRewardBasedVideoRewarded;
	}

	public void OnClickClose () {
		Singleton<AnalysisManager>.instance.Analysis ("WatchVideoToBoostUI", "点击", "Close");
		StartGame ();
	}

	private void StartGame () {
		SingletonBehaviour<BattleFieldManager>.instance.Clear ();
		bulletCreater.Add ();
		player.Add ();

		// Reads MaxTimeBack now, so a larger maximum set by the reward handler before the close
		// callback becomes the starting time-back.
		Singleton<GameData>.instance.SetCurrentTimeBackChange (Singleton<GameData>.instance.MaxTimeBack);

		Singleton<GameData>.instance.TimeState = TimeStateEnum.GoOn;
		Player.Direction = Direction.Middle;
		SingletonBehaviour<SoundManager>.instance.PlayBgm ();

		SingletonBehaviour<StyleController>.instance.RefreshColor ();
		GameEvent.EventBase<NotifyGameStart>.defaultInstance.Trigger ();
		foreach (var item in GameObjs) {
			item.SetActive (true);
		}
		this.gameObject.SetActive (false);
	}
}
