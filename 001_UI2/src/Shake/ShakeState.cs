/*
 * Phases of a shake: fading in, sustained, fading out, or inactive.
 */
namespace Shake
{
    public enum ShakeState
    {
        FadingIn,
        Sustained,
        FadingOut,
        Inactive,
    }
}
