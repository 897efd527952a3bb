/*
 * Homing missile combo action with a forced lock-on target from its base class. Init builds one
 * curved missile per configured missile info, and all of them report to OnArrived. After the
 * do-action frame the owner faces the activator, missile i flies to damage entry i's target, and
 * missiles without an entry fly to the outline. Each arrival deals that missile's damage, and the
 * action ends when every missile has arrived.
 */
using System.Collections.Generic;
using Actions.Effect;
using Common.Constants;
using Common.Types;
using Controllers;
using UnityEngine;

namespace Actions.ComboAction
{
	public class HomingMissile : ForceLockOnComboAction
	{
		public HomingMissile(Common.StaticData.ComboAction.ComboActionInfo info)
		{
			_info = (Common.StaticData.ComboAction.HomingMissile) info;
		}

		public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
		{
			base.Init(owner, damageInfos, extendInfos);

			_missiles = new List<MoveTargetWithCurvedMissileInfo>();
			for (int i = 0; i < _info.CurvedMissileInfos.Count; i++)
			{
				MoveTargetWithCurvedMissileInfo missile = new MoveTargetWithCurvedMissileInfo(
						_info.CurvedMissileInfos[i], Controllers.ComboActionController.ComboActionCurvedParent);
				// Subscribed once per missile built in Init.
				missile.OnArrived += OnArrived;
				
				_missiles.Add(missile);
			}
		}

		public override void Activate(Actor activator)
		{
			base.Activate(activator);

			_arrivedCount = 0;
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
					_currentState = State.Active;
					
					owner.RotateByInfo(_info.RotateInfo, activator.transform);

					// Play animation.
					owner.PlayComboActionAnimation();
					ShowBodyEffect();

					// Set destination.
					for (int i = 0; i < _missiles.Count; i++)
					{
						// Example: 3 missiles and 2 entries send missiles 0 and 1 to their targets
						// and missile 2 to the outline.
						if (i >= damageInfos.Count)
						{
							_missiles[i].GoToOutline(owner.IsStrongComboAction);
						}
						else
						{
							ActionDamageInfo info = damageInfos[i];
							// The entry's Target must be non-null here, since its gameObject is
							// read.
							_missiles[i].Go(owner.gameObject, info.Target.gameObject, info.Damage, owner.IsStrongComboAction, _info.OffsetRandomtRate, owner.Team);
						}
					}
					
					// This loop logs any extra targets that have no missile.
					for (int i = _missiles.Count; i < damageInfos.Count; i++)
					{
						if (i >= _missiles.Count)
						{
							Debug.Log("missile count unmatched");
						}
						else
						{
							ActionDamageInfo info = damageInfos[i];
							_missiles[i].Go(owner.gameObject, info.Target.gameObject, info.Damage, owner.IsStrongComboAction, _info.OffsetRandomtRate, owner.Team);
						}
					}
				}
			}

			if (_currentState != State.Active)
				return;

			float deltaTime = Time.fixedDeltaTime;

			for (int i = 0; i < _missiles.Count; i++)
			{
				_missiles[i].Update(deltaTime);
			}
		}

		private void OnArrived(GameObject target, float damage)
		{
			// Counted before the null checks, so an arrival with no target or no ActorBase still
			// counts toward ending.
			if (++_arrivedCount >= _missiles.Count)
			{
				IsDoing = false;
			}

			if (target == null)
				return;
			
			// Damage and shake apply only when the arrived object has an ActorBase component.
			ActorBase actor = target.GetComponent<ActorBase>();
			if (actor == null)
				return;
			
			DoHitCameraShake(actor);
			owner.Hit(actor, damage, AttackType.ComboAction);
		}

		private Common.StaticData.ComboAction.HomingMissile		_info;       // 스킬정보
		private List<MoveTargetWithCurvedMissileInfo>					_missiles;
		private int													_arrivedCount;

		private State _currentState;
		private enum State
		{
			Ready,
			Wait_Active,
			Active
		}
	}
}
