// Stand-in for the SendBird chat SDK: a text message sent by a user.
namespace SendBird
{
    public class UserMessage : BaseMessage
    {
    }
}
