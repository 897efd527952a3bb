/*
 * Kinds of ELO match: Normal and three Elixir variants, numbered 0 to 3.
 */
namespace Types
{
    public enum EloMatchType
    {
        Normal,
        Elixir_1,
        Elixir_2,
        Elixir_3,
    }
}
