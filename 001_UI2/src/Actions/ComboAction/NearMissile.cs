/*
 * Runs a short-range missile combo that fires every configured missile at the action frame. The
 * missiles either home on the target from the first extend entry or fly to fixed positions.
 * Activate resets the state and damage cursor, records the action frame and reads the target.
 * UpdateAction launches all missiles once doActionFrame is reached, then on later frames steps
 * them and applies damage entries whose frame has passed. When the last missile finishes, OnFinish
 * ends the action and applies the remaining damage.
 */
using Common.StaticData.ComboAction;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Actions.ComboAction
{
    public class NearMissile : ForceLockOnComboAction
    {
        enum State
        {
            Ready,
            Wait_Active,
            Active
        }
        Common.StaticData.ComboAction.NearMissile _info;
        List<Actions.Effect.MoveTargetPositionWithMissileInfo> _missiles;
        ActorBase _missileTarget;
        int _currentIndex;
        State _currentState;

        public NearMissile(Common.StaticData.ComboAction.ComboActionInfo info) => _info = (Common.StaticData.ComboAction.NearMissile)info;

        public override void Init(Actor owner, List<Controllers.ActionDamageInfo> damageInfos, List<Controllers.ActionExtendInfo> extendInfos)
        {
            base.Init(owner, damageInfos, extendInfos);

            // Missiles are rebuilt on each Init with their list position as index, which is
            // matched later against the extend entry Index.
            _missiles = new List<Actions.Effect.MoveTargetPositionWithMissileInfo>();
            for (int i = 0; i < _info.MissileInfos.Count; ++i)
            {
                var missile = new Actions.Effect.MoveTargetPositionWithMissileInfo(owner.gameObject, _info.MissileInfos[i], i);
                missile.OnEffectAttach = OnEffectAttach;
                missile.OnFinished = OnFinish;

                _missiles.Add(missile);
            }

            _currentState = State.Ready;
            _currentIndex = 0;
        }

        public override void Activate(Actor activator)
        {
            base.Activate(activator);

            _currentState = State.Wait_Active;
            _currentIndex = 0;

            InitDoActionFrame();

            InitTarget();
        }

        public override void UpdateAction(int frameCount)
        {
            if (IsDoing == false)
                return;

            // The launch frame returns early, so missiles are first updated and damage is first
            // applied on the following frame.
            if (_currentState == State.Wait_Active)
            {
                if (doActionFrame <= frameCount)
                {
                    _currentState = State.Active;
                    // Rotates toward the target in extend info 0 only when one is present.
                    if (_missileTarget != null)
                        owner.RotateByInfo(_info.RotateInfo, _missileTarget.transform);
                    owner.PlayComboActionAnimation();
                    ShowBodyEffect();

                    for (int i = 0; i < _missiles.Count; ++i)
                    {
                        // IsHoming chooses between homing on _missileTarget until the extend
                        // entry's frame and flying to the extend entry's position. Both are looked
                        // up by missile index.
                        if (_info.IsHoming)
                        {
                            int missileEndFrame = GetMissileEndFrame(i);
                            _missiles[i].Go(_missileTarget.transform, missileEndFrame, owner.IsStrongComboAction);
                        }
                        else
                        {
                            _missiles[i].Go(GetMissileEndPosition(i), owner.IsStrongComboAction);
                        }
                    }
                }
                return;
            }

            if (_currentState != State.Active)
                return;

			float deltaTime = Time.fixedDeltaTime;
            for (int i = 0; i < _missiles.Count; ++i)
                _missiles[i].Update(deltaTime, frameCount);

            // Cursor loop over damage entries sorted by Frame; each entry at or before the current
            // frame is applied once.
            while (_currentIndex < damageInfos.Count &&
                damageInfos[_currentIndex].Frame <= frameCount)
            {
                var info = damageInfos[_currentIndex];
				Hit(info.Target, info.Damage);

				_currentIndex++;
            }
        }

        /// <summary>
        /// Gives a camera shake when a missile effect attaches but there is no damage entry to
        /// cause one.
        /// </summary>
        void OnEffectAttach()
        {
            if (damageInfos.Count == 0)
            {
                DoHitCameraShake(null);
            }
        }

        /// <summary>
        /// Each missile calls this, and only the call made after the last active missile stops gets
        /// past the check.
        /// </summary>
        void OnFinish(Actions.Effect.MoveTargetPositionWithMissileInfo obj)
        {
            for (int i = 0; i < _missiles.Count; ++i)
                if (_missiles[i].Active)
                    return;

            IsDoing = false;

            while (_currentIndex < damageInfos.Count)
            {
                var info = damageInfos[_currentIndex];
				Hit(info.Target, info.Damage);

				_currentIndex++;
            }
        }

        /// <summary>
        /// extendInfos must hold at least one entry, since index 0 is read directly.
        /// </summary>
        void InitTarget()
        {
            var lookOnInfo = extendInfos[0];
            _missileTarget = null;
            if (lookOnInfo.Target != null)
            {
                _missileTarget = lookOnInfo.Target;
            }
        }

        /// <summary>
        /// Returns the Position of the extend entry whose Index equals the missile index. The count
        /// check rejects indexes past the list length; with no match, Find yields the default
        /// entry's position.
        /// </summary>
        Vector3 GetMissileEndPosition(int index)
        {
            if (extendInfos.Count <= index)
                throw new ArgumentOutOfRangeException(string.Format("ExtendInfo count is smaller then index, {0}", (index)));

            return extendInfos.Find((info) => { return info.Index == index; }).Position;
        }

        int GetMissileEndFrame(int index)
        {
            if (extendInfos.Count <= index)
                throw new ArgumentOutOfRangeException(string.Format("ExtendInfo count is smaller then index, {0}", (index)));

            return extendInfos.Find((info) => { return info.Index == index; }).Frame;
        }

		/// <summary>
		/// Zero or negative damage and null targets are skipped, so the cursor still moves past
		/// such entries without a shake or hit.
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
