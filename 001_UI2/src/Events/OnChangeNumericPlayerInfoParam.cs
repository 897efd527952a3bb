/*
 * Event payload wrapping a NumericPlayerInfoModel when the numeric player info changes.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnChangeNumericPlayerInfoParam : EventParamType
    {
        public NumericPlayerInfoModel NumericPlayerInfo;

        public OnChangeNumericPlayerInfoParam(NumericPlayerInfoModel numericPlayerInfo)
        {
            NumericPlayerInfo = numericPlayerInfo;
        }
    }
}
