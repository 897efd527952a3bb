/*
 * Event payload wrapping the StatusAdsModel result of an ads status query.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnStatusAdsParam : EventParamType
    {
        public StatusAdsModel Result;

        public OnStatusAdsParam(StatusAdsModel result)
        {
            Result = result;
        }
    }
}
