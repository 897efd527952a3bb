/*
 * Event payload naming an actor serial with the AttackType of its special attack.
 */
using Common.Types;

namespace Events
{
    public class OnSpecialAttackParam : EventParamType
    {
        public int Serial;
        public AttackType Type;
    }
}
