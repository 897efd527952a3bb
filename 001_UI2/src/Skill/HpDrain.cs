/*
 * Marks the target with an effect on activation, then heals the owner by the HpDelta result during
 * the interval action. When InstantSkillType is not None, the attack action runs at activation.
 * When it is None, DoAction waits the animation delay, runs the attack action, and then waits the
 * start time. SetSkillResult clears IsDoing as soon as results arrive. TurnEnd clears the results
 * every turn and ends the skill when no turns remain.
 */
using Common.StaticData;
using Common.StaticData.Skill;
using Common.Types;
using Effect;
using System.Collections;
using UnityEngine;

namespace Skill
{
    /// <summary>
    /// Skill that marks a target, gets its results, and later heals the owner by the HpDelta result.
    /// </summary>
    class HpDrain : SkillImpl
    {
        private Common.StaticData.Skill.HpDrain _skillInfo;

        private int _hpRecoverEffectSerial;
        private int _targetEffectSerial;

        public HpDrain()
        {

        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _skillInfo = (Common.StaticData.Skill.HpDrain)_intergrateInfo;
        }
        
        public override void ActiveSkill(Actor target)
        {
            base.ActiveSkill(target);

            // Skills of type None do the attack later inside DoAction, after an animation delay.
            if(_skillInfo.InstantSkillType != InstantSkillType.None)
                DoAttackSkillAction();

            // The serial is kept so that DoAction can remove the mark after healing.
            _targetEffectSerial = EffectManager.Instance.Attach(target.gameObject, _skillInfo.TargetEffectPath?.GetValue());
        }

        public override void SetSkillResult(System.Collections.Generic.List<Controllers.SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);
            IsDoing = false;
        }

        public override IEnumerator DoIntervalAction()
        {
            // DoAction runs as its own coroutine while this one waits AliveTime, so the interval
            // lasts AliveTime however long DoAction takes.
            CoroutineManager.StartCoroutine(DoAction());
            yield return new WaitForSeconds(_skillInfo.AliveTime);
        }

        private IEnumerator DoAction()
        {
            if(_skillInfo.InstantSkillType == InstantSkillType.None)
            {
                yield return new WaitForSeconds(_skillInfo.ShotAction.SkillAtk_Animation_DelayTime);

                DoAttackSkillAction();

                yield return new WaitForSeconds(_skillInfo.ShotAction.SkillAtk_StartTime);
            }

            

            // Only the first HpDelta result is used.
            var findInfo =  _resultInfos.Find((e) =>
            {
                return e.Param.Key == SkillResultParameterType.HpDelta;
            });

            // With no HpDelta result nothing is healed, but the target effect is still cleared.
            if(findInfo != null)
            {
                // The value is parsed as a float and then truncated, e.g. "35.8" heals 35.
                Owner.RecoverHp((int)float.Parse(findInfo.Param.Value));

                EffectManager.Instance.Attach(Owner.gameObject, _skillInfo.HpRecoverEffectPath?.GetValue());
            }

            EffectManager.Instance.Detach(_targetEffectSerial);
            _targetEffectSerial = 0;
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            if (_remainTurn <= 0)
            {
                this.SkillEnd();
            }                

            // Results are cleared every turn, so a later DoAction without new results heals
            // nothing.
            _resultInfos.Clear();
        }
    }
}
