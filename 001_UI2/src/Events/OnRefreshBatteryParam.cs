/*
 * Event payload wrapping a BatteryModel so handlers can refresh battery state.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnRefreshBatteryParam : EventParamType
    {
        public BatteryModel BatteryModel;

        public OnRefreshBatteryParam(BatteryModel batteryModel)
        {
            BatteryModel = batteryModel;
        }
    }
}
