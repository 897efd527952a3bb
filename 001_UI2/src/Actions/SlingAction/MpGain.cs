/*
 * Sends MP orbs from hit targets to the summoner of the owner's team. On each update, every damage
 * entry whose frame has come and that has a target launches a pooled curved missile from that
 * target, and the pool grows when needed. When an orb arrives, an MP gain event for the owner's
 * team is sent and a hit effect is attached. The action ends once the owner has stopped moving and
 * no orbs are left in flight.
 */
using System.Collections.Generic;
using Actions.Effect;
using Common.StaticData.SlingAction;
using Controllers;
using DynamicInfo;
using Effect;
using Events;

namespace Actions.SlingAction
{
	internal class MpGain : BaseSlingAction
	{
		private Common.StaticData.SlingAction.MpGain _info;

		private int _currentDamageIndex;
		/// <summary>
		/// Next pool slot, reset on Activate so each activation reuses orbs from slot 0.
		/// </summary>
		private int _missileIndex;
		/// <summary>
		/// Incremented on each launch and decremented in OnMissileArrived; at zero or below, the
		/// action may end.
		/// </summary>
		private int _activeMissileCount;

		List<MoveTargetWithCurvedMissileInfo> _missiles = null;
		public MpGain(Common.StaticData.SlingAction.SlingActionInfo info)
		{
			_info = (Common.StaticData.SlingAction.MpGain) info;
			_missiles = new List<MoveTargetWithCurvedMissileInfo>();
		}

		public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
		{
			base.Init(owner, damageInfos, extendInfos);
			// Pool starts with 5 orbs; it grows when one activation has more hits with targets.
			for (int i = 0; i < 5; i++)
			{
				_missiles.Add(new MoveTargetWithCurvedMissileInfo(_info.MpEffect.Projectile, ComboActionController.ComboActionCurvedParent));
				_missiles[i].OnArrived += OnMissileArrived;
			}

		}

		public override void Activate(ActorBase activator)
		{
			base.Activate(activator);

			owner.RotateByInfo(_info.RotateInfo, activator.transform);
			owner.PlaySlingActionAnimation();
			ShowBodyEffect();

			_missileIndex = 0;
			_activeMissileCount = 0;
			_currentDamageIndex = 0;
		}

		public override void UpdateAction(int frameCount)
		{
			if (!IsDoing)
				return;
			var deltaTime = UnityEngine.Time.fixedDeltaTime;

			// Uses <=, so entries whose frame has already passed are still processed; entries
			// without a target launch nothing but are still consumed.
			while (damageInfos.Count > _currentDamageIndex)
			{
				var damageInfo = damageInfos[_currentDamageIndex];
				if (damageInfo.Frame <= frameCount)
				{
					if (damageInfo.Target != null)
					{
						// The effect depends on whether the owner is on the local player's team.
						var effect = (owner.Team == DynamicInfo.MyInfo.Instance.Team) ? _info.MpEffect.MyTeamEffect : _info.MpEffect.EnemyTeamEffect;
						if (_missileIndex >= _missiles.Count)
						{
							_missiles.Add(new MoveTargetWithCurvedMissileInfo(_info.MpEffect.Projectile, ComboActionController.ComboActionCurvedParent));
							_missiles[_missileIndex].OnArrived += OnMissileArrived;
						}
						_missiles[_missileIndex].AttachEffectFirst(damageInfo.Target.gameObject, false, effect?.GetValue());
						// Each orb flies from the hit target to the summoner of the owner's team.
						_missiles[_missileIndex].Go(damageInfo.Target.gameObject, owner.GetActorContainer().GetSummoner(owner.Team).gameObject, 0, false, 0, owner.Team);
						_missileIndex++;
						_activeMissileCount++;
					}
					_currentDamageIndex++;
				}
				else
				{
					break;
				}
			}

			// Every pooled missile is updated, including idle ones left from earlier activations.
			for (int i = 0; i < _missiles.Count; i++)
			{
				_missiles[i].Update(UnityEngine.Time.fixedDeltaTime);
			}

			// The action ends only when the owner has stopped and every launched orb has arrived.
			if (!owner.IsMoving() && _activeMissileCount <= 0)
			{
				IsDoing = false;
			}
		}

		void OnMissileArrived(UnityEngine.GameObject target, float damage) {
			_activeMissileCount--;
			// Each orb adds a fixed MpAmount, so the total gain grows with the number of hits that
			// had a target.
			Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnMonsterAliveGainMp, new OnMonsterAliveGainMpParam(owner.Team, _info.MpAmount));
			Utility.SingletonMonoBehaviour<global::Effect.EffectManager>.Instance.Attach(target, _info.MpEffect.HitEffect?.GetValue());
		}
	}
}
