using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Bundle;
using Common.Utility;
using DynamicInfo;
using Notification;
using UnityEngine;
using Utility;
using Xunit;

namespace Game.Tests
{
    public class HostTests : IDisposable
    {
        private readonly LobbyServer.LobbyServer _lobby;
        private readonly int _gameServerPort = FreePort();
        private readonly List<string> _log = new List<string>();

        public HostTests()
        {
            EngineLoop.Reset();
            _lobby = new LobbyServer.LobbyServer(FreePort(), "127.0.0.1:" + _gameServerPort);
            _lobby.Start();
        }

        public void Dispose()
        {
            _lobby.Stop();
            FileUtil.BundleService = null;
            Notifier.LocalTimezone = -99;
            EngineLoop.Reset();
        }

        private class Runner : MonoBehaviour
        {
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The language bundle of the lobby server's manifest already fetched into the bundle folder.
        /// </summary>
        private void FetchBundles()
        {
            var bundles = new RemoteBundleService(new string[0], _lobby.BaseUrl + "/bundles/" + Types.Constants.Version);
            if (Directory.Exists(bundles.BundlesFolder))
            {
                Directory.Delete(bundles.BundlesFolder, true);
            }
            var runner = new GameObject("runner").AddComponent<Runner>();
            runner.StartCoroutine(Sequence(bundles.CheckUpdate((e, s, o) => { }), bundles.Update(p => { })));
            EngineLoop.Run(600);
            Assert.True(File.Exists(Path.Combine(bundles.BundlesFolder, RemoteBundleService.ManifestFileName)));
            EngineLoop.Reset();
        }

        private static IEnumerator Sequence(IEnumerator check, IEnumerator update)
        {
            yield return check;
            yield return update;
            Application.Quit();
        }

        [Fact]
        public void StartGoesFromTheTitleSceneToTheLobbyWithThePlayerLoaded()
        {
            FetchBundles();
            Application.logMessageReceived += (message, stackTrace, type) => _log.Add(type + " " + message);

            Host.Program.Main(new[] { _lobby.BaseUrl, "300" });

            Assert.Contains("Log WWWConnector.HandleResponse: {\"CheckState\":0}", _log);
            Assert.Contains("Log Error :  Size : 0 Other : ", _log);
            Assert.Contains("Log Bundle Update Check Done!", _log);
            Assert.Contains("Log LoadGameContext, Lobby", _log);
            Assert.Contains(_log, l => l.StartsWith("Log Login Success."));
            Assert.DoesNotContain(_log, l => l.StartsWith("Error") || l.StartsWith("Exception"));

            Assert.Equal(GameContextType.Lobby, GameManager.Instance.CurrentContextType);
            Assert.False(GameManager.Instance.IsLoading);
            Assert.NotNull(SingletonMonoBehaviour<MyInfo>.Instance.Playerinfo);
            Assert.NotEqual(0, SingletonMonoBehaviour<MyInfo>.Instance.Pid);
            var gameServer = GameManager.Instance.GarbevexServerSelector.GetGameServer(Common.Types.ArenaMatchType.Normal);
            Assert.Equal(("127.0.0.1", _gameServerPort), (gameServer.IPAddress, gameServer.Port));
        }
    }
}
