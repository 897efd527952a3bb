/*
 * Event payload for an MP change: new and maximum MP, delta and reason.
 */
using Common.Types;

namespace Events
{
    public class OnChangeMpParam : EventParamType
    {
        public int Mp;
        public int MaxMp;
        public int Delta;
        public ChangeMpReason Reason;
    }
}
