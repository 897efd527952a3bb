/*
 * Event payload with a stage's outcome: win flag, Elo change, damage rate achievements, elixir,
 * gold, disc capsule and empty cube rewards.
 */
namespace Events
{
    public class OnStageResultParam : EventParamType
    {
        public bool IsWin;
        public int EloDelta;
        public int AchievedDamageRateCount;
        public int AchievedDamageRateElixir;
        public int Elixir;
        public int Gold;
        public int DiscCapsuleId;
        public int DiscCapsuleCount;
        public int EmptyCubeCount;
    }
}
