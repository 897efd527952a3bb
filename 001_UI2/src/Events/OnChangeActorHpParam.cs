/*
 * Event payload with an actor's current, maximum and delta HP and shield.
 */
namespace Events
{
    public class OnChangeActorHpParam : EventParamType
    {
        public int Serial;
        public int Current;
        public int DeltaHp;
        public int Max;
        public int Shield;
        public int DeltaShield;
    }
}
