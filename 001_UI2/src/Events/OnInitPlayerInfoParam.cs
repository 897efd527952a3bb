/*
 * Event payload wrapping the LoginInfoModel used to initialize player info.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnInitPlayerInfoParam : EventParamType
    {
        public LoginInfoModel LoginInfo;

        public OnInitPlayerInfoParam(LoginInfoModel loginInfo)
        {
            LoginInfo = loginInfo;
        }
    }
}
