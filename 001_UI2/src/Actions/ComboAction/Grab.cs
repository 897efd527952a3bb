/*
 * Grab combo action that throws a line from the owner to a target and pulls the target back.
 * UpdateAction runs a state machine through ReadyForLockTarget, ReadyForShoot, Shoot, WaitPull,
 * Pull and End. Every step except WaitPull waits for the next extend entry in list order, and all
 * step methods run each frame, so one frame can pass through several states. A MoveLiner draws the
 * line from the owner to the moving end point each frame. The action ends only when the frame
 * passes the last frame found in the damage and extend lists.
 */
using Actions.Effect;
using Common.Constants;
using Common.StaticData.Action;
using Common.StaticData.ComboAction;
using Common.Types;
using Controllers;
using Effect;
using UnityEngine;

namespace Actions.ComboAction
{
	/// <summary>
	/// 대상 낚아채기(그랩)
	/// </summary>
	public class Grab : BaseComboAction
	{
		public Grab(Common.StaticData.ComboAction.Grab info)
		{
			_info = info;
		}

		public override void Init(Actor owner, System.Collections.Generic.List<ActionDamageInfo> damageInfos, System.Collections.Generic.List<ActionExtendInfo> extendInfos)
		{
			base.Init(owner, damageInfos, extendInfos);

			// A new line drawer bound to the owner's object is created on each Init.
			_liner = new MoveLiner(owner.gameObject);
		}

		public override void Activate(Actor activator)
		{
			base.Activate(activator);

			_currentState = State.ReadyForLockTarget;
			// Computed once at Activate from both lists.
			_endFrame	  = GetEndFrame();
			_extendIndex  = 0;
		}

		public override void UpdateAction(int frameCount)
		{
			base.UpdateAction(frameCount);

			// This frame cap is the only place IsDoing is cleared; reaching End only stops the
			// line.
			if (frameCount > _endFrame)
			{
				_liner.Stop();
				IsDoing = false;

				return;
			}

			if (_currentState == State.End)
			{
				_liner.Stop();
				return;
			}
			
			ProcessReadyForLockTarget(frameCount);
			ProcessReadyForShoot(frameCount);
			ProcessShoot(frameCount);
			ProcessWaitPull(frameCount);
			ProcessPull(frameCount);
		}

		public override void TurnStart(bool isActiveTeam, bool isActiveTurn)
		{
			base.TurnStart(isActiveTeam, isActiveTurn);

			// TurnStart rewinds the state even when no grab is running.
			_currentState = State.ReadyForLockTarget;
		}

		#region Updaters

		private void ProcessReadyForLockTarget(int frameCount)
		{
			if (_currentState != State.ReadyForLockTarget)
				return;

			// The first extend entry is the lock-on step: at its frame the owner faces its target
			// and the animation starts. Each step indexes extendInfos directly, so the list must
			// hold an entry for every step reached.
			ActionExtendInfo lockTargetInfo = extendInfos[_extendIndex];
			if (lockTargetInfo.Frame > frameCount)
				return;

			_extendIndex++;

			_target       = lockTargetInfo.Target;

			_currentState = State.ReadyForShoot;

			// Play animation.
			owner.PlayComboActionAnimation();
			ShowBodyEffect();

			// Rotate
			owner.RotateByInfo(_info.RotateInfo, _target.transform);
		}

		private void ProcessReadyForShoot(int frameCount)
		{
			if (_currentState != State.ReadyForShoot)
				return;

			// The second entry gives the missile's start position and its target.
			ActionExtendInfo shootInfo = extendInfos[_extendIndex];
			if (shootInfo.Frame > frameCount)
				return;

			_extendIndex++;

			_missilePos   = shootInfo.Position;
			_target       = shootInfo.Target;

			_currentState = State.Shoot;
		}

		private void ProcessShoot(int frameCount)
		{
			if (_currentState != State.Shoot)
				return;

			// 범위에 도달할 때까지 미사일 움직임.
			float deltaTime   = Time.fixedDeltaTime;
			float speed       = _info.ThrowSpeed;
			Vector3 direction = Vector3.zero;

			Vector3 diff      = _target.transform.position - _missilePos;
			diff.y            = 0.0f;

			// Within 1 unit on the XZ plane (squared distance below 1) the end point stops;
			// otherwise it moves ThrowSpeed × fixedDeltaTime toward the target. Example: speed 20
			// with a fixedDeltaTime of 0.02 moves it 0.4 per frame.
			if (diff.sqrMagnitude < 1f)
				speed = 0f;
			else
				direction = diff.normalized;

			_missilePos += direction * speed * deltaTime;

			_liner.Draw(owner.transform.position, _missilePos, _info.Offset.Y);
			
			// The third entry marks the hit frame, and the line keeps drawing until it arrives.
			ActionExtendInfo hitInfo = extendInfos[_extendIndex];
			if (hitInfo.Frame > frameCount)
				return;

			_target = hitInfo.Target;
			_extendIndex++;

			// No damage entries means the grab missed.
			if (damageInfos.Count == 0)
			{
				// 공격 대상이 없다면, 그랩 종료.
				_liner.Stop();
				_currentState = State.End;
			}
			else
			{
				if (_target is Actor target)
				{
					// On a hit against an Actor, the table's Protect value, truncated to int, is
					// added to the target's shield before the damage lands.
					int protectValue = (int) owner.Info.GetComboActionTableValue(target, ActionTableType.Protect);
					
					if (protectValue > 0)
						target.SetShieldAmount(target.Shield + protectValue);
				}
				
				_currentState = State.WaitPull;
			}
		}

		private void ProcessWaitPull(int frameCount)
		{
			if (_currentState != State.WaitPull)
				return;
			
			_liner.Draw(owner.transform.position, _target.transform.position, _info.Offset.Y);

			// Only the first damage entry is used.
			ActionDamageInfo hitInfo = damageInfos[0];
			if (hitInfo.Frame <= frameCount)
			{
				// 데미지 입힘.
				DoHitCameraShake(hitInfo.Target);
				owner.Hit(hitInfo.Target, hitInfo.Damage, AttackType.ComboAction);

				// 대상 끌고 가기 시작.
				_currentState = State.Pull;
				_missilePos   = _target.transform.position;

				// If no entry is left for the landing spot, the pull is skipped.
				if (extendInfos.Count <= _extendIndex)
				{
					_currentState = State.End;
				}
			}
		}

		private void ProcessPull(int frameCount)
		{
			if (_currentState != State.Pull)
				return;

			// 시작 지점으로 이동.
			float deltaTime   = Time.fixedDeltaTime;
			float speed       = _info.PullingSpeed;
			Vector3 direction = Vector3.zero;
			
			Vector3 diff      = owner.transform.position - _missilePos;
			diff.y            = 0.0f;

			if (diff.sqrMagnitude < 1f)
				speed = 0f;
			else
				direction = diff.normalized;

			_missilePos += direction * speed * deltaTime;

			// 대상 이동.
			_target.transform.position = _missilePos;

			_liner.Draw(owner.transform.position, _missilePos, _info.Offset.Y);
			
			ActionExtendInfo info = extendInfos[_extendIndex];
			// On the exact frame, the target snaps to the entry's Position, which closes any gap
			// left by the speed-limited move.
			if (info.Frame != frameCount)
				return;

			_target.transform.position = info.Position;
			_currentState              = State.End;
		}

		#endregion

		#region private member

		private Common.StaticData.ComboAction.Grab	_info;
		
		private MoveLiner						_liner;
		private Vector3							_missilePos;
		private ActorBase						_target;
		private int								_endFrame;
		private int								_extendIndex;
		private State							_currentState;

		private enum State
		{
			ReadyForLockTarget,
			ReadyForShoot,
			Shoot,
			WaitPull,
			Pull,
			End,
		}

		#endregion
	}
}
