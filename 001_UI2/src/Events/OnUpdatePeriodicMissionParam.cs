/*
 * Event payload wrapping a PeriodicMissionModel for a periodic mission update.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnUpdatePeriodicMissionParam : EventParamType
    {
        public PeriodicMissionModel PeriodicMission;

        public OnUpdatePeriodicMissionParam(PeriodicMissionModel periodicMission)
        {
            PeriodicMission = periodicMission;
        }
    }
}
