/*
 * Event payload for arena waiting, with a long Pid and an integer error code.
 */
namespace Events
{
    public class OnWaitingArenaParam : EventParamType
    {
        public long Pid;
        public int ErrorCode;

        public OnWaitingArenaParam(long pid, int errorCode)
        {
            Pid = pid;
            ErrorCode = errorCode;
        }
    }
}
