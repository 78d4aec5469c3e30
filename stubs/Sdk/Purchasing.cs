// Stand-in for Unity Purchasing (UnityEngine.Purchasing) and the store's billing service behind
// it. Initialize answers OnInitialized at once with the configured products, each priced $2.99.
// The billing service answers unpaid: every purchase fails as PaymentDeclined unless a test's
// own call (UnityPurchasing.ApproveNextPayment) says that the next payment goes through; a paid
// purchase comes to ProcessPurchase with a transaction ID and the store's receipt, and the
// products bought are delivered again when Apple's RestoreTransactions is called.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// The modules passed in are ignored in this stub and only the products added later are
        /// kept, unlike Unity Purchasing, whose builder takes its store configuration from the
        /// module.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedPriceString = "$2.99", isoCurrencyCode = "USD";
        public decimal localizedPrice = 2.99m;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public string transactionID, receipt;
    }

    public class ProductCollection
    {
        public Product[] all;

        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public static class UnityPurchasing
    {
        private static bool approved;
        private static string approvedReceipt;
        private static int transactions;
        /// <summary>The products bought on the store's account: they survive a restart.</summary>
        private static List<string> owned = new List<string>();

        /// <summary>Test only: the next payment goes through, with the store's receipt for it, or
        /// with the receipt given.</summary>
        public static void ApproveNextPayment(string receipt = null)
        {
            approved = true;
            approvedReceipt = receipt;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else
                listener.OnInitialized(new Store(listener, builder.products), new Store(listener, builder.products));
        }

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener listener;

            public ProductCollection products { get; }

            public Store(IStoreListener listener, List<ProductDefinition> definitions)
            {
                this.listener = listener;
                products = new ProductCollection { all = definitions.Select(d => new Product { definition = d }).ToArray() };
            }

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                bool paid = approved;
                approved = false;
                if (product == null)
                    listener.OnPurchaseFailed(new Product { definition = new ProductDefinition { id = productId, storeSpecificId = productId } }, PurchaseFailureReason.ProductUnavailable);
                else if (!paid)
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                else
                {
                    // Every product type is recorded as owned, consumables included, so
                    // RestoreTransactions delivers consumables again here, unlike Apple's restore,
                    // which returns only non-consumables and subscriptions.
                    owned.Add(productId);
                    Deliver(product, approvedReceipt);
                }
            }

            /// <summary>
            /// Whatever extension type is asked for, this same store answers it, on any platform; a
            /// type the store does not implement throws InvalidCastException here.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

            public void RestoreTransactions(Action<bool> callback)
            {
                foreach (Product product in products.all.Where(p => owned.Contains(p.definition.id)))
                    Deliver(product, null);
                callback(true);
            }

            private void Deliver(Product product, string receipt)
            {
                product.transactionID = "TX" + ++transactions;
                product.receipt = receipt ?? JsonSerializer.Serialize(new
                {
                    Store = Application.platform == RuntimePlatform.IPhonePlayer ? "AppleAppStore" : "GooglePlay",
                    TransactionID = product.transactionID,
                    Payload = JsonSerializer.Serialize(new { productId = product.definition.storeSpecificId, orderId = product.transactionID })
                });
                // The listener's result is ignored in this stub: in Unity Purchasing, Pending
                // leaves the transaction open until ConfirmPendingPurchase and delivers it again
                // at the next initialization.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string transactionID { get; }
        string productID { get; }
    }
}
