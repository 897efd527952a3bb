/*
 * Tests the EventSystem, which routes messages to registered objects by attribute: a method marked
 * Event with a type, even a private one, gets the parameter passed to SendMessage for that type.
 * One test goes through the lobby, where replacing the player's numeric info reaches an
 * ElixirMatchLock that was shown. The engine loop is reset around each test, and the LobbyModel
 * instance is reset on disposal so player info set here does not carry over.
 */
using System;
using System.Collections.Generic;
using Common.Types;
using Events;
using Net.WWW.Model;
using UI2.Lobby;
using UnityEngine;
using Xunit;
using static Game.Tests.PrivateFields;

namespace Game.Tests
{
    public class EventSystemTests : IDisposable
    {
        public EventSystemTests()
        {
            EngineLoop.Reset();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            ResetInstances(typeof(LobbyModel));
        }

        [Fact]
        public void PlayerLevelSetOnTheLobbyModelReachesTheElixirMatchLockThatRegisteredItself()
        {
            var elixirLock = new GameObject("ElixirMatchLock").AddComponent<ElixirMatchLock>();
            // The lock's private fields are filled by name with plain GameObjects it needs.
            SetField(elixirLock, "_limitLevel", new GameObject("LimitLevel"));
            SetField(elixirLock, "_notOpen", new GameObject("NotOpen"));
            LobbyModel.Instance.PlayerInfo = new PlayerInfoModel { NumericPlayerInfo = new NumericPlayerInfoModel { Level = 1 } };
            elixirLock.OnShow(true);
            bool opened = false;
            elixirLock.Open.AddListener(() => opened = true);

            // Level 1 equals the level already set, so nothing opens. Level 2 fires Open, and one
            // frame later the lock's object is gone, which Unity's == reports as null.
            LobbyModel.Instance.NumericPlayerInfo = new NumericPlayerInfoModel { Level = 1 };
            Assert.False(opened);

            LobbyModel.Instance.NumericPlayerInfo = new NumericPlayerInfoModel { Level = 2 };
            EngineLoop.RunFrame();

            Assert.True(opened);
            Assert.True(elixirLock == null);
        }

        [Fact]
        public void UnregisteredObjectGetsNothing()
        {
            var stays = new DeadReceiver();
            var leaves = new DeadReceiver();
            var never = new DeadReceiver();
            EventSystem.Instance.Register(stays);
            EventSystem.Instance.Register(leaves);
            // Unregister removes only that object: stays gets the single OnDead with serial 7, and
            // neither leaves nor the never-registered object gets anything.
            EventSystem.Instance.Unregister(leaves);

            EventSystem.Instance.SendMessage(EventAttributeType.OnDead, new OnDeadParam(7, TeamType.White));

            Assert.Equal(7, Assert.Single(stays.Received).Serial);
            Assert.Empty(leaves.Received);
            Assert.Empty(never.Received);
        }

        [Fact]
        public void TwoHandlersOfOneTypeBothRunAndOtherTypesReachNeither()
        {
            var first = new DeadReceiver();
            var second = new DeadReceiver();
            EventSystem.Instance.Register(first);
            EventSystem.Instance.Register(second);
            var param = new OnDeadParam(3, TeamType.Black);

            EventSystem.Instance.SendMessage(EventAttributeType.OnDead, param);
            // DeadReceiver binds only OnDead, so the OnRevive send reaches neither receiver. Each
            // list holds exactly the one instance that was sent.
            EventSystem.Instance.SendMessage(EventAttributeType.OnRevive, new OnReviveParam(3));

            Assert.Same(param, Assert.Single(first.Received));
            Assert.Same(param, Assert.Single(second.Received));
        }

        private class DeadReceiver
        {
            public List<OnDeadParam> Received = new List<OnDeadParam>();

            [Event(EventAttributeType.OnDead)]
            private void OnDead(OnDeadParam param)
            {
                Received.Add(param);
            }
        }
    }
}
