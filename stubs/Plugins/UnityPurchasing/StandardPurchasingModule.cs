// Stand-in for Unity IAP (UnityEngine.Purchasing): the store module. It declines every payment;
// only a test may set paysPurchases to have purchases paid.
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public bool paysPurchases { get; set; }

        public static StandardPurchasingModule Instance()
        {
            return _instance;
        }
    }
}
