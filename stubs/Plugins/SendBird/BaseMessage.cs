// Stand-in for the SendBird chat SDK: a message of a channel.
namespace SendBird
{
    public class BaseMessage
    {
    }
}
