// Stand-in for the SendBird chat SDK: connects the player to a chat service kept in memory on this
// machine.
namespace SendBird
{
    public static class SendBirdClient
    {
        public delegate void ConnectHandler(User user, SendBirdException e);

        public delegate void UserInfoUpdateHandler(SendBirdException e);

        internal static User CurrentUser { get; private set; }

        private static string _appId;

        /// <summary>
        /// Starts the client for an application; it connects only once started.
        /// </summary>
        public static bool Init(string appId)
        {
            _appId = appId;
            return !string.IsNullOrEmpty(appId);
        }

        public static void Connect(string userId, ConnectHandler handler)
        {
            if (string.IsNullOrEmpty(_appId))
            {
                handler(null, new SendBirdException(SendBirdException.InvalidInitialization, "Init the client before connecting."));
                return;
            }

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
