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
    }
}
