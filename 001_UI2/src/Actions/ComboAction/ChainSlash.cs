/*
 * ChainSlash combo action. Activate reads the push-target, collision and push-end entries from the
 * extend list, and UpdateAction attaches the trail, plays the collision effect, and removes the
 * trail with a camera shake on exactly those frames. At the do-action frame a follower starts, and
 * a coroutine plays a move sequence built by ChainSlashDirector. The coroutine ends the action
 * once the current frame reaches the last move state's end frame. Damage entries are dealt as
 * their frames are reached; with no damage entries, the action ends instead when the follower goes
 * inactive.
 */
using System.Collections;
using System.Collections.Generic;
using Actions.Effect;
using Common.Constants;
using Common.Types;
using Common.StaticData.Action;
using Controllers;
using Effect;
using UnityEngine;
using ChainSlashInfo = Common.StaticData.ComboAction.ChainSlash;

namespace Actions.ComboAction
{
	public class ChainSlash : BaseComboAction
	{
		public ChainSlash(Common.StaticData.ComboAction.ComboActionInfo info)
		{
			_info = (ChainSlashInfo) info;
		}

		public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
		{
			base.Init(owner, damageInfos, extendInfos);

			_owner = owner;

			// Follower
			_follower = new OwnerFollowerWithBaseHitInfo(owner.gameObject, _info.HitInfo, _info.RotateInfo.Time);

			_currentState = State.Ready;
		}

		public override void Activate(Actor activator)
		{
			base.Activate(activator);

			_currentIndex      = 0;
			_currentFrame      = 0;
			// Runs before the push lookups, so the do-action entry is already gone from
			// extendInfos.
			InitDoActionFrame();
			// Push Target Info
			_pushFrame         = -1;
			_pushEndFrame      = -1;
			_pushCollidedFrame = -1;
			_pushEnded         = true;
			_followerEnded     = false;

			// Only the first entry with each index is used.
			int index = extendInfos.FindIndex(e => e.Index == Common.Constants.Action.PushTargetIndex);
			if (index != -1)
			{
				_pushEnded   = false;
				_pushFrame   = extendInfos[index].Frame;
				_pushTarget  = extendInfos[index].Target;
			}

			index = extendInfos.FindIndex(e => e.Index == Common.Constants.Action.PushCollidedIndex);
			if (index != -1)
			{
				_pushCollidedFrame = extendInfos[index].Frame;
				_pushCollidePos    = extendInfos[index].Position;
			}
			
			index = extendInfos.FindIndex(e => e.Index == Common.Constants.Action.PushEndedIndex);
			if (index != -1)
			{
				_pushEndFrame = extendInfos[index].Frame;
			}

			_currentState      = State.Wait_Active;
		}

		private IEnumerator DirectingMoveProcess()
		{
			List<DirectingMoveState> moveStates = ChainSlashDirector.CreateMoveStates(owner, _info.HitInfo.StartTime, _info.Offset, damageInfos, extendInfos);
			// An empty sequence exits without clearing IsDoing.
			if (moveStates.Count == 0)
				yield break;
			
			// Play animation.
			ShowBodyEffect();
			owner.PlayComboActionAnimation();
			owner.DirectingMoveController?.MoveSequence(moveStates);

			int directingEndFrame = moveStates[moveStates.Count - 1].EndFrame;	// 연출 종료 절대 프레임

			// The wait reads _currentFrame, which only UpdateAction writes, so the coroutine
			// finishes only while UpdateAction keeps being called.
			yield return new WaitUntil(() => _currentFrame >= directingEndFrame);
			Debug.LogError("ChainSlash End");
			// End.
			IsDoing = false;
			OnEnded();
			owner.StopComboActionAnimation();
		}

		public override void UpdateAction(int frameCount)
		{
			// Set before the IsDoing check so the coroutine's wait sees every frame.
			_currentFrame = frameCount;
			
			if (!IsDoing)
				return;

			if (frameCount == _pushFrame)
				_pushTrailEffectSerial = EffectManager.Instance.Attach(_pushTarget.gameObject, _info.HitInfo.PushInfo.TrailEffectPath?.GetValue());
			if (frameCount == _pushCollidedFrame)
				EffectManager.Instance.Attach(owner.transform, _pushCollidePos, _info.HitInfo.PushInfo.CollisionEffectPath?.GetValue());
			if (frameCount == _pushEndFrame)
			{
				EffectManager.Instance.Detach(_pushTrailEffectSerial);
				Cameras.CameraShaker.Instance.StartShake(_info.HitInfo.PushInfo.CollisionCameraShakeId);
			}
			
			bool isExistDamageInfo = damageInfos != null && damageInfos.Count > 0;

			if (_currentState == State.Wait_Active)
			{
				if (frameCount >= doActionFrame)
				{
					_follower.Follow(Vector3.forward, owner.IsStrongComboAction, isExistDamageInfo);
					CoroutineManager.StartCoroutine(DirectingMoveProcess());
					
					_currentState = State.Active;
				}
			}

			float deltaTime = Time.fixedDeltaTime;

			// Every damage entry whose frame has been reached is dealt in this frame.
			while (damageInfos != null && damageInfos.Count > _currentIndex)
			{
				ActionDamageInfo info = damageInfos[_currentIndex];
				if (info.Target != null)
					_follower.SetTarget(info.Target.gameObject);

				if (info.Frame <= frameCount)
				{
					if (info.Target != null && info.Damage > 0.0f)
					{
						DoHitCameraShake(info.Target);
						owner.Hit(info.Target, info.Damage, AttackType.ComboAction);
					}

					_currentIndex++;
				}
				else
					break;
			}

			_follower.Update(deltaTime);
			// Only when there are no damage entries is the end tied to the follower going
			// inactive; the null argument selects the no-hit shake.
			if (!isExistDamageInfo && !_follower.IsActive)
			{
				DoHitCameraShake(null);
				
				IsDoing = false;
				OnEnded();
			}
		}

		private void OnEnded()
		{
			// The trail is detached both here and on the push-end frame.
			EffectManager.Instance.Detach(_pushTrailEffectSerial);
		}

		private State	_currentState;
		
		private ChainSlashInfo				_info;           // 스킬정보
		private OwnerFollowerWithBaseHitInfo  _follower;		// 이동
		private Actor							_owner;

		private int							_currentIndex;
		private int							_currentFrame;
		private int							_pushFrame;
		private int							_pushEndFrame;
		private ActorBase					_pushTarget;
		private int							_pushTrailEffectSerial;
		private int							_pushCollidedFrame;
		private Vector3						_pushCollidePos;
		private bool						_pushEnded;
		private bool						_followerEnded;

		private enum State
		{
			Ready,
			Wait_Active,
			Active
		}
	}
}
