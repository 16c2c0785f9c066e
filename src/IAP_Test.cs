/*
 * Back end that reports init success at once and reports every purchase as successful straight
 * away.
 */
using UnityEngine;

public class IAP_Test : IAPPlatformBase
{
    public override void Init()
    {
        OnHandleInitSuc();
    }

    public override void Purchase(string id, object product)
    {
        OnHandlePurchaseSuc(id, product);
    }
}
