/*
 * Notification kinds, from battery and ELO match refills to cube, enticement and schedule-reset
 * notices.
 */
namespace Notification
{
    public enum Types
    {
        OnBatteryCharged,
        BatteryIsFull,
        OnWinELOMatchRefilled,
        WinELOMatchIsFull,
        OnMakeCubeRefilled,
        MakeCubeIsFull,
        WhyNotMakeCube,
        EnticeUser,
        EnticeUser24,
        ResetSchedule,
    }
}
