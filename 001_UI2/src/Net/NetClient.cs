/*
 * Owns one TCP session for the protocol's framed messages. Connect opens a socket and, on success,
 * starts a background Receive loop that pushes each decoded message into the dispatcher. Send
 * writes frames through a buffered stream, and CloseSocket and Cleanup drop the session.
 * _tcpClient and _writer are the shared state and are only touched under _lock. Comparing
 * _tcpClient with the client a task started on tells Connect and Receive whether their session is
 * still the current one.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using Dratavex.Network.Protocol;
using Google.Protobuf;
using Net.Dispatcher;

namespace Net
{
    /// <summary>
    /// The session to the game server. Messages read from the socket are handed to the dispatcher
    /// from a background task, and a connection lost while open is handed on as SessionClosed.
    /// </summary>
    public class NetClient : INetSender
    {
        private readonly IDispatcher _dispatcher;
        /// <summary>
        /// Guards _tcpClient and _writer, which both the caller's thread and the receive task
        /// touch.
        /// </summary>
        private readonly object _lock = new object();
        private TcpClient _tcpClient;
        /// <summary>
        /// Buffered wrapper over the socket stream. It is non-null exactly while a session is open,
        /// which is what IsConnected reports.
        /// </summary>
        private Stream _writer;

        private NetClient(IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public static NetClient Create(IDispatcher dispatcher)
        {
            return new NetClient(dispatcher);
        }

        public bool IsConnected
        {
            get
            {
                lock (_lock)
                {
                    return _writer != null;
                }
            }
        }

        public async Task<ConnectResult> Connect(string host, int port)
        {
            // Published before the await, so a CloseSocket during the attempt closes this client
            // and makes the later check fail.
            var tcpClient = new TcpClient();
            lock (_lock)
            {
                _tcpClient = tcpClient;
            }

            try
            {
                await tcpClient.ConnectAsync(host, port);
            }
            catch (SocketException e)
            {
                // Only a refused connection maps to Refused; every other socket error is Failed.
                return e.SocketErrorCode == SocketError.ConnectionRefused ? ConnectResult.Refused : ConnectResult.Failed;
            }
            catch (ObjectDisposedException)
            {
                return ConnectResult.Failed;
            }

            NetworkStream stream;
            lock (_lock)
            {
                // CloseSocket or a newer Connect has given this attempt up.
                if (_tcpClient != tcpClient)
                {
                    tcpClient.Close();
                    return ConnectResult.Failed;
                }
                stream = tcpClient.GetStream();
                _writer = new BufferedStream(stream);
            }
            // The receive loop runs on the thread pool and is not awaited, so PushMessage is
            // called off the caller's thread.
            _ = Task.Run(() => Receive(tcpClient, stream));
            return ConnectResult.Success;
        }

        /// <summary>
        /// Unflushed messages go out with the next flushed one. Nothing is sent without a session.
        /// </summary>
        public void Send(IMessage message, bool flush)
        {
            lock (_lock)
            {
                if (_writer == null)
                {
                    return;
                }
                // Writing under the lock keeps frames from different threads whole and in order,
                // and keeps Close from clearing the stream mid-frame.
                MessageFrame.Write(_writer, message);
                if (flush)
                {
                    _writer.Flush();
                }
            }
        }

        /// <summary>
        /// Completes synchronously. No SessionClosed is pushed, because the receive loop sees that
        /// its client was replaced and returns quietly.
        /// </summary>
        public Task CloseSocket()
        {
            lock (_lock)
            {
                Close();
            }
            return Task.CompletedTask;
        }

        public Task Cleanup()
        {
            return CloseSocket();
        }

        private async Task Receive(TcpClient tcpClient, Stream stream)
        {
            try
            {
                IMessage message;
                // Loops until ReadAsync returns null. The exceptions listed below also end the
                // loop: the stream failing, being closed, or holding a bad frame.
                while ((message = await MessageFrame.ReadAsync(stream)) != null)
                {
                    _dispatcher.PushMessage(message);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidProtocolBufferException)
            {
            }

            lock (_lock)
            {
                // Only the still-current session reports its loss. A session closed by CloseSocket
                // or replaced by a newer Connect ends silently.
                if (_tcpClient != tcpClient)
                {
                    return;
                }
                Close();
            }
            // Pushed outside the lock and after the state is cleared, so handlers already see
            // IsConnected as false.
            _dispatcher.PushMessage(new SessionClosed());
        }

        /// <summary>
        /// The caller must hold _lock. Calling it with nothing open just clears fields that are
        /// already null.
        /// </summary>
        private void Close()
        {
            if (_tcpClient != null)
            {
                _tcpClient.Close();
            }
            _tcpClient = null;
            _writer = null;
        }
    }
}
