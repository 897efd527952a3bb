using System;
using System.Collections.Generic;
using Common.Types;
using Events;
using UnityEngine;
using Xunit;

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
        }

        [Fact]
        public void UnregisteredObjectGetsNothing()
        {
            var stays = new DeadReceiver();
            var leaves = new DeadReceiver();
            var never = new DeadReceiver();
            EventSystem.Instance.Register(stays);
            EventSystem.Instance.Register(leaves);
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
