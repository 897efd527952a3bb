/*
 * Event payload for the turn timer, giving remaining and limit seconds and the team being timed;
 * e.g. 10 remaining of 30 means a third is left.
 */
using Common.Types;

namespace Events
{
    public class OnChangeTurnRemainTimeParam : EventParamType
    {
        public int RemainSecond;
        public int LimitSecond;
        public TeamType TeamType;

        public OnChangeTurnRemainTimeParam(int remainSecond, int limitSecond, TeamType teamType)
        {
            RemainSecond = remainSecond;
            LimitSecond = limitSecond;
            TeamType = teamType;
        }
    }
}
