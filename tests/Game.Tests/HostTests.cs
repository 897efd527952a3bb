/*
 * Runs the game's real start-up against a LobbyServer started on a free port for each test, which
 * is given a game server address on another free port. The first test calls the host's Main and
 * follows the way from title to lobby through the Unity log. The second loads the title scene
 * twice with different check files to reach the maintenance page and then the update prompt.
 * Dispose stops the server and restores the shared state the tests change: the check file path,
 * the bundle service, the timezone, the static info and locale instances, and the engine loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Bundle;
using Common.Locale;
using Common.StaticInfo;
using Common.Utility;
using DynamicInfo;
using Notification;
using UnityEngine;
using Utility;
using Xunit;
using static Game.Tests.LiveLoop;
using static Game.Tests.PrivateFields;

namespace Game.Tests
{
    public class HostTests : IDisposable
    {
        private readonly LobbyServer.LobbyServer _lobby;
        private readonly int _gameServerPort = FreePort();
        private readonly List<string> _log = new List<string>();
        /// <summary>
        /// The default path is kept so Dispose can put it back after a test points the check file
        /// elsewhere.
        /// </summary>
        private readonly string _checkFile = LobbyServer.Check.FilePath;

        public HostTests()
        {
            EngineLoop.Reset();
            _lobby = new LobbyServer.LobbyServer(FreePort(), "127.0.0.1:" + _gameServerPort);
            _lobby.Start();
        }

        public void Dispose()
        {
            _lobby.Stop();
            LobbyServer.Check.FilePath = _checkFile;
            FileUtil.BundleService = null;
            Notifier.LocalTimezone = -99;
            ResetInstances(typeof(StaticInfoManager), typeof(MonoStaticInfoManager), typeof(LocaleManager));
            EngineLoop.Reset();
        }

        [Fact]
        public void StartGoesFromTheTitleSceneToTheLobbyWithThePlayerLoaded()
        {
            // The bundle folder is deleted first so the run starts without bundles from an earlier
            // run.
            var bundlesFolder = new RemoteBundleService(new string[0], _lobby.BaseUrl).BundlesFolder;
            if (Directory.Exists(bundlesFolder))
            {
                Directory.Delete(bundlesFolder, true);
            }
            // Each log line is kept as its type followed by a space and the message, which is the
            // form the string asserts below match.
            Application.logMessageReceived += (message, stackTrace, type) => _log.Add(type + " " + message);

            // The arguments are the lobby's base URL and "300". Once Main returns, the log and the
            // game state must show that the lobby has been reached with a logged-in player.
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

        /// <summary>
        /// The stand-in's check file set to maintenance (Error), then to a version list without
        /// the client's version, each read by a fresh start.
        /// </summary>
        [Fact]
        public void StartShowsTheMaintenancePageThenAsksForAnUpdateAsTheCheckFileSays()
        {
            LobbyServer.Check.FilePath = Path.Combine(Path.GetTempPath(), "HostTests.check.json");
            // The client's own version is listed here, so only the Error state can stop start-up,
            // and the under-construction page must appear.
            File.WriteAllText(LobbyServer.Check.FilePath, "{ \"CheckState\": \"Error\", \"Versions\": [ \"" + Types.Constants.Version + "\" ] }");
            Host.TitleScene.Load(_lobby.BaseUrl);
            var prepareManager = UnityEngine.Object.FindObjectOfType<PrepareManager>();
            RunFramesUntil(() => prepareManager.UnderConstructionUI.activeSelf);

            // The loop is reset between loads so the second title scene starts without the first
            // one's objects.
            EngineLoop.Reset();
            // Only "0.9.0" is listed now, so the client's version is absent and the message box
            // must show the localized VersionUpdate text.
            File.WriteAllText(LobbyServer.Check.FilePath, "{ \"CheckState\": \"Pass\", \"Versions\": [ \"0.9.0\" ] }");
            Host.TitleScene.Load(_lobby.BaseUrl);
            var messageBox = UnityEngine.Object.FindObjectOfType<ServerSelector>().MessageBox;
            RunFramesUntil(() => messageBox.gameObject.activeSelf);

            Assert.Equal(Localizing.Instance.GetValue("UI.RunErrors.VersionUpdate"), messageBox._textField.text);
        }
    }
}
