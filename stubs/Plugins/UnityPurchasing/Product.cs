// Stand-in for Unity IAP (UnityEngine.Purchasing): a product of the store, and the receipt of its
// purchase once paid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }

        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        /// <summary>
        /// Stays empty here, unlike Unity IAP, which fills it with the store's price for the
        /// player's locale.
        /// </summary>
        public string localizedPriceString { get; internal set; } = string.Empty;
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; } = new ProductMetadata();

        public string transactionID { get; internal set; }

        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly List<Product> _products;

        internal ProductCollection(List<Product> products)
        {
            _products = products;
        }

        public Product[] all
        {
            get { return _products.ToArray(); }
        }

        public Product WithID(string id)
        {
            return _products.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }
}
