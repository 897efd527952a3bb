/*
 * Event payload for a turn change: team, skip flag, turn serial and next MP change.
 */
using Common.Types;

namespace Events
{
    public class OnChangeTurnParam : EventParamType
    {
        public TeamType Team;
        public bool SkipTurn;
        public int CurrentTurnSerial;
        public int NextTurnChangeMpAmount;
    }
}
