/*
 * Back end that reports init success at once and ignores every purchase.
 */
using UnityEngine;

public class IAP_None : IAPPlatformBase
{
    public override void Init()
    {
        OnHandleInitSuc();
    }

    public override void Purchase(string id, object product)
    {
        
    }
}
