// Stand-in for Unity IAP (UnityEngine.Purchasing): the products that the store is opened with.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ConfigurationBuilder
    {
        internal readonly List<Product> Products = new List<Product>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules are ignored here, unlike Unity IAP, which builds the store from them.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (Products.Find(p => p.definition.id == id) == null)
            {
                Products.Add(new Product(new ProductDefinition(id, type)));
            }

            return this;
        }
    }
}
