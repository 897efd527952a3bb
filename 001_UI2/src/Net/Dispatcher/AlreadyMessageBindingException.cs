using System;

namespace Net.Dispatcher
{
    /// <summary>
    /// The message is the name of the message type that was already bound.
    /// </summary>
    public class AlreadyMessageBindingException : Exception
    {
        public AlreadyMessageBindingException(string messageType)
            : base(messageType)
        {
        }
    }
}
