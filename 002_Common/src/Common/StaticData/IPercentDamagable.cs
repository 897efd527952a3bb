/*
 * Gives separate percent damage values against actors and against summoners.
 */
namespace Common.StaticData
{
    public interface IPercentDamagable
    {
        float GetPercentDamageForActor();
        float GetPercentDamageForSummoner();
    }
}
