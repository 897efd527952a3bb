/*
 * Event payload saying whether a team's rage mode is active.
 */
using Common.Types;

namespace Events
{
    public class OnRageModeParam : EventParamType
    {
        public TeamType Team;
        public bool Active;
    }
}
