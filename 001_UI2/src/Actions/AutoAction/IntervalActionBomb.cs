/*
 * Runs a multi-burst auto attack whose hits follow the owner. Init builds one follower per splash
 * info and wires its attach and finish callbacks. Activate sets Wait_Active. UpdateAction is
 * called with the frame count, and at doActionFrame it starts the animation, the body effect and
 * the followers. After that it advances the followers every call and applies the damage entries
 * due on that frame. When every follower has finished, OnFinish applies any entries still pending
 * and ends the action.
 */
using System.Collections.Generic;
using Actions.Effect;
using Cameras;
using Common.StaticData.AutoAction;
using Controllers;
using UnityEngine;
using Utility;

namespace Actions.AutoAction
{
	/// <summary>
	/// 멀티 폭발형 타격 (폭발반지름의 간격으로) 
	/// 원격 캐스팅
	/// </summary>
	public class IntervalActionBomb : BaseAutoAction
	{
		private enum State
		{
			Ready,
			Wait_Active,
			Active,
		}

		private Common.StaticData.AutoAction.IntervalActionBomb _info;
		private State _currentState;
		private int _currentDamageIndex;
		private int _finishCount;
		private List<Actions.Effect.OwnerFollowerWithBaseHitInfo> _followers = new List<OwnerFollowerWithBaseHitInfo>();

		public IntervalActionBomb(Common.StaticData.AutoAction.IntervalActionBomb info)
		{
			_info = info;
		}

		public override void Init(Actor owner, List<ActionDamageInfo> damageInfos)
		{
			base.Init(owner, damageInfos);

			// Each follower shares RotateInfo.Time as its time value.
			for (int i = 0; i < _info.SplashInfos.Count; i++)
			{
				OwnerFollowerWithBaseHitInfo follower =
					new OwnerFollowerWithBaseHitInfo(owner.gameObject, _info.SplashInfos[i],
						_info.RotateInfo.Time);
				follower.OnEffectAttach = OnEffectAttach;
				follower.OnFinish = OnFinish;
				_followers.Add(follower);
			}
		}

		public override void Activate()
		{
			base.Activate();

			_currentState = State.Wait_Active;
		}

		public override void UpdateAction(int frameCount)
		{
			if (!IsDoing)
			{
				return;
			}

			if (_currentState == State.Wait_Active && frameCount >= doActionFrame)
			{
				PlayActionAnimation();
				ShowBodyEffect();
				_currentDamageIndex = 0;
				_finishCount = 0;

				for (int i = 0; i < _followers.Count; i++)
				{
					// Black-team owners send followers along Vector3.forward, and every other team
					// sends them along Vector3.back.
					_followers[i].Follow(owner.Team == Common.Types.TeamType.Black ? Vector3.forward : Vector3.back, IsStrongAction);
				}

				_currentState = State.Active;
			}

			if (_currentState != State.Active)
			{
				return;
			}

			// Followers advance by Time.fixedDeltaTime per call, so their timing assumes one call
			// per fixed step.
			float deltaTime = Time.fixedDeltaTime;
			for (int i = 0; i < _followers.Count; i++)
			{
				_followers[i].Update(deltaTime);
			}

			// Entries are consumed in list order. The first entry whose Frame is not this frame
			// stops the walk, and anything left behind is applied later in OnFinish.
			while (damageInfos.Count > _currentDamageIndex)
			{
				ActionDamageInfo damageInfo = damageInfos[_currentDamageIndex];

				if (damageInfo.Frame == frameCount)
				{
					// An entry with no target still advances the index, but it deals no hit and
					// starts no shake.
					if (damageInfo.Target != null)
					{
						owner.Hit(damageInfo.Target, damageInfo.Damage, Common.Types.AttackType.AutoAction);
						DoHitCameraShake(damageInfo.Target);
					}

					_currentDamageIndex++;
					continue;
				}

				break;
			}
		}

		private void OnEffectAttach()
		{
			DoNoHitShakeIfAvailable();
		}
		
		private void OnFinish()
		{
			// Counts the followers that have finished. With 3 followers, the first two calls
			// return here and the third one does the final damage pass.
			if (++_finishCount < _followers.Count)
			{
				return;
			}

			// Remaining entries land with no shake, and entries with a null target or damage of 0
			// or less are skipped.
			while (_currentDamageIndex < damageInfos.Count)
			{
				ActionDamageInfo damageInfo = damageInfos[_currentDamageIndex];

				if (damageInfo.Target != null && damageInfo.Damage > 0f)
				{
					owner.Hit(damageInfo.Target, damageInfo.Damage, Common.Types.AttackType.AutoAction);
				}

				_currentDamageIndex++;
			}
			
			IsDoing = false;
		}
	}
}
