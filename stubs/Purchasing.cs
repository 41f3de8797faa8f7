// Stand-in for the in-app purchase SDK (UnityEngine.Purchasing) that UnityIAP calls: a store that holds the
// configured products and answers unpaid. Only a test's own call to ApproveNextPurchase lets one purchase
// through to ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, ProductUnavailable, UserCancelled }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new();
    }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class GooglePlay { public const string Name = "GooglePlay"; }

    /// <summary>Store-specific identifiers, by store name.</summary>
    public class IDs : IEnumerable
    {
        internal readonly Dictionary<string, string> byStore = new();
        public void Add(string id, string store) => byStore[store] = id;
        public IEnumerator GetEnumerator() => byStore.GetEnumerator();
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs = null)
        {
            var storeSpecificId = storeIDs?.byStore.GetValueOrDefault(Application.platform == RuntimePlatform.Android ? GooglePlay.Name : AppleAppStore.Name);
            products.all.Add(new Product { definition = new ProductDefinition { id = id, type = type, storeSpecificId = storeSpecificId ?? id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool approveNext;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products);
            // The listener is told at once, inside this call, about every configured product;
            // Unity IAP reports initialization later and can fail it through OnInitializeFailed,
            // which this stub never calls.
            listener.OnInitialized(store, store);
        }

        /// <summary>For tests only: the next purchase is paid.</summary>
        public static void ApproveNextPurchase() => approveNext = true;

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }

            public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public void InitiatePurchase(Product product)
            {
                // Each purchase ends inside this call, and one that is not approved is declined as
                // PaymentDeclined, while Unity IAP waits for the store's answer.
                if (approveNext) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                approveNext = false;
            }

            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

            // Nothing was ever paid here, so there is nothing to restore.
            public void RestoreTransactions(Action<bool> callback) => callback(true);
        }
    }
}
