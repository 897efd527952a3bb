/*
 * Locks onto a target with one batch of results and strikes with a later one, driven by a state
 * that SetSkillResult advances. In Ready, the first batch finds the LockOnTarget result, attaches
 * a mark effect, sends a marking event, moves to SetTarget and clears IsDoing. The next batch
 * moves the state to Active, after which UpdateAction applies the damage results at their frames.
 * TurnEnd clears the results each turn. When turns run out or the target is missing or dead, it
 * sends an attack event for a target, removes the mark, resets to Ready and ends the skill.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Types;
using Common.StaticData.Skill;
using Events;
using System;
using Effect;
using Common.StaticData;

namespace Skill
{
    public class LightningRod : SkillImpl
    {
        private Common.StaticData.Skill.LightningRod _skillInfo;
        private Actor _target;
        private int _targetEffectSerial;

        /// <summary>
        /// Starts as Ready, the enum's first value, because nothing sets it earlier.
        /// </summary>
        private LightningRod.State _currentState;

        public LightningRod()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            _skillInfo = (Common.StaticData.Skill.LightningRod)_intergrateInfo;
        }

        public override void SetSkillResult(System.Collections.Generic.List<Controllers.SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            if (_currentState == State.Ready)
            {
                var findInfo = _resultInfos.Find((e) =>
                {
                    return e.Param.Key == SkillResultParameterType.LockOnTarget;
                });

                if(findInfo != null)
                {
                    _target = findInfo.HitActor as Actor;
                    _targetEffectSerial = EffectManager.Instance.Attach(_target.gameObject, _skillInfo.TargetEffectPath?.GetValue());

                    EventSystem.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(_target.Serial, _skillInfo.Id));
                }

                // Moves to SetTarget even when no LockOnTarget result was found, which leaves _target
                // null.
                _currentState = State.SetTarget;
                IsDoing = false;
            }
            else if (_currentState == State.SetTarget)
            {
                _currentState = State.Active;
            }

            // Reset on every batch so that UpdateAction walks the new list from the start.
            _index = 0;
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            _remainTurn = _skillInfo.AliveTurn;
            DoAttackSkillAction();
        }

        public override void UpdateAction(int frameCount)
        {
            if (!IsDoing)
                return;

            if (_currentState == State.Active)
            {
                while (_index < _resultInfos.Count)
                {
                    var info = _resultInfos[_index];

                    // Returns at the first result whose frame has not come, holding back every
                    // result after it; e.g. at frame 20 a result at 25 stops the loop.
                    if (frameCount < info.FrameCount)
                        return;

                    // Non-damage results are stepped past once their frame arrives.
                    if (info.Param.Key == SkillResultParameterType.Damage)
                    {                        
                        EffectManager.Instance.Attach(info.HitActor.gameObject, _skillInfo.AttackEffectPath?.GetValue());
                        Owner.Hit(info.HitActor, float.Parse(info.Param.Value), AttackType.Skill, _skillInfo.HitEffectPath?.GetValue(), _skillInfo.Id);
                        DoHitCameraShake();
                    }                    

                    _index++;
                    // IsDoing is cleared as soon as the last result is consumed.
                    if (_index >= _resultInfos.Count)
                    {
                        IsDoing = false;
                    }
                }
            }
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            _resultInfos.Clear();
            // A null target, for example when no LockOnTarget result was found, ends the skill at
            // the first turn end.
            if (_remainTurn <= 0 || _target == null || _target.IsDead)
            {
                if (_target != null)
                {
                    // The attack event and the mark removal happen only when a target was set.
                    EventSystem.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(_skillInfo.Id, _target.Serial));
                    EffectManager.Instance.Detach(_targetEffectSerial);
                }
                _target = null;
                _currentState = State.Ready;
                SkillEnd();
            }
        }

        enum State
        {
            Ready,
            SetTarget,
            Active,
            End
        }
    }
}
