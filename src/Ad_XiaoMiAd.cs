/*
 * Wraps a native ad manager through Unity's Android Java bridge for interstitial and banner ads;
 * every rewarded-video member either returns false or does nothing. Init creates the Ad_Helper
 * relay first and then fetches and initialises the native manager, so every other call needs Init
 * to have run. Interstitial open and close callbacks pause and resume the game clock, and a close
 * also requests the next interstitial.
 */
using UnityEngine;
public class Ad_XiaoMiAd : AdBase, IAdHelper
{
    //MI混插代码 
    private AndroidJavaObject adAppManager;     //MISdkManager类对象
    public Ad_XiaoMiAd()
    {
    }
    public override void Init(object obj)
    {
        GameObject go = new GameObject();
        go.name = "Ad_Helper";
        GameObject.DontDestroyOnLoad(go);
        Ad_Helper adHelper = go.AddComponent<Ad_Helper>();
        adHelper.Init(this);
        // The class is found under a fixed package name, not under a name built from
        // Application.identifier.
        using (AndroidJavaClass managerClass = new AndroidJavaClass( "com.galdevex.timebackad.XiaoMiSdkManager")) //获取广告策略包名相匹配类
        {
            adAppManager = managerClass.CallStatic<AndroidJavaObject>("GetInstance");   //获取XiaoMiSdkManager实例对象
            adAppManager.Call("Init");      //调用Init()方法初始化接口
        }
    }


    /// <summary>
    /// 插屏广告是否加载成功
    /// </summary>
    /// <returns></returns>
    public override bool InterstitialAdsIsLoaded()
    {
        return adAppManager.Call<bool>("IsInterstitialAdLoaded");
    }
    /// <summary>
    /// 加载插屏广告
    /// </summary>
    public override void LoadInterstitialAds(object obj)
    {
        adAppManager.Call("LoadInterstitialAd");
    }

    /// <summary>
    /// Loading is not tracked for this network.
    /// </summary>
    public override bool InterstitialAdsIsLoading()
    {
        return false;
    }

    /// <summary>
    /// 播放插屏广告
    /// </summary>
    public override bool ShowInterstitialAds()
    {
        // With no interstitial ready, a load is requested so a later call can succeed, and false
        // tells the caller no ad was shown.
        if (InterstitialAdsIsLoaded())
        {
            adAppManager.Call("ShowInterstitialAd");
            return true;
        }
        //首次展示后再预加载
        LoadInterstitialAds(null);
        return false;
    }

    /// <summary>
    /// 加载原生广告
    /// </summary>
    public override void LoadNativeAd(object obj)
    {
        // On this network, loading, checking and showing a native ad all map to the manager's
        // banner calls.
        adAppManager.Call("LoadBanner");
    }

    /// <summary>
    /// 原生广告是否加载成功
    /// </summary>
    public override bool NativeAdIsLoaded()
    {
        return adAppManager.Call<bool>("IsBannerLoaded");
    }

    /// <summary>
    /// 播放原生广告
    /// </summary>
    public override bool ShowNativeAd()
    {
        // Shows only a loaded banner, and unlike the interstitial path it does not request a load
        // when none is ready.
        if (NativeAdIsLoaded())
        {
            adAppManager.Call("ShowBanner");
            return true;
        }
        return false;
    }

    /// <summary>
    /// 关闭原生广告
    /// </summary>
    public override void CloseNativeAd()
    {
    }

    /// <summary>
    /// 加载激励视频
    /// </summary>
    public override void LoadRewardedVideoAds(object obj)
    {
    }

    /// <summary>
    /// 激励视频是否可以播放
    /// </summary>
    public override bool RewardBasedVideoIsLoaded()
    {
        return false;
    }

    /// <summary>
    /// No rewarded video on this network, so none is loading.
    /// </summary>
    public override bool RewardBasedVideoIsLoading()
    {
        return false;
    }

    /// <summary>
    /// 播放激励视频
    /// </summary>
    public override bool ShowRewardVideoAds()
    {
        return false;
    }

    void IAdHelper.OnRewardClose(string str)
    {
    }
    void IAdHelper.OnRewardLoaded(string str)
    {
    }
    void IAdHelper.OnRewardOpen(string str)
    {
    }
    void IAdHelper.OnRewardSuc(string str)
    {
    }
    /// <summary>
    /// Resumes the game clock that OnInterstitialOpen paused, then preloads the interstitial for
    /// the next show.
    /// </summary>
    void IAdHelper.OnInterstitialClose(string str)
    {
        Singleton<GameData>.instance.TimeState = TimeStateEnum.GoOn;
        LoadInterstitialAds(null);
    }

    void IAdHelper.OnInterstitialOpen(string str)
    {
        Singleton<GameData>.instance.TimeState = TimeStateEnum.Pause;
    }
}
