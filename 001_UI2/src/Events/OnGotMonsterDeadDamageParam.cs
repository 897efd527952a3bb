/*
 * Event payload with max HP, current HP and damage, set in that constructor order.
 */
namespace Events
{
    public class OnGotMonsterDeadDamageParam : EventParamType
    {
        public int MaxHp;
        public int CurrentHp;
        public int Damage;

        public OnGotMonsterDeadDamageParam(int maxHp, int currentHp, int damage)
        {
            MaxHp = maxHp;
            CurrentHp = currentHp;
            Damage = damage;
        }
    }
}
