/// <summary>
/// Turns an account number into the code shown to the player: the number multiplied by an odd
/// constant (a one-to-one map on 64 bits) and written in base 36.
/// </summary>
public static class NumberObfuscator
{
    private const ulong Multiplier = 0x9E3779B97F4A7C15UL;
    private const string Digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

    public static string Obfuscate(ulong number)
    {
        ulong value = unchecked(number * Multiplier);
        var builder = new System.Text.StringBuilder();
        do
        {
            builder.Insert(0, Digits[(int)(value % 36)]);
            value /= 36;
        }
        while (value > 0);
        return builder.ToString();
    }
}
