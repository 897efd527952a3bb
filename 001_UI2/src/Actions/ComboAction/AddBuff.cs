/*
 * Combo action that applies a buff to the activator once doActionFrame is reached. On that frame
 * it rotates the owner toward the activator and plays the combo animation and body effect. It then
 * adds the buff at the owner's level and reports damage-increase buffs through OnNormalDamageUp.
 * The action ends on that same frame.
 */
using Common.StaticData.ComboAction;
using Common.Types;
using Effect;
using Events;
using Common.StaticInfo;
using Common.StaticData;
using UnityEngine;

namespace Actions.ComboAction
{
    //가속(버프추가)
    internal class AddBuff : BaseComboAction
    {
        private enum State
        {
            Ready,          //공격처리여부 결정
            Wait_Active,    //로직시작
            Active,         //공격실행
        }

        private Common.StaticData.ComboAction.AddBuff _info;
        private State _currentState;

        public AddBuff(ComboActionInfo info)
        {
            _info = (Common.StaticData.ComboAction.AddBuff)info;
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

            if (_currentState == State.Wait_Active && frameCount >= doActionFrame)
            {
                this.owner.RotateByInfo(_info.RotateInfo, this.activator.transform);

                this.owner.PlayComboActionAnimation();
                ShowBodyEffect();

                _currentState = State.Active;
                
                // The buff is added with the owner's Level, not the activator's, together with the
                // fixed arguments 1 and false.
                activator.AddBuff(_info.BuffId, owner.Level, 1, false);

                // 공격력 증가 버프일 경우 이벤트 전달
                BuffInfo buffInfo = StaticInfoManager.Instance.BuffInfos[_info.BuffId];
                // Only buffs whose TypeList contains NormalDamageRate or AddNormalDamageToMonster
                // send the event for the activator. A null BuffInfo is only logged, and the buff
                // stays applied.
                if (buffInfo != null)
                {
                    if (buffInfo.TypeList.Contains(StatusType.NormalDamageRate) || buffInfo.TypeList.Contains(StatusType.AddNormalDamageToMonster))
                    {
                        EventSystem.Instance.SendMessage(EventAttributeType.OnNormalDamageUp, new OnNormalDamageUpParam(activator.Serial));
                    }
                }
                else
                {
                    Debug.LogError($"BuffInfo not found, Id : {_info.BuffId}");
                }

                // Ending here means the Active state never receives another update.
                IsDoing = false;
            }
        }
    }
}
