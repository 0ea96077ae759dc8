// Stand-in for the store (Unity IAP, UnityEngine.Purchasing), which can't be had here. It answers
// unpaid: every purchase ends in OnPurchaseFailed. Only a test's own call to StoreStandIn.PayForTest
// marks a product paid, and then its purchase goes to ProcessPurchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;
        public string isoCurrencyCode;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        internal readonly List<Product> products = new List<Product>();

        public Product WithID(string id)
        {
            return products.Find(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is ignored here, unlike Unity IAP. Only the id is kept.
            ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers OnInitialized with one product for each id added.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreStandIn store = new StoreStandIn { listener = listener };
            foreach (string id in builder.ids)
            {
                store.products.products.Add(new Product
                {
                    definition = new ProductDefinition { id = id, storeSpecificId = id },
                    metadata = new ProductMetadata { localizedPrice = 0m, isoCurrencyCode = string.Empty },
                    availableToPurchase = true
                });
            }
            StoreStandIn.Offered = builder.ids;
            // Unity IAP answers only after reaching the store. Here OnInitialized is called before
            // Initialize returns, with every product at price 0 and no currency code.
            listener.OnInitialized(store, store);
        }
    }

    public class StoreStandIn : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// <summary>The ids of the products that the last Initialize offered.</summary>
        public static List<string> Offered = new List<string>();

        private static readonly HashSet<string> paid = new HashSet<string>();

        internal IStoreListener listener;

        public ProductCollection products { get; } = new ProductCollection();

        /// <summary>For a test's own use only: from now on this product's purchases are paid.</summary>
        public static void PayForTest(string productId)
        {
            paid.Add(productId);
        }

        public void InitiatePurchase(Product product)
        {
            if (paid.Contains(product.definition.id))
            {
                // The returned PurchaseProcessingResult is dropped. Unity IAP keeps a Pending
                // purchase and delivers it again later; here Pending and Complete end the same
                // way.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            // Any extension type asked for gets this same object, and the cast throws for a type
            // it does not implement. Unity IAP returns the extension that the store itself
            // provides.
            return (T)(object)this;
        }

        /// <summary>There is never anything to restore.</summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            callback(true);
        }

        internal static void Reset()
        {
            Offered = new List<string>();
            paid.Clear();
        }
    }
}
