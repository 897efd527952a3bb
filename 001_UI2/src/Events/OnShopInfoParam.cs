/*
 * Event payload wrapping the ShopListResponseModel for the shop listing.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnShopInfoParam : EventParamType
    {
        public ShopListResponseModel Result;

        public OnShopInfoParam(ShopListResponseModel result)
        {
            Result = result;
        }
    }
}
