/*
 * Runs a combo action that fires one missile effect per configured missile info and applies
 * scheduled damage while they fly. Init builds the missiles and wires their finish callback.
 * Activate resets the damage cursor and records the action frame. UpdateAction, called each frame,
 * waits for that frame, turns the owner, launches every missile, then steps the missiles and
 * applies damage entries whose frame has been reached. When the last missile reports finished,
 * OnFinish ends the action and applies any entries not yet reached, so no scheduled hit is lost.
 */
using Common.StaticData.ComboAction;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Actions.ComboAction
{
    public class Missile : ForceLockOnComboAction
    {
        /// <summary>
        /// Ready is idle, Wait_Active waits for doActionFrame, and Active means missiles are in
        /// flight.
        /// </summary>
        enum State
        {
            Ready,
            Wait_Active,
            Active
        }
        Common.StaticData.ComboAction.Missile _info;
        List<Actions.Effect.MoveTargetPositionWithMissileInfo> _missiles;
        ActorBase _missileTarget;
        State _currentState;
        int _shootFrame;
        /// <summary>
        /// Cursor into damageInfos; entries before it have already been applied, so each entry hits
        /// at most once.
        /// </summary>
        int _currentIndex;

        public Missile(Common.StaticData.ComboAction.ComboActionInfo info) => _info = (Common.StaticData.ComboAction.Missile)info;

        public override void Init(Actor owner, List<Controllers.ActionDamageInfo> damageInfos, List<Controllers.ActionExtendInfo> extendInfos)
        {
            base.Init(owner, damageInfos, extendInfos);

            // The missile list is rebuilt on every Init, and each missile keeps its position in
            // MissileInfos as its index, which GetMissileEndFrame later matches against the extend
            // entry Index.
            _missiles = new List<Effect.MoveTargetPositionWithMissileInfo>();
            for (int i = 0; i < _info.MissileInfos.Count; ++i)
            {
				var missile = new Effect.MoveTargetPositionWithMissileInfo(owner.gameObject, _info.MissileInfos[i], i);
                missile.OnFinished = OnFinish;
                missile.OnArrived = OnArrive;

                _missiles.Add(missile);
            }

            _currentState = State.Ready;
        }

        public override void Activate(Actor activator)
        {
            base.Activate(activator);

            _currentIndex = 0;

            InitDoActionFrame();

            _currentState = State.Wait_Active;
        }

        public override void UpdateAction(int frameCount)
        {
            // The launch block runs once, because it switches the state to Active and later frames
            // fail the Wait_Active test.
            if (_currentState == State.Wait_Active &&
                frameCount >= doActionFrame)
            {
                _currentState = State.Active;
                // A forced lock-on target takes priority for rotation; otherwise the rotate info
                // is applied relative to the activator.
                if (_forceLockOnTarget != null)
                    owner.RotateToTarget(_forceLockOnTarget.transform, _info.RotateInfo.Time);
                else
                    owner.RotateByInfo(_info.RotateInfo, activator.transform);

                ShowBodyEffect();

                // With a missile target, every missile homes on it and must arrive by the frame
                // from its own extend entry; without one, missile i flies to the position of
                // extend entry i.
                if (_missileTarget != null)
                {
                    for (int i = 0; i < _missiles.Count; ++i)
                    {
                        int missileEndFrame = GetMissileEndFrame(i);
                        _missiles[i].Go(_missileTarget.transform, missileEndFrame, owner.IsStrongComboAction);
                    }
                }
                else
                {
                    for (int i = 0; i < extendInfos.Count; ++i)
                    {
                        var extendInfo = extendInfos[i];
                        _missiles[i].Go(extendInfo.Position, owner.IsStrongComboAction);
                    }
                }
            }

            if (_currentState != State.Active)
                return;

            // Missiles advance by Unity's fixed timestep rather than the render frame delta.
            float deltaTime = Time.fixedDeltaTime;
            for (int i = 0; i < _missiles.Count; ++i)
                _missiles[i].Update(deltaTime, frameCount);

            // Applies every due entry in list order, which assumes damageInfos is sorted by Frame;
            // e.g. with frames 10, 10, 14 at frameCount 12, the first two hit and the cursor stops
            // at index 2.
            while (_currentIndex < damageInfos.Count &&
                damageInfos[_currentIndex].Frame <= frameCount)
            {
                var info = damageInfos[_currentIndex];
				Hit(info.Target, info.Damage);

				_currentIndex++;
            }
        }

        void OnArrive(Effect.MoveTargetPositionWithMissileInfo obj)
        {
        }

        /// <summary>
        /// Every missile calls this as it finishes, but only the call made after the last one stops
        /// gets past the Active check; that call flushes remaining damage and returns the action to
        /// Ready.
        /// </summary>
        void OnFinish(Effect.MoveTargetPositionWithMissileInfo obj)
        {
            for (int i = 0; i < _missiles.Count; ++i)
                if (_missiles[i].Active)
                    return;

            IsDoing = false;
            _currentState = State.Ready;
            while (_currentIndex < damageInfos.Count)
            {
                var info = damageInfos[_currentIndex];
				Hit(info.Target, info.Damage);

				_currentIndex++;
            }
        }

        /// <summary>
        /// Returns the Frame of the extend entry whose Index equals the missile index. The count
        /// check only rejects an index past the list length; if no entry matches, Find returns the
        /// default entry and its Frame is used.
        /// </summary>
        int GetMissileEndFrame(int index)
        {
            if (extendInfos.Count <= index)
                throw new ArgumentOutOfRangeException(string.Format("ExtendInfo count is smaller then index, {0}", (index)));

            return extendInfos.Find((info) => { return info.Index == index; }).Frame;
        }

		/// <summary>
		/// Zero or negative damage and missing targets are skipped, so such entries still advance
		/// the cursor but cause no shake and no hit.
		/// </summary>
		void Hit(ActorBase actor, float damage)
		{
			if (damage <= 0f) return;
			if (actor == null) return;

			DoHitCameraShake(actor);
			owner.Hit(actor, damage, Common.Types.AttackType.Normal);
		}
	}
}
