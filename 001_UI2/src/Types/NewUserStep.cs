/*
 * Ordered steps of a new user's first run, with None at 0 and Max last.
 */
namespace Types
{
    public enum NewUserStep
    {
        None,
        BeginBundleDownload,
        CompleteBundleDownload,
        Login,
        LobbyEnter,
        Max,
    }
}
