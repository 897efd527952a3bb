// Stand-in for the SendBird chat SDK: connects the player to a chat service kept in memory on this
// machine.
namespace SendBird
{
    public static class SendBirdClient
    {
        public delegate void ConnectHandler(User user, SendBirdException e);

        public delegate void UserInfoUpdateHandler(SendBirdException e);

        internal static User CurrentUser { get; private set; }

        public static void Connect(string userId, ConnectHandler handler)
        {
            if (string.IsNullOrEmpty(userId))
            {
                handler(null, new SendBirdException(SendBirdException.InvalidParameter, "The user id is empty."));
                return;
            }

            CurrentUser = new User(userId);
            handler(CurrentUser, null);
        }

        public static void UpdateCurrentUserInfo(string nickname, string profileUrl, UserInfoUpdateHandler handler)
        {
            if (CurrentUser == null)
            {
                handler(SendBirdException.NotConnected());
                return;
            }

            handler(null);
        }
    }
}
