using UnityEngine;

/// <summary>
/// Scene settings for ads, analytics, sharing and the store platform. On Awake it adds the ad
/// networks and starts their loads (when UseAd) and initialises IAPManager.
/// </summary>
public class PlatformController : SingletonBehaviour<PlatformController>
{
    public enum IapPlatform
    {
        None,
        Google,
        Test
    }

    [SerializeField] private bool useAd;
    [SerializeField] private bool useAnalysis;
    [SerializeField] private bool useShare;
    [SerializeField] private IapPlatform iapEnum;
    [SerializeField] private string unityAdGameId = "";

    public bool UseAd => useAd;
    public bool UseAnalysis => useAnalysis;
    public bool UseShare => useShare;
    public IapPlatform IapEnum => iapEnum;

    protected override void Awake()
    {
        base.Awake();
        if(UseAd)
        {
            AdManager.Instance.AddAdPlantform(AdEnum.AdMob, null);
            AdManager.Instance.AddAdPlantform(AdEnum.UnityAd, unityAdGameId);
            AdManager.Instance.LoadRewardVideoAd();
            AdManager.Instance.LoadIntersitialAd();
        }
        IAPManager.instance.InitPlatform(iapEnum == IapPlatform.Google ? global::IapEnum.Google :
            iapEnum == IapPlatform.Test ? global::IapEnum.Test : global::IapEnum.None, null);
    }
}
