// Stand-in for the SendBird chat SDK: a chat user.
namespace SendBird
{
    public class User
    {
        internal User(string userId)
        {
            UserId = userId;
        }

        public string UserId { get; private set; }

        public string Nickname { get; internal set; }

        public string ProfileUrl { get; internal set; }
    }
}
