using UnityEngine;
public class Ad_BaiSiAd : AdBase, IAdHelper
{
    private AndroidJavaObject adAppManager;     //BaiSiAdManager类对象
    private AndroidJavaObject adAppHelper;      //BaiSiAdHelper类对象

    public Ad_BaiSiAd()
    {
    }
    public override void Init(object obj)
    {
        // A hidden GameObject receives the native callbacks and forwards them to this instance, so
        // it must exist before the SDK is initialised, and is kept across scene loads.
        GameObject go = new GameObject();
        go.name = "Ad_Helper";
        GameObject.DontDestroyOnLoad(go);
        Ad_Helper adHelper = go.AddComponent<Ad_Helper>();
        adHelper.Init(this);
        // The manager class is looked up under the app's own package id, so it has to ship in that
        // package.
        using (AndroidJavaClass managerClass = new AndroidJavaClass(Application.identifier + ".BaiSiAdManager"))
        {
            // Both references are fetched once here; every other method calls through them and
            // needs Init to have run first.
            adAppManager = managerClass.CallStatic<AndroidJavaObject>("getInstance");   //获取BaiSiAdManager实例对象
            adAppManager.Call("InitAd");    //调用InitAd()方法初始化接口
            adAppHelper = adAppManager.Get<AndroidJavaObject>("adAppHelper");   //获取BaiSiAdHelper实例对象
        }
    }
    /// <summary>
    /// 加载插屏广告
    /// </summary>
    public override void LoadInterstitialAds(object obj)
    {
        adAppManager.Call("LoadFullAd");
    }
    /// <summary>
    /// 插屏广告是否加载成功
    /// </summary>
    public override bool InterstitialAdsIsLoaded()
    {
        return adAppHelper.Call<bool>("isFullAdLoaded");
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
        // Only a loaded ad is shown; the result says whether one was.
        if (InterstitialAdsIsLoaded())
        {
            adAppHelper.Call("showFullAd");
            Singleton<AnalysisManager>.instance.Analysis("全屏广告", "进入全屏", "广告准备好");
            return true;
        }
        Singleton<AnalysisManager>.instance.Analysis("全屏广告", "进入全屏", "广告没准备好");
        return false;
    }
    /// <summary>
    /// 加载激励视频
    /// </summary>
    public override void LoadRewardedVideoAds(object obj)
    {
        adAppManager.Call("LoadRewardVideoAd");
    }
    /// <summary>
    /// 激励视频是否加载成功
    /// </summary>
    public override bool RewardBasedVideoIsLoaded()
    {
        // Asking while not ready also starts a new load, so polling this keeps a video queued.
        bool canShow = adAppHelper.Call<bool>("isVideoReady");
        if (!canShow)
        {
            LoadRewardedVideoAds(null);
        }
        return canShow;
    }
    /// <summary>
    /// Loading is not tracked for this network.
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
        if (RewardBasedVideoIsLoaded())
        {
            adAppHelper.Call("showVideoAd");
            return true;
        }
        return false;
    }
    /// <summary>
    /// 加载原生广告
    /// </summary>
    public override void LoadNativeAd(object obj)
    {
        adAppManager.Call("LoadNativeAd");
    }
    /// <summary>
    /// 播放原生广告
    /// </summary>
    /// <returns></returns>
    public override bool ShowNativeAd()
    {
        // Always reports success; the native side decides whether anything is shown.
        adAppManager.Call("AddNativeAd");
        return true;
    }
    /// <summary>
    /// 关闭原生广告
    /// </summary>
    public override void CloseNativeAd()
    {
        adAppManager.Call("CloseNativeAd");
    }
    /// <summary>
    /// 检测原生是否加载
    /// </summary>
    /// <returns></returns>
    public override bool NativeAdIsLoaded()
    {
        // Always true, so callers never wait on a native load.
        return true;
    }
    public void OnRewardLoaded(string str)
    {
        rewardVideoLoadedAction?.Invoke();
    }

    public void OnRewardSuc(string str)
    {
        // The reward callback passes an empty id and a value of 0.5 * 1000 = 500.
        rewardVideoAction?.Invoke(string.Empty,0.5f*1000f,null);
    }

    public void OnRewardOpen(string str)
    {
        rewardVideoOpenAction?.Invoke();
    }

    public void OnRewardClose(string str)
    {
        rewardVideoCloseAction?.Invoke();
    }

    public void OnInterstitialClose(string str)
    {
    }
    void IAdHelper.OnInterstitialOpen(string str)
    {
    }
}
