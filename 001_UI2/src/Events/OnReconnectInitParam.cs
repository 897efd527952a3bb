/*
 * Event payload wrapping the LoginInfoModel used to reinitialize after reconnecting.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnReconnectInitParam : EventParamType
    {
        public LoginInfoModel Model;

        public OnReconnectInitParam(LoginInfoModel model)
        {
            Model = model;
        }
    }
}
