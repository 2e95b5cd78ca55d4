// Stand-in for Unity IAP (UnityEngine.Purchasing), in its API's shape, called members only. No
// store is here, so it answers unpaid: every purchase fails as declined and a restore finds
// nothing. Only a test's own Engine.storePays makes it pay; a bought product is then owned,
// and owned non-consumables are restored.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        internal static readonly HashSet<string> owned = new HashSet<string>();

        /// <summary>
        /// Calls OnInitialized at once, before Initialize returns, whereas Unity IAP initializes
        /// asynchronously and reports back later.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public List<Product> products;

            public void InitiatePurchase(string productId)
            {
                var product = products.Find(p => p.definition.id == productId);
                if (!Engine.storePays)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                if (product.definition.type == ProductType.NonConsumable)
                    owned.Add(productId);
                // The listener's returned PurchaseProcessingResult is ignored here. In Unity IAP,
                // a Pending result leaves the transaction open so it is delivered again.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }

            public T GetExtension<T>() where T : IStoreExtension => this is T extension ? extension : default;

            public void RestoreTransactions(Action<bool> callback)
            {
                foreach (var product in products.FindAll(p => owned.Contains(p.definition.id)))
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                callback(true);
            }
        }
    }
}
