/*
 * Gives the max hp of an actor or of a minion.
 */
namespace Rule
{
    public interface IStatusController
    {
        float GetMaxHp(Actor actor);
        float GetMaxHp(Minion minion);
    }
}
