namespace Types
{
    /// <summary>
    /// The parts of a revive capsule model, named like its renderers. Head stands for the summoner
    /// and the others for the monster in that position.
    /// </summary>
    public enum ReviveCapsuleIndex
    {
        Head,
        One,
        Two,
        Three,
        Four,
    }
}
