// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that is not rebuilt: the
// store answers every purchase unpaid unless a test has set UnityPurchasing.TestStorePays; a paid
// purchase carries a signed receipt that CrossPlatformValidator checks.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }

    public enum PurchaseProcessingResult { Complete }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        /// <summary>
        /// The modules are ignored here, while Unity sets the builder up from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type is dropped, unlike Unity, which keeps it in the product definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            this.products.Add(new Product { definition = new ProductDefinition { id = id } });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public static class UnityPurchasing
    {
        // Test switch: when true the store pays. Only a test's own code may set it.
        public static bool TestStorePays;

        internal static TestStore store;

        /// <summary>
        /// The listener hears OnInitialized at once, inside Initialize, and never hears
        /// OnInitializeFailed; Unity answers later, after the store replies.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            store = new TestStore(listener, builder.products);
            Debug.Log("IAP: store initialized with " + builder.products.Count + " products");
            listener.OnInitialized(store, store);
        }
    }

    class TestStore : IStoreController, IExtensionProvider
    {
        readonly IStoreListener listener;
        internal readonly List<Product> products;
        // The app the store was set up for: its receipts carry this package name.
        readonly string packageName = Application.identifier;

        public TestStore(IStoreListener listener, List<Product> products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(string productId)
        {
            Product product = this.products.Find(p => p.definition.id == productId);
            if (product == null || !UnityPurchasing.TestStorePays)
            {
                Debug.Log("IAP: purchase of " + productId + " not paid");
                this.listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
                return;
            }
            string payload = JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "packageName", this.packageName },
                { "productId", productId },
            });
            product.receipt = JsonSerializer.Serialize(new Dictionary<string, string>
            {
                { "Store", "GooglePlay" },
                { "Payload", payload },
                { "Signature", Convert.ToBase64String(Sign(GooglePlayTangle.Data(), payload)) },
            });
            Debug.Log("IAP: purchase of " + productId + " paid");
            // The result of ProcessPurchase is ignored here; in Unity it decides whether the
            // transaction is finished.
            this.listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        internal static byte[] Sign(byte[] key, string payload)
        {
            return HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(payload));
        }
    }
}
