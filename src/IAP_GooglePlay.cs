/*
 * Store back end built on Unity Purchasing. Init registers two consumable products and starts
 * initialisation with this object as the listener. OnInitialized keeps the store controller that
 * Purchase needs, so purchases work only after init has succeeded. Outcomes are reported through
 * the base class events.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAP_GooglePlay :IAPPlatformBase ,IStoreListener
{
    private IStoreController controller;
    private IExtensionProvider extensions;
    public override void Init()
    {
        ConfigurationBuilder configurationBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        
        // Both products are consumable, so they can be bought more than once.
        configurationBuilder.AddProduct("com.galdevex.coins",ProductType.Consumable);
        configurationBuilder.AddProduct("com.galdevex.alotofcoins",ProductType.Consumable);

        UnityPurchasing.Initialize(this,configurationBuilder);
    }

    public override void Purchase(string id, object product)
    {
        controller.InitiatePurchase(id);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
        OnHandleInitSuc();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        OnHandleInitFail(error.ToString(), null);
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        // Only the failure reason is passed on; the product is dropped.
        OnHandlePurchaseFail(p.ToString(), null);
    }

    /// <summary>
    /// Checks the receipt locally. A receipt the validator rejects with IAPSecurityException raises
    /// no success event, but the result is Complete either way, so the store treats the purchase as
    /// finished.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        bool validPurchase = true;
        var validator = new UnityEngine.Purchasing.Security.CrossPlatformValidator(
            UnityEngine.Purchasing.Security.GooglePlayTangle.Data(),
            UnityEngine.Purchasing.Security.AppleTangle.Data(),
            Application.identifier
        );
        try
        {
            UnityEngine.Purchasing.Security.IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);
        }
        catch(UnityEngine.Purchasing.Security.IAPSecurityException)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            validPurchase = false;
        }
        
        if(validPurchase)
        {
            OnHandlePurchaseSuc(e.purchasedProduct.definition.id, e.purchasedProduct);
        }
        return PurchaseProcessingResult.Complete;
    }
}
