/*
 * Builds the owner's combo action by reflection and feeds it server shot results. Init creates and
 * initializes the action with the two lists this controller owns. Reserve refills those lists and
 * queues an activation. FixedUpdate fires the oldest due activation, animation first, then steps
 * the running action each frame. A static parent collects every curved missile so all of them can
 * be destroyed at once.
 */
using System;
using System.Collections.Generic;
using Actions.ComboAction;
using Google.Protobuf.Collections;
using UnityEngine;
using static Dratavex.Network.Protocol.ShotResult.Types;

namespace Controllers
{
    /// <summary>
    /// Plays the owner's combo action. The action class is the one in Actions.ComboAction named
    /// like the class of the owner's ComboActionInfo. A shot reserves the action with the frame at
    /// which a partner touched the owner, and the owner's damages and extends from the result; the
    /// action is activated once that frame is reached.
    /// </summary>
    public class ComboActionController
    {
        private static GameObject _comboActionCurvedParent;

        /// <summary>
        /// Parent of the curved missiles that combo actions and skills launch.
        /// </summary>
        public static GameObject ComboActionCurvedParent
        {
            get
            {
                // Created lazily and created again after being destroyed, since a destroyed Unity
                // object compares equal to null.
                if (_comboActionCurvedParent == null)
                    _comboActionCurvedParent = new GameObject("ComboActionCurvedParent");

                return _comboActionCurvedParent;
            }
        }

        public static void DestroyCurvedMissileAll()
        {
            if (_comboActionCurvedParent == null)
                return;

            // Unity's Destroy takes effect at the end of the frame, so destroying children while
            // iterating the transform does not disturb the loop.
            foreach (Transform child in _comboActionCurvedParent.transform)
                UnityEngine.Object.Destroy(child.gameObject);
        }

        private readonly Actor _owner;
        private IComboAction _action;
        /// <summary>
        /// Handed to the action in Init. Reserve clears and refills these same instances rather
        /// than replacing them, so the action always reads the latest result.
        /// </summary>
        private readonly List<ActionDamageInfo> _damageInfos = new List<ActionDamageInfo>();
        private readonly List<ActionExtendInfo> _extendInfos = new List<ActionExtendInfo>();
        /// <summary>
        /// Pending activations as frame and partner pairs, in call order; only the first is checked
        /// each frame.
        /// </summary>
        private readonly List<KeyValuePair<int, Actor>> _reserves = new List<KeyValuePair<int, Actor>>();

        public ComboActionController(Actor owner)
        {
            _owner = owner;
        }

        public bool IsDoing
        {
            // Also true while an activation is queued, so the owner counts as busy before the
            // action starts.
            get { return _reserves.Count > 0 || (_action != null && _action.IsDoing); }
        }

        public bool CanLockOn
        {
            get { return _action is ForceLockOnComboAction; }
        }

        public void Init()
        {
            var info = _owner.Info.ComboActionInfo;
            if (info == null)
                return;

            // The class is looked up by the info class's simple name in Actions.ComboAction. If no
            // such type exists, the error is logged and _action stays null, so Reserve and
            // FixedUpdate then return early.
            var type = Type.GetType("Actions.ComboAction." + info.GetType().Name);
            if (type == null)
            {
                Debug.LogError($"ComboAction not found, Id : {info.Id}, Type : {info.GetType().Name}");
                return;
            }

            _action = Activator.CreateInstance(type, info) as IComboAction;
            _action.Init(_owner, _damageInfos, _extendInfos);
        }

        public string GetComboActionType()
        {
            return _owner.Info.ComboActionInfo?.GetType().Name;
        }

        public void LockOnTarget(ActorBase target)
        {
            (_action as ForceLockOnComboAction)?.SetForceLockOnTarget(target);
        }

        public void Reserve(Actor activator, int frameCount, RepeatedField<ComboActionDamageInfo> damages, RepeatedField<ComboActionExtendInfo> extends)
        {
            if (_action == null)
                return;

            var container = _owner.GetActorContainer();

            _damageInfos.Clear();
            foreach (var damage in damages)
            {
                // The result lists hold entries for every actor; only those whose OwnerSerial is
                // this owner are kept.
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

            // The queue keeps one entry per call, while the damage and extend lists hold only the
            // latest call's data.
            _reserves.Add(new KeyValuePair<int, Actor>(frameCount, activator));
        }

        public void FixedUpdate(int frameCount)
        {
            if (_action == null)
                return;

            // At most one reservation fires per call, and one whose frame has already passed fires
            // on the next call. Example: two reservations for frame 10 fire on frames 10 and 11.
            if (_reserves.Count > 0 && _reserves[0].Key <= frameCount)
            {
                var activator = _reserves[0].Value;
                _reserves.RemoveAt(0);

                _owner.PlayComboActionAnimation();
                _action.Activate(activator);
            }

            // Also runs in the call that activated the action, so its first step happens on the
            // activation frame.
            if (_action.IsDoing)
                _action.UpdateAction(frameCount);
        }

        public void TurnStart(bool isActiveTeam, bool isActiveTurn)
        {
            // Activations still queued from the previous turn are dropped.
            _reserves.Clear();
            _action?.TurnStart(isActiveTeam, isActiveTurn);
        }
    }
}
