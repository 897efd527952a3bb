// Stand-in for the Android local notifications plug-in: the small icons it can show.
namespace Notification
{
    public enum AndroidIcon
    {
        Message,
    }
}
