using System.Collections.Generic;
using LionStudios.Mediation;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System;
using com.adjust.sdk;
using com.adjust.sdk.purchase;
using LionStudios.Analytics;

namespace UnityInApp
{
    public class InAppManager : MonoBehaviourSingleton<InAppManager>, IStoreListener
    {
        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        public static bool IsInitializePurchasing;

        // Product identifiers for all products capable of being purchased: 
        // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
        // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
        // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

        // General product identifiers for the consumable, non-consumable, and subscription products.
        // Use these handles in the code to reference which product to purchase. Also use these values 
        // when defining the Product Identifiers on the store.
        public static string kProductIDConsumable = "consumable";
        public static string kProductIDNonConsumable = "nonconsumable";
        public static string kProductIDSubscription = "subscription";
        public static string kProductID_RemoveAds = "gem.no.ads";

        // Apple App Store-specific product identifier for the subscription product.
        private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

        // Google Play Store-specific product identifier subscription product.
        private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

        private Action<int, string> resultCallback;
        private string buyProductID;
        private Dictionary<string, string> priceInfoList;

        void Start()
        {

        }

        public void Init()
        {
            if (m_StoreController == null)
                this.InitializePurchasing();
        }

        public void InitializePurchasing()
        {
            if (this.IsInitialized())
            {
                return;
            }

            // Begin to configure our connection to Purchasing
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Products use the default store, i.e. the store that defaults to the build target: 
            // (Google Play, Mac App Store, etc.)

            builder.AddProduct(kProductID_RemoveAds, ProductType.NonConsumable);

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        public bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;

            // Get additional purchase-related information.
            priceInfoList = new Dictionary<string, string>();
            foreach (Product product in controller.products.all)
            {
                priceInfoList[product.definition.id] = product.metadata.localizedPriceString;
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }


        public void BuyProductID(string productId, Action<int, string> buyResult)
        {
            if (!IsInitialized())
            {
                this.InitializePurchasing();
            }
            else
            {
                this.buyProductID = productId;
                this.resultCallback = buyResult;
                InAppManager.IsInitializePurchasing = true;

                // Buy the product using its general identifier. Expect a response either 
                // through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(productId);
            }
        }

        public void RestorePurchases(Action<int> restoreResult)
        {
            if (!IsInitialized())
            {
                restoreResult.Invoke(0);
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result);
                    restoreResult?.Invoke(result ? 1 : 0);
                });
            }
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            InAppManager.IsInitializePurchasing = false;
            if (this.buyProductID == args.purchasedProduct.definition.id)
            {
                this.ValidateAndTrackPurchase(args, validationState => {
                    if (validationState == ADJPVerificationState.ADJPVerificationStateNotVerified ||
                        validationState == ADJPVerificationState.ADJPVerificationStateFailed)
                    {
                        this.resultCallback?.Invoke((int)validationState, validationState.ToString());
                    }
                    else
                    {
                        this.resultCallback?.Invoke(0, validationState.ToString());
                    }
                    this.buyProductID = null;
                });
            }
            else
            {
                this.ValidateAndTrackPurchase(args, null);
            }

            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log($"OnPurchaseFailed: FAIL. Product: '{product.definition.storeSpecificId}', PurchaseFailureReason: {failureReason}");
            if (this.buyProductID == product.definition.id)
            {
                this.resultCallback((int)failureReason, failureReason.ToString());
                this.buyProductID = null;
            }
            InAppManager.IsInitializePurchasing = false;
        }

        public void ValidateAndTrackPurchase(PurchaseEventArgs purchaseEventArgs, Action<ADJPVerificationState> resultCallback)
        {
            AdjustPurchase.VerifyPurchase(purchaseEventArgs, (verificationState) =>
            {
                switch (verificationState)
                {
                    case ADJPVerificationState.ADJPVerificationStatePassed:
                        Debug.Log($"ValidateAndTrackPurchase: AdjustPurchase Verified [ID: {purchaseEventArgs.purchasedProduct.definition.id}]");
                        this.ProcessReceipt(purchaseEventArgs, null, resultCallback);
                        break;
                    case ADJPVerificationState.ADJPVerificationStateNotVerified:
                        Debug.LogWarning($"ValidateAndTrackPurchase: AdjustPurchase Not Verified [ID: {purchaseEventArgs.purchasedProduct.definition.id}]");
                        resultCallback?.Invoke(verificationState);
                        break;
                    case ADJPVerificationState.ADJPVerificationStateUnknown:
                        Debug.LogWarning($"ValidateAndTrackPurchase: AdjustPurchase Unknown result [ID: {purchaseEventArgs.purchasedProduct.definition.id}]");
                        this.ProcessReceipt(purchaseEventArgs, null, resultCallback);
                        break;
                    case ADJPVerificationState.ADJPVerificationStateFailed:
                        Debug.LogWarning($"ValidateAndTrackPurchase: AdjustPurchase Failed [ID: {purchaseEventArgs.purchasedProduct.definition.id}]");
                        resultCallback?.Invoke(verificationState);
                        break;
                }
            });

        }

        private void ProcessReceipt(PurchaseEventArgs purchaseEventArgs, IPurchaseReceipt productReceipt, Action<ADJPVerificationState> resultCallback)
        {
            if (purchaseEventArgs != null)
            {
                string productID = purchaseEventArgs.purchasedProduct.definition.id;
                string transactionID = purchaseEventArgs.purchasedProduct.transactionID;
                string currencyCode = purchaseEventArgs.purchasedProduct.metadata.isoCurrencyCode;
                double price = decimal.ToDouble(purchaseEventArgs.purchasedProduct.metadata.localizedPrice);
                AdjustPurchase.TrackPurchase(purchaseEventArgs, (verificationInfo) => {
                    this.SendAdjustEvent(verificationInfo, productID, transactionID, currencyCode, price);
                    resultCallback?.Invoke(verificationInfo.verificationState);
                });
            }
        }

        private void SendAdjustEvent(ADJPVerificationInfo verificationInfo, string productID, string transactionID, string currencyCode, double price)
        {
            Debug.Log($"ProcessReceipt: {verificationInfo}");
            AdPlayPrefs.HasPayingUser = true;
            MaxSdk.SetVariable("hasPayingUser", AdPlayPrefs.HasPayingUser.ToString());

            var adjEvent = new AdjustEvent("revenueevent");
            adjEvent.setRevenue(price, currencyCode);
            adjEvent.setTransactionId(transactionID);
            Adjust.trackEvent(adjEvent);
        }

        public void BuyRemoveAds(Action<int, string> buyResult)
        {
            this.BuyProductID(kProductID_RemoveAds, buyResult);
        }
        
        public string GetPriceInfo(string productCode)
        {
            if (priceInfoList != null && priceInfoList.Count > 0)
            {
                if (priceInfoList.ContainsKey(productCode))
                {
                    return priceInfoList[productCode];
                }
            }
            
            return "";
        }

    }
}
