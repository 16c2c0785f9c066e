using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 使用UnityAd 播放视频
/// Unity 官方文档介绍: https://unity3d.com/cn/learn/tutorials/topics/audio/audio-required-admob-config
/// Unity Admob 插件 : https://github.com/googleads/googleads-mobile-unity
/// Admob github 文档: https://github.com/googleads/googleads-mobile-unity/blob/master/DOCS/InstallationAndSetup.md
/// UnityAds 国家列表: https://unityads.unity3d.com/help/version-changelog/unity-ads-changelog-2017
/// </summary>
public class Ad_UnityAd : AdBase
{
    public Ad_UnityAd()
    {

    }

    public override void Init(object obj)
    {
        // obj is the Unity Ads game id as a string; a null obj throws here.
        Advertisement.Initialize(obj.ToString());
    }

    public override void LoadRewardedVideoAds(object obj)
    {
        
    }

    public override bool RewardBasedVideoIsLoading()
    {
        return true;
    }

    public override bool RewardBasedVideoIsLoaded()
    {
        // Readiness is read from the "rewardedVideo" placement on every call.
        return Advertisement.GetPlacementState("rewardedVideo") == PlacementState.Ready;
    }

    public override bool ShowRewardVideoAds()
    {
        if (this.RewardBasedVideoIsLoaded())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Only Finished grants a reward, with type "Finished" and a fixed amount of 500. Skipped and
    /// Failed grant nothing. Every result then raises the close action.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if(rewardVideoAction != null)
                    rewardVideoAction(result.ToString(), 500, null);
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
        if (rewardVideoCloseAction != null)
            rewardVideoCloseAction();
    }

    public override void LoadInterstitialAds(object obj)
    {
        
    }

    /// <summary>
    /// 插页式广告正在加载中
    /// </summary>
    public override bool InterstitialAdsIsLoading()
    {
        return true;
    }

    public override bool InterstitialAdsIsLoaded()
    {
        return Advertisement.GetPlacementState("video") == PlacementState.Ready;
    }

    public override bool ShowInterstitialAds()
    {
        if (this.InterstitialAdsIsLoaded())
        {
            // No result callback is set here, so this class never raises
            // interstitialAdClosedAction.
            Advertisement.Show("video");
            return true;
        }

        return false;
    }
}
