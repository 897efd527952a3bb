/*
 * Names the two tooltip table kinds: summoner and monster.
 */
namespace Common.StaticData.Tooltip
{
    public enum TableType
    {
        Summoner,
        Monster,
    }
}
