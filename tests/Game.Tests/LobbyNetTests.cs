/*
 * Checks the lobby's web layer. One test logs in against a LobbyServer that is started on a free
 * local port in the constructor and stopped in Dispose. The others drive an HttpMessageDispatcher
 * directly, which routes a JSON reply by its API path to the method marked with that path, after
 * error codes for an expired session or a server check have gone to their prehandlers.
 */
using System;
using DynamicInfo;
using Net.WWW;
using Net.WWW.Model;
using UnityEngine;
using Xunit;
using static Game.Tests.LiveLoop;

namespace Game.Tests
{
    public class LobbyNetTests : IDisposable
    {
        private readonly LobbyServer.LobbyServer _server;

        public LobbyNetTests()
        {
            EngineLoop.Reset();
            _server = new LobbyServer.LobbyServer(FreePort(), "127.0.0.1:8081");
            _server.Start();
        }

        public void Dispose()
        {
            _server.Stop();
            EngineLoop.Reset();
        }

        [Fact]
        public void EnterLobbyLogsInAndMyInfoHoldsThePlayer()
        {
            CoroutineManager.Init();
            var handler = new GameObject("LobbyHandler").AddComponent<LobbyHandler>();
            bool expired = false;
            // The flag records a session-expiry callback; a good login must never raise it.
            WebClient.Instance.Init(_server.BaseUrl, false, () => expired = true, null);
            WebClient.Instance.RegisterHandler(handler);

            handler.EnterLobby();
            // Frames are pumped until the login reply has filled the player info.
            RunFramesUntil(() => MyInfo.Instance.Playerinfo != null);

            Assert.False(expired);
            // A new player is given pid 1, deck 1 in use, and the server's deck count and full
            // battery.
            Assert.Equal(1, MyInfo.Instance.Pid);
            Assert.False(string.IsNullOrEmpty(MyInfo.Instance.DeviceId));
            Assert.Equal(1, MyInfo.Instance.DeckInfoModel.CurrentUsingDeck);
            Assert.Equal(LobbyServer.Player.DeckCount, MyInfo.Instance.DeckInfoModel.DeckList.Count);
            Assert.Equal(LobbyServer.Player.BatteryMax, MyInfo.Instance.BatteryModel.count);
        }

        private class Receiver
        {
            public ChangeNicknameModel Received;

            [HttpMessage("/player/{0}/changeNick")]
            public void OnChangeNick(ChangeNicknameModel model)
            {
                Received = model;
            }
        }

        /// <summary>
        /// InvalidSession goes only to the expiry prehandler and CheckingServer only to the check
        /// one, while an error with no prehandler, InvalidNickname, still reaches the handler.
        /// </summary>
        [Theory]
        [InlineData(Types.LobbyErrors.InvalidSession, true, false, false)]
        [InlineData(Types.LobbyErrors.CheckingServer, false, true, false)]
        [InlineData(Types.LobbyErrors.InvalidNickname, false, false, true)]
        public void ReplyGoesToThePrehandlerOfItsErrorOrElseToTheHandler(Types.LobbyErrors error, bool toExpiry, bool toChecking, bool toHandler)
        {
            var dispatcher = new HttpMessageDispatcher();
            var receiver = new Receiver();
            bool expired = false, checking = false;
            dispatcher.RegisterHandler(receiver);
            dispatcher.SetPrehandler(() => expired = true, () => checking = true);

            // The error code travels as its integer value in the JSON body.
            dispatcher.Dispatch("/player/{0}/changeNick", "{\"ErrorCode\":" + (int)error + ",\"Nick\":\"n\"}");

            Assert.Equal(toExpiry, expired);
            Assert.Equal(toChecking, checking);
            Assert.Equal(toHandler, receiver.Received != null);
        }

        [Fact]
        public void AnApiBindsOnceUntilUnregistered()
        {
            var dispatcher = new HttpMessageDispatcher();
            var first = new Receiver();
            dispatcher.RegisterHandler(first);

            // A path binds to one handler only; a second registration throws with the path as its
            // message until the first is unregistered.
            var e = Assert.Throws<AlreadyHttpMessageBindingException>(() => dispatcher.RegisterHandler(new Receiver()));
            Assert.Equal("/player/{0}/changeNick", e.Message);

            dispatcher.UnregisterHandler(first);
            var second = new Receiver();
            dispatcher.RegisterHandler(second);
            dispatcher.Dispatch("/player/{0}/changeNick", "{\"ErrorCode\":0,\"Nick\":\"n\"}");
            Assert.Null(first.Received);
            Assert.Equal("n", second.Received.Nick);
        }
    }
}
