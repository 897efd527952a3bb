/*
 * Network session contract: connect to a host and port, send protobuf messages, close the socket
 * and clean up.
 */
using System.Threading.Tasks;
using Google.Protobuf;

namespace Net
{
    public interface INetSender
    {
        bool IsConnected { get; }

        Task<ConnectResult> Connect(string host, int port);

        void Send(IMessage message, bool flush);

        Task CloseSocket();

        Task Cleanup();
    }
}
