/*
 * Combo action that makes the owner accelerate the activator. After doActionFrame it rotates the
 * owner toward the activator and plays the combo animation, body effect and target effect. It then
 * optionally freezes one or both actors and sends OnMonsterAcceleration. The action stays running
 * until the activator stops moving.
 */
using Common.Types;
using Common.StaticData.ComboAction;
using Common.StaticData;
using Effect;
using Events;
using UnityEngine;
using Utility;

namespace Actions.ComboAction
{
	//가속(단일가속)
	internal class Acceleration : BaseComboAction
	{
		private enum State
		{
			Ready,          //공격처리여부 결정
			Wait_Active,    //로직시작
			Active,         //공격실행
		}

		private Common.StaticData.ComboAction.Acceleration _info;
		private State _currentState;

		public Acceleration(ComboActionInfo info)
		{
			// The cast goes through object, so an info of any other runtime type throws
			// InvalidCastException here.
			_info = (Common.StaticData.ComboAction.Acceleration)(object)info;
		}

		public override void Activate(Actor activator)
		{
			base.Activate(activator);

			this.InitDoActionFrame();

			_currentState = State.Wait_Active;
		}

		public override void UpdateAction(int frameCount)
		{
			if (!IsDoing)
			{
				return;
			}

			// doActionFrame holds the frame set by InitDoActionFrame; the acceleration starts once, on the
			// first frame at or after it.
			if (_currentState == State.Wait_Active && frameCount >= doActionFrame)
			{
				this.owner.RotateByInfo(_info.RotateInfo, this.activator.transform);

				this.owner.PlayComboActionAnimation();
				ShowBodyEffect();

				EffectManager.Instance.Attach(this.activator.gameObject, this._info.TargetBodyEffect?.GetValue());

				_currentState = State.Active;

				//1인칭 가속시 프리징처리 부분
				if (_info.FreezeInfo != null)
				{
					// Attacker freezes the owner, Defense freezes the activator, and All freezes
					// both. The owner is passed as the freeze source in every case.
					switch (_info.FreezeInfo.FreezingType)
					{
						case HitFreezeInfo.FreezeType.Attacker:
							this.owner.Freeze(_info.FreezeInfo, this.owner);
							break;
						case HitFreezeInfo.FreezeType.Defense:
							this.activator.Freeze(_info.FreezeInfo, this.owner);
							break;
						case HitFreezeInfo.FreezeType.All:
							this.owner.Freeze(_info.FreezeInfo, this.owner);
							this.activator.Freeze(_info.FreezeInfo, this.owner);
							break;
						default:
							break;
					}
				}

				//이벤트 메세지 전달 부분
				EventSystem.Instance.SendMessage(EventAttributeType.OnMonsterAcceleration, new OnMonsterAccelerationParam(this.activator.Serial, AttackType.ComboAction));
			}

			// This is checked on every update, including the one that started the acceleration, so
			// the action ends on the first frame the activator is not moving.
			if (!activator.IsMoving())
			{
				IsDoing = false;
			}
		}
	}
}
