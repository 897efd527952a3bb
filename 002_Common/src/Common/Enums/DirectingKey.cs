namespace Common.Enums
{
    /// <summary>
    /// Numbered variants of a directing animation.
    /// </summary>
    public enum DirectingKey
    {
        Zero,
        One,
        Two,
        Three,
        Four,
    }
}
