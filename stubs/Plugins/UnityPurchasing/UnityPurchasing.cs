// Stand-in for Unity IAP (UnityEngine.Purchasing): opens the store for a listener. A purchase is
// declined unless the module pays purchases; a paid one gets a transaction and a receipt and stays
// pending until the game confirms it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.Products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            // Opens at once with every product, unlike Unity IAP, which waits for the store and
            // fails only when none of the products is available there.
            listener.OnInitialized(new Store(listener, builder.Products), new Extensions());
        }

        private class Extensions : IExtensionProvider
        {
        }

        private class Store : IStoreController
        {
            private readonly IStoreListener _listener;
            private readonly List<Product> _pending = new List<Product>();

            public Store(IStoreListener listener, List<Product> products)
            {
                _listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(string productId)
            {
                var product = products.WithID(productId);
                if (product == null)
                {
                    _listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                    return;
                }

                if (_pending.Contains(product))
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
                    return;
                }

                // Payment is settled by the module's paysPurchases switch with no store UI, unlike
                // Unity IAP, which asks the player through the store.
                if (!StandardPurchasingModule.Instance().paysPurchases)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }

                product.transactionID = Guid.NewGuid().ToString("N");
                product.receipt = string.Format("{{\"Store\":\"LocalStore\",\"TransactionID\":\"{0}\",\"Payload\":\"{1}\"}}", product.transactionID, productId);
                if (_listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
                {
                    _pending.Add(product);
                }
            }

            public void ConfirmPendingPurchase(Product product)
            {
                _pending.Remove(product);
            }
        }
    }
}
