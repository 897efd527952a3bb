/*
 * Bot difficulty levels; Undefined is -1 and None is 0, both below Entertaining.
 */
namespace Common.Types
{
    public enum BotDifficultyType
    {
        Undefined = -1,
        None = 0,
        Entertaining = 1,
        Easy = 2,
        Easy2 = 3,
        Normal = 4,
        Normal2 = 5,
        Hard = 6,
        Hard2 = 7,
        God = 8,
    }
}
