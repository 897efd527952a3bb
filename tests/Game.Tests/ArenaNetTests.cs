/*
 * Exercises the network layer the arena relies on, in which a NetClient created over a
 * MessageDispatcher hands incoming messages to it, and PollMessage delivers them to methods marked
 * BindMessage on registered handlers. Two tests use real sockets, one to a game server started on
 * a free port and one to a bare TcpListener. They poll the dispatcher and run engine frames until
 * a condition holds. The other tests push messages straight into the dispatcher to check dropped
 * messages, duplicate bindings and held messages.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Common.Types;
using Controllers;
using Dratavex.Network.Protocol;
using DynamicInfo;
using Game.Controllers;
using Net;
using Net.Dispatcher;
using UnityEngine;
using Xunit;
using static Game.Tests.LiveLoop;

namespace Game.Tests
{
    public class ArenaNetTests : IDisposable
    {
        public ArenaNetTests()
        {
            // xUnit builds a new instance per test and disposes it afterwards, so each test both
            // starts and ends with a reset engine loop.
            EngineLoop.Reset();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
        }

        /// <summary>
        /// The session controller, sending through the client, is bound to the dispatcher the client
        /// hands the server's messages to, as the arena scene joins them.
        /// </summary>
        [Fact]
        public async Task WhoAmISentToTheGameServerIsAnsweredAndTheSessionControllerTakesThePid()
        {
            int port = FreePort();
            using (var server = StartGameServer(port))
            {
                try
                {
                    MyInfo.Instance.MatchType = ArenaMatchType.StorySingle;
                    var dispatcher = new MessageDispatcher();
                    var client = NetClient.Create(dispatcher);
                    // Registering the controller binds its BindMessage methods on this dispatcher,
                    // and a second handler binding the same message type would throw, as
                    // SecondBindingOfOneMessageTypeThrows shows.
                    dispatcher.RegisterHandler(new SessionController(client));

                    Assert.Equal(ConnectResult.Success, await client.Connect("127.0.0.1", port));
                    // The test expects the same 42 to come back into MyInfo.Instance.Pid through
                    // the session controller.
                    client.Send(new WhoAmI { Pid = 42 }, true);
                    // PollUntil pumps the dispatcher and one engine frame per pass, so the reply
                    // is handled by the PollMessage calls made on this thread.
                    PollUntil(dispatcher, () => MyInfo.Instance.Pid != 0);

                    Assert.Equal(42, MyInfo.Instance.Pid);
                    // float.Epsilon as the lower bound makes an untouched zero fail, so the clock
                    // difference must have been set to something above zero and below 20 seconds.
                    Assert.InRange(FrameController.Instance.ServerUtcDiffSeconds, float.Epsilon, 20f);
                    await client.Cleanup();
                }
                finally
                {
                    // Kill sits in finally so a failed assertion still stops the server before the
                    // using block disposes it.
                    server.Kill();
                }
            }
        }

        [Fact]
        public void MessageWithNoBoundMethodIsDroppedAndTheNextOneDispatched()
        {
            var dispatcher = new MessageDispatcher();
            var receiver = new Receiver();
            dispatcher.RegisterHandler(receiver);

            // Receiver has no BindMessage method for Surrender, so the single PollMessage(false)
            // drops it and goes on to the AuthResponse behind it, leaving Auth with Pid 2.
            dispatcher.PushMessage(new Surrender { Pid = 1 });
            dispatcher.PushMessage(new AuthResponse { Pid = 2 });
            dispatcher.PollMessage(false);

            Assert.Equal(2, receiver.Auth.Pid);
        }

        [Fact]
        public void SecondBindingOfOneMessageTypeThrows()
        {
            var dispatcher = new MessageDispatcher();
            dispatcher.RegisterHandler(new Receiver());

            // Each Receiver binds AuthResponse, WaitForRecovery and SessionClosed, so a second
            // instance clashes with the bindings already held. ClearAllHandlers frees all of them,
            // and the same registration then succeeds.
            Assert.Throws<AlreadyMessageBindingException>(() => dispatcher.RegisterHandler(new Receiver()));

            dispatcher.ClearAllHandlers();
            dispatcher.RegisterHandler(new Receiver());
        }

        [Fact]
        public void HeldMessageKeepsTheOnesAfterItWaitingUntilItsCheckPasses()
        {
            var dispatcher = new MessageDispatcher();
            var receiver = new Receiver { Hold = true };
            dispatcher.RegisterHandler(receiver);

            // With Hold true, CanDispatch returns false, so the poll stops at WaitForRecovery and
            // the AuthResponse queued behind it waits too.
            dispatcher.PushMessage(new WaitForRecovery());
            dispatcher.PushMessage(new AuthResponse { Pid = 3 });
            dispatcher.PollMessage(false);
            Assert.Equal(0, receiver.Recovered);
            Assert.Null(receiver.Auth);

            receiver.Hold = false;
            dispatcher.PushMessage(new WaitForRecovery());
            // The queue is now WaitForRecovery, AuthResponse, WaitForRecovery. The true poll
            // handles only the head here, so Recovered becomes 1 and Auth stays null.
            dispatcher.PollMessage(true);
            Assert.Equal(1, receiver.Recovered);
            Assert.Null(receiver.Auth);

            // The false poll drains the rest in order, giving Auth with Pid 3 and then Recovered
            // 2.
            dispatcher.PollMessage(false);
            Assert.Equal(3, receiver.Auth.Pid);
            Assert.Equal(2, receiver.Recovered);
        }

        [Fact]
        public async Task LostConnectionIsHandedOnAsSessionClosedButAClosedSocketIsNot()
        {
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint below.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                var dispatcher = new MessageDispatcher();
                var receiver = new Receiver();
                dispatcher.RegisterHandler(receiver);
                var client = NetClient.Create(dispatcher);

                Assert.Equal(ConnectResult.Success, await client.Connect("127.0.0.1", port));
                using (var peer = listener.AcceptTcpClient())
                {
                    // A close made from the client's own side must yield no SessionClosed. The 200
                    // ms sleep gives any such message time to be queued before the poll.
                    await client.CloseSocket();
                    Thread.Sleep(200);
                    dispatcher.PollMessage(false);
                    Assert.Equal(0, receiver.Closed);
                }

                // The same client must reconnect after CloseSocket. This time the accepted peer is
                // closed at once, and that loss must reach Receiver as SessionClosed and leave the
                // client disconnected.
                Assert.Equal(ConnectResult.Success, await client.Connect("127.0.0.1", port));
                listener.AcceptTcpClient().Close();
                PollUntil(dispatcher, () => receiver.Closed > 0);
                Assert.False(client.IsConnected);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public async Task ConnectToAClosedPortIsRefused()
        {
            var client = NetClient.Create(new MessageDispatcher());

            // Nothing is started on the port FreePort returns, so the connect must report Refused
            // and leave the client disconnected.
            Assert.Equal(ConnectResult.Refused, await client.Connect("127.0.0.1", FreePort()));
            Assert.False(client.IsConnected);
        }

        /// <summary>
        /// The dispatcher finds this handler's methods by attribute: BindMessage methods, public or
        /// private, each take one message type, and the CheckDispatchMethod gates WaitForRecovery
        /// on Hold. The fields keep or count what arrives so the tests can assert on them.
        /// </summary>
        private class Receiver
        {
            public AuthResponse Auth;
            public bool Hold;
            public int Recovered;
            public int Closed;

            [BindMessage]
            public void OnAuth(AuthResponse response)
            {
                Auth = response;
            }

            [CheckDispatchMethod]
            public bool CanDispatch(WaitForRecovery message)
            {
                return !Hold;
            }

            [BindMessage]
            private void OnRecovered(WaitForRecovery message)
            {
                Recovered++;
            }

            [BindMessage]
            public void OnClosed(SessionClosed closed)
            {
                Closed++;
            }
        }

        /// <summary>
        /// Checks done before each pass, so a condition that is already true returns without
        /// polling. Otherwise it polls, runs one engine frame and sleeps 10 ms per pass, and fails
        /// the test once 20 seconds have gone by.
        /// </summary>
        private static void PollUntil(IDispatcher dispatcher, Func<bool> done)
        {
            var timeout = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(timeout.Elapsed < TimeSpan.FromSeconds(20), "timed out");
                dispatcher.PollMessage(false);
                EngineLoop.RunFrame();
                Thread.Sleep(10);
            }
        }
    }
}
