/*
 * Builds the lobby scene in memory, page by page, with the child objects and private fields its
 * prefabs would hold, then drives it through the engine loop against a lobby server whose player
 * state (ServerPlayers, ServerPlayer, _server) the tests read and seed directly. EnterLobbyScene
 * is where most tests start: it collects logged exceptions, builds the scene inside the EnterLobby
 * callback, can seed a returning player, and runs frames until shop info arrives. Tests then
 * invoke button onClick handlers, run frames until the recorder or a model shows the reply, and
 * compare what the views show with model and server values. Popup prefabs are registered only by
 * the tests that open them, before the tap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using DynamicInfo;
using Events;
using Net.WWW.Model;
using UI2.Common;
using UI2.Lobby;
using UI2.Lobby.Battle;
using UI2.Lobby.Battle.View;
using UI2.Lobby.Craft;
using UI2.Lobby.Deck;
using UI2.Lobby.Deck.View;
using UI2.Lobby.Match.View;
using UI2.Lobby.Shop;
using UI2.Lobby.Shop.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Element = UI2.Lobby.Deck.View.Element;
using static Game.Tests.LiveLoop;
using static Game.Tests.PrivateFields;

namespace Game.Tests
{
    public partial class LobbyScreenTests
    {
        /// <summary>
        /// Message plus stack trace of each LogType.Exception entry seen after EnterLobbyScene
        /// subscribes; AssertNoExceptions fails with all of them joined, one per line.
        /// </summary>
        private readonly List<string> _exceptions = new List<string>();

        /// <summary>
        /// Makes a child of the lobby named after the view type, lets Screen prepare the view on it
        /// at the given depth, and adds the manager T to the same object, so
        /// GetComponent&lt;TView&gt;() on the returned manager finds that view.
        /// </summary>
        private T Page<TView, T>(GameObject lobby, int depth) where TView : Component where T : Component
        {
            var page = Child(lobby, typeof(TView).Name);
            Screen<TView>(page, depth);
            return page.AddComponent<T>();
        }

        /// <summary>
        /// The shop page as its prefab holds it: the section title's icon and text and the event
        /// banner's cube icon; the banners start hidden.
        /// </summary>
        private static ShopView ShopPage(GameObject go)
        {
            var view = Screen<ShopView>(go);
            Child(Field<GameObject>(view, "_title"), "Icon").AddComponent<Image>();
            Child(Field<GameObject>(view, "_title"), "Text").AddComponent<Text>();
            var banner = Field<EventElement>(view, "_eventElement");
            var cubeIcon = Field<GameObject>(banner, "_cubeIcon");
            cubeIcon.AddComponent<Button>();
            Child(cubeIcon, "Icon").AddComponent<Image>();
            Child(cubeIcon, "Count").AddComponent<Text>();
            // Both banners start hidden here, so a banner found active later was shown by the
            // shop's own binding, which the banner countdown test relies on.
            banner.gameObject.SetActive(false);
            Field<EtcEventElement>(view, "_etcEventElement").gameObject.SetActive(false);
            return view;
        }

        /// <summary>
        /// The cube open popup of the bundle, whose card templates can show a card, and the cube
        /// of each grade that it shows.
        /// </summary>
        private static void CubeOpenPopupPrefab()
        {
            var prefab = Prefab("ui2/common/CubeOpenPopup");
            var popup = Screen<CubeOpenPopup>(prefab, 3);
            // Both card templates get a button and mana text on their inner card element, so a
            // card built from either one has those parts.
            foreach (var template in new[] { "_capsuleElement", "_discElement" })
            {
                var element = Field<UI2.Lobby.Common.CubeOpenPopupElement>(popup, template);
                element.gameObject.AddComponent<Button>();
                AddManaText(Field<Element>(element, "_element"));
            }
            // The popup prefab is activated only after both templates are complete.
            prefab.SetActive(true);
            // One prefab per ConsumeGrade value, at ui2/craft/ plus the grade name, so whichever
            // grade the server returns has a cube prefab with a CubeTween.
            foreach (ConsumeGrade grade in Enum.GetValues(typeof(ConsumeGrade)))
            {
                Prefab("ui2/craft/" + grade).AddComponent<CubeTween>();
            }
        }

        /// <summary>
        /// The lobby scene as the engine loads it: the lobby manager with its view, each page's
        /// manager beside its view, wired as their prefabs hold them (nine deck slots, four cube
        /// boxes, an entry button per elixir match), the main camera and the reward motion, and
        /// the bundle's deck images of the summoners and the elixir match lock.
        /// </summary>
        private LobbyManager LobbyScene()
        {
            // Built inactive so Unity runs no Awake or OnEnable on it or its children until the
            // whole scene is wired; SetActive(true) at the end starts them together.
            var lobby = new GameObject("Lobby");
            lobby.SetActive(false);
            var view = lobby.AddComponent<LobbyView>();
            SetField(view, "_bottomMenu", CreateBottomMenu(out _, out _));
            Wire(view, 1);
            Child(Field<TopInfo>(view, "_topInfo").gameObject, "Button").AddComponent<Button>();
            var manager = lobby.AddComponent<LobbyManager>();

            var deck = Child(lobby, "DeckView");
            DeckPage(deck);
            manager._deckManager = deck.AddComponent<DeckManager>();
            manager._craftManager = Page<CraftView, CraftManager>(lobby, 2);
            var craft = manager._craftManager.GetComponent<CraftView>();
            // Four boxes named CubeBox1 to CubeBox4; the craft tests use only the first, index 0.
            SetField(craft, "_cubeBoxs", Enumerable.Range(1, 4).Select(i => Screen<CubeBox>(Child(craft.gameObject, "CubeBox" + i))).ToList());
            var motion = manager._craftManager.gameObject.AddComponent<CraftMotion>();
            // The craft motion holds the same MakeCubeMotion as the craft view, so the motion a
            // test completes through CraftMotion is the one the view plays.
            SetField(motion, "_makeCubeMotion", Field<MakeCubeMotion>(craft, "_makeCubeMotion"));
            manager._battleManager = Page<BattleView, BattleManager>(lobby, 2);
            // One deck image prefab per summoner row of the actor table, named by its id, each
            // given an empty monster image list.
            foreach (var summoner in StaticInfoManager.Instance.ActorInfos.GetList().Where(a => a.Type == ActorType.Summoner))
            {
                var image = Prefab("ui2/battle/DeckImageView_" + summoner.Id).AddComponent<DeckImageView>();
                SetField(image, "_monsterImages", new List<Image>());
            }
            manager._matchManager = Page<MatchView, MatchManager>(lobby, 2);
            var match = manager._matchManager.GetComponent<MatchView>();
            // One enter button per elixir match row, in table order, each named after its match
            // type.
            SetField(match, "_enterButtns", StaticInfoManager.Instance.ElixirMatchInfos.GetList().Select(i => Screen<EnterButton>(Child(match.gameObject, "EnterButton" + i.MatchType))).ToList());
            Screen<ElixirMatchLock>(Prefab("ui2/elixir_match/ElixirMatchLock"));
            var shop = Child(lobby, "ShopView");
            ShopPage(shop);
            manager._shopManager = shop.AddComponent<ShopManager>();
            var camera = new GameObject("Main Camera");
            // The MainCamera tag is what Camera.main looks for.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            var rewardMotion = Screen<GetRewardMotion>(Child(lobby, "GetRewardMotion"));
            // Each of the four reward counters gets a TextField child with a Text and an Icon
            // child.
            foreach (var counter in new[] { "_gold", "_elixir", "_Jewel", "_xp" })
            {
                Child(Field<GameObject>(rewardMotion, counter), "TextField").AddComponent<Text>();
                Child(Field<GameObject>(rewardMotion, counter), "Icon");
            }
            lobby.SetActive(true);
            return manager;
        }

        /// <summary>
        /// Runs the lobby entry over the lobby scene and fails on any exception the engine logs
        /// on the way (AssertNoExceptions checks again later), as a job that stops part way
        /// leaves only a log line behind. With setUp, the entry is a returning player's: the
        /// stand-in holds the player, set up as the test needs, and this device has its id saved.
        /// </summary>
        private Recorder EnterLobbyScene(out LobbyManager lobby, Action<LobbyServer.Player> setUp = null)
        {
            // Subscribed before the scene is built, so exceptions from building and from the entry
            // frames are both collected; other log types are ignored.
            Application.logMessageReceived += (message, stackTrace, type) =>
            {
                if (type == LogType.Exception)
                {
                    _exceptions.Add(message + "\n" + stackTrace);
                }
            };
            // Captured by the callback so the manager built inside EnterLobby can be handed back
            // through the out parameter.
            LobbyManager built = null;
            var recorder = EnterLobby(() =>
            {
                built = LobbyScene();
                // setUp runs on the player before it is added to ServerPlayers under its Pid, and
                // the device id is saved in MyInfo, so entry continues with this seeded player;
                // without setUp nothing is added.
                if (setUp != null)
                {
                    var player = new LobbyServer.Player(1, "returning");
                    setUp(player);
                    ServerPlayers.Add(player.Pid, player);
                    MyInfo.Instance.SetDeviceId(player.DeviceId);
                }
            });
            // Arrival of shop info marks the end of entry for these tests; RunFramesUntil fails
            // with "timed out" after ten seconds.
            RunFramesUntil(() => LobbyModel.Instance.ShopInfo != null);
            AssertNoExceptions();
            lobby = built;
            return recorder;
        }

        private void AssertNoExceptions()
        {
            Assert.True(_exceptions.Count == 0, string.Join("\n", _exceptions));
        }

        private static TopInfo TopBar(LobbyManager lobby)
        {
            return Field<TopInfo>(lobby.GetComponent<LobbyView>(), "_topInfo");
        }

        [Fact]
        public void NewPlayersFirstLobbyEntryFillsTheDeckAndStartsEveryPage()
        {
            LobbyManager lobby;
            EnterLobbyScene(out lobby);

            var deck = MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().SlotData;
            var battleDeck = lobby._deckManager.GetComponent<DeckView>().BattleDeck;
            // The battle deck must list the cards in slot-key order: slots {1: a, 2: b} must show
            // a, then b.
            Assert.Equal(deck.OrderBy(s => s.Key).Select(s => s.Value), battleDeck.Lists.Select(e => e.Id));
            // A new player's deck cards must each have level above 0 and be usable.
            Assert.All(battleDeck.Lists, e => Assert.True(e.Info.Level > 0 && e.Info.IsUsable));
            var playerInfo = Field<PlayerInfo>(lobby._battleManager.GetComponent<BattleView>(), "_playerInfo");
            Assert.True(Field<UIButton>(playerInfo, "_renameButton").gameObject.activeSelf);
            Assert.Equal(MyInfo.Instance.Playerinfo.Nickname, Field(playerInfo, "_nickNameField"));
            Assert.True(TopBar(lobby).gameObject.activeSelf);
        }

        [Fact]
        public void MadeCubeOpensWithTheCardsOfItsOrbRowWhichThenShowInTheDeck()
        {
            // A Func, so the level-1 cost row is looked up each time it is called, including
            // inside setUp, instead of once when the test starts.
            Func<ConsumeElixirInfo> cost = () => StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos.Find(x => x.Level == 1);
            LobbyManager lobby;
            // The player holds exactly the gold and elixir of one level-1 cube, so after making it
            // both top bar counters must read "0", checked below.
            var recorder = EnterLobbyScene(out lobby, p => (p.Numeric.Gold, p.Numeric.Elixir) = (cost().Gold, cost().Elixir));
            var box = Field<List<CubeBox>>(lobby._craftManager.GetComponent<CraftView>(), "_cubeBoxs")[0];
            Assert.Equal((cost().Gold.ToString(), cost().Elixir.ToString()), (Field(box, "_goldField"), Field(box, "_elixirField")));
            CubeOpenPopupPrefab();

            Field<Button>(box, "_craftButton").onClick.Invoke();
            RunFramesUntil(() => recorder.Of<OnMakeCubeParam>(EventAttributeType.OnMakeCube).Count > 0);
            // The make motion is finished by invoking its OnComplet directly instead of playing
            // it; the open event is awaited only after that.
            lobby._craftManager.GetComponent<CraftMotion>().MakeCubeMotion.OnComplet.Invoke();
            RunFramesUntil(() => recorder.Of<OnOpenCubeParam>(EventAttributeType.OnOpenCube).Count > 0);

            var opened = recorder.Of<OnOpenCubeParam>(EventAttributeType.OnOpenCube)[0];
            // The orb row for the current mystic orb level and the opened grade; Single fails if
            // there is none or more than one.
            var orb = StaticInfoManager.Instance.OrbInfos.GetList().Single(o => o.Arena == LobbyModel.Instance.MysticOrbLevel && o.ConsumeGrade == opened.Grade);
            Assert.Equal(recorder.Of<OnMakeCubeParam>(EventAttributeType.OnMakeCube)[0].Result, opened.Grade);
            Assert.Equal(orb.TotalNumCard, opened.RewardList.Sum(c => c.Count));
            var deck = lobby._deckManager.GetComponent<DeckView>();
            // A rewarded card may sit in the battle deck or in the element container list, so both
            // are searched.
            var cards = deck.BattleDeck.Lists.Concat(Field<ElementContainerList>(deck, "_elementContainerList").Elements).ToList();
            // Each reward's count must equal the card's count: a reward of 3 of card c needs c's
            // Info.Count to be 3.
            Assert.All(opened.RewardList, c => Assert.Equal(c.Count, cards.First(e => e.Id == c.Id).Info.Count));
            Assert.Equal(("0", "0"), (Field(TopBar(lobby), "_goldField"), Field(TopBar(lobby), "_elixirField")));
            var quest = StaticInfoManager.Instance.PeriodicMissionInfos.GetList().Single(m => m.Type == PeriodMissionType.MakeCube);
            // Making the cube must have counted once toward the server's MakeCube periodic
            // mission.
            Assert.Equal(1, ServerPlayer.PeriodicMissions[quest.Id].completeCount);
            // Thirty more frames let work started by the open run, so exceptions it logs are
            // caught by AssertNoExceptions.
            for (int i = 0; i < 30; i++)
            {
                EngineLoop.RunFrame();
            }
            AssertNoExceptions();
        }

        /// <summary>
        /// The buy box of the bundle, whose item and price button templates show an icon and a
        /// count or price.
        /// </summary>
        private static void BuyMessageBoxPrefab()
        {
            var prefab = Prefab("ui2/common/BuyMessageBox");
            // The item template gets a count and an icon; the price button gets price text, a
            // background and an icon.
            var box = Screen<BuyMessageBox>(prefab);
            Child(Field<GameObject>(box, "_item"), "Count").AddComponent<Text>();
            Child(Field<GameObject>(box, "_item"), "Icon").AddComponent<Image>();
            var button = Field<Button>(box, "_button").gameObject;
            Child(button, "Price").AddComponent<Text>();
            Child(button, "Background").AddComponent<Image>();
            Child(button, "Icon").AddComponent<Image>();
            prefab.SetActive(true);
        }

        [Fact]
        public void EventBannersCubeIsBoughtWithGoldWhateverTheJewelsAndOpenedAtOnce()
        {
            LobbyManager lobby;
            // With 600 gold and 25 jewels, a top bar of "100" afterwards means the cube took 500
            // gold and no jewels.
            var recorder = EnterLobbyScene(out lobby, p => (p.Numeric.Gold, p.Numeric.Jewel) = (600, 25));
            BuyMessageBoxPrefab();
            Popup<SystemMessage>("ui2/common/SystemMessage");
            CubeOpenPopupPrefab();
            RunFramesUntil(() => LobbyModel.Instance.ShopCashInfo != null);

            Field<Button>(Field<EventElement>(lobby._shopManager.GetComponent<ShopView>(), "_eventElement"), "_buyButton").onClick.Invoke();
            // Unity names an instantiated copy after its prefab with "(Clone)" appended, which is
            // how the opened box is found.
            var box = GameObject.Find("BuyMessageBox(Clone)").GetComponent<BuyMessageBox>();
            // The first button in the box's grid is pressed.
            Field<GridLayoutGroup>(box, "_buttonGrid").GetComponentInChildren<Button>().onClick.Invoke();
            RunFramesUntil(() => recorder.Of<OnOpenCubeParam>(EventAttributeType.OnOpenCube).Count > 0);

            Assert.Equal(("100", 100), (Field(TopBar(lobby), "_goldField"), LobbyModel.Instance.NumericPlayerInfo.Gold));
            Assert.Equal(ConsumeGrade.Bronze, recorder.Of<OnOpenCubeParam>(EventAttributeType.OnOpenCube)[0].Grade);
            // The cube is opened at once, so the server must keep no cube for the player.
            Assert.Empty(ServerPlayer.Cubes);
            AssertNoExceptions();
        }

        /// <summary>
        /// A second offer of a product: a copy of it under another id, so the shop binds that
        /// product's banner twice.
        /// </summary>
        private static void AddSecondOffer(int of, int id)
        {
            // MemberwiseClone is protected on object, so it is reached by reflection; the copy is
            // shallow, so reference-typed members stay shared with product of.
            var clone = typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            var product = (Common.StaticData.Shop.ProductInfo)clone.Invoke(StaticInfoManager.Instance.ShopProductInfos[of], null);
            product.Id = id;
            // Dictionary.Add throws if id is already in the table, so id must be unused.
            Field<Dictionary<int, Common.StaticData.Shop.ProductInfo>>(StaticInfoManager.Instance.ShopProductInfos, "Infos").Add(id, product);
        }

        [Fact]
        public void OneTapOnTheBannerOfTwoCashOffersBuysOnceWithNoFailureBox()
        {
            LobbyManager lobby;
            // Product 6 becomes a second offer of product 5, added in setUp before the scene is
            // entered.
            EnterLobbyScene(out lobby, p => AddSecondOffer(5, 6));
            Popup<SystemMessage>("ui2/common/SystemMessage");
            // The message box gets button text and a background so a failure box could be shown;
            // the test then asserts none is.
            var button = Field<Button>(Screen<MessageBox>(Prefab("ui2/common/MessageBox")), "_buttonElement");
            Child(button.gameObject, "Text").AddComponent<Text>();
            Child(button.gameObject, "Background").AddComponent<Image>();
            RunFramesUntil(() => LobbyModel.Instance.ShopCashInfo != null);
            var fixedCharge = Field<Button>(lobby._battleManager.GetComponent<BattleView>(), "_fixedChargeButton");
            // The purchasing module is set to pay purchases, so the cash buy can complete.
            UnityEngine.Purchasing.StandardPurchasingModule.Instance().paysPurchases = true;

            Field<Button>(Field<EtcEventElement>(lobby._shopManager.GetComponent<ShopView>(), "_etcEventElement"), "_buyButton").onClick.Invoke();
            // The fixed-charge button turning active marks the purchase as finished.
            RunFramesUntil(() => fixedCharge.gameObject.activeSelf);

            Assert.Null(GameObject.Find("MessageBox(Clone)"));
            AssertNoExceptions();
        }

        [Fact]
        public void EventBannerBoundAgainAfterACountdownWithAnOfferOfNoEndStaysShown()
        {
            LobbyManager lobby;
            EnterLobbyScene(out lobby);
            RunFramesUntil(() => LobbyModel.Instance.ShopCashInfo != null);
            var banner = Field<EventElement>(lobby._shopManager.GetComponent<ShopView>(), "_eventElement");
            var product = StaticInfoManager.Instance.ShopProductInfos[3];
            var eventInfo = StaticInfoManager.Instance.ShopEventInfos[3];
            bool timeOver = false;
            banner.OnTimeOver.AddListener(() => timeOver = true);

            // First bind: a daily offer ending one second from now, which starts a countdown.
            // Second bind: a permanent offer with no EndTime.
            product.BuyLimitType = BuyLimitType.Daily;
            banner.OnSetData(new ShopListItem { Id = 3, ProductId = 3, EndTime = DateTime.UtcNow.AddSeconds(1) }, product, eventInfo, null);
            product.BuyLimitType = BuyLimitType.Permanently;
            banner.OnSetData(new ShopListItem { Id = 3, ProductId = 3 }, product, eventInfo, null);
            // After 2.1 s, past the first bind's end, one frame runs; the banner must still show
            // and OnTimeOver must not have fired, so the second bind has to replace the first
            // countdown.
            System.Threading.Thread.Sleep(2100);
            EngineLoop.RunFrame();

            Assert.True(banner.gameObject.activeSelf);
            Assert.False(timeOver);
        }

        /// <summary>
        /// The stand-in's chance, always at one point of its range.
        /// </summary>
        private class FixedDraw : System.Random
        {
            /// <summary>
            /// The value Sample returns on every call; NextDouble returns it, so each such draw of
            /// the server lands at the same point of [0, 1).
            /// </summary>
            private readonly double _at;

            public FixedDraw(double at)
            {
                _at = at;
            }

            protected override double Sample()
            {
                return _at;
            }
        }

        /// <summary>
        /// A cube made at the first level in a grade other than the level's own plays the shuffle
        /// through the level's grades (six pieces, a cube row with an icon and an arrow) before
        /// it opens.
        /// </summary>
        [Fact]
        public void CubeOfEachGradeOfTheFirstLevelIsMadeThroughTheShuffleAndOpens()
        {
            // All level-1 make-cube rows, one per grade that level can produce.
            Func<List<ConsumeElixirInfo>> rows = () => StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos.FindAll(x => x.Level == 1);
            LobbyManager lobby;
            // The gold and elixir of every level-1 row summed, so the player can pay for one cube
            // per row.
            var recorder = EnterLobbyScene(out lobby, p => (p.Numeric.Gold, p.Numeric.Elixir) = (rows().Sum(r => r.Gold), rows().Sum(r => r.Elixir)));
            CubeOpenPopupPrefab();
            var motion = lobby._craftManager.GetComponent<CraftMotion>().MakeCubeMotion;
            var shuffle = Field<MakeCubeWhite>(motion, "_makeCubeWhite");
            // Six piece images and a cube row element with an icon and an arrow, the parts the
            // shuffle uses.
            SetField(shuffle, "_cubePieces", Enumerable.Range(0, 6).Select(i => Child(shuffle.gameObject, "Piece" + i).AddComponent<Image>()).ToList());
            var cubeRow = Field<ProbablityCubeList>(shuffle, "_probablityCubeList");
            SetField(cubeRow, "_cubeElement", Child(cubeRow.gameObject, "CubeElement"));
            Child(Field<GameObject>(cubeRow, "_cubeElement"), "Icon").AddComponent<Image>();
            Child(Field<GameObject>(cubeRow, "_cubeElement"), "Arrow");
            var button = Field<Button>(motion, "_button");
            // The motion's button starts hidden; the frame loop below presses it only while the
            // motion shows it.
            button.gameObject.SetActive(false);
            int motionsDone = 0;
            motion.OnComplet.AddListener(() => motionsDone++);
            var craft = Field<List<CubeBox>>(lobby._craftManager.GetComponent<CraftView>(), "_cubeBoxs")[0];

            foreach (var row in rows())
            {
                // The fixed draw sits in the middle of this row's range in the running sum of
                // probabilities: for rows 0.7, 0.2, 0.1 the second gets 0.7 + 0.1 = 0.8 and the
                // third 0.9 + 0.05 = 0.95.
                SetField(_server, "_random", new FixedDraw(rows().TakeWhile(r => r != row).Sum(r => r.Probability) + row.Probability / 2));
                // Each earlier row finished one motion, one make and one open, so motionsDone
                // before this row is the baseline for the make and open event counts.
                int made = motionsDone;
                // The craft button is pressed on each frame until the make event count rises above
                // the baseline, so the press is repeated until one leads to a make.
                RunFramesUntil(() =>
                {
                    if (recorder.Of<OnMakeCubeParam>(EventAttributeType.OnMakeCube).Count > made)
                    {
                        return true;
                    }
                    Field<Button>(craft, "_craftButton").onClick.Invoke();
                    return false;
                });
                motion.OnMotionComplet();
                // Up to 1200 frames run without RunFramesUntil's real-time pause, pressing the
                // motion's button whenever it shows, until OnComplet raises motionsDone.
                for (int frame = 0; frame < 1200 && motionsDone == made; frame++)
                {
                    if (button.gameObject.activeSelf)
                    {
                        button.onClick.Invoke();
                    }
                    EngineLoop.RunFrame();
                }
                RunFramesUntil(() => recorder.Of<OnOpenCubeParam>(EventAttributeType.OnOpenCube).Count > made);
                Assert.Equal(row.Grade, recorder.Of<OnOpenCubeParam>(EventAttributeType.OnOpenCube).Last().Grade);
            }
            // The level-1 probabilities must sum to 1 to six places, so the midpoints above cover
            // every row and none falls outside the range.
            Assert.Equal(1, rows().Sum(r => r.Probability), 6);
            AssertNoExceptions();
        }

        [Fact]
        public void MatchQuestRewardPaysTheGoldAndElixirItShows()
        {
            QuestWinRewardComplete quest = null;
            LobbyManager lobby;
            EnterLobbyScene(out lobby, p =>
            {
                // Arena points at the last Elo row and the WinELOMatch mission's count at its
                // RepeatCount make that mission complete before entry.
                var info = StaticInfoManager.Instance.PeriodicMissionInfos.GetList().First(m => m.Type == PeriodMissionType.WinELOMatch);
                p.ArenaPoint = StaticInfoManager.Instance.EloInfos.items.Last().Elo;
                p.GetPeriodicMission(info.Id).completeCount = info.RepeatCount;
                var go = new GameObject("QuestWinRewardComplete");
                go.SetActive(false);
                quest = Screen<QuestWinRewardComplete>(go);
                // One star per repeat of the mission.
                SetField(quest, "_stars", Enumerable.Range(0, info.RepeatCount).Select(i => Child(go, "Star" + i)).ToList());
                go.SetActive(true);
            });
            var topBar = TopBar(lobby);
            var before = (int.Parse(Field(topBar, "_goldField")), int.Parse(Field(topBar, "_elixirField")));

            Field<Button>(quest, "_receiveReward").onClick.Invoke();
            // Gold changing on the top bar marks the reward as received.
            RunFramesUntil(() => Field(topBar, "_goldField") != before.Item1.ToString());

            // Gold and elixir must each rise by exactly the amount the quest popup shows.
            Assert.Equal(before.Item1 + int.Parse(Field(quest, "_rewardGoldText")), int.Parse(Field(topBar, "_goldField")));
            Assert.Equal(before.Item2 + int.Parse(Field(quest, "_rewardElixirText")), int.Parse(Field(topBar, "_elixirField")));
            AssertNoExceptions();
        }

        /// <summary>
        /// The VIP product, a cash one, is bought on its banner through a store that pays; its
        /// days bring the fixed-charge button, whose popup gives the gift.
        /// </summary>
        [Fact]
        public void VipBoughtThroughAPayingStoreBringsTheGiftThatPaysWhatItsPopupShows()
        {
            LobbyManager lobby;
            EnterLobbyScene(out lobby);
            Popup<SystemMessage>("ui2/common/SystemMessage");
            RunFramesUntil(() => LobbyModel.Instance.ShopCashInfo != null);
            var fixedCharge = Field<Button>(lobby._battleManager.GetComponent<BattleView>(), "_fixedChargeButton");
            // The button must be hidden before the VIP buy, so its showing afterwards comes from
            // the purchase.
            Assert.False(fixedCharge.gameObject.activeSelf);
            var banner = Field<EtcEventElement>(lobby._shopManager.GetComponent<ShopView>(), "_etcEventElement");
            UnityEngine.Purchasing.StandardPurchasingModule.Instance().paysPurchases = true;
            Field<Button>(banner, "_buyButton").onClick.Invoke();
            RunFramesUntil(() => fixedCharge.gameObject.activeSelf);
            var prefab = Prefab("ui2/common/FixedChargePopup");
            prefab.AddComponent<Canvas>();
            var items = new[] { "_goldGridItem", "_elixirGridItem", "_jewelGridItem" };
            var popup = Screen<FixedChargePopup>(prefab);
            foreach (var item in items)
            {
                Child(Field<GameObject>(popup, item), "Count").AddComponent<Text>();
            }
            Child(Field<Button>(popup, "_okButton").gameObject, "Background").AddComponent<Image>();
            prefab.SetActive(true);
            var topBar = TopBar(lobby);
            // Gold, elixir and gem counts from the top bar before the gift is received.
            var before = new[] { "_goldField", "_elixirField", "_gemField" }.Select(f => int.Parse(Field(topBar, f))).ToArray();

            fixedCharge.onClick.Invoke();
            var shown = GameObject.Find("FixedChargePopup(Clone)").GetComponent<FixedChargePopup>();
            // The product's first int value gives the days left that the popup must show.
            var days = StaticInfoManager.Instance.EtcProductInfos[banner.Info.EtcId].IntValues[0];
            Assert.Equal(string.Format(Localizing.Instance.GetValue("UI.Lobby.DailyGive.RemainDay"), days), Field(shown, "_leftDays"));
            Field<Button>(shown, "_okButton").onClick.Invoke();
            // paidVip turning true marks the gift as paid.
            RunFramesUntil(() => LobbyModel.Instance.dailyRewardInfoModel.paidVip);

            // A hidden grid item gives nothing: gold 50 shown, elixir hidden, jewel 5 shown makes
            // (50, 0, 5), added slot by slot to the earlier counts.
            var gift = items.Select(item => Field<GameObject>(shown, item)).Select(o => o.activeSelf ? int.Parse(o.transform.Find("Count").GetComponent<Text>().text) : 0);
            Assert.Equal(before.Zip(gift, (had, got) => had + got), new[] { "_goldField", "_elixirField", "_gemField" }.Select(f => int.Parse(Field(topBar, f))));
            AssertNoExceptions();
        }

        [Fact]
        public void MonsterLevelUpTakesTheCardsAndGoldOfItsRowAndGivesItsExp()
        {
            var recorder = EnterLobby();
            // The card in the deck's first monster slot is the one raised.
            int id = MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().SlotData[LobbyServer.Player.MonsterStartSlot];
            var row = StaticInfoManager.Instance.LevelUpInfo(StaticInfoManager.Instance.ActorInfos[id].MonsterGrade, 1);
            // One more card and two more gold than the level-1 row asks, so after the level-up 1
            // card and 2 gold remain, as asserted below.
            OnServer(p => (p.Monsters[id].Count, p.Numeric.Gold) = (row.MonsterCount + 1, row.Gold + 2));
            LobbyScreen(recorder);

            _handler.LevelUpMonster(id);
            RunFramesUntil(() => recorder.Of<OnMonsterLevelUpParam>(EventAttributeType.OnMonsterLevelUp).Count > 0);

            var result = recorder.Of<OnMonsterLevelUpParam>(EventAttributeType.OnMonsterLevelUp)[0].Result;
            Assert.Equal((2, 1), (result.MonsterLevel, result.MonsterCount));
            Assert.Equal((2, row.Exp), (LobbyModel.Instance.NumericPlayerInfo.Gold, LobbyModel.Instance.NumericPlayerInfo.Exp));
        }

        [Fact]
        public void SummonerSkillUpgradePressDepositsItsElixirAndTheDeckShowsIt()
        {
            Func<SummonerSkillLevelUpInfo> levelUp = () => StaticInfoManager.Instance.SummonerSkillLevelUpInfos[1];
            LobbyManager lobby;
            // Player level 2 and exactly one deposit's worth of elixir, so after the press the
            // server's elixir must be 0.
            EnterLobbyScene(out lobby, p => (p.Numeric.Level, p.Numeric.Elixir) = (2, levelUp().PutElixir));
            Popup<SummonerTooltip>("ui2/common/SummonerTooltip", 3);
            var view = lobby._deckManager.GetComponent<DeckView>();
            var summoner = view.BattleDeck.Lists[0];
            // The skill of the first summoner in the battle deck; its Count holds the elixir
            // deposited so far.
            var skill = DeckModel.Instance.GetSkill(DeckModel.Instance.GetSummoner(summoner.Id).SummonerSkillId);

            summoner.OnButtonClick(summoner.Id);
            Field<UIButton>(view.Select, "_upgradeButton").OnButtonUp.Invoke();
            var tooltip = Field<SkillTooltip>(GameObject.Find("SummonerTooltip(Clone)").GetComponent<SummonerTooltip>(), "_skillTooltip");
            Field<Button>(tooltip, "_upgradeButton").onClick.Invoke();
            // The deposit shows once the skill's Count equals one PutElixir.
            RunFramesUntil(() => skill.Count == levelUp().PutElixir);

            Assert.Equal((1, 0), (skill.Level, ServerPlayer.Numeric.Elixir));
            // The count field shows deposits made over deposits needed: with NeedElixir 300 and
            // PutElixir 100 it reads "1/3", with integer division.
            Assert.Equal(string.Format("{0}/{1}", 1, levelUp().NeedElixir / levelUp().PutElixir), Field(tooltip, "_cardCountField"));
            AssertNoExceptions();
        }

        /// <summary>
        /// A card of the profile's deck as the popup's prefab holds it.
        /// </summary>
        private static GameObject ProfileCard(GameObject popup, int slot)
        {
            // Each card carries the parts the profile fills: button, icon with mask, grade glow
            // and outline, level text and a Max marker.
            var card = Child(popup, "Slot" + slot);
            card.AddComponent<UIButton>();
            Child(card, "Icon").AddComponent<Image>();
            Child(card, "IconMask").AddComponent<Mask>();
            Child(card, "GradeGlow").AddComponent<Image>();
            Child(card, "GradeOutLine").AddComponent<Image>();
            Child(card, "LevelText").AddComponent<Text>();
            Child(card, "Max");
            return card;
        }

        [Fact]
        public void ProfileShowsEachCardOfTheDeckAtItsLevel()
        {
            LobbyManager lobby;
            EnterLobbyScene(out lobby, p => p.Monsters[p.GetDeck(1).SlotData[LobbyServer.Player.MonsterStartSlot]].Level = 2);
            var prefab = Prefab("ui2/common/ProfilePopup");
            var popup = Screen<ProfilePopup>(prefab);
            // One card per deck slot, Slot1 to Slot plus DeckSlots, in slot order.
            SetField(popup, "elements", Enumerable.Range(1, LobbyServer.Player.DeckSlots).Select(slot => ProfileCard(prefab, slot)).ToList());
            SetField(popup, "_contents", new List<GameObject>());
            Field<CopyMessageBox>(popup, "_copyMessageBox").gameObject.SetActive(false);
            prefab.SetActive(true);

            var playerInfo = Field<PlayerInfo>(lobby._battleManager.GetComponent<BattleView>(), "_playerInfo");
            Field<UIButton>(playerInfo, "_profileButton").onClick.Invoke();
            var shown = GameObject.Find("ProfilePopup(Clone)").GetComponent<ProfilePopup>();
            // The profile's nickname matching the player's marks the popup as filled.
            RunFramesUntil(() => Field(shown, "_nickName") == MyInfo.Instance.Playerinfo.Nickname);

            // A summoner's slot shows its skill's level, so the expected level is read through the
            // summoner's skill id; other slots use the card's own id.
            var levels = MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().SlotData.OrderBy(s => s.Key)
                .Select(s => DeckModel.Instance.GetSummoner(s.Value)?.SummonerSkillId ?? s.Value)
                .Select(id => "LV." + DeckModel.Instance.GetElementModel(id).Level).ToList();
            Assert.Equal(levels, Field<List<GameObject>>(shown, "elements").Select(e => e.transform.Find("LevelText").GetComponent<Text>().text));
            // The monster raised to level 2 in setUp must be among the levels shown.
            Assert.Contains("LV.2", levels);
            AssertNoExceptions();
        }
    }
}
