/*
 * Event payload for an input release, flagging whether it counts as a shot.
 */
namespace Events
{
    public class OnInputReleaseParam : EventParamType
    {
        public bool IsShot;

        public OnInputReleaseParam(bool isShot)
        {
            IsShot = isShot;
        }
    }
}
