/*
 * Holds a leaderboard identifier as a compile-time string constant.
 */
using UnityEngine;

public static class GPGSIds {
    public const string leaderboard_elo = "CgkInri9sd8WEAIQAQ";
}
