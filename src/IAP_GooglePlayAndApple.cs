using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class IAP_GooglePlayAndApple : IAPPlatformBase, IStoreListener
{
    IStoreController controller;
    IExtensionProvider extensions;

    public IAP_GooglePlayAndApple(){}

    public override void Init()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct("com.galdevex.coins", ProductType.Consumable);
        builder.AddProduct("com.galdevex.alotofcoins", ProductType.Consumable);
        builder.AddProduct("com.galdevex.removead", ProductType.NonConsumable);

        UnityPurchasing.Initialize(this,builder);
    }

    public override void Purchase(string id,object product)
    {
        controller.InitiatePurchase(id);
    }

    public override void Restore(string id,object product)
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer ||
           Application.platform == RuntimePlatform.OSXPlayer)
        {
            var apple = extensions.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>{
                if(result)
                {
                    OnHandleRestoreSuc(string.Empty,null);
                }
                else
                {
                    OnHandleRestoreFail(string.Empty,null);
                }
            });
        }
        else
        {
            controller.InitiatePurchase(id);
        }
    }


    public void OnInitialized(IStoreController controller,IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
        OnHandleInitSuc();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        OnHandleInitFail(error.ToString(),null);
    }

    public void OnPurchaseFailed(UnityEngine.Purchasing.Product i,
                                 PurchaseFailureReason p)
    {
        OnHandlePurchaseFail(i.definition.id,p);
    }

    public PurchaseProcessingResult ProcessPurchase(
        PurchaseEventArgs e)
    {
        bool useable = true;
#if UNITY_ANDROID ||UNITY_IPHONE || UNITY_IOS
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
            AppleTangle.Data(), Application.identifier);
        try
        {
            validator.Validate(e.purchasedProduct.receipt);
        }
        catch (IAPSecurityException)
        {
            UnityEngine.Debug.Log("Invalid receipt, not unlocking content");
            useable = false;
        }
#endif
        if (useable)
        {
            OnHandlePurchaseSuc(e.purchasedProduct.definition.id, e.purchasedProduct);
        }
        return PurchaseProcessingResult.Complete;
    }
}
