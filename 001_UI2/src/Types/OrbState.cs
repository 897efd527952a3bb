/*
 * Orb states: locked, unlocking or opened.
 */
namespace Types
{
    public enum OrbState
    {
        Locked,
        Unlocking,
        Opened,
    }
}
