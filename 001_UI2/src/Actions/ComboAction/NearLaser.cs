/*
 * Runs a short-range laser combo made of one follower effect from the owner, plus a hider that is
 * started for each damaged target with a barrier. Activate resets the damage cursor, records the
 * action frame and finds the lock-on target. UpdateAction updates the hider, starts the laser at
 * doActionFrame, applies damage entries whose frame equals the current frame, and steps the
 * follower while Active. The follower's finish callback applies leftover damage, stops the hider
 * and ends the action.
 */
using Common.StaticData.ComboAction;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Actions.ComboAction
{
    public class NearLaser : ForceLockOnComboAction
    {
        enum State
        {
            Ready,
            Wait_Active,
            Active
        }
        Common.StaticData.ComboAction.NearLaser _info;
        Effect.OwnerFollowerWithBaseHitInfo _follower;
		Effect.LaserHider _hider;
		ActorBase _lockOnTarget;
        int _lockOnFrame;
        int _currentIndex;
        State _currentState;

        public NearLaser(Common.StaticData.ComboAction.ComboActionInfo info) => _info = (Common.StaticData.ComboAction.NearLaser)info;

        public override void Init(Actor owner, List<Controllers.ActionDamageInfo> damageInfos, List<Controllers.ActionExtendInfo> extendInfos)
        {
            base.Init(owner, damageInfos, extendInfos);

            // Replaces the info given to the constructor with the owner's own combo info, so the
            // owner's configuration is the one used.
            _info = (Common.StaticData.ComboAction.NearLaser)owner.Info.ComboActionInfo;
			// The follower is built with the rotate time, so its timing follows the same value
			// used to turn the owner.
			_follower = new Effect.OwnerFollowerWithBaseHitInfo(owner.gameObject, _info.LaserInfo, _info.RotateInfo.Time);
			_follower.OnEffectAttach = OnEffectAttach;
			_follower.OnFinish = OnFinish;
            _currentState = State.Ready;
			_hider = new Effect.LaserHider();
		}

        public override void Activate(Actor activator)
        {
            base.Activate(activator);

            _currentIndex = 0;
            _currentState = State.Wait_Active;

            InitDoActionFrame();

            InitTarget();

            // _hider.Active is called once for each damage entry whose target is an Actor with a
            // barrier, so a target listed twice is passed twice.
            for (int i = 0; i < damageInfos.Count; ++i)
            {
                var damageInfo = damageInfos[i];
                var actor = damageInfo.Target as Actor;
                if (actor != null && actor.Info.ActorInfo.HasBarrier)
				{
					_hider.Active(owner, actor, Vector3.zero);
				}
			}
        }

        public override void UpdateAction(int frameCount)
        {
            if (IsDoing == false)
                return;

            _hider.Update();

            if (_currentState == State.Wait_Active &&
                frameCount >= doActionFrame)
            {
                DoAction(_lockOnTarget);
            }

            // An entry applies only when its Frame equals frameCount exactly; otherwise the cursor
            // stays put. E.g. with frames 5 and 7 and updates at 5, 6 and 7, the first hits at 5
            // and the second at 7.
            while (damageInfos.Count > _currentIndex)
            {
                var info = damageInfos[_currentIndex];
                if (info.Frame == frameCount)
                {
                    if (info.Target != null &&
                        info.Damage > 0)
                    {
						DoHitCameraShake(info.Target);
						owner.Hit(info.Target, info.Damage, Common.Types.AttackType.Normal);
					}

					_currentIndex++;
                }
                else
                    break;
            }

            if (_currentState != State.Active)
                return;

            float deltaTime = Time.fixedDeltaTime;
            _follower.Update(deltaTime);
        }

        void DoAction(ActorBase defender)
        {
            _currentState = State.Active;
            // The follower starts even without a target, and the last argument tells it whether
            // one exists. The target, body effect, rotation and animation are set only when there
            // is a defender.
            _follower.Follow(Vector3.up, owner.IsStrongComboAction, defender != null);
            if (defender == null)
                return;

            _follower.SetTarget(defender.gameObject);
            ShowBodyEffect();

            owner.RotateByInfo(_info.RotateInfo, defender.transform);
            owner.PlayComboActionAnimation();
        }

        /// <summary>
        /// Calls DoHitCameraShake with null only when the laser has a target but no damage entry
        /// exists to produce a shake.
        /// </summary>
        void OnEffectAttach()
        {
            if (_follower.Target == null)
                return;

            if (damageInfos.Count == 0)
            {
                DoHitCameraShake(null);
            }
        }

        /// <summary>
        /// Applies every remaining damage entry regardless of its frame, then stops the hider and
        /// ends the action.
        /// </summary>
        void OnFinish()
        {
            while (_currentIndex < damageInfos.Count)
            {
                var info = damageInfos[_currentIndex];
                if (info.Target != null &&
                    info.Damage > 0f)
                {
					DoHitCameraShake(info.Target);
					owner.Hit(info.Target, info.Damage, Common.Types.AttackType.Normal);
				}

                _currentIndex++;
            }

			_hider.Stop();
			IsDoing = false;
        }

        void InitTarget()
        {
            // Find returns the default entry, with no target, when no lock-on entry exists.
            _lockOnTarget = null;
            var lookOnInfo = extendInfos.Find(e => e.Index == Common.Constants.Action.LockOnIndex);
            if (lookOnInfo.Target != null)
            {
                _lockOnTarget = lookOnInfo.Target;
                _lockOnFrame = lookOnInfo.Frame;
            }
        }
    }
}
