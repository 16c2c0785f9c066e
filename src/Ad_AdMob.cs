/*
 * Adapts the Google Mobile Ads plugin to AdBase. Rewarded video runs on the plugin's shared
 * RewardBasedVideoAd.Instance, while interstitials run on an InterstitialAd object this class owns
 * and replaces. Init must run before any other member: it initializes the SDK and subscribes the
 * private handlers, which forward SDK events to the callbacks stored in AdBase. After a close or a
 * failed load, the handlers schedule a new load 0.5 s later through TimeDelay. So after the first
 * explicit load, each format keeps requesting its next ad by itself.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// 使用Admob 播放视频
/// Unity 官方文档介绍: https://unity3d.com/cn/learn/tutorials/topics/audio/audio-required-admob-config
/// Unity Admob 插件 : https://github.com/googleads/googleads-mobile-unity
/// Admob github 文档: https://github.com/googleads/googleads-mobile-unity/blob/master/DOCS/InstallationAndSetup.md
/// UnityAds 国家列表: https://unityads.unity3d.com/help/version-changelog/unity-ads-changelog-2017
/// </summary>
public class Ad_AdMob : AdBase
{
    /// <summary>
    /// The app ID goes to MobileAds.Initialize. The rewarded unit ID is passed on every LoadAd
    /// call, while the interstitial unit ID is bound when each InterstitialAd is constructed.
    /// </summary>
    private const string APPID = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
    private const string RewardedVideoAdsId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    private const string InterstitialAdsId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

    /// <summary>
    /// While set, LoadRewardedVideoAds returns at once instead of starting a second request;
    /// RewardBasedVideoIsLoading reports it.
    /// </summary>
    private bool isLoadingRewardVideo = false;

    private bool isLoadingInterstitialAd = false;

    /// <summary>
    /// Created in Init and swapped in ReLoadInterstitialAds. Calling the interstitial members
    /// before Init dereferences null.
    /// </summary>
    private InterstitialAd interstitial;

    public Ad_AdMob()
    {

    }

    public override void Init(object obj)
    {
        MobileAds.Initialize(APPID);

        // RewardBasedVideoAd.Instance is one object shared across the whole app, so these handlers
        // stay attached to it. A second Ad_AdMob would attach a second set to the same SDK events.
        RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;


       //初始化插页式广告
        this.interstitial = new InterstitialAd(InterstitialAdsId);
        // Called when an ad request has successfully loaded.
        this.interstitial.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        this.interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        this.interstitial.OnAdOpening += HandleOnAdOpened;
        // Called when the ad is closed.
        this.interstitial.OnAdClosed += HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.OnAdLeavingApplication += HandleOnAdLeftApplication;
    }

    /// <summary>
    /// Builds a default request with no targeting and asks the shared rewarded instance to load the
    /// rewarded unit.
    /// </summary>
    public override void LoadRewardedVideoAds(object obj)
    {
        if (this.isLoadingRewardVideo)
            return;

        RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().Build();

        rewardBasedVideo.LoadAd(request, RewardedVideoAdsId);//加载奖励视频
        this.isLoadingRewardVideo = true;
        UnityEngine.Debug.Log("Load adMob");
    }

    public override bool RewardBasedVideoIsLoading()
    {
        return isLoadingRewardVideo;
    }

    /// <summary>
    /// Asks the SDK whether a video is ready, rather than relying on the loading flag.
    /// </summary>
    public override bool RewardBasedVideoIsLoaded()
    {
        return RewardBasedVideoAd.Instance.IsLoaded();
    }

    public override bool ShowRewardVideoAds()
    {
        if (this.RewardBasedVideoIsLoaded())
        {
            RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.Show();
            return true;
        }
        else
        {
            return false;
        }
    }


    #region 处理奖励视频事件

    private void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        UnityEngine.Debug.Log("HandleRewardBasedVideoLoaded event received");

        if (rewardVideoLoadedAction != null)
            rewardVideoLoadedAction();
    }

    /// <summary>
    /// Schedules a retry instead of reporting the failure upward. A retry that fails schedules
    /// another one, so attempts continue every half second until a load succeeds.
    /// </summary>
    private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        this.ReLoadRewardBasedVideo();
        UnityEngine.Debug.Log("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    private void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        if (rewardVideoOpenAction != null)
            rewardVideoOpenAction();

        UnityEngine.Debug.Log("HandleRewardBasedVideoOpened event received");
    }

    private void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        UnityEngine.Debug.Log("HandleRewardBasedVideoStarted event received");
    }

    /// <summary>
    /// The close callback runs before the reload is scheduled, so subscribers hear of the close
    /// first.
    /// </summary>
    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        if (rewardVideoCloseAction != null)
            rewardVideoCloseAction();

        this.ReLoadRewardBasedVideo();
        UnityEngine.Debug.Log("HandleRewardBasedVideoClosed event received");
    }

    /// <summary>
    /// The type and amount come from the SDK's Reward. The locals are only used for the log line.
    /// </summary>
    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;

        if (rewardVideoAction != null)
            rewardVideoAction(args.Type, args.Amount, null);

        UnityEngine.Debug.Log(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
    }

    private void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        UnityEngine.Debug.Log("HandleRewardBasedVideoLeftApplication event received");
    }

    /// <summary>
    /// Loads directly, without checking or setting isLoadingRewardVideo, so it runs even while that
    /// flag is set.
    /// </summary>
    private void ReLoadRewardBasedVideo()
    {
        TimeDelay.Instance.AddAction(0.5f, () => {
            RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;
            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideo.LoadAd(request, RewardedVideoAdsId);//加载奖励视频
        });
    }

    #endregion 处理奖励视频事件

    #region 处理插页式事件

    /// <summary>
    /// The flag is set before LoadAd, so a repeated call returns early even while the request is
    /// pending.
    /// </summary>
    public override void LoadInterstitialAds(object obj)
    {
        if (this.isLoadingInterstitialAd)
            return;

        AdRequest request = new AdRequest.Builder().Build();
        this.isLoadingInterstitialAd = true;
        this.interstitial.LoadAd(request);
    }

    public override bool InterstitialAdsIsLoading()
    {
        return this.isLoadingInterstitialAd;
    }

    /// <summary>
    /// Reports the state of whichever InterstitialAd object is current, which changes after every
    /// close or failure.
    /// </summary>
    public override bool InterstitialAdsIsLoaded()
    {
        return this.interstitial.IsLoaded();
    }

    public override bool ShowInterstitialAds()
    {
        if (this.InterstitialAdsIsLoaded())
        {
            this.interstitial.Show();
            return true;
        }
        return false;
    }

    private void HandleOnAdLoaded(object sender, EventArgs args)
    {
        if (interstitialAdLoadedAction != null)
            interstitialAdLoadedAction();

        MonoBehaviour.print("HandleAdLoaded event received");
    }

    private void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        this.ReLoadInterstitialAds();
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    private void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    /// <summary>
    /// The callback fires before the delayed reload destroys this instance and starts loading its
    /// replacement.
    /// </summary>
    private void HandleOnAdClosed(object sender, EventArgs args)
    {
        if (interstitialAdClosedAction != null)
            interstitialAdClosedAction();

        this.ReLoadInterstitialAds();
        MonoBehaviour.print("HandleAdClosed event received");
    }

    private void HandleOnAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    /// <summary>
    /// Same 0.5 s delayed reload as the rewarded path. An InterstitialAd is one-time-use, so the
    /// old one is destroyed and a new one, with the handlers of Init, loads the next ad.
    /// </summary>
    private void ReLoadInterstitialAds()
    {
        TimeDelay.Instance.AddAction(0.5f, () => {
            this.interstitial.Destroy();
            this.interstitial = new InterstitialAd(InterstitialAdsId);
            this.interstitial.OnAdLoaded += HandleOnAdLoaded;
            this.interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            this.interstitial.OnAdOpening += HandleOnAdOpened;
            this.interstitial.OnAdClosed += HandleOnAdClosed;
            this.interstitial.OnAdLeavingApplication += HandleOnAdLeftApplication;
            AdRequest request = new AdRequest.Builder().Build();
            this.interstitial.LoadAd(request);
        });
    }

    #endregion 处理插页式事件
}
