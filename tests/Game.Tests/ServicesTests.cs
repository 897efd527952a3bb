using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Bundle;
using Common.StaticInfo;
using Common.Utility;
using Logger;
using Net.WWW.Model;
using Notification;
using UnityEngine;
using Utility;
using Xunit;

namespace Game.Tests
{
    public class ServicesTests : IDisposable
    {
        private readonly LobbyServer.LobbyServer _server;
        private readonly RemoteBundleService _bundles;

        public ServicesTests()
        {
            EngineLoop.Reset();
            _server = new LobbyServer.LobbyServer(FreePort(), "127.0.0.1:8081");
            _server.Start();
            _bundles = new RemoteBundleService(new string[0], _server.BaseUrl);
            if (Directory.Exists(_bundles.BundlesFolder))
            {
                Directory.Delete(_bundles.BundlesFolder, true);
            }
        }

        public void Dispose()
        {
            _server.Stop();
            FileUtil.BundleService = null;
            Notifier.LocalTimezone = -99;
            Notifier.IsUseNightNotification = false;
            EngineLoop.Reset();
        }

        private class Runner : MonoBehaviour
        {
        }

        private static void Run(IEnumerator routine)
        {
            bool done = false;
            new GameObject("runner").AddComponent<Runner>().StartCoroutine(Wrap(routine, () => done = true));
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done && clock.ElapsedMilliseconds < 10000)
            {
                EngineLoop.RunFrame();
                Thread.Sleep(1);
            }
            Assert.True(done);
        }

        private static IEnumerator Wrap(IEnumerator routine, Action done)
        {
            yield return routine;
            done();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string ServedBundle(string name)
        {
            return Path.Combine(AppContext.BaseDirectory, "bundles", "Android", name);
        }

        [Theory]
        [InlineData(SystemLanguage.Korean, "_localizable/korean")]
        [InlineData(SystemLanguage.French, "_localizable/english")]
        public void BundleCheckFindsTheSoundLanguageBundleAndUpdateFetchesItReportingProgress(SystemLanguage soundLanguage, string expected)
        {
            SingletonMonoBehaviour<PlayerPrefsManager>.Instance.Set(BundleConstants.SoundLanguageStr, soundLanguage);
            _bundles.SetUrl(Path.Combine(_server.BaseUrl + "/bundles", Types.Constants.Version));

            string error = "none";
            long size = -1;
            Run(_bundles.CheckUpdate((e, s, o) => { error = e; size = s; }));
            long expectedSize = new FileInfo(ServedBundle(expected)).Length;
            Assert.Null(error);
            Assert.Equal(expectedSize, size);

            var reports = new List<(int, string, long)>();
            BundleUpdateProgressInfo last = null;
            Run(_bundles.Update(p =>
            {
                last = p;
                reports.Add((p.Completed.Count, p.Current?.Name, p.Completed.Size + (p.Current?.ReceivedSize ?? 0)));
            }));

            Assert.Null(last.Error);
            Assert.Equal((1, expectedSize), (last.Total.Count, last.Total.Size));
            Assert.Equal((0, expected, 0L), reports[0]);
            Assert.Equal((1, (string)null, expectedSize), reports[reports.Count - 1]);
            Assert.Equal(File.ReadAllBytes(ServedBundle(expected)), File.ReadAllBytes(Path.Combine(_bundles.BundlesFolder, expected)));
            Assert.Single(Directory.GetFiles(Path.Combine(_bundles.BundlesFolder, "_localizable")));

            Run(_bundles.CheckUpdate((e, s, o) => { error = e; size = s; }));
            Assert.Null(error);
            Assert.Equal(0, size);
        }

        [Fact]
        public void BundleCheckThatCannotReachTheManifestReportsTheErrorAndUpdateFetchesNothing()
        {
            _bundles.SetUrl(_server.BaseUrl + "/bundles/0.0.0");

            string error = null;
            long size = -1;
            string other = null;
            Run(_bundles.CheckUpdate((e, s, o) => { error = e; size = s; other = o; }));
            bool reported = false;
            Run(_bundles.Update(p => reported = true));

            Assert.NotNull(error);
            Assert.Equal((0L, string.Empty), (size, other));
            Assert.False(reported);
            Assert.False(File.Exists(Path.Combine(_bundles.BundlesFolder, RemoteBundleService.ManifestFileName)));
        }

        [Fact]
        public void BundleAssetsLoadFromResourcesAndMissingArtIsABlankPlaceholder()
        {
            FileUtil.BundleService = _bundles;
            var prefab = new GameObject("MessageBox");
            Resources.Register("ui2/common/MessageBox", prefab);

            Assert.Same(prefab, _bundles.Load<GameObject>("ui2/common:MessageBox"));
            Assert.Contains("Korean", FileUtil.LoadResource<TextAsset>("locale:Supported.xml").text);
            Assert.Null(FileUtil.LoadResource<TextAsset>("locale:Missing.xml"));

            var placeholder = _bundles.Load<GameObject>("prefab:Arrows/GuideLine");
            Assert.Equal("GuideLine", placeholder.name);
            Assert.Same(placeholder, _bundles.Load<GameObject>("prefab:Arrows/GuideLine"));
            Assert.Equal("Button", _bundles.Load<RuntimeAnimatorController>("ui/animation:Button").name);
            Assert.Empty(_bundles.LoadAllSprites("ui/atlas/card_atlas"));
        }

        [Fact]
        public void LogLinesOfTheGameAreCollectedInTheLogFileWithTheirLevel()
        {
            var id = Guid.NewGuid().ToString("N");
            LogCollector.Instance.Init();

            Debug.Log("started " + id);
            Debug.LogWarning("slow " + id);
            Debug.LogError("failed " + id);

            var lines = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "Logs", "Game.log")).Where(l => l.Contains(id)).ToArray();
            Assert.Equal(3, lines.Length);
            Assert.Contains("Debug Logger.LogCollector started " + id, lines[0]);
            Assert.Contains("Warn Logger.LogCollector slow " + id, lines[1]);
            Assert.Contains("Error Logger.LogCollector failed " + id, lines[2]);
        }

        private static BatteryModel Battery(int count)
        {
            return new BatteryModel { count = count, maxCount = 3, lastReceive = DateTime.UtcNow };
        }

        private static Notifier.PrefsData Scheduled(Notification.Types type)
        {
            return PlayerPrefsManager.Instance.Get<Notifier.PrefsData>(type.ToString(), null);
        }

        /// <summary>
        /// The local time zone that puts the coming hours in the daytime (10:00 from now).
        /// </summary>
        private static int DaytimeZone()
        {
            return 10 - DateTime.UtcNow.Hour;
        }

        [Fact]
        public void BatteryRefreshSchedulesTheNextChargeAndTheFullBatteryNotifications()
        {
            Notifier.LocalTimezone = DaytimeZone();
            var interval = StaticInfoManager.Instance.GameLogicInfo.Numerics.BatteryChargeIntervalSecond;
            var now = DateTime.UtcNow;

            Manager.RefreshBattery(Battery(1));

            var charged = Scheduled(Notification.Types.OnBatteryCharged);
            var full = Scheduled(Notification.Types.BatteryIsFull);
            Assert.InRange((charged.DisplayTime - now).TotalSeconds, interval + 59, interval + 62);
            Assert.InRange((full.DisplayTime - now).TotalSeconds, 2 * interval + 59, 2 * interval + 62);
            Assert.NotEqual(charged.Id, full.Id);
            Assert.True(charged.Id > 0 && full.Id > 0);
        }

        [Fact]
        public void OneMissingChargeOnlyRemindsOfTheFullBatteryAndAFullBatteryCancelsBoth()
        {
            Notifier.LocalTimezone = DaytimeZone();
            Manager.RefreshBattery(Battery(1));

            Manager.RefreshBattery(Battery(2));
            Assert.Null(Scheduled(Notification.Types.OnBatteryCharged));
            Assert.NotNull(Scheduled(Notification.Types.BatteryIsFull));

            Manager.RefreshBattery(Battery(3));
            Assert.Null(Scheduled(Notification.Types.BatteryIsFull));
        }

        [Fact]
        public void NightTimesAndAnUnknownTimeZoneScheduleNothingUnlessNightNotificationsAreOn()
        {
            Notifier.LocalTimezone = 23 - DateTime.UtcNow.AddMinutes(5).Hour;
            Manager.ReserveWhyNotMakeCube();
            Assert.Null(Scheduled(Notification.Types.WhyNotMakeCube));

            Notifier.LocalTimezone = -99;
            Manager.ReserveWhyNotMakeCube();
            Assert.Null(Scheduled(Notification.Types.WhyNotMakeCube));

            Notifier.IsUseNightNotification = true;
            Manager.ReserveWhyNotMakeCube();
            Assert.NotNull(Scheduled(Notification.Types.WhyNotMakeCube));
        }
    }
}
