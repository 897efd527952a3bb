/*
 * Event payload naming a monster by serial with the AttackType of its acceleration.
 */
using Common.Types;

namespace Events
{
    public class OnMonsterAccelerationParam : EventParamType
    {
        public int Serial;
        public AttackType Type;

        public OnMonsterAccelerationParam(int serial, AttackType type)
        {
            Serial = serial;
            Type = type;
        }
    }
}
