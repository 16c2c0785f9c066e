using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingUI : MonoBehaviour {
	[SerializeField]
	private Image[] images;

	[SerializeField]
	private Text loadText;

	private Action OnOpen;

	private Action OnFinish;

	[SerializeField]
	private LoadingAnimation loadingAnimation;

	private int times;

	private void Awake () {
		GameEvent.EventBase<NotifyLoadingUI>.AddEventListener (OnNotifyLoadingUI);

		StartCoroutine (Show (0f, 0.5f));
	}

	private void Start () {

	}

	private void Update () {

	}

	private void OnNotifyLoadingUI (NotifyLoadingUI e) {
		OnOpen = e.OnOpen;
		OnFinish = e.OnLoaded;

		if (OnOpen != null) {
			OnOpen ();
		}
		gameObject.SetActive (true);
		StartCoroutine (Show (e.Duration_Open, e.Duration_Close));
	}

	/// <summary>
	/// Fades all images and the text in over durationOpen, holds 2.5 s, runs OnFinish, then fades out
	/// over durationClose and hides the object. A zero duration jumps straight to full or zero alpha,
	/// which also avoids a divide by zero.
	/// </summary>
	IEnumerator Show (float durationOpen, float durationClose) {
		AdManager.Instance.ShowNativeAd ();

		float a = 0;

		while (a < 1) {
			SetColor (a);
			if (durationOpen == 0) {
				a = 1;
			} else {
				a = a + Time.deltaTime / durationOpen;
			}

			yield return null;
		}

		// The loop can overshoot past 1, so alpha is pinned to exactly 1 before the hold.
		a = 1;
		SetColor (a);

		yield return new WaitForSeconds (2.5f);

		if (OnFinish != null) {
			OnFinish ();
		}

		AdManager.Instance.CloseNativeAd ();
		if (!AdManager.Instance.RemoveAd) {
			// times starts at 0, so the interstitial is skipped on the first pass, the one started
			// from Awake, and shown on every later load.
			if (times > 0) {
				AdManager.Instance.ShowIntersitialAd ();
			}
		}
		times++;

		loadingAnimation.Stop ();
		while (a > 0) {

			SetColor (a);
			if (durationClose == 0) {
				a = 0;
			} else {
				a = a - Time.deltaTime / durationClose;
			}

			yield return null;
		}

		a = 0;
		SetColor (a);
		gameObject.SetActive (false);
	}

	void SetColor (float a) {
		foreach (var item in images) {
			Color c = item.color;
			c.a = a;
			item.color = c;
		}

		Color color = loadText.color;
		color.a = a;
		loadText.color = color;
	}
}
