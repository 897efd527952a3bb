/*
 * Places an area effect at the owner, applies its damage results frame by frame, and keeps the
 * effect until its turns run out or, if configured, until the owner dies. ActiveSkill sets the
 * remaining turns, runs the attack action, and attaches the effect either to the owner or at a
 * saved position. UpdateAction consumes _resultInfos through the shared _index. TurnEnd detaches
 * the effect and ends the skill once the end condition holds.
 */
using Common.StaticData;
using Common.StaticData.Skill;
using Common.Types;
using Effect;
using UnityEngine;

namespace Skill
{
    public class GravityArea : SkillImpl
    {
        private Common.StaticData.Skill.GravityArea _skillInfo;        
        private Vector3 _targetPosition;
        int _effectSerial = 0;

        public GravityArea()
        {

        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            _skillInfo = (Common.StaticData.Skill.GravityArea)_intergrateInfo;
        }
        
        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            _remainTurn = _skillInfo.AliveTurn;
            // The position is captured once, so an effect that is not attached stays where the
            // owner stood at activation.
            _targetPosition = owner.transform.position;

            DoAttackSkillAction();

            // IsAttachTarget makes the effect follow the owner's object; otherwise it is attached
            // with the saved position.
            if (_skillInfo.IsAttachTarget)
                _effectSerial = EffectManager.Instance.Attach(owner.gameObject, _skillInfo.AreaEffectPath?.GetValue());
            else
                _effectSerial = EffectManager.Instance.Attach(owner.transform, _targetPosition, _skillInfo.AreaEffectPath?.GetValue());
        }

        public override void UpdateAction(int frameCount)
        {
            if (!IsDoing)
                return;
            
            base.UpdateAction(frameCount);

            // Walks through the results in order; it stops at a damage result whose frame has not
            // come yet and resumes there on a later call.
            while (_index < _resultInfos.Count)
            {
                var info = _resultInfos[_index];
                // Non-damage results are stepped past without waiting for their frame. For
                // example, at frame 10 with damage results at frames 5 and 12, the first hits and
                // the loop stops at the second.
                if (info.Param.Key == SkillResultParameterType.Damage)
                {
                    if (info.FrameCount > frameCount)
                        break;
                    Owner.Hit(info.HitActor, float.Parse(info.Param.Value), AttackType.Skill, _skillInfo.HitEffectPath?.GetValue(), Id);
                }                    

                _index++;
            }

            if (_index >= _resultInfos.Count)
            {
                IsDoing = false;
            }
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            // && binds tighter than ||, so the skill ends when its turns run out, or when
            // IsFinishWhenDead is set and the owner is dead.
            if (_remainTurn <= 0 || _skillInfo.IsFinishWhenDead && Owner.IsDead)
            {
                EffectManager.Instance.Detach(_effectSerial);
                base.TurnEnd(currentTurnTeam);
                this.SkillEnd();
            }                        
        }
    }
}
