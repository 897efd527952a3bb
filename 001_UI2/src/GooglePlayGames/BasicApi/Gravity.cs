/*
 * Explicit, non-sequential values fix each member's integer. For example, (int)Gravity.BOTTOM is
 * 80.
 */
namespace GooglePlayGames.BasicApi
{
    public enum Gravity
    {
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1,
    }
}
