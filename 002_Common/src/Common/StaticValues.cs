/*
 * Fixed game values; the SUMMONER static actor has value 1.
 */
namespace Common
{
    public static class StaticValues
    {
        public enum StaticActors
        {
            SUMMONER = 1,
        }
    }
}
