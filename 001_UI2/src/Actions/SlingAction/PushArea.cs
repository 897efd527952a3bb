/*
 * Launches push areas from the owner toward the target of the first extend info once its frame is
 * reached. Each configured push area has its own parent object, placed at the owner's position at
 * launch, and a follower built with a MoveParamApplier from its move params. While Active, the
 * followers update and damage entries are applied on their exact frames. When every follower
 * finishes, the remaining positive damage entries are dealt and the action ends. Having no extend
 * infos, or a null target at launch, ends the action early.
 */
using System.Collections.Generic;
using Actions.Effect;
using Common.StaticData.Action;
using Controllers;
using DynamicInfo;
using UnityEngine;
using Utility;

namespace Actions.SlingAction
{
	public class PushArea : BaseSlingAction
	{
		private Common.StaticData.SlingAction.PushArea _info;
		
		private List<OwnerFollowerWithBaseHitInfo> _followers;
		/// <summary>
		/// One parent object per push area. It is given to its follower in place of the owner's
		/// object and moved to the owner's position at each launch.
		/// </summary>
		private List<GameObject> _followerParents;

		private int _currentIndex;
		private int _finishCount;
		private State _currentState;
		
		public PushArea(Common.StaticData.SlingAction.SlingActionInfo info)
		{
			_info = (Common.StaticData.SlingAction.PushArea) info;
		}

		public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
		{
			base.Init(owner, damageInfos, extendInfos);
			_followers = new List<OwnerFollowerWithBaseHitInfo>();
			_followerParents = new List<GameObject>();

			for (int i = 0; i < _info.PushAreaInfos.Count; i++)
			{
				var followerParent = new GameObject("PushArea Follower Parent");
				PushAreaInfo info = _info.PushAreaInfos[i]; 
					OwnerFollowerWithBaseHitInfo follower = new OwnerFollowerWithBaseHitInfo(followerParent, info, _info.RotateInfo.Time, new MoveParamApplier(info.MoveParams));
				follower.OnEffectAttach = OnEffectAttach;
				follower.OnFinish = OnFinish;
				_followers.Add(follower);
				_followerParents.Add(followerParent);
			}
		}
		
		public override void Activate(ActorBase activator)
		{
			base.Activate(activator);
			_currentIndex = 0;
			_finishCount = 0;
			
			// With no extend infos the action ends here, since the start frame and target come
			// from extendInfos[0].
			if (extendInfos.Count == 0)
			{
				IsDoing = false;
			}

			_currentState = State.Wait;
		}

		public override void UpdateAction(int frameCount)
		{
			if (!IsDoing)
				return;

			if (_currentState == State.Wait)
			{
				// Uses >=, so the launch still happens if the exact start frame is skipped.
				if (frameCount >= extendInfos[0].Frame)
				{
					_currentState = State.Active;
					ShowBodyEffect();
					var target = extendInfos[0].Target;
					// The body effect has already been shown when a null target ends the action
					// here.
					if (target == null)
					{
						IsDoing = false;
						return;
					}

					owner.PlayComboActionAnimation();
					
					owner.RotateByInfo(_info.RotateInfo, target.transform);
					for (int i = 0; i < _followers.Count; i++)
					{
						_followerParents[i].transform.position = owner.transform.position;
						// Every area gets the same normalized owner-to-target direction, taken
						// from the positions at the launch frame.
						var followDir = (target.transform.position - owner.transform.position).normalized;
						_followers[i].Follow(followDir, owner.IsStrongSlingAction, true);
					}
				}
			}

			if (_currentState != State.Active)
				return;

			var deltaTime = Time.fixedDeltaTime;
			for (int i = 0; i < _followers.Count; i++)
			{
				_followers[i].Update(deltaTime);
			}

			// Damage is checked only while Active, so entries for frames before the launch are
			// left for the pass in OnFinish.
			while (damageInfos.Count > _currentIndex)
			{
				var damageInfo = damageInfos[_currentIndex];
				if (damageInfo.Frame == frameCount)
				{
					if (damageInfo.Target != null)
					{
						DoHitCameraShake(damageInfo.Target);
						owner.Hit(damageInfo.Target, damageInfo.Damage, Common.Types.AttackType.SlingAction);
					}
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
			if (damageInfos.Count == 0)
				DoHitCameraShake();
		}

		private void OnFinish()
		{
			// When the last follower finishes, leftover entries with a target and positive damage
			// are dealt and the action ends.
			if (++_finishCount >= _followers.Count)
			{
				while (_currentIndex < damageInfos.Count)
				{
					var damageInfo = damageInfos[_currentIndex];
					if (damageInfo.Target != null && damageInfo.Damage > 0)
					{
						owner.Hit(damageInfo.Target, damageInfo.Damage, Common.Types.AttackType.SlingAction);
					}
					_currentIndex++;
				}
				IsDoing = false;
			}
		}
		private enum State
		{
			Ready, Wait, Active
		}
	}
}
