/*
 * Event payload carrying an Actor.BaseInfo for actor initialization.
 */
namespace Events
{
    public class OnInitActorParam : EventParamType
    {
        public Actor.BaseInfo Info;
    }
}
