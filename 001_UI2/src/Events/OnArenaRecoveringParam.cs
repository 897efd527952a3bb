/*
 * Event payload telling handlers whether arena recovery has ended.
 */
namespace Events
{
    public class OnArenaRecoveringParam : EventParamType
    {
        public bool Ended;

        public OnArenaRecoveringParam(bool ended)
        {
            Ended = ended;
        }
    }
}
