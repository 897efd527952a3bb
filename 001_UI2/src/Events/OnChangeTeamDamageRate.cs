/*
 * Event payload carrying a team's new damage rate as a float.
 */
namespace Events
{
    public class OnChangeTeamDamageRate : EventParamType
    {
        public float DamageRate;

        public OnChangeTeamDamageRate(float damageRate)
        {
            DamageRate = damageRate;
        }
    }
}
