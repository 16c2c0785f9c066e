/*
 * Defines the contract every ad network adapter fulfils for rewarded video, interstitial and
 * native ads. Subclasses implement loading, readiness checks and showing. They invoke the
 * protected callback fields when their SDK reports an event, and the SetHandle methods fill those
 * fields. Each setter replaces the stored delegate rather than adding to it, so only the last
 * handler set is kept.
 */
using UnityEngine;

public abstract class AdBase
{
    protected System.Action rewardVideoLoadedAction;

    protected System.Action rewardVideoOpenAction;

    protected System.Action rewardVideoCloseAction;

    /// <summary>
    /// The rewarded callback receives the reward type, the amount and an extra object; both
    /// adapters here pass null as the object.
    /// </summary>
    protected System.Action<string, double, object> rewardVideoAction;

    protected System.Action interstitialAdLoadedAction;

    protected System.Action interstitialAdClosedAction;

    public abstract void Init(object obj);

    public abstract void LoadRewardedVideoAds(object obj);

    public abstract bool RewardBasedVideoIsLoading();

    public abstract bool RewardBasedVideoIsLoaded();

    /// <summary>
    /// Returns true only when a show was started; both adapters return false when nothing is ready.
    /// </summary>
    public abstract bool ShowRewardVideoAds();

    public virtual void SetHandleRewardBasedVideoIsLoaded(System.Action action)
    {
        this.rewardVideoLoadedAction = action;
    }

    public virtual void SetHandleRewardVideoOpenAction(System.Action action)
    {
        this.rewardVideoOpenAction = action;
    }

    public virtual void SetHandleRewardBasedVideoRewarded(System.Action<string, double, object> action)
    {
        this.rewardVideoAction = action;
    }

    public virtual void SetHandleRewardVideoCloseAction(System.Action action)
    {
        this.rewardVideoCloseAction = action;
    }


    public abstract void LoadInterstitialAds(object obj);

    public abstract bool InterstitialAdsIsLoading();

    public abstract bool InterstitialAdsIsLoaded();

    public abstract bool ShowInterstitialAds();

    public virtual void SetHandleInterstitialAdClosed(System.Action action)
    {
        this.interstitialAdClosedAction = action;
    }

    public virtual void SetHandleInterstitialAdsIsLoaded(System.Action action)
    {
        this.interstitialAdLoadedAction = action;
    }

    /// <summary>
    /// Native ads: only networks that serve them override these; the defaults do nothing.
    /// </summary>
    public virtual void LoadNativeAd(object obj)
    {
    }

    public virtual bool ShowNativeAd()
    {
        return false;
    }

    public virtual void CloseNativeAd()
    {
    }

    public virtual bool NativeAdIsLoaded()
    {
        return false;
    }

}
