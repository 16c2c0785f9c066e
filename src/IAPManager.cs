/*
 * Single entry point for in-app purchases. InitPlatform picks one store back end by IapEnum and
 * initialises it, and Purchase and the four events are passed through to it. Only the first
 * InitPlatform call has any effect.
 */
using UnityEngine;

public class IAPManager : Singleton<IAPManager>
{
    private IAPPlatformBase iapPlatform;

    private bool isInit = false;
    /// <summary>
    /// The accessors subscribe directly on iapPlatform, so adding or removing a handler throws
    /// NullReferenceException until InitPlatform has created it.
    /// </summary>
    public event System.Action HandleInitSuc
    {
        add { iapPlatform.HandleInitSuc += value; }
        remove { iapPlatform.HandleInitSuc -= value; }
    }

    public event System.Action<string, object> HandleInitFail
    {
        add { iapPlatform.HandleInitFail += value; }
        remove { iapPlatform.HandleInitFail -= value; }
    }

    public event System.Action<string, object> HandlePurchaseSuc
    {
        add { iapPlatform.HandlePurchaseSuc += value; }
        remove { iapPlatform.HandlePurchaseSuc -= value; }
    }

    public event System.Action<string, object> HandlePurchaseFail
    {
        add { iapPlatform.HandlePurchaseFail += value; }
        remove { iapPlatform.HandlePurchaseFail -= value; }
    }

    public IAPManager()
    {
        Init();
    }

    private void Init()
    {
        
    }

    /// <summary>
    /// obj is not used. Any value not listed falls back to IAP_None, the same as None.
    /// </summary>
    public void InitPlatform(IapEnum iapEnum, object obj)
    {
        if(isInit)
            return;
        switch (iapEnum)
        {
            case IapEnum.Google:
                iapPlatform = new IAP_GooglePlay();
                break;
            case IapEnum.None:
                iapPlatform = new IAP_None();
                break;
            case IapEnum.Test:
                iapPlatform = new IAP_Test();
                break;
            default:
            iapPlatform = new IAP_None();
                break;
        }
        iapPlatform.Init();
        isInit = true;
    }

    public void Purchase(string id, object obj = null)
    {
        // Needs iapPlatform, so InitPlatform must have run first.
        iapPlatform.Purchase(id, obj);
    }
}
