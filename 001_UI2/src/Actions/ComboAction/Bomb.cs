/*
 * Bomb combo action. After Activate it waits for the do-action frame, then turns the owner toward
 * the activator, plays the animation and body effect, and launches one follower per splash entry,
 * forward for the Black team and backward otherwise. Each update advances the followers and deals
 * the damage entries due on that frame. Followers call OnEffectAttach for a no-hit shake and call
 * OnFinish when they end. Once every follower has finished, all remaining damage is dealt at once
 * and the action ends.
 */
using System.Collections.Generic;
using Actions.Effect;
using Common.Constants;
using Common.Types;
using Common.StaticData.ComboAction;
using Controllers;
using Effect;
using Events;
using UnityEngine;
 
namespace Actions.ComboAction
{
	public class Bomb : BaseComboAction
	{
		public Bomb(Common.StaticData.ComboAction.ComboActionInfo info)
		{
			// Stores the cast into Bomb's own _info field, which is separate from the base class's
			// private info; a non-Bomb info throws InvalidCastException.
			_info = (Common.StaticData.ComboAction.Bomb) info;
		}

		public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
		{
			base.Init(owner, damageInfos, extendInfos);

			// Followers are rebuilt on every Init and their callbacks are bound here.
			_followers = new List<OwnerFollowerWithBaseHitInfo>();
			for (int i = 0; i < _info.SplashInfos.Count; i++)
			{
				OwnerFollowerWithBaseHitInfo follower = new OwnerFollowerWithBaseHitInfo(owner.gameObject, _info.SplashInfos[i], _info.RotateInfo.Time);

				follower.OnEffectAttach = OnEffectAttach;
				follower.OnFinish = OnFinish;

				_followers.Add(follower);
			}

			_currentState = State.Ready;
		}

		public override void Activate(Actor activator)
		{
			base.Activate(activator);

			InitDoActionFrame();
			_currentState = State.Wait_Active;
		}

		public override void UpdateAction(int frameCount)
		{
			if (!IsDoing)
				return;

			if (_currentState == State.Wait_Active)
			{
				if (frameCount >= doActionFrame)
				{
					owner.RotateByInfo(_info.RotateInfo, activator.transform);

					// Play animation.
					owner.PlayComboActionAnimation();
					ShowBodyEffect();

					_currentIndex = 0;
					_finishCount  = 0;
					for (int i = 0; i < _followers.Count; i++)
					{
						_followers[i].Follow(owner.Team == TeamType.Black ? Vector3.forward : Vector3.back, owner.IsStrongComboAction);
					}

					_currentState = State.Active;
				}
			}

			if (_currentState != State.Active)
				return;
			
			float deltaTime = Time.fixedDeltaTime;
			for (int i = 0; i < _followers.Count; i++)
			{
				_followers[i].Update(deltaTime);
			}
			
			// Entries are consumed in list order, and the loop stops at the first entry whose
			// Frame is not exactly this frame; entries still left are dealt in OnFinish.
			while (damageInfos.Count > _currentIndex)
			{
				ActionDamageInfo info = damageInfos[_currentIndex];
				if (info.Frame == frameCount)
				{
					if (info.Target != null)
					{
						owner.Hit(info.Target, info.Damage, AttackType.ComboAction);
						DoHitCameraShake(info.Target);
					}
					
					// Entries with a null target still advance the index.
					_currentIndex++;
				}
				else
				{
					break;
				}
			}
		}

		private void OnEffectAttach()
		{
			DoNoHitShakeIfAvailable();
		}

		private void OnFinish()
		{
			// Only the last follower to finish flushes the damage and ends the action; with 3
			// splash entries, the third call does it.
			if (++_finishCount >= _followers.Count)
			{
				// 일격 마무리.
				while (_currentIndex < damageInfos.Count)
				{
					ActionDamageInfo info = damageInfos[_currentIndex];
					// Unlike the per-frame loop, this flush skips entries with non-positive damage
					// and plays no camera shake.
					if (info.Target != null && info.Damage > 0.0f)
					{
						owner.Hit(info.Target, info.Damage, AttackType.ComboAction);
					}
					_currentIndex++;
				}
				
				// Goes through the setter, which stops the combo animation.
				IsDoing = false;
			}
		}

		private List<OwnerFollowerWithBaseHitInfo>      _followers;
		private Common.StaticData.ComboAction.Bomb      _info;           // 스킬정보
		private int                                     _currentIndex;
		private int                                     _finishCount;

		private State _currentState;
		private enum State
		{
			Ready,
			Wait_Active,
			Active
		}
	}
}
