/*
 * Event payload for a failed cash purchase, telling whether it failed before or after the purchase
 * step and carrying the error text.
 */
namespace Events
{
    public class OnShopCashBuyFailedParam : EventParamType
    {
        public enum ResultType
        {
            BeforePurchase,
            AfterPurchase,
        }

        public ResultType Result;
        public string ErrorText;

        public OnShopCashBuyFailedParam(ResultType result, string errorText)
        {
            Result = result;
            ErrorText = errorText;
        }
    }
}
