namespace Common.Constants
{
    /// <summary>
    /// The serials that stand for each team's trap skills, which have no caster of their own.
    /// </summary>
    public static class Skill
    {
        public const int BlackTeamDummySerial = -1;
        public const int WhiteTeamDummySerial = -2;
    }
}
