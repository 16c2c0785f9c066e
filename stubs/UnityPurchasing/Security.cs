// Stand-in for Unity IAP receipt validation (UnityEngine.Purchasing.Security), part of a billing
// service that is not rebuilt: checks the stand-in store's signed receipts for real.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    // Stand-ins for the generated key files.
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return Encoding.UTF8.GetBytes("stand-in Google Play key");
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return Encoding.UTF8.GetBytes("stand-in Apple key");
        }
    }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public string productID { get; internal set; }
    }

    public class CrossPlatformValidator
    {
        readonly byte[] googleTangle;
        readonly string appId;

        /// <summary>
        /// appleRootCert is ignored here, unlike in Unity, which checks Apple receipts with it.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            this.googleTangle = googlePublicKey;
            this.appId = appBundleId;
        }

        // Only Google Play receipts are made by the stand-in store.
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            string payload;
            byte[] signature;
            GooglePlayReceipt receipt = new GooglePlayReceipt();
            string bundleId;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(unityIAPReceipt))
                {
                    if (doc.RootElement.GetProperty("Store").GetString() != "GooglePlay")
                        throw new IAPSecurityException("Unsupported store");
                    payload = doc.RootElement.GetProperty("Payload").GetString();
                    signature = Convert.FromBase64String(doc.RootElement.GetProperty("Signature").GetString());
                }
                using (JsonDocument doc = JsonDocument.Parse(payload))
                {
                    bundleId = doc.RootElement.GetProperty("packageName").GetString();
                    receipt.productID = doc.RootElement.GetProperty("productId").GetString();
                }
            }
            catch (Exception e) when (!(e is IAPSecurityException))
            {
                throw new IAPSecurityException("Malformed receipt: " + e.Message);
            }
            // An HMAC-SHA256 keyed with the tangle bytes, where Unity verifies an RSA signature
            // against the Google Play public key.
            if (!CryptographicOperations.FixedTimeEquals(TestStore.Sign(this.googleTangle, payload), signature))
                throw new IAPSecurityException("Invalid signature");
            if (bundleId != this.appId)
                throw new IAPSecurityException("Invalid bundle id " + bundleId);
            // Unity does not check the product; this stub rejects ids its store was not set up
            // with.
            if (UnityPurchasing.store == null || !UnityPurchasing.store.products.Exists(p => p.definition.id == receipt.productID))
                throw new IAPSecurityException("Unknown product " + receipt.productID);
            return new IPurchaseReceipt[] { receipt };
        }
    }
}
