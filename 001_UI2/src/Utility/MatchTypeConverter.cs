/*
 * Converts arena match types to their string names and converts Elo match types to arena match
 * types.
 */
using Common.Types;

namespace Utility
{
    public class MatchTypeConverter
    {
        /// <summary>
        /// Only the three quest elixir steps get their own names. Every other type, EloNormal
        /// included, maps to "ElixirMatch", so ToString does not reverse ToEnum.
        /// </summary>
        public static string ToString(ArenaMatchType type)
        {
            switch(type)
            {
                case ArenaMatchType.QuestElixir1Step:
                    return "Elixir_1";
                case ArenaMatchType.QuestElixir2Step:
                    return "Elixir_2";
                case ArenaMatchType.QuestElixir3Step:
                    return "Elixir_3";
                default:
                    return "ElixirMatch";
            }
        }

        public static ArenaMatchType ToEnum(Types.EloMatchType type)
        {
            switch(type)
            {
                case Types.EloMatchType.Elixir_1: return ArenaMatchType.QuestElixir1Step;
                case Types.EloMatchType.Elixir_2: return ArenaMatchType.QuestElixir2Step;
                case Types.EloMatchType.Elixir_3: return ArenaMatchType.QuestElixir3Step;
                case Types.EloMatchType.Normal: return ArenaMatchType.EloNormal;
                // Unmapped values return the integer -1 cast to ArenaMatchType.
                default: return (ArenaMatchType)(-1);
            }
        }
    }
}
