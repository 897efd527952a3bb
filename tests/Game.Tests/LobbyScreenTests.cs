/*
 * Drives the lobby's screens, models and handler through whole flows and checks what the player
 * would see. Each test builds its objects in code, wires their serialized fields with Screen and
 * Wire, and steps the engine with EngineLoop and RunFramesUntil. Flows that reach the network go
 * through EnterLobby, which starts a local lobby server and waits for the first login event. That
 * event is recorded by a Recorder. Server state is read and changed only through OnServer and the
 * ServerPlayer properties. Dispose stops the server and resets every shared singleton so the next
 * test starts from nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Bundle;
using DynamicInfo;
using Effect;
using Common.Locale;
using Common.StaticData.Shop;
using Common.StaticInfo;
using Common.Types;
using Events;
using Net.WWW;
using Net.WWW.Model;
using UI2.Common;
using UI2.Lobby;
using UI2.Lobby.Battle;
using UI2.Lobby.Common;
using UI2.Lobby.Deck;
using UI2.Lobby.Deck.View;
using UI2.Lobby.Shop;
using UI2.Lobby.Shop.View;
using UI2.Mission;
using UnityEngine;
using UnityEngine.Audio;
using PointerEventData = UnityEngine.EventSystems.PointerEventData;
using UnityEngine.UI;
using Utility;
using Xunit;
using Element = UI2.Lobby.Deck.View.Element;
using MessageBox = UI2.Common.MessageBox;
using static Game.Tests.LiveLoop;
using static Game.Tests.PrivateFields;

namespace Game.Tests
{
    public partial class LobbyScreenTests : IDisposable
    {
        /// <summary>
        /// Set by EnterLobby; tests that never enter the lobby leave it null, which is why Dispose
        /// stops it with a null check.
        /// </summary>
        private LobbyServer.LobbyServer _server;
        /// <summary>
        /// The lobby handler on the game manager object; every request a test sends goes through
        /// it, and WebClient sends its replies back to it.
        /// </summary>
        private LobbyHandler _handler;

        /// <summary>
        /// xUnit makes a new instance for each test, so this reset runs before every test, whatever
        /// the previous test left in the frame loop.
        /// </summary>
        public LobbyScreenTests()
        {
            EngineLoop.Reset();
        }

        /// <summary>
        /// Stops the server first so no request is still answered while the shared state below is
        /// cleared.
        /// </summary>
        public void Dispose()
        {
            _server?.Stop();
            UnityEngine.Purchasing.StandardPurchasingModule.Instance().paysPurchases = false;
            EngineLoop.Reset();
            // Clears the private static bundle service that EnterLobby and the message box test
            // set, so a later test cannot load through it.
            typeof(BundleManager).GetField("_bundleService", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Drops the singleton instances, so the next test's calls to Instance build fresh
            // models and tables instead of seeing this test's arena points, decks or locale.
            ResetInstances(typeof(LobbyModel), typeof(StaticInfoManager), typeof(MonoStaticInfoManager), typeof(LocaleManager), typeof(DeckModel), typeof(Common.SkillTooltip.SkillTooltipManager));
        }

        /// <summary>
        /// Collects every menu change sent through EventSystem; the Event attribute is what lets
        /// registration find the private handler.
        /// </summary>
        private class MenuReceiver
        {
            public List<OnChangeMenuParam> Received = new List<OnChangeMenuParam>();

            [Event(EventAttributeType.OnChangeMenu)]
            private void OnChangeMenu(OnChangeMenuParam param)
            {
                Received.Add(param);
            }
        }

        /// <summary>
        /// The lobby as its scene holds it: a menu button per scene, the pages side by side, and a
        /// page hider with one canvas group per scene name.
        /// </summary>
        private static BottomMenu CreateBottomMenu(out RectTransform pages, out Dictionary<BottomMenu.SceneName, CanvasGroup> groups)
        {
            var hiderObject = new GameObject("Pages");
            groups = new Dictionary<BottomMenu.SceneName, CanvasGroup>();
            foreach (BottomMenu.SceneName name in new[] { BottomMenu.SceneName.Shop, BottomMenu.SceneName.Deck, BottomMenu.SceneName.Battle, BottomMenu.SceneName.Craft, BottomMenu.SceneName.ElixirMatch })
            {
                var page = new GameObject(name.ToString());
                page.transform.SetParent(hiderObject.transform);
                groups.Add(name, page.AddComponent<CanvasGroup>());
            }
            var hider = hiderObject.AddComponent<LobbySceneHider>();
            pages = hiderObject.AddComponent<RectTransform>();

            var menuObject = new GameObject("BottomMenu");
            // The menu is kept inactive until its buttons and private fields are set, so its Awake
            // and OnEnable only run with them in place.
            menuObject.SetActive(false);
            var menu = menuObject.AddComponent<BottomMenu>();
            // One button per page; a button's index is taken as the scene's number when the tests
            // click Buttons[(int)SceneName].
            menu.Buttons = new Button[groups.Count];
            for (int i = 0; i < menu.Buttons.Length; i++)
            {
                menu.Buttons[i] = new GameObject("Button" + i).AddComponent<Button>();
            }
            SetField(menu, "_pages", pages);
            // The page width is the slide step: selecting page n is expected to move the pages to
            // minus n times 1080.
            SetField(menu, "_pageWidth", 1080f);
            SetField(menu, "_sceneHider", hider);
            menuObject.SetActive(true);
            return menu;
        }

        [Fact]
        public void MenuButtonSlidesToItsPageAndSendsTheChange()
        {
            RectTransform pages;
            Dictionary<BottomMenu.SceneName, CanvasGroup> groups;
            BottomMenu menu = CreateBottomMenu(out pages, out groups);
            var receiver = new MenuReceiver();
            EventSystem.Instance.Register(receiver);
            // Starts on Battle with the direct flag set; this first change fills Received[0], so
            // the click's change is read from index 1.
            menu.OnSelectMenu((int)BottomMenu.SceneName.Battle, true);

            menu.Buttons[(int)BottomMenu.SceneName.Deck].OnPointerClick(new PointerEventData(null));

            Assert.Equal(BottomMenu.SceneName.Deck, receiver.Received[1].SceneName);
            // A click slides the page instead of jumping, so it sends Direct false, and both the
            // old and the new page stay visible while the slide runs.
            Assert.False(receiver.Received[1].Direct);
            Assert.Equal(1f, groups[BottomMenu.SceneName.Battle].alpha);
            Assert.Equal(1f, groups[BottomMenu.SceneName.Deck].alpha);

            // Sixty frames are given for the slide to end. At the end the pages sit at -1080,
            // which is one page width, and only the Deck page keeps alpha 1.
            for (int i = 0; i < 60; i++)
            {
                EngineLoop.RunFrame();
            }

            Assert.Equal(-1080f, pages.localPosition.x, 3);
            Assert.Equal(0f, groups[BottomMenu.SceneName.Battle].alpha);
            Assert.Equal(1f, groups[BottomMenu.SceneName.Deck].alpha);
        }

        [Fact]
        public void SecondMoveBeforeTheFirstEndsShowsEveryPageUntilBothEnd()
        {
            RectTransform pages;
            Dictionary<BottomMenu.SceneName, CanvasGroup> groups;
            BottomMenu menu = CreateBottomMenu(out pages, out groups);
            menu.OnSelectMenu((int)BottomMenu.SceneName.Shop, true);

            // Two moves without direct jumps are sent one after another, so the second starts
            // while the first is still sliding.
            menu.OnSelectMenu((int)BottomMenu.SceneName.Deck, false);
            menu.OnSelectMenu((int)BottomMenu.SceneName.ElixirMatch, false);

            // While either slide runs, every page is shown, including those the slides only pass
            // over.
            Assert.All(groups.Values, g => Assert.Equal(1f, g.alpha));
            for (int i = 0; i < 60; i++)
            {
                EngineLoop.RunFrame();
            }

            // Once both slides end, only the last target stays visible; the first target, Deck,
            // and the start page, Shop, are hidden again.
            Assert.Equal(1f, groups[BottomMenu.SceneName.ElixirMatch].alpha);
            Assert.Equal(0f, groups[BottomMenu.SceneName.Deck].alpha);
            Assert.Equal(0f, groups[BottomMenu.SceneName.Shop].alpha);
        }

        private class OrbLevelReceiver
        {
            public List<OnChangeMysticOrbLevelParam> Received = new List<OnChangeMysticOrbLevelParam>();

            [Event(EventAttributeType.OnChangeMysticOrbLevel)]
            private void OnChange(OnChangeMysticOrbLevelParam param)
            {
                Received.Add(param);
            }
        }

        [Fact]
        public void ArenaPointCrossingALevelChangesTheOrbLevelOnlyAfterTheFirstLoad()
        {
            StaticInfoManager.Instance.Init("static_data/common:", false, true, false);
            var receiver = new OrbLevelReceiver();
            EventSystem.Instance.Register(receiver);

            // The first arena point set is the first load. It sets level 2 but reports change
            // state -1. It still sends an event, which takes Received[0].
            LobbyModel.Instance.ArenaPoint = 120;
            Assert.Equal(2, LobbyModel.Instance.MysticOrbLevel);
            Assert.Equal(-1, LobbyModel.Instance.MysticOrbChangeState);

            // Going from 120 to 260 crosses into level 3, so state 1 is expected for a rise. The
            // previous point 120 is kept, and the event carries old 2 and new 3.
            LobbyModel.Instance.ArenaPoint = 260;
            Assert.Equal(3, LobbyModel.Instance.MysticOrbLevel);
            Assert.Equal(1, LobbyModel.Instance.MysticOrbChangeState);
            Assert.Equal(120, LobbyModel.Instance.PreviousArenaPoint);
            Assert.Equal(2, receiver.Received[1].OldLevel);
            Assert.Equal(3, receiver.Received[1].NewLevel);

            // Dropping to 90 falls to level 1, and change state 2 is expected for a fall.
            LobbyModel.Instance.ArenaPoint = 90;
            Assert.Equal(1, LobbyModel.Instance.MysticOrbLevel);
            Assert.Equal(2, LobbyModel.Instance.MysticOrbChangeState);
        }

        /// <summary>
        /// Every product and history row here uses id 7, so Helper pairs each history with the
        /// product under test.
        /// </summary>
        private static ProductInfo Product(BuyLimitType type, int count)
        {
            return new ProductInfo { Id = 7, BuyLimitType = type, BuyLimitCount = count };
        }

        private static ShopHistoryItem History(int count, DateTime updated)
        {
            return new ShopHistoryItem { numProductId = 7, numBuyCount = count, dtmUpdated = updated };
        }

        [Fact]
        public void DailyLimitStopsAtItsCountAndStartsAgainTheNextDay()
        {
            var now = new DateTime(2024, 5, 15, 10, 0, 0, DateTimeKind.Utc);
            var product = Product(BuyLimitType.Daily, 2);

            // With no history, a product can always be bought. With 1 of 2 bought nine hours
            // earlier, at 01:00 the same UTC day, it can still be bought.
            Assert.True(UI2.Lobby.Shop.Helper.CanBuy(now, product, null));
            Assert.True(UI2.Lobby.Shop.Helper.CanBuy(now, product, History(1, now.AddHours(-9))));
            // With 2 of 2 bought at 01:00 the same day, the daily limit is reached. Bought eleven
            // hours earlier, at 23:00 the day before, the counter counts as reset.
            Assert.False(UI2.Lobby.Shop.Helper.CanBuy(now, product, History(2, now.AddHours(-9))));
            Assert.True(UI2.Lobby.Shop.Helper.CanBuy(now, product, History(2, now.AddHours(-11))));
            Assert.True(UI2.Lobby.Shop.Helper.IsBuyLimitCounterReset(now, product, History(2, now.AddHours(-11))));
        }

        [Fact]
        public void WeeklyLimitStartsAgainOnSundayAndAPermanentOneNever()
        {
            // The three times are Saturday 23:00, Sunday 01:00 (two hours later) and Monday 01:00
            // (a day after that).
            var saturday = new DateTime(2024, 5, 18, 23, 0, 0, DateTimeKind.Utc);
            var sunday = saturday.AddHours(2);
            var monday = sunday.AddDays(1);

            // A weekly purchase made on Sunday still blocks on Monday. A purchase made late
            // Saturday no longer blocks on Sunday, so the week restarts on Sunday.
            Assert.False(UI2.Lobby.Shop.Helper.CanBuy(monday, Product(BuyLimitType.Weekly, 1), History(1, sunday)));
            Assert.True(UI2.Lobby.Shop.Helper.CanBuy(sunday, Product(BuyLimitType.Weekly, 1), History(1, saturday)));
            // A permanent limit still blocks a year later. An unlimited product allows a buy even
            // after 9 buys against a count of 1.
            Assert.False(UI2.Lobby.Shop.Helper.CanBuy(monday.AddYears(1), Product(BuyLimitType.Permanently, 1), History(1, saturday)));
            Assert.True(UI2.Lobby.Shop.Helper.CanBuy(monday, Product(BuyLimitType.Unlimited, 1), History(9, monday)));
        }

        [Fact]
        public void VolumeSetInTheOptionsIsKeptAndReachesTheMixerInDecibels()
        {
            var config = new GameObject("GameManager").AddComponent<UserConfig>();
            var mixer = new AudioMixer();
            // The mixer is put into the private field directly, so the volume setters have a mixer
            // to write to without any scene.
            SetField(config, "_audioMixer", mixer);

            config.BgmVolume = 0.5f;
            config.SfxVolume = 0f;

            float bgm, sfx;
            Assert.True(mixer.GetFloat("BgmVolume", out bgm));
            Assert.True(mixer.GetFloat("SfxVolume", out sfx));
            // The expected values follow 20·log10(volume): 0.5 gives about -6.02 dB. A volume of 0
            // is expected as the mixer floor of -80 dB rather than negative infinity.
            Assert.Equal(-6.02f, bgm, 2);
            Assert.Equal(-80f, sfx);
            // A second UserConfig reads 0.5 back, so the setter stores the volume where a new
            // instance finds it, not only on this instance.
            Assert.Equal(0.5f, new GameObject("Next").AddComponent<UserConfig>().BgmVolume);
        }

        /// <summary>
        /// Records each listened event by type, in arrival order. Tests wait on the counts and read
        /// the payloads.
        /// </summary>
        internal class Recorder
        {
            public readonly Dictionary<EventAttributeType, List<EventParamType>> Received = new Dictionary<EventAttributeType, List<EventParamType>>();

            /// <summary>
            /// Returns a new list each call, cast to T. An event type not yet seen gives an empty
            /// list, so waits on Count work before the first event. The list is a snapshot, and it
            /// does not grow when more events arrive.
            /// </summary>
            public List<T> Of<T>(EventAttributeType type) where T : EventParamType
            {
                List<EventParamType> list;
                return Received.TryGetValue(type, out list) ? list.Cast<T>().ToList() : new List<T>();
            }

            /// <summary>
            /// Creates the list for a type on its first event; later events of that type append to
            /// it.
            /// </summary>
            private void Add(EventAttributeType type, EventParamType param)
            {
                if (!Received.ContainsKey(type))
                {
                    Received.Add(type, new List<EventParamType>());
                }
                Received[type].Add(param);
            }

            /// <summary>
            /// Each handler below passes its own event type to Add, so the keys match the Event
            /// attributes.
            /// </summary>
            [Event(EventAttributeType.OnInitPlayerInfo)]
            private void OnInitPlayerInfo(EventParamType p) { Add(EventAttributeType.OnInitPlayerInfo, p); }

            [Event(EventAttributeType.OnChangeDeckOk)]
            private void OnChangeDeckOk(EventParamType p) { Add(EventAttributeType.OnChangeDeckOk, p); }

            [Event(EventAttributeType.OnOpenCube)]
            private void OnOpenCube(EventParamType p) { Add(EventAttributeType.OnOpenCube, p); }

            [Event(EventAttributeType.OnMakeCube)]
            private void OnMakeCube(EventParamType p) { Add(EventAttributeType.OnMakeCube, p); }

            [Event(EventAttributeType.OnChangeNickName)]
            private void OnChangeNickName(EventParamType p) { Add(EventAttributeType.OnChangeNickName, p); }

            [Event(EventAttributeType.OnPlayerProfile)]
            private void OnPlayerProfile(EventParamType p) { Add(EventAttributeType.OnPlayerProfile, p); }

            [Event(EventAttributeType.OnRefreshBattery)]
            private void OnRefreshBattery(EventParamType p) { Add(EventAttributeType.OnRefreshBattery, p); }

            [Event(EventAttributeType.OnMonsterLevelUp)]
            private void OnMonsterLevelUp(EventParamType p) { Add(EventAttributeType.OnMonsterLevelUp, p); }

            [Event(EventAttributeType.OnStageResult)]
            private void OnStageResult(EventParamType p) { Add(EventAttributeType.OnStageResult, p); }

            [Event(EventAttributeType.OnRewardCompletedMission)]
            private void OnRewardCompletedMission(EventParamType p) { Add(EventAttributeType.OnRewardCompletedMission, p); }
        }

        /// <summary>
        /// A screen object as its prefab holds it: each serialized component or object field gets
        /// a child of the field's name holding it, wired the same way a level down.
        /// </summary>
        internal static T Screen<T>(GameObject go, int depth = 1) where T : Component
        {
            // The caller keeps the object inactive while this runs where Awake must see the wired
            // fields, because Awake only runs once the object is active.
            var screen = go.AddComponent<T>();
            Wire(screen, depth);
            return screen;
        }

        /// <summary>
        /// Works through the owner's class and its base classes. It stops at the first type that
        /// comes from the UnityEngine assembly, so only the game's own fields are wired.
        /// </summary>
        private static void Wire(Component owner, int depth)
        {
            // AddComponent<T> is taken once, so each field's type can be filled into it at
            // runtime.
            var addComponent = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes);
            for (var type = owner.GetType(); type != null && type.Assembly != typeof(MonoBehaviour).Assembly; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool isObject = field.FieldType == typeof(GameObject);
                    bool isComponent = typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract;
                    // Skips private fields without SerializeField, and fields that are neither a
                    // GameObject nor a concrete Component. It also skips fields that already hold
                    // a live object, so prefab-style values set before Wire are kept.
                    if ((!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) || !(isObject || isComponent) || field.GetValue(owner) as UnityEngine.Object != null)
                    {
                        continue;
                    }
                    // The child is named after the field. Lookups such as
                    // transform.Find("_stack/Text") rely on this naming.
                    var child = Child(owner.gameObject, field.Name);
                    if (isObject)
                    {
                        field.SetValue(owner, child);
                        continue;
                    }
                    var component = (Component)addComponent.MakeGenericMethod(field.FieldType).Invoke(child, null);
                    field.SetValue(owner, component);
                    // Recursion lowers depth by one and stops below zero, so depth d wires d+1
                    // levels. With depth 1, the screen's fields and its components' fields are
                    // wired, and no deeper.
                    if (depth > 0)
                    {
                        Wire(component, depth - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Every child gets a RectTransform, so UI components and layout code see the rect they
        /// expect.
        /// </summary>
        internal static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.AddComponent<RectTransform>();
            child.transform.SetParent(parent.transform);
            return child;
        }

        /// <summary>
        /// The object is named after the last path segment and kept inactive. Resources.Register
        /// makes code that loads this path find it, and copies made from it end in "(Clone)".
        /// </summary>
        private static GameObject Prefab(string path)
        {
            var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            go.SetActive(false);
            Resources.Register(path, go);
            return go;
        }

        /// <summary>
        /// Reads the server's private player table. It is only valid after EnterLobby has set
        /// _server.
        /// </summary>
        private Dictionary<long, LobbyServer.Player> ServerPlayers
        {
            get { return Field<Dictionary<long, LobbyServer.Player>>(_server, "_players"); }
        }

        private LobbyServer.Player ServerPlayer
        {
            // Keyed by MyInfo's pid, so it needs the login from EnterLobby to have filled MyInfo
            // first.
            get { return ServerPlayers[MyInfo.Instance.Pid]; }
        }

        /// <summary>
        /// Changes the stand-in's state under its lock, as requests still in flight may be read.
        /// </summary>
        private void OnServer(Action<LobbyServer.Player> change)
        {
            // Requests still in flight read the same player objects, so changes are made under the
            // server's own lock.
            lock (Field<object>(_server, "_lock"))
            {
                change(ServerPlayer);
            }
        }

        private LobbyServer.Player AddServerPlayer(string nickname, int arenaPoint)
        {
            // New pids continue after the highest one. Max throws on an empty table, so at least
            // the logged-in player must exist.
            var player = new LobbyServer.Player(ServerPlayers.Keys.Max() + 1, nickname);
            player.Info.Nickname = nickname;
            player.ArenaPoint = arenaPoint;
            // Only the insert is done under the lock; the player object itself is built outside
            // it, before the server can see it.
            OnServer(p => ServerPlayers.Add(player.Pid, player));
            return player;
        }

        /// <summary>
        /// The first scene's game manager with the lobby handler, then the lobby entry as the lobby
        /// context makes it once the lobby server's address is known; beforeEntry builds what the
        /// entry should find loaded.
        /// </summary>
        private Recorder EnterLobby(Action beforeEntry = null)
        {
            // Takes a free port for each test, so tests never share a listening socket.
            _server = new LobbyServer.LobbyServer(FreePort(), "127.0.0.1:8081");
            _server.Start();
            // A local bundle service with no entries is put in the private static field. Dispose
            // clears it again.
            typeof(BundleManager).GetField("_bundleService", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new LocalBundleService(new string[0]));

            var root = new GameObject("GameManager");
            // The manager is kept inactive until LobbyScene and the handler are set, so its
            // startup reads them.
            root.SetActive(false);
            root.AddComponent<GameManager>().LobbyScene = "Lobby";
            _handler = root.AddComponent<LobbyHandler>();
            root.AddComponent<UserConfig>();
            root.SetActive(true);
            EngineLoop.RunFrame();
            // The first frame starts the game manager's loading, and the rest of the setup waits
            // until that loading ends.
            RunFramesUntil(() => !GameManager.Instance.IsLoading);
            // WebClient is pointed at the local server only after loading, and the handler is
            // registered to take its replies.
            WebClient.Instance.Init(_server.BaseUrl, false, null, null);
            WebClient.Instance.RegisterHandler(_handler);
            new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
            new GameObject("MatchController").AddComponent<MatchController>();
            // One frame lets the EventSystem and MatchController objects start before the lobby
            // entry.
            EngineLoop.RunFrame();

            var recorder = new Recorder();
            // The recorder is registered before beforeEntry and the entry request, so objects
            // built in beforeEntry and the first login event are both seen.
            EventSystem.Instance.Register(recorder);
            beforeEntry?.Invoke();
            _handler.EnterLobby();
            // Returns once the first login reply has arrived; MyInfo is then filled, so
            // ServerPlayer can be used.
            RunFramesUntil(() => recorder.Of<OnInitPlayerInfoParam>(EventAttributeType.OnInitPlayerInfo).Count > 0);
            return recorder;
        }

        /// <summary>
        /// The lobby's manager with its top bar, over the model that its login step fills.
        /// </summary>
        private TopInfo LobbyScreen(Recorder recorder)
        {
            // Copies the first login's numbers, nickname, battery, empty cubes and completed
            // missions into LobbyModel. This is the state the top bar and the timers read.
            var login = recorder.Of<OnInitPlayerInfoParam>(EventAttributeType.OnInitPlayerInfo)[0].LoginInfo;
            LobbyModel.Instance.NumericPlayerInfo = login.PlayerInfo.NumericPlayerInfo;
            LobbyModel.Instance.Nickname = login.PlayerInfo.Nickname;
            LobbyModel.Instance.Battery = login.Battery;
            LobbyModel.Instance.EmptyCube = login.EmptyCube;
            LobbyModel.Instance.MissionClearList = login.CompletedMissions;

            var lobby = new GameObject("Lobby");
            // The view is wired while inactive. The button under the top bar is added before
            // LobbyManager, and one frame after activation lets the screen read the model.
            lobby.SetActive(false);
            var topInfo = Field<TopInfo>(Screen<LobbyView>(lobby), "_topInfo");
            Child(topInfo.gameObject, "Button").AddComponent<Button>();
            lobby.AddComponent<LobbyManager>();
            lobby.SetActive(true);
            EngineLoop.RunFrame();
            return topInfo;
        }

        /// <summary>
        /// Shortcut for the text of a private Text field. Most assertions compare these strings.
        /// </summary>
        private static string Field(Component owner, string name)
        {
            return Field<Text>(owner, name).text;
        }

        [Fact]
        public void MessageBoxOpenedOnceTheTablesAreLoadedShowsItsTitleAndText()
        {
            // The message box needs the bundle service and the common static tables loaded before
            // Open can read its localized parts.
            typeof(BundleManager).GetField("_bundleService", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new LocalBundleService(new string[0]));
            StaticInfoManager.Instance.Init("static_data/common:", false, true, false);
            var go = new GameObject("MessageBox");
            go.SetActive(false);
            var box = Screen<UI2.Common.MessageBox>(go);

            // The text holds a backslash and an n, not a newline. Open is expected to turn this
            // pair into Environment.NewLine, so the box shows two lines.
            box.Open("Notice", "First\\nSecond");

            Assert.True(go.activeSelf);
            Assert.Equal("Notice", box._titleField.text);
            Assert.Equal("First" + Environment.NewLine + "Second", box._textField.text);
        }

        [Fact]
        public void DeckSlotChangeIsAppliedOnceTheServerAgrees()
        {
            var recorder = EnterLobby();
            var deck = MyInfo.Instance.DeckInfoModel.GetDeckInfo(1);
            // Takes slot 2 and the card in slot 3 as the new card for slot 2.
            int before = deck.SlotData[2], after = deck.SlotData[3];

            _handler.UpdateDeck(1, 2, after);
            // The local deck is unchanged right after the request. The change is only applied
            // after the server's OK arrives.
            Assert.Equal(before, deck.SlotData[2]);
            RunFramesUntil(() => recorder.Of<OnChangeDeckOkParam>(EventAttributeType.OnChangeDeckOk).Count > 0);

            Assert.Equal(after, deck.SlotData[2]);
            // The OK carries the same deck object that MyInfo holds, not a copy.
            Assert.Same(deck, recorder.Of<OnChangeDeckOkParam>(EventAttributeType.OnChangeDeckOk)[0].DeckInfo);
            Assert.Equal(after, ServerPlayer.GetDeck(1).SlotData[2]);
        }

        [Fact]
        public void DeckCopiedIntoAnotherDeckThanTheOneInUseIsAppliedToThatDeck()
        {
            var recorder = EnterLobby();
            var inUse = MyInfo.Instance.DeckInfoModel.GetDeckInfo(1);
            var copied = MyInfo.Instance.DeckInfoModel.GetDeckInfo(2);
            var inUseSlots = new Dictionary<int, int>(inUse.SlotData);
            // Deck 2's slots with slots 2 and 3 swapped, sent as the whole deck.
            var slots = new Dictionary<int, int>(copied.SlotData) { [2] = copied.SlotData[3], [3] = copied.SlotData[2] };

            _handler.UpdatelDeckAll(2, slots);
            RunFramesUntil(() => recorder.Of<OnChangeDeckOkParam>(EventAttributeType.OnChangeDeckOk).Count > 0);

            // Writing a whole deck into deck 2 keeps deck 1 in use and leaves deck 1's slots
            // unchanged.
            Assert.Equal(1, MyInfo.Instance.DeckInfoModel.CurrentUsingDeck);
            Assert.Equal(slots, copied.SlotData);
            Assert.Equal(inUseSlots, inUse.SlotData);
            Assert.Same(copied, recorder.Of<OnChangeDeckOkParam>(EventAttributeType.OnChangeDeckOk)[0].DeckInfo);
        }

        [Fact]
        public void DeckSwapStaysAmongTheMonsterSlotsOrAmongTheSkillSlots()
        {
            var recorder = EnterLobby();
            var deck = MyInfo.Instance.DeckInfoModel.GetDeckInfo(1);
            int monster3 = deck.SlotData[3], monster5 = deck.SlotData[5], skill6 = deck.SlotData[6];

            // Swapping 5 with 6 crosses from the monster slots into the skill slots and is
            // expected to be refused. Swapping 3 with 5 stays among the monsters and is applied.
            _handler.SwapDeck(1, 5, 6);
            _handler.SwapDeck(1, 3, 5);
            RunFramesUntil(() => recorder.Of<OnChangeDeckOkParam>(EventAttributeType.OnChangeDeckOk).Count > 0);

            // Slot 6 keeps its skill and slots 3 and 5 trade cards, both locally and on the
            // server.
            Assert.Equal((monster5, monster3, skill6), (deck.SlotData[3], deck.SlotData[5], deck.SlotData[6]));
            var served = ServerPlayer.GetDeck(1).SlotData;
            Assert.Equal((monster5, monster3, skill6), (served[3], served[5], served[6]));
        }

        [Fact]
        public void CubeIsMadeOnlyWithAMysticOrbAndTakesAnEmptyCubeABatteryAndTheLevelsGoldAndElixir()
        {
            CubeInfo cubeInfo = null;
            // The cube info screen is built inside beforeEntry, so it exists when the login
            // arrives and can show the empty cube count.
            var recorder = EnterLobby(() => cubeInfo = Screen<CubeInfo>(new GameObject("CubeInfo")));
            LobbyScreen(recorder);
            // The level 1 costs. The server is given one more gold and two more elixir than the
            // first row asks, so after one cube exactly 1 and 2 are left.
            var levels = StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos.FindAll(x => x.Level == 1);
            OnServer(p => (p.Numeric.Gold, p.Numeric.Elixir) = (levels[0].Gold + 1, levels[0].Elixir + 2));

            // The first request comes before any arena point is set, so there is no mystic orb and
            // no cube is made. At 120 points the orb is at level 2, and the second request goes
            // through.
            _handler.MakeCube(1, false);
            LobbyModel.Instance.ArenaPoint = 120;
            _handler.MakeCube(1, false);
            // The battery dropping to 4 shows that the made cube's reply was applied.
            RunFramesUntil(() => LobbyModel.Instance.Battery.count == 4);

            var made = recorder.Of<OnMakeCubeParam>(EventAttributeType.OnMakeCube);
            // Only the second request made a cube. Its grade is one of the level 1 grades and
            // matches the cube the server stored.
            Assert.Single(made);
            Assert.Contains(made[0].Result, levels.Select(x => x.Grade));
            Assert.Equal(made[0].Result, ServerPlayer.Cubes[0].Grade);
            Assert.Equal(1, MyInfo.Instance.RemainCubes);
            Assert.Equal(4, LobbyModel.Instance.EmptyCube.count);
            Assert.Equal("4", Field(cubeInfo, "_countField"));
            Assert.Equal(4, ServerPlayer.EmptyCube.count);
            Assert.Equal((1, 2), (ServerPlayer.Numeric.Gold, ServerPlayer.Numeric.Elixir));
        }

        [Fact]
        public void LevelTipShowsTheNextLevelsAttackAndHpOfTheLobbysTables()
        {
            var recorder = EnterLobby();
            LobbyScreen(recorder);
            var go = new GameObject("PlayerLevelTip");
            go.SetActive(false);
            var tip = Screen<PlayerLevelTip>(go);
            go.SetActive(true);
            EngineLoop.RunFrame();

            Field<Button>(tip, "_button").onClick.Invoke();

            // The expected tip is built from the same tables. The exp still needed is the next
            // level's Exp minus the current Exp. Attack and hp come from the rows keyed (1, next
            // level).
            int next = LobbyModel.Instance.NumericPlayerInfo.Level + 1;
            var key = new Common.StaticData.IntegerKeyType(1, next);
            int exp = StaticInfoManager.Instance.GameLogicInfo.AccountLevelTable.Find(x => x.Level == next).Exp - LobbyModel.Instance.NumericPlayerInfo.Exp;
            string expected = string.Format(Localizing.Instance.GetValue("UI.Tooltip.AccountLevel"), exp,
                StaticInfoManager.Instance.SummonerActionParamTable.Get(key).Damage, StaticInfoManager.Instance.ActorTable.Get(key).Hp);
            Assert.Equal(expected, Field(Field<TipMessage>(tip, "_tipMessage"), "_messageField"));
        }

        [Fact]
        public void CubesLeftAtLobbyEntryOpenOneAtATimeAsEachPopupCloses()
        {
            var recorder = EnterLobby();
            // Two cubes wait on the server before the second lobby entry, Silver first, then Gold.
            OnServer(p =>
            {
                p.Cubes.Add(new CubeModel { Grade = ConsumeGrade.Silver, Level = 1 });
                p.Cubes.Add(new CubeModel { Grade = ConsumeGrade.Gold, Level = 1 });
            });

            _handler.EnterLobby();
            RunFramesUntil(() => recorder.Of<OnOpenCubeParam>(EventAttributeType.OnOpenCube).Count > 0);
            // Thirty more frames show that the second cube does not open on its own while the
            // first popup is still open.
            for (int i = 0; i < 30; i++)
            {
                EngineLoop.RunFrame();
            }
            Assert.Single(recorder.Of<OnOpenCubeParam>(EventAttributeType.OnOpenCube));
            Assert.Equal(1, MyInfo.Instance.RemainCubes);

            // Closing the popup opens the next cube. The second close empties the queue, so
            // nothing is left locally or on the server.
            _handler._OnCubeOpenPopupClosed();
            RunFramesUntil(() => recorder.Of<OnOpenCubeParam>(EventAttributeType.OnOpenCube).Count > 1);
            _handler._OnCubeOpenPopupClosed();

            var opened = recorder.Of<OnOpenCubeParam>(EventAttributeType.OnOpenCube);
            Assert.Equal(new[] { ConsumeGrade.Silver, ConsumeGrade.Gold }, opened.Select(o => o.Grade));
            Assert.Equal(0, MyInfo.Instance.RemainCubes);
            Assert.Empty(ServerPlayer.Cubes);
        }

        [Fact]
        public void CompletedMissionPaysItsElixirAndItsCubeIsOpened()
        {
            var recorder = EnterLobby();
            var topInfo = LobbyScreen(recorder);

            _handler.CompleteMission(2);
            RunFramesUntil(() => recorder.Of<OnOpenCubeParam>(EventAttributeType.OnOpenCube).Count > 0);

            // The top bar shows 10 elixir after the mission pays, and the mission's Bronze cube
            // opens at once, so none stays queued.
            Assert.Equal("10", Field(topInfo, "_elixirField"));
            Assert.Equal(ConsumeGrade.Bronze, recorder.Of<OnOpenCubeParam>(EventAttributeType.OnOpenCube)[0].Grade);
            Assert.Equal(0, MyInfo.Instance.RemainCubes);
            Assert.True(ServerPlayer.CompletedMissions[2]);
        }

        [Fact]
        public void NicknameChangeReachesTheLobbyModelAndThePlayerInfo()
        {
            var recorder = EnterLobby();
            LobbyScreen(recorder);

            _handler.ChangeNickname("Rin");
            RunFramesUntil(() => recorder.Of<OnChangeNickNameParam>(EventAttributeType.OnChangeNickName).Count > 0);

            Assert.Equal("Rin", LobbyModel.Instance.Nickname);
            Assert.Equal("Rin", MyInfo.Instance.Playerinfo.Nickname);
            Assert.Equal("Rin", ServerPlayer.Info.Nickname);
        }

        [Fact]
        public void QueuedCubesOpenInTheirPopupOneAfterAnotherAsEachIsTappedShut()
        {
            var recorder = EnterLobby();
            LobbyScreen(recorder);
            // 120 points gives the orb a level before the cubes are opened.
            LobbyModel.Instance.ArenaPoint = 120;
            CubeOpenPopupPrefab();
            foreach (var grade in new[] { ConsumeGrade.Silver, ConsumeGrade.Gold })
            {
                OnServer(p => p.Cubes.Add(new CubeModel { Grade = grade, Level = 1 }));
            }

            _handler.EnterLobby();
            var opened = new List<string>();
            for (int i = 0; i < 2; i++)
            {
                CubeOpenPopup popup = null;
                // The popup is built from the registered prefab, so the copy is found by its clone
                // name.
                RunFramesUntil(() => (popup = GameObject.Find("CubeOpenPopup(Clone)")?.GetComponent<CubeOpenPopup>()) != null);
                // The first child of the cube container is the cube model, named after the cube's
                // grade.
                opened.Add(Field<GameObject>(popup, "_cubeContainer").transform.GetChild(0).name);
                var background = Field<Button>(popup, "_background");
                // The background is tapped every frame until the popup object is destroyed.
                // Unity's == treats a destroyed object as null, so the loop ends however many taps
                // closing takes.
                RunFramesUntil(() =>
                {
                    if (popup == null)
                    {
                        return true;
                    }
                    background.onClick.Invoke();
                    return false;
                });
            }

            Assert.Equal(new[] { "Silver(Clone)", "Gold(Clone)" }, opened);
            Assert.Equal(0, MyInfo.Instance.RemainCubes);
            Assert.Empty(ServerPlayer.Cubes);
        }

        [Fact]
        public void ShopListsTheGridsThenTheCashSectionAndTheGoldPricedCubeOnTheEventBanner()
        {
            EnterLobby();
            var go = new GameObject("Shop");
            go.SetActive(false);
            var view = ShopPage(go);
            var banner = Field<EventElement>(view, "_eventElement");
            var manager = go.AddComponent<ShopManager>();
            go.SetActive(true);

            manager.Init();
            // The cash list is the last reply the shop waits for, so the grid and the banner are
            // filled once it is set.
            RunFramesUntil(() => LobbyModel.Instance.ShopCashInfo != null);

            var grid = Field<List<UI2.Lobby.Shop.View.Element>>(view, "_elements");
            // Products 1, 2 and 4 go in the grid. Product 3, the cube priced in gold, is shown on
            // the event banner at 500 and is not in the grid.
            Assert.Equal(new[] { 1, 2, 4 }, grid.Select(e => e.Info.Id));
            Assert.Equal("100", Field(grid[2], "_productCount"));
            Assert.True(Field<List<GameObject>>(view, "_titles")[2].activeSelf);
            Assert.True(banner.gameObject.activeSelf);
            Assert.Equal((Localizing.Instance.GetValue("Shop.Product.3.Name"), "500"), (Field(banner, "_productName"), Field(banner, "_priceField")));
        }

        [Fact]
        public void NicknameOfTheShippedWordListIsRefused()
        {
            EnterLobby();
            // The message box prefab is registered before the check, so a box loaded from this
            // path can be opened.
            var prefab = Prefab("ui2/common/MessageBox");
            var buttonElement = Field<Button>(Screen<MessageBox>(prefab), "_buttonElement").gameObject;
            Child(buttonElement, "Text").AddComponent<Text>();
            Child(buttonElement, "Background").AddComponent<Image>();
            prefab.SetActive(true);

            // An ordinary name passes; a name from the shipped word list is refused.
            Assert.True(_handler.OnCheckChangeNickName("Rin"));
            Assert.False(_handler.OnCheckChangeNickName("운영자"));
        }

        [Fact]
        public void LobbyEntryConnectsTheChatSoAClanChannelCanBeMade()
        {
            EnterLobby();
            var chat = SendBirdManager.Instance;

            // Entering the lobby has already connected the chat, so a clan channel can be created
            // right away, named with the player's pid.
            Assert.True(Field<bool>(chat, "_isConnect"));
            chat.CreateClanChannel("Clan", MyInfo.Instance.Pid.ToString());
            Assert.NotNull(Field<SendBird.GroupChannel>(chat, "_currentChannel"));
        }

        private static CubeOpenPopupElement CubeCard()
        {
            var go = new GameObject("CubeOpenPopupElement");
            go.SetActive(false);
            // Depth 2 reaches the card's element and its mana object. ManaText is added by hand
            // because it is a plain child, not a field.
            var card = Screen<CubeOpenPopupElement>(go, 2);
            Child(Field<GameObject>(Field<Element>(card, "_element"), "_mana"), "ManaText").AddComponent<Text>();
            return card;
        }

        /// <summary>
        /// A card new to the player, as the first copy of a skill that the cube brought, shows the
        /// new card popup once it is turned over.
        /// </summary>
        [Fact]
        public void CardOfAnOpenedCubeShowsItsNameAndANewSkillCardTheNewCardPopup()
        {
            var recorder = EnterLobby();
            // The deck model is filled from the first login, so the card knows which skills the
            // player owns.
            DeckModel.Instance.OnSetData(recorder.Of<OnInitPlayerInfoParam>(EventAttributeType.OnInitPlayerInfo)[0]);
            var popup = Popup<NewMonsterOrDisk>("ui2/deck/NewMonsterOrDisk");
            SetField(popup, "_elementContainers", new List<LevelUpElementContainer> { Screen<LevelUpElementContainer>(Child(popup.gameObject, "Container")) });
            var monster = CubeCard();
            monster.OnSetData(101, 2, Vector3.zero, 0);
            // The skill in the current deck's first skill slot. OnAddCount gives it one copy
            // before its cube card is set up.
            int skill = MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().SlotData[LobbyServer.Player.SkillStartSlot];
            DeckModel.Instance.OnAddCount(skill, 1);
            var card = CubeCard();
            card.OnSetData(skill, 1, Vector3.zero, 0);

            // Turning the card over is expected to open the new card popup for the skill, which is
            // found by its clone name.
            card.OnClick();
            NewMonsterOrDisk shown = null;
            RunFramesUntil(() => (shown = GameObject.Find("NewMonsterOrDisk(Clone)")?.GetComponent<NewMonsterOrDisk>()) != null);

            Assert.Equal(StaticInfoManager.Instance.ActorInfos[101].CharacterName.GetValue(), Field(monster, "_nameText"));
            Assert.Equal(StaticInfoManager.Instance.SkillInfos[skill].Name.GetValue(), Field(shown, "_nameField"));
        }

        /// <summary>
        /// A skill card's level-up goes as a monster level-up; its popup lists the skill's tooltip
        /// numbers that changed and plays them one by one before the OK button shows.
        /// </summary>
        [Fact]
        public void SkillCardLevelUpCountsUpEachChangedNumberThenShowsOk()
        {
            var recorder = EnterLobby();
            // The first skill of the StatusDelta kind. Its tooltip has numbers that change with
            // level.
            var skill = StaticInfoManager.Instance.SkillInfos.GetList().OfType<Common.StaticData.Skill.StatusDelta>().First().Id;
            OnServer(p =>
            {
                p.Monsters[skill] = new MonsterCapsuleModel { Id = skill, Level = 1, Count = 10 };
                p.Numeric.Gold = 1000;
            });
            var prefab = Prefab("ui2/deck/SkillLevelUp");
            var popup = Screen<SkillLevelUp>(prefab);
            // The popup and its motion sit on the same prefab. The motion's basic info points at
            // the popup's own bar and level text, so both show the same values.
            var motion = Screen<LevelUpMotion>(prefab);
            SetField(motion, "_basicInfo", new BasicInfo
            {
                Parent = Child(prefab, "Basic"),
                PrograssBar = Field<Image>(popup, "_levelProgressBar"),
                CountField = Child(prefab, "Count").AddComponent<Text>(),
                LevelField = Field<Text>(popup, "_levelField"),
                Effect = Child(prefab, "Effect"),
                MaxIcon = Child(prefab, "Max"),
            });
            // The OK button starts hidden, so the wait below sees the motion show it after the
            // counts have played.
            Field<GameObject>(motion, "_button").SetActive(false);

            _handler.LevelUpMonster(skill);
            RunFramesUntil(() => recorder.Of<OnMonsterLevelUpParam>(EventAttributeType.OnMonsterLevelUp).Count > 0);
            var result = recorder.Of<OnMonsterLevelUpParam>(EventAttributeType.OnMonsterLevelUp)[0].Result;
            // The popup is shown with the level, id and count from the server's level-up reply.
            SkillLevelUp.Instance.OnShow(result.MonsterId, result.MonsterLevel, result.MonsterCount);
            var ok = Field<GameObject>(SkillLevelUp.Instance.GetComponent<LevelUpMotion>(), "_button");
            RunFramesUntil(() => ok.activeSelf);

            var rows = Field<List<LevelUpStateElement>>(SkillLevelUp.Instance, "_elements");
            Assert.NotEmpty(rows);
            // Every row shows the amount its number changed by, and the level text shows 2.
            Assert.All(rows, r => Assert.True(Field<Text>(r, "_addValueField").gameObject.activeSelf));
            Assert.Equal("2", Field(SkillLevelUp.Instance, "_levelField"));
        }

        [Fact]
        public void RankingPopupListsThePlayersBestFirst()
        {
            EnterLobby();
            OnServer(p =>
            {
                p.Info.Nickname = "Rin";
                p.ArenaPoint = 150;
            });
            // A second player with more points than the logged-in player, who has 150.
            AddServerPlayer("Kai", 300);
            var prefab = Prefab("ui2/battle/RankingPopup");
            Screen<RankingPopup>(prefab);
            prefab.SetActive(true);

            RankingPopup.Instance.OnShow();
            // More than two elements means both ranked rows have been added. The first element
            // found is left out, and the rest are compared in order.
            RunFramesUntil(() => RankingPopup.Instance.GetComponentsInChildren<RankingElement>().Length > 2);

            var rows = RankingPopup.Instance.GetComponentsInChildren<RankingElement>().Skip(1).ToArray();
            Assert.Equal(new[] { "Kai", "Rin" }, rows.Select(r => Field(r, "_playerName")));
            Assert.Equal(new[] { "300", "150" }, rows.Select(r => Field(r, "_arenaPoint")));
            Assert.Equal(new[] { "1", "2" }, rows.Select(r => Field(r, "_rankField")));
        }

        [Fact]
        public void ProfileOfAnotherPlayerArrivesAndASecondAskWithinASecondIsRefusedAtOnce()
        {
            var recorder = EnterLobby();
            var other = AddServerPlayer("Kai", 300);

            _handler.PlayerProfile(other.Pid);
            // The second request goes out in the same frame as the first and is refused at once,
            // before any reply arrives.
            _handler.PlayerProfile(other.Pid);
            // Of returns a snapshot, so refused holds only what arrived right after the two calls:
            // the single interval error.
            var refused = recorder.Of<OnPlayerProfileParam>(EventAttributeType.OnPlayerProfile);
            RunFramesUntil(() => recorder.Of<OnPlayerProfileParam>(EventAttributeType.OnPlayerProfile).Count > 1);

            Assert.Equal(Types.LobbyErrors.IntervalError, Assert.Single(refused).ProfileModel.ErrorCode);
            // The reply to the first request arrives later as the second event, with no error and
            // the other player's nickname and points.
            var profile = recorder.Of<OnPlayerProfileParam>(EventAttributeType.OnPlayerProfile)[1].ProfileModel;
            Assert.Equal(Types.LobbyErrors.OK, profile.ErrorCode);
            Assert.Equal(("Kai", 300), (profile.Nickname, profile.ArenaPoint));
        }

        [Fact]
        public void GooglePlayButtonOfTheOptionsSignsOutAndLinksAgainThroughTheServer()
        {
            var recorder = EnterLobby();
            LobbyScreen(recorder);
            var prefab = Prefab("ui2/battle/OptionPopup");
            prefab.AddComponent<Canvas>();
            // Depth 0 wires only the popup's own fields. The children the Google Play button's
            // code looks up are added by hand.
            var options = Screen<OptionPopup>(prefab, 0);
            var googlePlay = Field<Button>(options, "_googlePlayButton");
            Child(googlePlay.gameObject, "StateField").AddComponent<Text>();
            Child(googlePlay.gameObject, "Background").AddComponent<Image>();
            Child(googlePlay.gameObject, "Badge");

            OptionPopup.Instance.OnShow();
            var button = Field<Button>(OptionPopup.Instance, "_googlePlayButton");
            var state = button.transform.Find("StateField").GetComponent<Text>();
            Assert.Equal(Localizing.Instance.GetValue("UI.SettingWindow.Link.State.LogIn"), state.text);

            // The first click signs out at once. The label switches and the saved GooglePlay key
            // is removed without waiting for the server.
            button.onClick.Invoke();
            Assert.Equal(Localizing.Instance.GetValue("UI.SettingWindow.Link.State.LogOut"), state.text);
            Assert.False(PlayerPrefsManager.Instance.Contains("GooglePlay"));

            // The second click links again through the server. The saved value then equals the
            // link the server stored under "google".
            button.onClick.Invoke();
            RunFramesUntil(() => PlayerPrefsManager.Instance.Contains("GooglePlay"));
            Assert.Equal(Localizing.Instance.GetValue("UI.SettingWindow.Link.State.LogIn"), state.text);
            Assert.Equal(ServerPlayer.Links["google"], PlayerPrefsManager.Instance.Get<string>("GooglePlay", null));
        }

        /// <summary>
        /// The options popup and the message box as their bundles hold them.
        /// </summary>
        [Fact]
        public void LanguageChangeAsksInOneBoxWhoseCancelPutsTheListBack()
        {
            EnterLobby();
            var button = Field<Button>(Screen<MessageBox>(Prefab("ui2/common/MessageBox")), "_buttonElement");
            Child(button.gameObject, "Text").AddComponent<Text>();
            Child(button.gameObject, "Background").AddComponent<Image>();
            var prefab = Prefab("ui2/battle/OptionPopup");
            prefab.AddComponent<Canvas>();
            Screen<OptionPopup>(prefab, 0);
            var language = Field<Dropdown>(OptionPopup.Instance, "_language");

            // Picking the second language opens a message box asking to confirm. Its text is
            // filled with that option's label.
            language.value = 1;
            var opened = UnityEngine.Object.FindObjectOfType<MessageBox>();
            Assert.Equal(string.Format(Localizing.Instance.GetValue("UI.SettingWindow.DialogWindow.Locale"), language.options[1].text), opened._textField.text);
            var buttons = Field<List<Button>>(opened, "_buttons");
            Assert.Equal(2, buttons.Count);

            // The first of the two buttons cancels. The dropdown returns to 0 and no language
            // change is requested.
            buttons[0].onClick.Invoke();
            Assert.Equal(0, language.value);
            Assert.False(UserConfig.ChangeLanguageRequested);
        }

        [Fact]
        public void BatteryTimerAsksForTheChargeWhenDueAndThenCountsDownToTheNext()
        {
            var recorder = EnterLobby();
            LobbyScreen(recorder);
            var interval = StaticInfoManager.Instance.GameLogicInfo.Numerics.BatteryChargeIntervalSecond;
            // The last charge is one full interval plus 5 seconds ago, so one charge is already
            // due. The server is given the same time and count.
            var lastReceive = DateTime.UtcNow.AddSeconds(-interval - 5);
            OnServer(p =>
            {
                p.Battery.count = 3;
                p.Battery.lastReceive = lastReceive;
            });
            var go = new GameObject("BatteryInfo");
            go.SetActive(false);
            var info = Screen<BatteryInfo>(go);
            Child(Field<GameObject>(info, "_stack"), "Text").AddComponent<Text>();
            go.SetActive(true);
            var stack = go.transform.Find("_stack/Text").GetComponent<Text>();

            // Setting the battery starts the timer, which asks the server for the charge. The
            // stack shows 4 once the reply is applied.
            LobbyModel.Instance.Battery = new BatteryModel { count = 3, maxCount = 5, lastReceive = lastReceive };
            RunFramesUntil(() => stack.text == "4");

            // The next charge is a little less than one interval away. The expected time uses
            // interval − 6 seconds and compares only hours and minutes.
            Assert.StartsWith(TimeSpan.FromSeconds(interval - 6).ToString(@"hh\:mm"), Field(info, "_timerField"));
            Assert.Single(recorder.Of<OnRefreshBatteryParam>(EventAttributeType.OnRefreshBattery));

            // With a full battery, the timer shows the full-state text. It makes no further charge
            // requests over 120 frames, so the refresh count stays at one.
            LobbyModel.Instance.Battery = new BatteryModel { count = 5, maxCount = 5, lastReceive = lastReceive };
            for (int i = 0; i < 120; i++)
            {
                EngineLoop.RunFrame();
            }
            Assert.Equal(Localizing.Instance.GetValue("UI.BatteryInfo.Time.Type4"), Field(info, "_timerField"));
            Assert.Single(recorder.Of<OnRefreshBatteryParam>(EventAttributeType.OnRefreshBattery));
        }

        [Fact]
        public void DeckCardsSortUsableFirstByTheChosenKeyAndByIdOnTies()
        {
            var recorder = EnterLobby();
            LobbyScreen(recorder);
            var actors = StaticInfoManager.Instance.ActorInfos;
            (actors[101].MonsterGrade, actors[101].MinimumArena) = (MonsterGrade.Rare, 2);
            (actors[102].MonsterGrade, actors[102].MinimumArena) = (MonsterGrade.Common, 1);
            (actors[103].MonsterGrade, actors[103].MinimumArena, actors[103].IsUsable) = (MonsterGrade.Common, 0, false);
            OnServer(p =>
            {
                // Every deck slot except slot 1 is emptied, so the three monsters show in the card
                // list rather than in the deck.
                LobbyServer.Player.SetDeckSlots(p.GetDeck(1), p.GetDeck(1).SlotData.ToDictionary(s => s.Key, s => s.Key == 1 ? s.Value : 0));
                p.Monsters[101] = new MonsterCapsuleModel { Id = 101, Level = 2 };
                p.Monsters[102] = new MonsterCapsuleModel { Id = 102, Level = 2 };
                p.Monsters[103] = new MonsterCapsuleModel { Id = 103, Level = 1 };
            });
            _handler.EnterLobby();
            // The second login carries these cards, and the deck model is filled from it.
            RunFramesUntil(() => recorder.Of<OnInitPlayerInfoParam>(EventAttributeType.OnInitPlayerInfo).Count > 1);
            DeckModel.Instance.OnSetData(recorder.Of<OnInitPlayerInfoParam>(EventAttributeType.OnInitPlayerInfo)[1]);

            var go = new GameObject("ElementContainerList");
            go.SetActive(false);
            go.AddComponent<RectTransform>();
            var list = Screen<ElementContainerList>(go, 2);
            foreach (var template in new[] { "_skillElement", "_monsterElement", "_summonerElement" })
            {
                Child(Field<GameObject>(Field<Element>(list, template), "_mana"), "ManaText").AddComponent<Text>();
            }
            go.SetActive(true);
            list.OnSetList();
            // Runs thirty frames for the list to lay out, then reads the monster cards left to
            // right by x position.
            Func<int[]> shown = () =>
            {
                for (int i = 0; i < 30; i++)
                {
                    EngineLoop.RunFrame();
                }
                return list.Elements.Where(e => e.Info.Type == UI2.Lobby.Models.ElementType.Monsetr)
                    .OrderBy(e => e.transform.localPosition.x).Select(e => e.Id).ToArray();
            };
            var sortButton = Field<Button>(list, "_sortButton");

            // Under the arena key, 102 (arena 1) comes before 101 (arena 2), and the unusable 103
            // is last.
            Assert.Equal(new[] { 102, 101, 103 }, shown());
            sortButton.onClick.Invoke();
            // The first click moves to the grade key and saves it. Common 102 still comes before
            // Rare 101.
            Assert.Equal(new[] { 102, 101, 103 }, shown());
            Assert.Equal((int)SortType.Grade, PlayerPrefs.GetInt("DeckSotType"));
            sortButton.onClick.Invoke();
            // The second click picks a key that puts 101 first. The third click returns to the
            // arena key and its order.
            Assert.Equal(new[] { 101, 102, 103 }, shown());
            sortButton.onClick.Invoke();
            Assert.Equal(new[] { 102, 101, 103 }, shown());
            Assert.Equal((int)SortType.Arena, PlayerPrefs.GetInt("DeckSotType"));
        }

        /// <summary>
        /// The player's cards as the server now holds them, after a new lobby entry, in the deck
        /// model and the top bar's model.
        /// </summary>
        private void EnterLobbyAgain(Recorder recorder)
        {
            // Counts the logins so far, so the wait below takes the reply to this entry and not an
            // older one.
            var logins = recorder.Of<OnInitPlayerInfoParam>(EventAttributeType.OnInitPlayerInfo);
            _handler.EnterLobby();
            RunFramesUntil(() => recorder.Of<OnInitPlayerInfoParam>(EventAttributeType.OnInitPlayerInfo).Count > logins.Count);
            var login = recorder.Of<OnInitPlayerInfoParam>(EventAttributeType.OnInitPlayerInfo).Last();
            DeckModel.Instance.OnSetData(login);
            LobbyModel.Instance.NumericPlayerInfo = login.LoginInfo.PlayerInfo.NumericPlayerInfo;
        }

        private static T Popup<T>(string path, int depth = 1) where T : Component
        {
            // Registers the prefab, wires it while inactive, then activates it so it starts with
            // its fields set.
            var prefab = Prefab(path);
            var popup = Screen<T>(prefab, depth);
            prefab.SetActive(true);
            return popup;
        }

        /// <summary>
        /// The card count and reward texts sit in panels of their own, which the tooltip hides
        /// with them.
        /// </summary>
        private static void PanelTexts(Component tooltip)
        {
            foreach (var name in new[] { "_cardCountField", "_upgradeRewardTextField" })
            {
                // Each text is moved into a panel named after it. Hiding the text's panel hides
                // the text with it.
                Field<Text>(tooltip, name).transform.SetParent(Child(tooltip.gameObject, name + "Panel").transform);
            }
        }

        private static string[] Rows(Component container)
        {
            // Each row is read as "title value", the form the tooltip assertions compare.
            return container.GetComponentsInChildren<TooltipElement>().Select(e => Field(e, "_titleField") + " " + Field(e, "_valueField")).ToArray();
        }

        [Fact]
        public void SkillTooltipShowsTheSkillsStatsAndItsUpgradeReachesTheServer()
        {
            var recorder = EnterLobby();
            // Skill 10002 at level 1 with 2 copies and 100 gold, as the server holds them after
            // the next login.
            OnServer(p =>
            {
                p.Numeric.Gold = 100;
                p.Monsters[10002] = new MonsterCapsuleModel { Id = 10002, Level = 1, Count = 2 };
            });
            EnterLobbyAgain(recorder);
            var template = Popup<SkillTooltip>("ui2/common/SkillTooltip", 2);
            PanelTexts(template);
            // The upgrade button gets an UpgradeButton whose cost text is the tooltip's own cost
            // field.
            Screen<UpgradeButton>(Field<Button>(template, "_upgradeButton").gameObject, 0)._costField = Field<Text>(template, "_upgradeCostField");

            var tooltip = SkillTooltip.Instance;
            tooltip.OnShow(10002);
            Assert.Equal(new LocaleType("Skill.10002.CastType").GetValue(), Field(tooltip, "_targetField"));
            // The common info rows include the normal attack damage rate at 10%.
            Assert.Contains(new LocaleType("Tooltip.NormalAttackDamageRate").GetValue() + " 10%", Rows(Field<GameObject>(tooltip, "_commonInfoContainer").transform));

            // The upgrade goes to the server as a monster level-up, and the server then holds
            // level 2.
            Field<Button>(tooltip, "_upgradeButton").onClick.Invoke();
            RunFramesUntil(() => recorder.Of<OnMonsterLevelUpParam>(EventAttributeType.OnMonsterLevelUp).Count > 0);
            Assert.Equal(2, ServerPlayer.Monsters[10002].Level);
        }

        [Fact]
        public void SummonerTooltipShowsTheShieldOfTheSummonersSkill()
        {
            var recorder = EnterLobby();
            var login = recorder.Of<OnInitPlayerInfoParam>(EventAttributeType.OnInitPlayerInfo)[0];
            DeckModel.Instance.OnSetData(login);
            LobbyModel.Instance.NumericPlayerInfo = login.LoginInfo.PlayerInfo.NumericPlayerInfo;
            // Depth 3 reaches into the summoner tooltip's nested skill tooltip and that tooltip's
            // own children.
            var summonerTooltip = Popup<SummonerTooltip>("ui2/common/SummonerTooltip", 3);
            var skillTooltip = Field<SkillTooltip>(summonerTooltip, "_skillTooltip");
            PanelTexts(skillTooltip);

            summonerTooltip.OnShow(1);

            var rows = Rows(Field<GameObject>(skillTooltip, "_commonInfoContainer").transform);
            // The summoner's skill puts a 20 shield that lasts 2 turns among the common rows.
            Assert.Contains(new LocaleType("Tooltip.Shield").GetValue() + " 20", rows);
            Assert.Contains(new LocaleType("Tooltip.ShieldAliveTurn").GetValue() + " 2", rows);
        }

        private static void AddManaText(Element element)
        {
            Child(Field<GameObject>(element, "_mana"), "ManaText").AddComponent<Text>();
        }

        /// <summary>
        /// The deck page as the lobby scene holds it: the card list, the battle deck with a slot
        /// card for each deck slot and its deck index button template, and the swap board, hidden.
        /// </summary>
        private static DeckView DeckPage(GameObject deck)
        {
            // Depth 3 wires the view, its list, battle deck and swap board, and their nested
            // elements.
            var view = Screen<DeckView>(deck, 3);
            var list = Field<ElementContainerList>(view, "_elementContainerList");
            foreach (var template in new[] { "_skillElement", "_monsterElement", "_summonerElement" })
            {
                AddManaText(Field<Element>(list, template));
            }
            var battleDeck = Field<BattleDeck>(view, "_battleDeck");
            var slots = new List<Element>();
            // One slot card per deck slot, each wired one level deep with its mana text.
            for (int i = 0; i < LobbyServer.Player.DeckSlots; i++)
            {
                slots.Add(Screen<Element>(Child(battleDeck.gameObject, "Slot" + i), 1));
                AddManaText(slots[i]);
            }
            SetField(battleDeck, "_lists", slots);
            var indexButton = Field<UIButton>(battleDeck, "_indexButton").gameObject;
            Child(indexButton, "Text").AddComponent<Text>();
            Child(indexButton, "Select");
            // The swap board starts hidden.
            Field<SwapBoard>(view, "_swapBard").gameObject.SetActive(false);
            return view;
        }

        /// <summary>
        /// The deck page with its manager, started.
        /// </summary>
        private static DeckManager DeckScreen()
        {
            var deck = new GameObject("Deck");
            deck.SetActive(false);
            DeckPage(deck);
            var manager = deck.AddComponent<DeckManager>();
            deck.SetActive(true);
            manager.Init();
            return manager;
        }

        [Fact]
        public void MonsterLevelUpShowsTheRaisedComboDamageAndTheDeckKeepsTheNewLevel()
        {
            var recorder = EnterLobby();
            OnServer(p =>
            {
                // Gold is set to exactly the level 1 cost for 101's grade. 101 is given two
                // copies.
                p.Numeric.Gold = StaticInfoManager.Instance.LevelUpInfo(StaticInfoManager.Instance.ActorInfos[101].MonsterGrade, 1).Gold;
                p.Monsters[101] = new MonsterCapsuleModel { Id = 101, Level = 1, Count = 2 };
                // Slot 1 holds card 1. Every other slot i holds 101 + i % 3: slot 2 gets 103, slot
                // 3 gets 101, and slot 4 gets 102.
                LobbyServer.Player.SetDeckSlots(p.GetDeck(1), Enumerable.Range(1, LobbyServer.Player.DeckSlots).ToDictionary(i => i, i => i == 1 ? 1 : 101 + i % 3));
            });
            EnterLobbyAgain(recorder);
            var manager = DeckScreen();
            var levelUp = Popup<MonsterLevelUp>("ui2/deck/MonsterLevelUp");
            // The motion shares the popup's object. Depth 0 wires only the motion's own fields,
            // and its basic info uses the popup's parts.
            SetField(Screen<LevelUpMotion>(levelUp.gameObject, 0), "_basicInfo", new BasicInfo
            {
                Parent = levelUp.gameObject,
                PrograssBar = Field<Image>(levelUp, "_levelProgressBar"),
                CountField = Child(levelUp.gameObject, "Count").AddComponent<Text>(),
                LevelField = Field<Text>(levelUp, "_levelField"),
                Effect = Child(levelUp.gameObject, "Effect"),
                MaxIcon = Child(levelUp.gameObject, "MaxIcon"),
            });

            manager.LevelUpMonster(101);
            RunFramesUntil(() => recorder.Of<OnMonsterLevelUpParam>(EventAttributeType.OnMonsterLevelUp).Count > 0);

            Assert.Equal(2, DeckModel.Instance.GetMonster(101).Level);
            // The combo row is searched among inactive children too. It shows the actor damage
            // title with the raised value 20.
            var combo = Field<LevelUpElementContainer>(MonsterLevelUp.Instance, "_comboAction").Container.GetComponentInChildren<LevelUpStateElement>(true);
            Assert.Equal(new LocaleType("Tooltip.DamageForActor").GetValue(), Field(combo, "_titleField"));
            Assert.Equal("20", Field(combo, "_valueField"));
        }

        [Fact]
        public void MissionPopupListsTheTrialMissions()
        {
            EnterLobby();
            var template = Popup<MissionPopup>("ui2/mission/MissionPopup");
            Child(Field<Button>(template, "_element").gameObject, "Text").AddComponent<Text>();

            MissionPopup.Instance.OnShow();

            var titles = Field<GridLayoutGroup>(MissionPopup.Instance, "_grid").GetComponentsInChildren<Text>().Select(t => t.text);
            // The popup lists missions 101 and 102 by their localized titles, in that order.
            Assert.Equal(new[] { "Mission.101.Title", "Mission.102.Title" }.Select(k => new LocaleType(k).GetValue()), titles);
        }

        [Fact]
        public void BackKeyClosesThePopupThatOpenedLast()
        {
            EnterLobby();
            var template = Popup<MissionPopup>("ui2/mission/MissionPopup");
            Child(Field<Button>(template, "_element").gameObject, "Text").AddComponent<Text>();
            Popup<UI2.Lobby.Battle.View.AIMatchPopup>("ui2/common/AIMatchPopup");
            var missions = MissionPopup.Instance;
            missions.OnShow();
            var aiMatches = UI2.Lobby.Battle.View.AIMatchPopup.Instance;
            aiMatches.OnShow();

            // The key press closes the popup opened last. Unity's == reports the destroyed AI
            // match popup as null, while the mission popup stays open.
            UnityEngine.Input.PressKey(KeyCode.Escape);
            EngineLoop.RunFrame();
            Assert.True(aiMatches == null);
            Assert.False(missions == null);

            // A second press closes the mission popup, which is now the last one still open.
            UnityEngine.Input.PressKey(KeyCode.Escape);
            EngineLoop.RunFrame();
            Assert.True(missions == null);
        }
    }
}
