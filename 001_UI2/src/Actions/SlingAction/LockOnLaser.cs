/*
 * Fires a single laser that locks onto the target of the first extend info. Activation starts
 * barrier hiders for damage targets and records the lock-on frame. UpdateAction moves from
 * Wait_For_Hit to Wait_Arrive once that frame is reached, and the Arrived call then turns the
 * owner, plays the animation and starts the follower on the target. Damage entries are applied on
 * their exact frames in every state, but the follower updates only in Active. OnFinish deals the
 * remaining damage, stops the hider and ends the action. If there is no lock-on target, Arrived
 * finishes at once.
 */
using System.Collections.Generic;
using Actions.Effect;
using Common.StaticData.SlingAction;
using Controllers;
using DynamicInfo;
using UnityEngine;
using Utility;
using AttackType = Common.Types.AttackType;

namespace Actions.SlingAction
{
    public class LockOnLaser : BaseSlingAction
    {
        private Common.StaticData.SlingAction.LockOnLaser _info;

        private OwnerFollowerWithBaseHitInfo _follower;
        private LaserHider _hider;

        private ActorBase _lockOnTarget;
        /// <summary>
        /// Frame from the first extend info; it is zero when there is no target, so the first
        /// update already moves on to Wait_Arrive.
        /// </summary>
        private int _lockOnFrame;

        private int _currentIndex;

        /// <summary>
        /// Ready after Init, Wait_For_Hit after Activate, Wait_Arrive once the lock-on frame is
        /// reached, and Active after Arrived.
        /// </summary>
        private State _currentState;

        public LockOnLaser(Common.StaticData.SlingAction.SlingActionInfo info)
        {
            _info = (Common.StaticData.SlingAction.LockOnLaser) info;
        }

        public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
        {
            base.Init(owner, damageInfos, extendInfos);
            _follower = new OwnerFollowerWithBaseHitInfo(owner.gameObject, _info.LaserInfo, _info.RotateInfo.Time, null);
            _follower.OnEffectAttach = OnEffectAttach;
            _follower.OnFinish = OnFinish;
            _hider = new LaserHider();
            
            _currentState = State.Ready;
        }
        
        public override void Activate(ActorBase activator)
        {
            base.Activate(activator);
            _currentIndex = 0;
            _currentState = State.Wait_For_Hit;
            
            for (int i = 0; i < damageInfos.Count; i++)
            {
                var target = damageInfos[i].Target as Actor;
                if (target != null && target.Info.ActorInfo.HasBarrier)
                {
                    // Passes Vector3.zero as the direction; the laser is aimed by SetTarget in
                    // Arrived rather than by a configured direction.
                    _hider.Active(owner, target, Vector3.zero);
                }
            }
            
            InitLockOnTargets();
        }

        public override void Arrived()
        {
            base.Arrived();
            // Arrived is ignored in any other state, so an arrival before the lock-on frame has
            // passed does nothing for this action.
            if (_currentState != State.Wait_Arrive)
                return;
            _currentState = State.Active;
            if (_lockOnTarget == null)
            {
                // With no lock-on target, OnFinish still deals any pending damage and stops the
                // hider before the action ends.
                OnFinish();
                return;
            }

            owner.RotateByInfo(_info.RotateInfo, _lockOnTarget.transform);
            owner.PlaySlingActionAnimation();
            ShowBodyEffect();
            _follower.Follow(Vector3.up, owner.IsStrongSlingAction, true);
            _follower.SetTarget(_lockOnTarget.gameObject);
        }

        public override void UpdateAction(int frameCount)
        {
            if (!IsDoing)
                return;
            
            _hider.Update();
            
            if (_currentState == State.Wait_For_Hit)
            {
                if (_lockOnFrame <= frameCount)
                {
                    _currentState = State.Wait_Arrive;
                }
            }

            while (damageInfos.Count > _currentIndex)
            {
                var damageInfo = damageInfos[_currentIndex];
                if (damageInfo.Frame == frameCount)
                {
                    // Entries with no target or with non-positive damage are skipped but still
                    // consumed.
                    if (damageInfo.Target != null && damageInfo.Damage > 0)
                    {
                        DoHitCameraShake(damageInfo.Target);
                        owner.Hit(damageInfo.Target, damageInfo.Damage, AttackType.SlingAction);
                    }
                    _currentIndex++;
                }
                else
                {
                    break;
                }
            }

            // Damage keeps being applied before Active; only the follower waits for Arrived.
            if (_currentState != State.Active)
                return;
            var deltaTime = Time.fixedDeltaTime;
            _follower.Update(deltaTime);
        }

        private void OnEffectAttach()
        {
            // There is no shake while the follower has no target set.
            if (_follower.Target == null)
                return;
            if (damageInfos.Count == 0)
                DoHitCameraShake();
        }

        private void OnFinish()
        {
            while (_currentIndex < damageInfos.Count)
            {
                var damageInfo = damageInfos[_currentIndex];
                if (damageInfo.Target != null && damageInfo.Damage > 0)
                {
                    DoHitCameraShake(damageInfo.Target);
                    owner.Hit(damageInfo.Target, damageInfo.Damage, AttackType.SlingAction);
                }
                _currentIndex++;
            }
            _hider.Stop();
            IsDoing = false;
        }

        private void InitLockOnTargets()
        {
            // Reads extendInfos[0] without a check, so activation needs at least one extend info.
            var extendInfo = extendInfos[0];
            _lockOnTarget = null;
            _lockOnFrame = 0;
            if (extendInfo.Target != null)
            {
                _lockOnTarget = extendInfo.Target;
                _lockOnFrame = extendInfo.Frame;
                return;
            }
        }
        
        private enum State
        {
            Ready,
            Wait_For_Hit,
            Wait_Arrive,
            Active,
        }
    }
}
