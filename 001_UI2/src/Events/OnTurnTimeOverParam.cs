/*
 * Event payload for a turn running out of time: the penalty interval in seconds, the HP delta, and
 * the team concerned.
 */
using Common.Types;

namespace Events
{
    public class OnTurnTimeOverParam : EventParamType
    {
        public int PenaltyIntervalSeconds;
        public int DeltaHp;
        public TeamType TeamType;

        public OnTurnTimeOverParam(int penaltyIntervalSeconds, int deltaHp, TeamType teamType)
        {
            PenaltyIntervalSeconds = penaltyIntervalSeconds;
            DeltaHp = deltaHp;
            TeamType = teamType;
        }
    }
}
