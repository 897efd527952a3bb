// Stand-in for the SendBird chat SDK: the error a request ended with.
using System;

namespace SendBird
{
    public class SendBirdException : Exception
    {
        internal const int InvalidInitialization = 800100;
        internal const int InvalidParameter = 800110;
        internal const int ConnectionRequired = 800101;
        internal const int NotAMember = 900020;

        internal SendBirdException(int code, string message) : base(message)
        {
            Code = code;
        }

        public int Code { get; private set; }

        internal static SendBirdException NotConnected()
        {
            return new SendBirdException(ConnectionRequired, "Connect before this request.");
        }
    }
}
