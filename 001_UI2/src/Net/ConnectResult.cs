/*
 * Outcome of a connect attempt: success, refused, or any other failure.
 */
namespace Net
{
    public enum ConnectResult
    {
        Success,
        Refused,
        Failed,
    }
}
