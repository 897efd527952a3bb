/*
 * Builds the owner's sling action by reflection and replays server results on it. Init creates it
 * with the damage and extend lists this controller owns. Reserve refills those lists and queues
 * the frame and target. FixedUpdate fires the oldest due entry, plays the sling animation, then
 * steps the action while it runs. Arrived and TurnStart pass through, and a new turn drops pending
 * entries.
 */
using System;
using System.Collections.Generic;
using Actions.SlingAction;
using Google.Protobuf.Collections;
using UnityEngine;
using static Dratavex.Network.Protocol.ShotResult.Types;

namespace Controllers
{
    /// <summary>
    /// Plays the owner's sling action, the class in Actions.SlingAction named like the class of
    /// the owner's SlingActionInfo. A shot reserves it with the frame at which the slung owner
    /// touched the target; the action is activated on that target once the frame is reached.
    /// </summary>
    public class SlingActionController
    {
        private readonly Actor _owner;
        private ISlingAction _action;
        /// <summary>
        /// Handed to the action by reference. Reserve clears and refills these lists in place, so
        /// the action reads the latest result.
        /// </summary>
        private readonly List<ActionDamageInfo> _damageInfos = new List<ActionDamageInfo>();
        private readonly List<ActionExtendInfo> _extendInfos = new List<ActionExtendInfo>();
        /// <summary>
        /// Pending activations as frame and target pairs, in call order.
        /// </summary>
        private readonly List<KeyValuePair<int, ActorBase>> _reserves = new List<KeyValuePair<int, ActorBase>>();

        public SlingActionController(Actor owner)
        {
            _owner = owner;
        }

        public bool IsDoing
        {
            // Busy from Reserve until the action finishes, not only while it runs.
            get { return _reserves.Count > 0 || (_action != null && _action.IsDoing); }
        }

        public void Init()
        {
            var info = _owner.Info.SlingActionInfo;
            if (info == null)
                return;

            // Without a class of that name the error is logged and _action stays null, so Reserve
            // and FixedUpdate return early.
            var type = Type.GetType("Actions.SlingAction." + info.GetType().Name);
            if (type == null)
            {
                Debug.LogError($"SlingAction not found, Id : {info.Id}, Type : {info.GetType().Name}");
                return;
            }

            _action = Activator.CreateInstance(type, info) as ISlingAction;
            _action.Init(_owner, _damageInfos, _extendInfos);
        }

        public void Reserve(ActorBase target, int frameCount, RepeatedField<SlingActionDamageInfo> damages, RepeatedField<SlingActionExtendInfo> extends)
        {
            if (_action == null)
                return;

            var container = _owner.GetActorContainer();

            _damageInfos.Clear();
            foreach (var damage in damages)
            {
                // Only entries this actor owns are kept from the shared result.
                if (damage.OwnerSerial != _owner.Serial)
                    continue;

                _damageInfos.Add(new ActionDamageInfo
                {
                    Frame = damage.FrameCount,
                    Index = damage.Index,
                    Target = container.GetActor(damage.TargetSerial),
                    Damage = damage.Damage,
                });
            }

            _extendInfos.Clear();
            foreach (var extend in extends)
            {
                if (extend.OwnerSerial != _owner.Serial)
                    continue;

                _extendInfos.Add(new ActionExtendInfo
                {
                    Frame = extend.FrameCount,
                    Index = extend.Index,
                    Target = container.GetActor(extend.TargetSerial),
                    Position = new Vector3(extend.Position.X, 0, extend.Position.Y),
                });
            }

            _reserves.Add(new KeyValuePair<int, ActorBase>(frameCount, target));
        }

        public void Arrived()
        {
            _action?.Arrived();
        }

        public void FixedUpdate(int frameCount)
        {
            if (_action == null)
                return;

            // At most one due entry fires per call, and a late one fires on the next call.
            // Example: two entries for frame 30 fire at frames 30 and 31.
            if (_reserves.Count > 0 && _reserves[0].Key <= frameCount)
            {
                var target = _reserves[0].Value;
                _reserves.RemoveAt(0);

                _owner.PlaySlingActionAnimation();
                _action.Activate(target);
            }

            // Also runs in the activation call, so the first step shares the activation frame.
            if (_action.IsDoing)
                _action.UpdateAction(frameCount);
        }

        public void TurnStart(bool isActiveTeam, bool isActiveTurn)
        {
            _reserves.Clear();
            _action?.TurnStart(isActiveTeam, isActiveTurn);
        }
    }
}
