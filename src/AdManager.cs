/*
 * Keeps one lazily created instance that owns at most one adapter per AdEnum key and presents them
 * all as a single ad source. AddAdPlantform builds and initializes an adapter and points all six
 * of its callbacks at private relays. Those relays re-raise the public events, so subscribers
 * attach once here whatever networks are registered. Load requests go to every adapter, readiness
 * checks succeed if any adapter is ready, and show requests pick one ready adapter at random.
 * Adapters must be registered first; with an empty dictionary every call does nothing or returns
 * false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 广告管理器
/// </summary>
public class AdManager
{
    #region 单粒
    private static AdManager instance;
    public static AdManager Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new AdManager();
            }
            return instance;
        }
    }

    private AdManager()
    {
        this.adDic = new Dictionary<AdEnum, AdBase>();
    }
    #endregion 单粒

    private Dictionary<AdEnum, AdBase> adDic;

    /// <summary>
    /// Read straight from PlatformController.instance; no load or show method here consults it, so
    /// callers decide whether to skip ads.
    /// </summary>
    public bool UseAd => PlatformController.instance.UseAd;

    /// <summary>
    /// Nothing in this version removes ads, so this stays false.
    /// </summary>
    public bool RemoveAd { get; private set; }

    /// <summary>
    /// A key already present is ignored, so a second call neither re-initializes the adapter nor
    /// passes a new obj. obj goes to Init: the Unity Ads adapter uses its ToString as the game ID,
    /// and the AdMob adapter ignores it. Any AdEnum value not listed gets an AdMob adapter, stored
    /// under that value.
    /// </summary>
    public void AddAdPlantform(AdEnum adEnum,object obj)
    {
        if (this.adDic.ContainsKey(adEnum))
            return;

        AdBase ad;

        switch (adEnum)
        {
            case AdEnum.AdMob:
                ad = new Ad_AdMob();
                ad.Init(obj);
                break;
            case AdEnum.UnityAd:
                ad = new Ad_UnityAd();
                ad.Init(obj);
                break;
            default:
                ad = new Ad_AdMob();
                ad.Init(obj);
                break;
        }
        // Because each setter overwrites, these calls make this manager the only receiver of the
        // adapter's events.
        ad.SetHandleInterstitialAdsIsLoaded(OnHandleIntersitialAdIsLoad);
        ad.SetHandleInterstitialAdClosed(OnHandleIntersitialAdClosed);
        ad.SetHandleRewardBasedVideoIsLoaded(OnHandleRewardBasedVideoIsLoaded);
        ad.SetHandleRewardVideoOpenAction(OnHandleRewardVideoOpenAction);
        ad.SetHandleRewardBasedVideoRewarded(OnHandleRewardBasedVideoRewarded);
        ad.SetHandleRewardVideoCloseAction(OnHandleRewardVideoCloseAction);
        this.adDic.Add(adEnum, ad);
    }


    private event System.Action handleRewardBasedVideoIsLoaded;
    /// <summary>
    /// Explicit accessors expose only subscription; raising stays inside the manager through the
    /// private event.
    /// </summary>
    public event System.Action HandleRewardBasedVideoIsLoaded
    {
        add { handleRewardBasedVideoIsLoaded += value; }
        remove { handleRewardBasedVideoIsLoaded -= value; }
    }

    private event System.Action handleRewardVideoOpenAction;
    public event System.Action HandleRewardVideoOpenAction
    {
        add { handleRewardVideoOpenAction += value; }
        remove { handleRewardVideoOpenAction -= value; }
    }

    private event System.Action handleRewardVideoCloseAction;
    public event System.Action HandleRewardVideoCloseAction
    {
        add { handleRewardVideoCloseAction += value; }
        remove { handleRewardVideoCloseAction -= value; }
    }

    private event System.Action<string, double,object> handleRewardBasedVideoRewarded;
    public event System.Action<string, double, object> HandleRewardBasedVideoRewarded
    {
        add { handleRewardBasedVideoRewarded += value; }
        remove { handleRewardBasedVideoRewarded -= value; }
    }

    /// <summary>
    /// Passes null to every adapter. AdMob skips the request while its loading flag is set, and the
    /// Unity Ads adapter's load does nothing.
    /// </summary>
    public void LoadRewardVideoAd()
    {
        var enumerator = this.adDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.LoadRewardedVideoAds(null);
        }
        enumerator.Dispose();
    }

    /// <summary>
    /// Stops at the first adapter that reports ready, in dictionary enumeration order.
    /// </summary>
    public bool IsLoadRewardVideoAd()
    {
        var enumerator = this.adDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.RewardBasedVideoIsLoaded())
            {
                return true;
            }
        }
        enumerator.Dispose();
        return false;
    }

    /// <summary>
    /// adBases snapshots the adapters and candidates holds their positions. Each pass picks a
    /// random remaining position, shows that adapter if it is ready, and otherwise drops it.
    /// Example with two adapters: candidates is [0,1] and the draw picks 1. Adapter 1 isn't ready,
    /// so candidates becomes [0]; adapter 0 is ready and shows. If none is ready the list empties
    /// and nothing is shown or raised.
    /// </summary>
    public void ShowRewardVideoAd()
    {
        List<AdBase> adBases = new List<AdBase>();
        List <int> candidates = new List<int>();

        int dicLength = 0;
        var enumerator = this.adDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            adBases.Add(enumerator.Current.Value);
            candidates.Add(dicLength);
            dicLength += 1;
        }
        enumerator.Dispose();

        while(candidates.Count > 0)
        {
            // Random.Range with ints excludes the upper bound, so the position always falls inside
            // candidates.
            int index = candidates[UnityEngine.Random.Range(0, candidates.Count)];
            if (adBases[index].RewardBasedVideoIsLoaded())
            {
                adBases[index].ShowRewardVideoAds();
                break;
            }
            else
            {
                // Remove deletes by value, not by position; the values are distinct positions, so
                // only the adapter just tried leaves the list.
                candidates.Remove(index);
            }
        }
    }

    /// <summary>
    /// With no subscribers the null check drops the reward without any notice.
    /// </summary>
    private void OnHandleRewardBasedVideoRewarded(string type, double reward, object obj)
    {
        if(this.handleRewardBasedVideoRewarded != null)
            this.handleRewardBasedVideoRewarded(type, reward,obj);
    }

    private void OnHandleRewardBasedVideoIsLoaded()
    {
        if(this.handleRewardBasedVideoIsLoaded != null)
            this.handleRewardBasedVideoIsLoaded();
    }

    private void OnHandleRewardVideoOpenAction()
    {
        if (this.handleRewardVideoOpenAction != null)
            this.handleRewardVideoOpenAction();
    }

    private void OnHandleRewardVideoCloseAction()
    {
        if (this.handleRewardVideoCloseAction != null)
            this.handleRewardVideoCloseAction();
    }

    #region 原生
    /// <summary>
    /// Calls every adapter rather than one. The base defaults do nothing and return false, and
    /// neither adapter here overrides them.
    /// </summary>
    public void ShowNativeAd()
    {
        var enumerator = this.adDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.ShowNativeAd();
        }
        enumerator.Dispose();
    }

    public void CloseNativeAd()
    {
        var enumerator = this.adDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.CloseNativeAd();
        }
        enumerator.Dispose();
    }
    #endregion 原生


    #region 插页式

    /// <summary>
    /// Raised from OnHandleIntersitialAdClosed, so it fires when an interstitial closes, not when
    /// one is shown.
    /// </summary>
    private event System.Action handleInterstitialAd;
    public event System.Action HandleInterstitialAd
    {
        add { handleInterstitialAd += value; }
        remove { handleInterstitialAd -= value; }
    }

    private event System.Action handleInterstitialAdIsLoaded;
    public event System.Action HandleInterstitialAdIsLoaded
    {
        add { handleInterstitialAdIsLoaded += value; }
        remove { handleInterstitialAdIsLoaded -= value; }
    }

    public void LoadIntersitialAd()
    {
        var enumerator = this.adDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.LoadInterstitialAds(null);
        }
        enumerator.Dispose();
    }

    public bool IsLoadIntersitialAd()
    {
        var enumerator = this.adDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.InterstitialAdsIsLoaded())
            {
                return true;
            }
        }
        enumerator.Dispose();
        return false;
    }

    /// <summary>
    /// Uses the same random pick among ready adapters as ShowRewardVideoAd.
    /// </summary>
    public void ShowIntersitialAd()
    {
        List<AdBase> adBases = new List<AdBase>();
        List<int> candidates = new List<int>();

        int dicLength = 0;
        var enumerator = this.adDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            adBases.Add(enumerator.Current.Value);
            candidates.Add(dicLength);
            dicLength += 1;
        }
        enumerator.Dispose();

        while (candidates.Count > 0)
        {
            int index = candidates[UnityEngine.Random.Range(0, candidates.Count)];
            if (adBases[index].InterstitialAdsIsLoaded())
            {
                adBases[index].ShowInterstitialAds();
                break;
            }
            else
            {
                candidates.Remove(index);
            }
        }
    }

   
    private void OnHandleIntersitialAdClosed()
    {
        if (this.handleInterstitialAd != null)
            this.handleInterstitialAd();
    }

    private void OnHandleIntersitialAdIsLoad()
    {
        if (this.handleInterstitialAdIsLoaded != null)
            this.handleInterstitialAdIsLoaded();
    }

    #endregion 插页式

}
