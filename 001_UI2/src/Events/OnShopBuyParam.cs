/*
 * Event payload wrapping the ShopBuyResponseModel of a shop purchase.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnShopBuyParam : EventParamType
    {
        public ShopBuyResponseModel Result;

        public OnShopBuyParam(ShopBuyResponseModel result)
        {
            Result = result;
        }
    }
}
