/*
 * Event payload naming the team that won when a stage ends.
 */
using Common.Types;

namespace Events
{
    public class OnStageEndParam : EventParamType
    {
        public TeamType WonTeam;
    }
}
