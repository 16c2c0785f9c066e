/*
 * Callback contract for reward-video and interstitial ad events, each taking one string argument.
 */
using System;
using UnityEngine;

public interface IAdHelper {

	void OnRewardSuc (String str);
	void OnRewardOpen (String str);
	void OnRewardClose (String str);
	void OnRewardLoaded (String str);

	void OnInterstitialClose (String str);
	void OnInterstitialOpen (String str);
}
