/*
 * Enumerates mission condition kinds, either Normal or OnlyFail.
 */
namespace Mission
{
    public enum ConditionType
    {
        Normal,
        OnlyFail,
    }
}
