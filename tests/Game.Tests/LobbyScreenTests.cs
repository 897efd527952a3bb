using System;
using System.Collections.Generic;
using System.Reflection;
using Common.Locale;
using Common.StaticData.Shop;
using Common.StaticInfo;
using Common.Types;
using Events;
using Net.WWW.Model;
using UI2.Lobby;
using UI2.Lobby.Common;
using UnityEngine;
using UnityEngine.Audio;
using PointerEventData = UnityEngine.EventSystems.PointerEventData;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LobbyScreenTests : IDisposable
    {
        public LobbyScreenTests()
        {
            EngineLoop.Reset();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            typeof(LobbyModel).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            foreach (var type in new[] { typeof(StaticInfoManager), typeof(MonoStaticInfoManager), typeof(LocaleManager) })
            {
                type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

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
            menuObject.SetActive(false);
            var menu = menuObject.AddComponent<BottomMenu>();
            menu.Buttons = new Button[groups.Count];
            for (int i = 0; i < menu.Buttons.Length; i++)
            {
                menu.Buttons[i] = new GameObject("Button" + i).AddComponent<Button>();
            }
            SetField(menu, "_pages", pages);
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
            menu.OnSelectMenu((int)BottomMenu.SceneName.Battle, true);

            menu.Buttons[(int)BottomMenu.SceneName.Deck].OnPointerClick(new PointerEventData(null));

            Assert.Equal(BottomMenu.SceneName.Deck, receiver.Received[1].SceneName);
            Assert.False(receiver.Received[1].Direct);
            Assert.Equal(1f, groups[BottomMenu.SceneName.Battle].alpha);
            Assert.Equal(1f, groups[BottomMenu.SceneName.Deck].alpha);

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

            menu.OnSelectMenu((int)BottomMenu.SceneName.Deck, false);
            menu.OnSelectMenu((int)BottomMenu.SceneName.ElixirMatch, false);

            Assert.All(groups.Values, g => Assert.Equal(1f, g.alpha));
            for (int i = 0; i < 60; i++)
            {
                EngineLoop.RunFrame();
            }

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

            LobbyModel.Instance.ArenaPoint = 120;
            Assert.Equal(2, LobbyModel.Instance.MysticOrbLevel);
            Assert.Equal(-1, LobbyModel.Instance.MysticOrbChangeState);

            LobbyModel.Instance.ArenaPoint = 260;
            Assert.Equal(3, LobbyModel.Instance.MysticOrbLevel);
            Assert.Equal(1, LobbyModel.Instance.MysticOrbChangeState);
            Assert.Equal(120, LobbyModel.Instance.PreviousArenaPoint);
            Assert.Equal(2, receiver.Received[1].OldLevel);
            Assert.Equal(3, receiver.Received[1].NewLevel);

            LobbyModel.Instance.ArenaPoint = 90;
            Assert.Equal(1, LobbyModel.Instance.MysticOrbLevel);
            Assert.Equal(2, LobbyModel.Instance.MysticOrbChangeState);
        }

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

            Assert.True(UI2.Lobby.Shop.Helper.CanBuy(now, product, null));
            Assert.True(UI2.Lobby.Shop.Helper.CanBuy(now, product, History(1, now.AddHours(-9))));
            Assert.False(UI2.Lobby.Shop.Helper.CanBuy(now, product, History(2, now.AddHours(-9))));
            Assert.True(UI2.Lobby.Shop.Helper.CanBuy(now, product, History(2, now.AddHours(-11))));
            Assert.True(UI2.Lobby.Shop.Helper.IsBuyLimitCounterReset(now, product, History(2, now.AddHours(-11))));
        }

        [Fact]
        public void WeeklyLimitStartsAgainOnSundayAndAPermanentOneNever()
        {
            var saturday = new DateTime(2024, 5, 18, 23, 0, 0, DateTimeKind.Utc);
            var sunday = saturday.AddHours(2);
            var monday = sunday.AddDays(1);

            Assert.False(UI2.Lobby.Shop.Helper.CanBuy(monday, Product(BuyLimitType.Weekly, 1), History(1, sunday)));
            Assert.True(UI2.Lobby.Shop.Helper.CanBuy(sunday, Product(BuyLimitType.Weekly, 1), History(1, saturday)));
            Assert.False(UI2.Lobby.Shop.Helper.CanBuy(monday.AddYears(1), Product(BuyLimitType.Permanently, 1), History(1, saturday)));
            Assert.True(UI2.Lobby.Shop.Helper.CanBuy(monday, Product(BuyLimitType.Unlimited, 1), History(9, monday)));
        }

        [Fact]
        public void VolumeSetInTheOptionsIsKeptAndReachesTheMixerInDecibels()
        {
            var config = new GameObject("GameManager").AddComponent<UserConfig>();
            var mixer = new AudioMixer();
            SetField(config, "_audioMixer", mixer);

            config.BgmVolume = 0.5f;
            config.SfxVolume = 0f;

            float bgm, sfx;
            Assert.True(mixer.GetFloat("BgmVolume", out bgm));
            Assert.True(mixer.GetFloat("SfxVolume", out sfx));
            Assert.Equal(-6.02f, bgm, 2);
            Assert.Equal(-80f, sfx);
            Assert.Equal(0.5f, new GameObject("Next").AddComponent<UserConfig>().BgmVolume);
        }
    }
}
