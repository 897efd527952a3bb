/*
 * Fires every configured laser from the owner at once, one follower per laser, each aimed along
 * its configured world direction and mirrored for the White team. While the followers update,
 * damage entries are applied on their exact frames. When every follower has reported finished, the
 * damage entries not yet applied are dealt in one pass and the action ends. Targets with a barrier
 * start the LaserHider on activation, and it is stopped at the finish.
 */
using System.Collections.Generic;
using Actions.Effect;
using Common.StaticData.SlingAction;
using Common.Types;
using Controllers;
using DynamicInfo;
using UnityEngine;

namespace Actions.SlingAction
{
	public class Laser : BaseSlingAction
	{
		private Common.StaticData.SlingAction.Laser _info;

		private List<OwnerFollowerWithBaseHitInfo> _followers;
		private LaserHider _hider;

		private int _currentIndex;
		/// <summary>
		/// Counts OnFinish calls; the action ends when this reaches the follower count.
		/// </summary>
		private int _finishCount;

		public Laser(Common.StaticData.SlingAction.SlingActionInfo info)
		{
			_info = (Common.StaticData.SlingAction.Laser) info;
		}

		public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
		{
			base.Init(owner, damageInfos, extendInfos);
			_followers = new List<OwnerFollowerWithBaseHitInfo>();

			for (int i = 0; i < _info.LaserInfos.Count; i++)
			{
				OwnerFollowerWithBaseHitInfo follower = new OwnerFollowerWithBaseHitInfo(owner.gameObject, _info.LaserInfos[i], _info.RotateInfo.Time, null);
				follower.OnEffectAttach = OnEffectAttach;
				follower.OnFinish = OnFinish;
				_followers.Add(follower);
			}

			_hider = new LaserHider();
		}

		public override void Activate(ActorBase activator)
		{
			base.Activate(activator);
			_currentIndex = 0;
			_finishCount = 0;

			owner.RotateByInfo(_info.RotateInfo, activator.transform);
			owner.PlaySlingActionAnimation();
			ShowBodyEffect();
			for (int i = 0; i < _followers.Count; i++)
			{
				// The configured direction is 2D and its Y maps to world Z. White flips it, so
				// (1,2) becomes (-1,0,-2) before normalizing.
				var laserDirection = new Vector3(_info.LaserInfos[i].WorldDirection.X, 0f, _info.LaserInfos[i].WorldDirection.Y);
				if (owner.Team == TeamType.White)
					laserDirection *= -1f;
				laserDirection.Normalize();
				_followers[i].Follow(laserDirection, owner.IsStrongSlingAction, true); 
			}

			for (int i = 0; i < extendInfos.Count; i++)
			{
				var extendInfo = extendInfos[i];

				var target = extendInfo.Target as Actor;
				if (target != null && target.Info.ActorInfo.HasBarrier)
				{
					// extendInfo.Index picks which laser hit this target. This direction is passed
					// to the hider without being normalized.
					var laserDirection = new Vector3(_info.LaserInfos[extendInfo.Index].WorldDirection.X, 0f, _info.LaserInfos[extendInfo.Index].WorldDirection.Y);
					if (owner.Team == TeamType.White)
						laserDirection *= -1f;
					_hider.Active(owner, target, laserDirection);
				}
			}
		}

		public override void UpdateAction(int frameCount)
		{
			if (!IsDoing)
				return;
			var deltaTime = Time.fixedDeltaTime;

			for (int i = 0; i < _followers.Count; i++)
			{
				_followers[i].Update(deltaTime);
			}

			// Entries are consumed in order, and the loop stops at the first entry whose frame is
			// not the current one, so it relies on damageInfos being sorted by frame.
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
			// Shakes on effect attach only when there are no damage entries; otherwise each hit
			// shakes on its own.
			if (damageInfos.Count == 0)
				DoHitCameraShake();
		}

		private void OnFinish()
		{
			// Once the last follower finishes, leftover entries with a target and positive damage
			// are dealt so they still land.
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
				_hider.Stop();
			}
		}
	}
}
