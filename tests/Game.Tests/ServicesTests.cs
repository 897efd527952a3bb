/*
 * Tests the client's services against a real LobbyServer started on a free local port: bundle
 * checks and downloads, resource loading, the log file, local notifications, platform
 * achievements, login and social linking, and ad rewards. The constructor writes two voice bundles
 * into a test folder, points the server's bundle folder at it and deletes any bundles downloaded
 * before, so each test starts with nothing downloaded. Dispose stops the server and puts back
 * every static setting the tests change. Coroutines run on a throwaway MonoBehaviour, and the
 * tests pump frames until a callback or a field shows the awaited result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Achievement;
using Bundle;
using Common.Types;
using Common.StaticInfo;
using Common.Utility;
using DynamicInfo;
using Events;
using Net.WWW;
using Logger;
using Net.WWW.Model;
using Notification;
using UnityEngine;
using Utility;
using Xunit;
using static Game.Tests.LiveLoop;
using static Game.Tests.PrivateFields;

namespace Game.Tests
{
    public class ServicesTests : IDisposable
    {
        private readonly LobbyServer.LobbyServer _server;
        private readonly RemoteBundleService _bundles;
        /// <summary>
        /// Read when the instance is created, before the constructor body replaces it, so Dispose
        /// can put the server's own folder back.
        /// </summary>
        private readonly string _servedFolder = LobbyServer.Bundles.Folder;
        private static readonly string TestBundles = Path.Combine(AppContext.BaseDirectory, "test-bundles");

        public ServicesTests()
        {
            EngineLoop.Reset();
            foreach (var language in new[] { "english", "korean" })
            {
                // Each bundle's content is its language plus " voice bundle": 20 bytes for english
                // and 19 for korean.
                var file = ServedBundle("_localizable/" + language);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, language + " voice bundle");
            }
            LobbyServer.Bundles.Folder = TestBundles;
            // FreePort gives each test instance its own port, so servers started by separate
            // instances do not collide.
            _server = new LobbyServer.LobbyServer(FreePort(), "127.0.0.1:8081");
            _server.Start();
            // No preload bundles are passed, so only the sound language bundle is left for the
            // checks to find.
            _bundles = new RemoteBundleService(new string[0], _server.BaseUrl);
            if (Directory.Exists(_bundles.BundlesFolder))
            {
                // Bundles saved by an earlier test would make a check find nothing to update, so
                // the download folder is cleared first.
                Directory.Delete(_bundles.BundlesFolder, true);
            }
        }

        public void Dispose()
        {
            _server.Stop();
            LobbyServer.Bundles.Folder = _servedFolder;
            FileUtil.BundleService = null;
            // BundleManager keeps _updateDone in a static field. Setting it back to false gives
            // the next test's manager the same starting state as a fresh process.
            typeof(BundleManager).GetField("_updateDone", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            ResetInstances(typeof(PlatformAchievementManager));
            // -99 is the value the night notification test uses as an unknown time zone.
            Notifier.LocalTimezone = -99;
            Notifier.IsUseNightNotification = false;
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance.fillsAds = false;
            EngineLoop.Reset();
        }

        /// <summary>
        /// An empty component whose only job is to give Run something to start coroutines on.
        /// </summary>
        private class Runner : MonoBehaviour
        {
        }

        /// <summary>
        /// Starts the routine on a new runner object and pumps engine frames until Wrap reports
        /// that it has finished, so the caller continues only after the whole coroutine has run.
        /// </summary>
        private static void Run(IEnumerator routine)
        {
            bool done = false;
            new GameObject("runner").AddComponent<Runner>().StartCoroutine(Wrap(routine, () => done = true));
            RunFramesUntil(() => done);
        }

        private static IEnumerator Wrap(IEnumerator routine, Action done)
        {
            // Yielding an IEnumerator makes Unity run it as a nested coroutine to the end before
            // done is called.
            yield return routine;
            done();
        }

        private static string ServedBundle(string name)
        {
            // The server serves bundles from an Android platform folder under the test bundle
            // folder.
            return Path.Combine(TestBundles, "Android", name);
        }

        /// <summary>
        /// The start screen's bundle update panel with the parts its inspector holds.
        /// </summary>
        private static BundleUpdate NewBundleUpdate()
        {
            // The root is created inactive so BundleUpdate's Awake runs only after every
            // serialized field below has been set by reflection.
            var root = new GameObject("BundleUpdate");
            root.SetActive(false);
            var bundleUpdate = root.AddComponent<BundleUpdate>();
            foreach (var name in new[] { "_additionalDescriptionOfTop", "_additionalDescriptionOfCenter", "_additionalDescriptionOfBottom", "_checkVersionText", "_buttonLabel", "_downloadRate", "_updateComplet" })
            {
                SetField(bundleUpdate, name, new GameObject(name).AddComponent<UnityEngine.UI.Text>());
            }
            foreach (var name in new[] { "_additionalMessage", "_progressBarBG", "_introPage" })
            {
                SetField(bundleUpdate, name, new GameObject(name));
            }
            var button = new GameObject("Button").AddComponent<UnityEngine.UI.Button>();
            // The click listener is wired by hand as the inspector would wire it, so invoking
            // onClick reaches the panel.
            button.onClick.AddListener(bundleUpdate.OnButtonClicked);
            SetField(bundleUpdate, "_button", button);
            SetField(bundleUpdate, "_progressBar", new GameObject("ProgressBar").AddComponent<UnityEngine.UI.Image>());
            // The video and its background are children of the root panel, while the text and
            // image parts are separate objects.
            var video = new GameObject("Video");
            video.transform.SetParent(root.transform);
            video.AddComponent<UnityEngine.UI.Button>();
            SetField(bundleUpdate, "_videoImage", video.AddComponent<UnityEngine.UI.RawImage>());
            var background = new GameObject("VideoBackground");
            background.transform.SetParent(root.transform);
            SetField(bundleUpdate, "_videoBackground", background.AddComponent<UnityEngine.UI.RawImage>());
            root.SetActive(true);
            return bundleUpdate;
        }

        /// <summary>
        /// The start screen's bundle manager with its update panel, on this server's bundles.
        /// </summary>
        private BundleManager NewBundleManager(BundleUpdate panel)
        {
            var holder = new GameObject("BundleManager");
            // Inactive for the same reason as the update panel: cdnUrl, the preload list and the
            // panel must be set before the component wakes.
            holder.SetActive(false);
            var manager = holder.AddComponent<BundleManager>();
            manager.cdnUrl = _server.BaseUrl;
            manager.preloadBundles = new string[0];
            manager.bundleUpdate = panel;
            holder.SetActive(true);
            // The static download URL is the server's bundle path followed by the client's version
            // folder.
            BundleManager.SetUrl(Path.Combine(_server.BaseUrl + "/bundles", Types.Constants.Version));
            return manager;
        }

        [Fact]
        public void BundleManagerFetchesTheSoundLanguageBundleOnceConfirmedShowingItsSizeAndProgress()
        {
            // Korean is the stored sound language, so only the korean voice bundle should be
            // fetched.
            PlayerPrefsManager.Instance.Set(BundleConstants.SoundLanguageStr, SystemLanguage.Korean);
            var panel = NewBundleUpdate();
            var manager = NewBundleManager(panel);

            manager.StartCheckAndUpdate();
            var confirm = Field<UnityEngine.UI.Button>(panel, "_button");
            // The confirm button shows only once the check has found something to download.
            RunFramesUntil(() => confirm.gameObject.activeSelf);
            Assert.True(Field<GameObject>(panel, "_additionalMessage").activeSelf);
            // 19 bytes divided by 1,048,576 is about 0.00002 MB, which rounds to "0.0 MB" at one
            // decimal place.
            Assert.Equal("0.0 MB", Field<UnityEngine.UI.Text>(panel, "_additionalDescriptionOfCenter").text);
            Assert.Equal(0f, Field<UnityEngine.UI.Image>(panel, "_progressBar").fillAmount);

            confirm.onClick.Invoke();
            // A fill of 1 marks the download as finished, so the file checks after this see the
            // completed download.
            RunFramesUntil(() => Field<UnityEngine.UI.Image>(panel, "_progressBar").fillAmount >= 1f);

            Assert.Equal(File.ReadAllBytes(ServedBundle("_localizable/korean")), File.ReadAllBytes(BundleManager.GetPath("_localizable/korean")));
            // The english bundle is also served but must not be downloaded when Korean is chosen.
            Assert.False(File.Exists(BundleManager.GetPath("_localizable/english")));
            // The completion text holds the localization key as is.
            Assert.Equal("UI.Lobby.Downloading.complete", Field<UnityEngine.UI.Text>(panel, "_updateComplet").text);
            Assert.True(Field<GameObject>(panel, "_progressBarBG").activeSelf);
        }

        [Fact]
        public void AfterTheDownloadTheIntroVideoEndsAndTheUpdateScreenGoesOnToTheGameManager()
        {
            // The panel needs an intro clip to play and a GameManager prefab to create after the
            // download, so both are registered in the test's resource registry.
            Resources.Register("Video/Intro", new UnityEngine.Video.VideoClip());
            var prefab = new GameObject("GameManager");
            prefab.SetActive(false);
            prefab.AddComponent<GameManager>();
            Resources.Register("prefab/GameManager", prefab);
            prefab.SetActive(true);
            var panel = NewBundleUpdate();
            var manager = NewBundleManager(panel);

            manager.StartCheckAndUpdate();
            var confirm = Field<UnityEngine.UI.Button>(panel, "_button");
            RunFramesUntil(() => confirm.gameObject.activeSelf);
            confirm.onClick.Invoke();
            // A non-null GameManager.Instance shows that the update screen has handed over after
            // the video.
            RunFramesUntil(() => GameManager.Instance != null);

            Assert.Equal(1f, Field<UnityEngine.UI.Image>(panel, "_progressBar").fillAmount);
            // The update panel has hidden itself once it moves on.
            Assert.False(panel.gameObject.activeSelf);
        }

        [Fact]
        public void BundleCheckWithNoBundleOfTheSoundLanguageTakesEnglishAndFindsNothingMoreOnceUpdated()
        {
            string expected = "_localizable/english";
            // No French bundle is served, so the check has to fall back to English.
            PlayerPrefsManager.Instance.Set(BundleConstants.SoundLanguageStr, SystemLanguage.French);
            _bundles.SetUrl(Path.Combine(_server.BaseUrl + "/bundles", Types.Constants.Version));

            // The starting values "none" and -1 are ones the callback never reports, so the
            // asserts show that it ran and overwrote them.
            string error = "none";
            long size = -1;
            Run(_bundles.CheckUpdate((e, s, o) => { error = e; size = s; }));
            long expectedSize = new FileInfo(ServedBundle(expected)).Length;
            Assert.Null(error);
            // The english bundle is 20 bytes, so the check reports 20 bytes to fetch.
            Assert.Equal(expectedSize, size);

            var reports = new List<(int, string, long)>();
            BundleUpdateProgressInfo last = null;
            Run(_bundles.Update(p =>
            {
                last = p;
                // Each report records the number of completed files, the file in progress and the
                // bytes received so far: completed bytes plus the current file's received bytes.
                reports.Add((p.Completed.Count, p.Current?.Name, p.Completed.Size + (p.Current?.ReceivedSize ?? 0)));
            }));

            Assert.Null(last.Error);
            Assert.Equal((1, expectedSize), (last.Total.Count, last.Total.Size));
            // The first report comes before any bytes arrive: no files done, english in progress,
            // 0 bytes.
            Assert.Equal((0, expected, 0L), reports[0]);
            // The last report has one file done, nothing in progress and all 20 bytes counted.
            Assert.Equal((1, (string)null, expectedSize), reports[reports.Count - 1]);
            Assert.Equal(File.ReadAllBytes(ServedBundle(expected)), File.ReadAllBytes(Path.Combine(_bundles.BundlesFolder, expected)));
            // Only the one language file may be saved in the _localizable folder.
            Assert.Single(Directory.GetFiles(Path.Combine(_bundles.BundlesFolder, "_localizable")));

            Run(_bundles.CheckUpdate((e, s, o) => { error = e; size = s; }));
            Assert.Null(error);
            // After a successful update the same check finds 0 bytes still to fetch.
            Assert.Equal(0, size);
        }

        [Fact]
        public void BundleCheckThatCannotReachTheManifestReportsTheErrorAndUpdateFetchesNothing()
        {
            // No manifest exists under version 0.0.0, so the check cannot load one.
            _bundles.SetUrl(_server.BaseUrl + "/bundles/0.0.0");

            // error starts as null, so NotNull shows that the callback reported an error.
            string error = null;
            long size = -1;
            string other = null;
            Run(_bundles.CheckUpdate((e, s, o) => { error = e; size = s; other = o; }));
            bool reported = false;
            Run(_bundles.Update(p => reported = true));

            Assert.NotNull(error);
            // On failure the callback gives a size of 0 and an empty third value.
            Assert.Equal((0L, string.Empty), (size, other));
            Assert.False(reported);
            // A failed check leaves no manifest on disk, so nothing is saved for Update to
            // download.
            Assert.False(File.Exists(Path.Combine(_bundles.BundlesFolder, RemoteBundleService.ManifestFileName)));
        }

        [Fact]
        public void BundleAssetsLoadFromResourcesAndMissingArtIsABlankPlaceholder()
        {
            // Set so FileUtil.LoadResource goes through the bundle service; Dispose clears it
            // again.
            FileUtil.BundleService = _bundles;
            var prefab = new GameObject("MessageBox");
            Resources.Register("ui2/common/MessageBox", prefab);

            // A "folder:name" key loads the Resources path "folder/name".
            Assert.Same(prefab, _bundles.Load<GameObject>("ui2/common:MessageBox"));
            Assert.Contains("Korean", FileUtil.LoadResource<TextAsset>("locale:Supported.xml").text);
            // A missing text asset comes back as null, with no placeholder.
            Assert.Null(FileUtil.LoadResource<TextAsset>("locale:Missing.xml"));

            // A missing prefab gives a placeholder named after the last part of the path.
            var placeholder = _bundles.Load<GameObject>("prefab:Arrows/GuideLine");
            Assert.Equal("GuideLine", placeholder.name);
            // The same key returns the same placeholder instance, so the placeholder is created
            // once and then reused.
            Assert.Same(placeholder, _bundles.Load<GameObject>("prefab:Arrows/GuideLine"));
            Assert.Equal("Button", _bundles.Load<RuntimeAnimatorController>("ui/animation:Button").name);
            // A missing sprite atlas gives an empty collection rather than null.
            Assert.Empty(_bundles.LoadAllSprites("ui/atlas/card_atlas"));
        }

        [Fact]
        public void LogLinesOfTheGameAreCollectedInTheLogFileWithTheirLevel()
        {
            // The log file is shared, so lines are filtered by a unique id to keep only those this
            // test wrote.
            var id = Guid.NewGuid().ToString("N");
            LogCollector.Instance.Init();

            Debug.Log("started " + id);
            Debug.LogWarning("slow " + id);
            Debug.LogError("failed " + id);

            var lines = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "Logs", "Game.log")).Where(l => l.Contains(id)).ToArray();
            Assert.Equal(3, lines.Length);
            // Each line carries its level, Debug, Warn or Error, then the logger's name, in the
            // order the calls were made.
            Assert.Contains("Debug Logger.LogCollector started " + id, lines[0]);
            Assert.Contains("Warn Logger.LogCollector slow " + id, lines[1]);
            Assert.Contains("Error Logger.LogCollector failed " + id, lines[2]);
        }

        private static BatteryModel Battery(int count)
        {
            // Three is the full charge, so count 1 is two charges short and count 3 is full.
            return new BatteryModel { count = count, maxCount = 3, lastReceive = DateTime.UtcNow };
        }

        private static Notifier.PrefsData Scheduled(Notification.Types type)
        {
            // A null default means a type that was never scheduled, or was cancelled, reads as
            // null.
            return PlayerPrefsManager.Instance.Get<Notifier.PrefsData>(type.ToString(), null);
        }

        /// <summary>
        /// The local time zone that puts the coming hours in the daytime (10:00 from now).
        /// </summary>
        private static int DaytimeZone()
        {
            // The time zone is chosen so that the UTC hour plus the zone is 10. At 15:00 UTC, for
            // example, it returns -5.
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
            // With one charge of three, the next charge is one interval away and the full battery
            // two. The window allows about a minute beyond the interval, with a second or two
            // either side for time spent in the test.
            Assert.InRange((charged.DisplayTime - now).TotalSeconds, interval + 59, interval + 62);
            Assert.InRange((full.DisplayTime - now).TotalSeconds, 2 * interval + 59, 2 * interval + 62);
            // The two notifications need separate positive ids so that one can be cancelled
            // without the other.
            Assert.NotEqual(charged.Id, full.Id);
            Assert.True(charged.Id > 0 && full.Id > 0);
        }

        [Fact]
        public void OneMissingChargeOnlyRemindsOfTheFullBatteryAndAFullBatteryCancelsBoth()
        {
            Notifier.LocalTimezone = DaytimeZone();
            Manager.RefreshBattery(Battery(1));

            // At two of three, the next charge also fills the battery, so the charge notice is
            // dropped and only the full reminder is kept.
            Manager.RefreshBattery(Battery(2));
            Assert.Null(Scheduled(Notification.Types.OnBatteryCharged));
            Assert.NotNull(Scheduled(Notification.Types.BatteryIsFull));

            // A full battery leaves nothing to remind of, so the full reminder is cancelled too.
            Manager.RefreshBattery(Battery(3));
            Assert.Null(Scheduled(Notification.Types.BatteryIsFull));
        }

        [Fact]
        public void NightTimesAndAnUnknownTimeZoneScheduleNothingUnlessNightNotificationsAreOn()
        {
            // The zone is chosen so that local time five minutes from now falls in the 23:00 hour.
            // At 14:57 UTC, for example, the time plus 5 minutes is 15:02, the zone is 8 and local
            // time is 23:02.
            Notifier.LocalTimezone = 23 - DateTime.UtcNow.AddMinutes(5).Hour;
            Manager.ReserveWhyNotMakeCube();
            Assert.Null(Scheduled(Notification.Types.WhyNotMakeCube));

            // With an unknown zone nothing is scheduled either, because the night cannot be told
            // from the day.
            Notifier.LocalTimezone = -99;
            Manager.ReserveWhyNotMakeCube();
            Assert.Null(Scheduled(Notification.Types.WhyNotMakeCube));

            // With night notifications on, the reminder is scheduled even though the zone is still
            // unknown.
            Notifier.IsUseNightNotification = true;
            Manager.ReserveWhyNotMakeCube();
            Assert.NotNull(Scheduled(Notification.Types.WhyNotMakeCube));
        }

        private static Dictionary<string, double> PlatformProgress()
        {
            var progress = new Dictionary<string, double>();
            // The dictionary returned holds only what the callback has filled in by the time
            // LoadAchievements returns.
            UnityEngine.Social.LoadAchievements(achievements =>
            {
                foreach (var achievement in achievements)
                {
                    progress[achievement.id] = achievement.percentCompleted;
                }
            });
            return progress;
        }

        private static void SignInWithStoredLink()
        {
            AchievementHandler.Instance.Init();
            // Storing a Play Games link in the preferences makes Authenticate sign in with that
            // stored link.
            PlayerPrefsManager.Instance.Set(Social.Linker.LinkType.GooglePlay.ToString(), "player");
            SingletonMonoBehaviour<Social.Linker>.Instance.Authenticate(false);
        }

        [Fact]
        public void SigningInWithAStoredLinkLoadsThePlatformAchievementsAndEarnsTheWelcomeOne()
        {
            SignInWithStoredLink();

            var progress = PlatformProgress();
            // The welcome achievement is complete after sign-in, while the win achievement stays
            // at 0.
            Assert.Equal(100d, progress[AchievementIds.achievement_hello]);
            Assert.Equal(0d, progress[AchievementIds.achievement_win]);
        }

        [Fact]
        public void TotalsCountTowardEveryStepAndKillsOnlyCountForEnemiesInPlayerMatches()
        {
            SignInWithStoredLink();
            var events = SingletonMonoBehaviour<EventSystem>.Instance;
            var myInfo = SingletonMonoBehaviour<MyInfo>.Instance;

            // Gold 25000 fills the 10000 gold achievement to 100 and gives 25 percent of 100000.
            // Level 4 completes level 3 and gives 4 / 5 = 80 percent of level 5.
            events.SendMessage(EventAttributeType.OnChangeNumericPlayerInfo, new OnChangeNumericPlayerInfoParam(new Net.WWW.Model.NumericPlayerInfoModel { Gold = 25000, Level = 4 }));
            // The Ai match and the death on the player's own team are not counted. The two White
            // deaths in the Normal and GuildBattle matches are, so the kill achievements read 2 /
            // 5 = 40 and 2 / 1000 = 0.2 percent.
            myInfo.MatchType = ArenaMatchType.Ai;
            events.SendMessage(EventAttributeType.OnDead, new OnDeadParam(1, TeamType.White));
            myInfo.MatchType = ArenaMatchType.Normal;
            events.SendMessage(EventAttributeType.OnDead, new OnDeadParam(2, myInfo.Team));
            events.SendMessage(EventAttributeType.OnDead, new OnDeadParam(3, TeamType.White));
            myInfo.MatchType = ArenaMatchType.GuildBattle;
            events.SendMessage(EventAttributeType.OnDead, new OnDeadParam(4, TeamType.White));

            var progress = PlatformProgress();
            Assert.Equal(100d, progress[AchievementIds.achievement_collect_10000_gold]);
            Assert.Equal(25d, progress[AchievementIds.achievement_collect_100000_gold]);
            Assert.Equal(100d, progress[AchievementIds.achievement_achieve_player_level_3]);
            Assert.Equal(80d, progress[AchievementIds.achievement_achieve_player_level_5]);
            Assert.Equal(40d, progress[AchievementIds.achievement_kill_5_monsters], 3);
            Assert.Equal(0.2d, progress[AchievementIds.achievement_kill_1000_monsters], 3);
        }

        private class LobbyReplies
        {
            public LoginResultModel Login;
            public LinkSocialResultModel Link;

            /// <summary>
            /// The attribute routes the server's reply for this path to the method, which stores it
            /// so tests can poll for a non-null field.
            /// </summary>
            [HttpMessage("/login")]
            public void OnLogin(LoginResultModel result)
            {
                Login = result;
            }

            [HttpMessage("/player/{0}/link/google")]
            public void OnLinkGooglePlay(LinkSocialResultModel result)
            {
                Link = result;
            }
        }

        /// <summary>
        /// Logs in with an empty device id and stores the session key and account id, so later
        /// requests from the client carry them.
        /// </summary>
        private LobbyReplies Login()
        {
            var web = Net.WWW.WebClient.Instance;
            web.Init(_server.BaseUrl, false, null, null);
            var replies = new LobbyReplies();
            web.RegisterHandler(replies);
            web.Request("/login", MessageData.Data("deviceId", string.Empty, "timezone", 9, "country", "ko"));
            RunFramesUntil(() => replies.Login != null);
            web.SetSessionKey(replies.Login.sessionKey);
            MyInfo.Instance.Pid = replies.Login.oidAccount;
            return replies;
        }

        [Fact]
        public void ALinkRequestSignsInToPlayGamesAndLinksItsPlayerToTheLobbyPlayer()
        {
            var replies = Login();

            // Passing true requests a link, which sends the Play Games player to the lobby's
            // google link route.
            SingletonMonoBehaviour<Social.Linker>.Instance.Authenticate(true);
            RunFramesUntil(() => replies.Link != null);

            Assert.Equal(Types.LobbyErrors.Success, replies.Link.ErrorCode);
            Assert.True(replies.Link.link);
            // The lobby records the local platform user's id and the device id given at login.
            Assert.Equal(UnityEngine.Social.localUser.id, replies.Link.playerId);
            Assert.Equal(replies.Login.deviceId, replies.Link.deviceId);
        }

        [Fact]
        public void ASpanishDeviceLogsInWithSpainAsItsCountry()
        {
            var culture = CultureInfo.CurrentUICulture;
            // EnterLobby takes the country from the UI culture, so es-ES should arrive as "ES".
            CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
            try
            {
                var web = Net.WWW.WebClient.Instance;
                web.Init(_server.BaseUrl, false, null, null);
                var replies = new LobbyReplies();
                web.RegisterHandler(replies);

                new GameObject("LobbyHandler").AddComponent<LobbyHandler>().EnterLobby();
                RunFramesUntil(() => replies.Login != null);

                // The server's private player table is read to see the country it stored for this
                // account.
                Assert.Equal("ES", Field<Dictionary<long, LobbyServer.Player>>(_server, "_players")[replies.Login.oidAccount].Info.Country);
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }

        private class AdRewards
        {
            /// <summary>
            /// Collects every OnRewardAds event in order, so a test can wait on the count and check
            /// each result.
            /// </summary>
            public readonly List<RewardAdsModel> Results = new List<RewardAdsModel>();

            [Event(EventAttributeType.OnRewardAds)]
            public void OnRewardAds(OnRewardAdsParam param)
            {
                Results.Add(param.Result);
            }
        }

        private AdRewards EnterLobbyWithAdStatus()
        {
            // Login's reply handler is removed so that the LobbyHandler handles the replies that
            // follow.
            Net.WWW.WebClient.Instance.UnregisterHandler(Login());
            var lobby = new GameObject("LobbyHandler").AddComponent<LobbyHandler>();
            Net.WWW.WebClient.Instance.RegisterHandler(lobby);
            lobby.StatusAds();
            // The ad status must arrive before ads are shown, since the tests compare against its
            // LastReceive.
            RunFramesUntil(() => MyInfo.Instance.AdsStatus != null);
            var rewards = new AdRewards();
            EventSystem.Instance.Register(rewards);
            return rewards;
        }

        [Fact]
        public void AWatchedAdClaimsItsRewardFromTheLobbyServerOncePerRefill()
        {
            var rewards = EnterLobbyWithAdStatus();
            // Makes ad requests load an ad; Dispose turns this off again.
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance.fillsAds = true;

            AdMobManager.Instance.Show();
            RunFramesUntil(() => rewards.Results.Count == 1);
            // The second Show comes straight after the first reward, within the refill interval.
            AdMobManager.Instance.Show();
            RunFramesUntil(() => rewards.Results.Count == 2);

            Assert.Equal(Types.LobbyErrors.OK, rewards.Results[0].ErrorCode);
            var reward = StaticInfoManager.Instance.AdsRewardInfos[(int)Types.AdsRewardType.AdColony1];
            // The first reward gives the AdColony1 reward's minimum elixir and its jewels.
            Assert.Equal((reward.MinElixir, reward.Jewel), (rewards.Results[0].NumericPlayerInfo.Elixir, rewards.Results[0].NumericPlayerInfo.Jewel));
            Assert.Equal(rewards.Results[0].LastReceive, MyInfo.Instance.AdsStatus.LastReceive);
            Assert.Equal(Types.LobbyErrors.IntervalError, rewards.Results[1].ErrorCode);
            // After the ad, background music is not left muted.
            Assert.False(Bgm.BgmManager.Instance.IsMuted);
        }

        [Fact]
        public void AnAdThatFailsToLoadEndsAsAFailedRewardWithNoRequest()
        {
            var rewards = EnterLobbyWithAdStatus();

            // fillsAds stays false, so the ad cannot load and no reward is claimed.
            AdMobManager.Instance.Show();
            RunFramesUntil(() => rewards.Results.Count == 1);

            Assert.Equal(Types.LobbyErrors.InternalError, rewards.Results[0].ErrorCode);
            Assert.Null(rewards.Results[0].NumericPlayerInfo);
            // LastReceive stays at DateTime.MinValue, showing that no reward reached the lobby
            // server.
            Assert.Equal(DateTime.MinValue, MyInfo.Instance.AdsStatus.LastReceive);
        }
    }
}
