/*
 * Mission types; the only value is fixed at 3.
 */
namespace Types
{
    public enum MissionType
    {
        DownloadGooglePlayAccount = 3,
    }
}
