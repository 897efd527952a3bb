/*
 * Event payload setting the current actor: its team, its serial, and an AutoSetting flag for how
 * the selection was made.
 */
using Common.Types;

namespace Events
{
    public class OnSetCurrentActorParam : EventParamType
    {
        public TeamType Team;
        public int Serial;
        public bool AutoSetting;

        public OnSetCurrentActorParam(TeamType team, int serial, bool autoSetting)
        {
            Team = team;
            Serial = serial;
            AutoSetting = autoSetting;
        }
    }
}
