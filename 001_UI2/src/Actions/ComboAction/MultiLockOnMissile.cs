/*
 * Runs a combo action that first marks lock-on targets one by one, then fires missiles at them and
 * applies scheduled damage. Activate clears the per-use collections, gathers lock-on entries and
 * targets through InitTarget, and enters Wait_For_Hit. UpdateAction attaches a lock-on effect to
 * each target as its entry's frame arrives, moves to Wait_Active once all entries are handled, and
 * calls DoAction at doActionFrame. While Active, missiles are stepped and due damage is applied.
 * Each missile's activation detaches the lock-on effect stored under its index, and the last
 * finished missile ends the action and flushes remaining damage.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.StaticData.ComboAction;
using Controllers;
using UnityEngine;

namespace Actions.ComboAction
{
    public class MultiLockOnMissile : ForceLockOnComboAction
    {
        /// <summary>
        /// Activate starts at Wait_For_Hit, which moves to Wait_Active once every lock-on entry is
        /// handled; DoAction then switches to Active.
        /// </summary>
        enum State
        {
            Ready,
            Wait_For_Hit,
            Wait_StopMove,
            Wait_Active,
            Active
        }

        Common.StaticData.ComboAction.MultiLockOnMissile _info;
        List<Actions.Effect.MoveTargetPositionWithMissileInfo> _missiles;
        /// <summary>
        /// Fixed end points for missiles, filled by InitTarget only when the targets are absent or
        /// on the owner's team.
        /// </summary>
        List<Vector3> _missilePositions;
		List<Controllers.ActionExtendInfo> _lockOnInfos;
		List<ActorBase> _missileTargets;
		/// <summary>
		/// Maps a lock-on entry's position in _lockOnInfos to the serial returned by Attach, so
		/// OnMissileActivate can detach the matching marker.
		/// </summary>
		Dictionary<int, int> _lockOnEffectSerials;

        int _lockOnIndex;
        int _currentIndex;

        State _currentState;

        public MultiLockOnMissile(Common.StaticData.ComboAction.ComboActionInfo info)
        {
            _info = (Common.StaticData.ComboAction.MultiLockOnMissile)info;
			_missileTargets = new List<ActorBase>();
			_lockOnEffectSerials = new Dictionary<int, int>();
		}

        public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
        {
            base.Init(owner, damageInfos, extendInfos);

            // Missiles are created only on the first Init and reused afterwards, while the state
            // and both cursors are reset on every call.
            if (_missiles == null)
            {
                _missiles = new List<Actions.Effect.MoveTargetPositionWithMissileInfo>();
                _missilePositions = new List<Vector3>();
                for (int i = 0; i < _info.MissileInfos.Count; ++i)
                {
                    var missile = new Effect.MoveTargetPositionWithMissileInfo(owner.gameObject, _info.MissileInfos[i], i);
                    missile.OnEffectAttach = OnEFfectAttach;
                    missile.OnFinished = OnFinish;
                    missile.OnArrived = OnArrive;
                    missile.OnMissileActivate = OnMissileActivate;

                    _missiles.Add(missile);
                }
            }

            _currentState = State.Ready;

            _currentIndex = 0;
            _lockOnIndex = 0;
        }

        public override void Activate(Actor activator)
        {
            base.Activate(activator);
            _missileTargets.Clear();
			_missilePositions.Clear();
			_lockOnEffectSerials.Clear();

			_currentState = State.Wait_For_Hit;
			_currentIndex = 0;
			_lockOnIndex = 0;

			InitTarget();
			InitDoActionFrame();
		}

        public override void UpdateAction(int frameCount)
        {
			if (IsDoing == false)
				return;

			if (_currentState == State.Wait_For_Hit)
            {
                // Handles lock-on entries in list order and stops at the first one whose frame is
                // still ahead, so the entries are expected to be sorted by Frame.
                while (_lockOnIndex < _lockOnInfos.Count)
                {
                    ActionExtendInfo info = _lockOnInfos[_lockOnIndex];
					if (info.Frame > frameCount)
					{
						break;
					}

					// Entries without a target still advance _lockOnIndex, so no key is stored for
					// them and nothing is detached for that index later.
					if (info.Target != null)
					{
						// Dictionary.Add throws on a duplicate key; _lockOnIndex only grows and
						// the dictionary is cleared in Activate, so each key is added once per
						// activation.
						_lockOnEffectSerials.Add(_lockOnIndex, global::Effect.EffectManager.Instance.Attach(info.Target.gameObject, _info.LockOnEffectPath?.GetValue()));
					}

					_lockOnIndex++;
                }

                // With no lock-on entries this holds on the first update, so the action goes
                // straight to waiting for doActionFrame.
                if (_lockOnIndex >= _lockOnInfos.Count)
                {
					_currentState = State.Wait_Active;
				}
            }
			else if (_currentState == State.Wait_Active)
			{
				if (doActionFrame <= frameCount)
				{
                    DoAction();
				}
			}


			if (_currentState != State.Active)
				return;

			float deltaTime = Time.fixedDeltaTime;
            for (int i = 0; i < _missiles.Count; ++i)
                _missiles[i].Update(deltaTime, frameCount);
            
            // Same sorted-cursor scheme as the lock-on loop: every entry whose Frame is at or
            // before the current frame is applied once.
            while (_currentIndex < damageInfos.Count &&
                damageInfos[_currentIndex].Frame <= frameCount)
            {
                var info = damageInfos[_currentIndex];
				Hit(info.Target, info.Damage);

				_currentIndex++;
            }
        }

        void OnEFfectAttach()
        {
            
        }

        void OnArrive(Effect.MoveTargetPositionWithMissileInfo obj)
        {
        }

        /// <summary>
        /// Only the call made after the last missile stops gets past this check. It ends the action
        /// and applies damage not yet due so none is skipped. _currentState is not reset here; Init
        /// and Activate set it again.
        /// </summary>
        void OnFinish(Effect.MoveTargetPositionWithMissileInfo obj)
        {
            for (int i = 0; i < _missiles.Count; ++i)
                if (_missiles[i].Active)
                    return;

            IsDoing = false;

            while (_currentIndex < damageInfos.Count)
            {
                ActionDamageInfo info = damageInfos[_currentIndex];
				Hit(info.Target, info.Damage);

				_currentIndex++;
            }
        }


        /// <summary>
        /// missileIndex is looked up as a lock-on position, so missile i removes the marker of the
        /// i-th lock-on entry. An index with no stored serial is ignored.
        /// </summary>
        void OnMissileActivate(int missileIndex)
        {
            int serial;
            if (_lockOnEffectSerials.TryGetValue(missileIndex, out serial))
            {
                global::Effect.EffectManager.Instance.Detach(serial);
            }
        }

        /// <summary>
        /// Picks the extend entries tagged with the lock-on index and keeps their non-null targets.
        /// When there are none, or the first target is on the owner's team, it also collects the
        /// positions of extend entries after the first whose Index is non-negative, which DoAction
        /// uses in place of homing.
        /// </summary>
        void InitTarget()
        {
            _lockOnInfos = extendInfos.FindAll(e => e.Index == Common.Constants.Action.LockOnIndex);
            for (int i = 0; i < _lockOnInfos.Count; ++i)
            {
                var extendInfo = _lockOnInfos[i];
                if (extendInfo.Target != null)
                    _missileTargets.Add(extendInfo.Target);
            }

            if (_missileTargets.Count == 0 ||
                _missileTargets[0].Team == owner.Team)
            {
                for (int i = 1; i < extendInfos.Count; ++i)
                {
                    var extendInfo = extendInfos[i];
                    if (extendInfo.Index >= 0)
                        _missilePositions.Add(extendInfo.Position);
                }
            }
        }

        /// <summary>
        /// Returns the Frame of the extend entry whose Index equals the missile index. The count
        /// check only rejects an index past the list length; with no match, the default entry's
        /// Frame is returned.
        /// </summary>
        int GetMissileEndFrame(int index)
        {
            if (extendInfos.Count <= index)
                throw new ArgumentOutOfRangeException(string.Format("ExtendInfo count is smaller then index, {0}", (index)));

            return extendInfos.Find((info) => { return info.Index == index; }).Frame;
        }

		void Hit(ActorBase actor, float damage)
		{
			if (damage <= 0f) return;
			if (actor == null) return;

			Cameras.CameraShaker.Instance.StartShake(actor != null ? owner.Info.ComboActionInfo.ClientInfo.HitCameraShake.Normal : owner.Info.ComboActionInfo.ClientInfo.HitCameraShake.NoHit);
			owner.Hit(actor, damage, Common.Types.AttackType.Normal);
		}

        /// <summary>
        /// Launches one missile per collected target. The first _missilePositions.Count missiles
        /// fly to fixed positions, and the rest home on their targets with an end frame from
        /// GetMissileEndFrame. E.g. with 3 targets and 1 position, missile 0 goes to the position,
        /// missiles 1 and 2 home, and the owner turns toward target 2. Missiles beyond the target
        /// count are not launched.
        /// </summary>
        void DoAction()
        {
            // With no targets there is nothing to fire, so the action ends while still in
            // Wait_Active.
            if (_missileTargets.Count == 0)
            {
                IsDoing = false;
                return;
            }

            _currentState = State.Active;

            ActorBase endTarget = null;
            for (int i = 0; i < _missileTargets.Count; ++i)
            {
                if (i < _missilePositions.Count)
                {
                    _missiles[i].Go(_missilePositions[i], owner.IsStrongComboAction);
                }
                else
                {
                    _missiles[i].Go(_missileTargets[i].transform, GetMissileEndFrame(i), owner.IsStrongComboAction);
                    endTarget = _missileTargets[i];
                }
            }

            owner.RotateByInfo(_info.RotateInfo, endTarget?.transform);
            owner.PlayComboActionAnimation();

            ShowBodyEffect();
        }
    }
}
