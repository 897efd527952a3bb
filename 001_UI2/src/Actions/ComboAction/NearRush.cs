/*
 * Runs a rush combo in which the owner charges at a target shown by a line renderer, with damage,
 * hit-wall effects and a trail effect. Activate resets every frame marker and cursor, draws the
 * line to a forced lock-on target if one exists, and reads the rush target and the lock-on and
 * rush-start frames from the first two extend entries. At doActionFrame, UpdateAction calls
 * DoAction, which computes the end frame and attaches the trail. While Active, each frame
 * retargets or stops the line at the recorded frames, applies at most one due damage entry,
 * applies extend info, and ends the action once the end frame has passed and all damage is
 * applied.
 */
using Common.StaticData.ComboAction;
using System.Collections.Generic;
using UnityEngine;

namespace Actions.ComboAction
{
    public class NearRush : ForceLockOnComboAction
    {
        enum State
        {
            Ready,
            Wait_Active,
            Active
        }
        Common.StaticData.ComboAction.NearRush _info;
        Effect.TargetLineRenderer _renderer;
		/// <summary>
		/// Holds the same Actor passed to Init as the base owner.
		/// </summary>
		Actor _owner;
		ActorBase _rushTarget;
		int _currentFrame;
        int _lockOnFrame;
        int _rushStartFrame;
        int _endFrame;
        int _currentDamageIndex;
        /// <summary>
        /// Serial of the trail effect attached in DoAction and detached when the action ends; it
        /// stays zero until a trail is attached.
        /// </summary>
        int _trailEffectSerial;
        State _currentState;

        public NearRush(Common.StaticData.ComboAction.NearRush info) => _info = info;

        public override void Init(Actor owner, List<Controllers.ActionDamageInfo> damageInfos, List<Controllers.ActionExtendInfo> extendInfos)
        {
            base.Init(owner, damageInfos, extendInfos);

			_owner = owner;
			_renderer = new Effect.TargetLineRenderer();
			_renderer.Init(owner.gameObject);

            _endFrame = 0;

            _currentState = State.Ready;
        }

        public override void Activate(Actor activator)
        {
            base.Activate(activator);

            _currentState = State.Wait_Active;
            _currentFrame = 0;
            _rushTarget = null;
            _lockOnFrame = 0;
            _rushStartFrame = 0;
            _endFrame = 0;
            _currentDamageIndex = 0;
            _trailEffectSerial = 0;
			if (_forceLockOnTarget != null)
				_renderer.Active(owner, _forceLockOnTarget);

			InitDoActionFrame();

			InitTarget();
		}

        public override void UpdateAction(int frameCount)
        {
            // Recorded before the IsDoing check so the current frame is kept even while idle.
            _currentFrame = frameCount;
            
            if (IsDoing == false)
                return;

            if (_currentState == State.Wait_Active &&
                frameCount >= doActionFrame)
            {
                DoAction();
            }

            if (_currentState != State.Active)
                return;

            float deltaTime = Time.fixedDeltaTime;

            _renderer.Update();
            // The line switches to the rush target on the lock-on frame and stops on the
            // rush-start frame; both stay zero when InitTarget found no entry for them.
            if (_lockOnFrame == frameCount)
                _renderer.SetTarget(_rushTarget);

            if (_rushStartFrame == frameCount)
                _renderer.Stop();

            // At most one damage entry is applied per frame, so two entries sharing a frame land
            // on consecutive frames. Each hit also attaches the hit-wall effect halfway between
            // target and owner, using the strong variant for strong combos.
            if (damageInfos != null && damageInfos.Count > _currentDamageIndex)
            {
                var damageInfo = damageInfos[_currentDamageIndex];
                if (damageInfo.Frame <= frameCount)
                {
                    if (damageInfo.Target != null &&
                        damageInfo.Damage > 0f)
                    {
						DoHitCameraShake(damageInfo.Target);
						owner.Hit(damageInfo.Target, damageInfo.Damage, Common.Types.AttackType.Normal);
						global::Effect.EffectManager.Instance.Attach(	_owner.transform
																, ((damageInfo.Target.transform.position + owner.transform.position) / 2f)
																, _owner.IsStrongComboAction ? _info.RushInfo.StrongRushHitWallEffectPath?.GetValue() : _info.RushInfo.RushHitWallEffectPath?.GetValue());
					}

					_currentDamageIndex++;
                }
            }

            ApplyExtendInfo(frameCount);

            // Ending waits for the later of the last damage frame and the last extend frame, both
            // set in DoAction, and for every damage entry to be applied.
            if (_currentFrame >= _endFrame &&
                (damageInfos == null || _currentDamageIndex >= damageInfos.Count))
            {
                IsDoing = false;
				global::Effect.EffectManager.Instance.Detach(_trailEffectSerial);
            }
        }

        /// <summary>
        /// Extend entry 0 gives the rush target and its lock-on frame, and entry 1 gives the frame
        /// where the rush starts. A missing target in entry 0 logs an error and returns before
        /// entry 1 is read.
        /// </summary>
        void InitTarget()
        {
            if (extendInfos.Count > 0)
            {
                if (extendInfos[0].Target == null)
                {
                    Debug.LogError("NearRush target not found!");
                    return;
                }

                _rushTarget = extendInfos[0].Target;
                _lockOnFrame = extendInfos[0].Frame;
            }

            if (extendInfos.Count > 1)
            {
                var rushStartInfo = extendInfos[1];
                _rushStartFrame = rushStartInfo.Frame;
            }
        }

        void DoAction()
        {
            _currentState = State.Active;

            // E.g. a last damage entry at frame 30 and a last extend entry at frame 42 give
            // _endFrame 42.
            if (damageInfos.Count > 0)
                _endFrame = damageInfos[damageInfos.Count - 1].Frame;

            if (extendInfos.Count > 0)
            {
                _endFrame = Mathf.Max(_endFrame, extendInfos[extendInfos.Count - 1].Frame);
                // Rotation is skipped when InitTarget found no target, since _rushTarget is then null.
                if (_rushTarget != null)
                    owner.RotateByInfo(_info.RotateInfo, _rushTarget.transform);
                currentExtendIndex++;
            }
            owner.PlayComboActionAnimation();

            ShowBodyEffect();


            // When there are no entries, or every frame used is 0, the end frame stays 0, so the
            // action ends at once and no trail is attached.
            if (_endFrame == 0)
                IsDoing = false;
            else
               _trailEffectSerial = global::Effect.EffectManager.Instance.Attach(_owner.gameObject, _owner.IsStrongComboAction ? _info.RushInfo.StrongRushTrailEffectPath?.GetValue() : _info.RushInfo.RushTrailEffectPath?.GetValue());
        }
    }
}
