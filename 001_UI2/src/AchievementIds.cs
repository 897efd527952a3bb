/*
 * Holds achievement identifiers as string constants, so callers can refer to each achievement by a
 * readable name instead of its opaque identifier string.
 */
using UnityEngine;

/// <summary>
/// Const values are copied into every assembly that references them when it is compiled, so a
/// changed identifier takes effect there only after that assembly is rebuilt.
/// </summary>
public static class AchievementIds {
    /// <summary>
    /// The members follow no numeric or alphabetical order, so look an identifier up by its name
    /// and not by its position.
    /// </summary>
    public const string achievement_collect_15_skills = "CgkI-KbC9-oMEAIQDA";
    public const string achievement_collect_10_skills = "CgkI-KbC9-oMEAIQCw";
    public const string achievement_hello = "CgkI-KbC9-oMEAIQFw";
    public const string achievement_win = "CgkI-KbC9-oMEAIQAw";
    public const string achievement_achieve_player_level_5 = "CgkI-KbC9-oMEAIQFQ";
    public const string achievement_collect_10_monsters = "CgkI-KbC9-oMEAIQCQ";
    public const string achievement_kill_1000_monsters = "CgkI-KbC9-oMEAIQCA";
    public const string achievement_collect_15_monsters = "CgkI-KbC9-oMEAIQCg";
    public const string achievement_collect_10000_gold = "CgkI-KbC9-oMEAIQDQ";
    public const string achievement_collect_100000_elixir = "CgkI-KbC9-oMEAIQEA";
    public const string achievement_achieve_player_level_7 = "CgkI-KbC9-oMEAIQFg";
    public const string achievement_collect_100000_gold = "CgkI-KbC9-oMEAIQDg";
    public const string achievement_kill_100_monsters = "CgkI-KbC9-oMEAIQBw";
    public const string achievement_collect_10000_elixir = "CgkI-KbC9-oMEAIQDw";
    public const string achievement_achieve_player_level_3 = "CgkI-KbC9-oMEAIQFA";
    public const string achievement_kill_10_monsters = "CgkI-KbC9-oMEAIQBg";
    public const string achievement_lose = "CgkI-KbC9-oMEAIQBA";
    public const string achievement_kill_5_monsters = "CgkI-KbC9-oMEAIQBQ";
}
