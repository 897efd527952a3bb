/*
 * Dispatcher contract for handler objects and for protobuf messages that are pushed in and polled
 * out.
 */
using Google.Protobuf;

namespace Net.Dispatcher
{
    public interface IDispatcher
    {
        void RegisterHandler(object target);

        void ClearAllHandlers();

        void PushMessage(IMessage message);

        void PollMessage(bool single);
    }
}
