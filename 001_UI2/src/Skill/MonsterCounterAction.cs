/*
 * A counter-attack skill: activation buffs the owner, sets a turn lifetime and subscribes to the
 * owner's HP changes. Each HP loss replays the next stored result as a hit from the owner on that
 * result's actor, with _index as the cursor. When the last result is used, the skill stops doing.
 * The owner's Shield result is applied as its shield and is not stored. Once no turns remain,
 * TurnEnd unsubscribes and ends the skill.
 */
using System.Collections.Generic;
using UnityEngine;

using Common.StaticData.Skill;

using Controllers;
using Effect;

namespace Skill
{
    public class MonsterCounterAction : SkillImpl
    {
        private Common.StaticData.Skill.MonsterCounterAction _staticInfo = null;

        public MonsterCounterAction() : base()
        {
        }

        private void Start()
        {

        }

        private void Update()
        {

        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _staticInfo = (Common.StaticData.Skill.MonsterCounterAction)_intergrateInfo;
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            // Taking the owner's Shield entry out here keeps it from becoming one of the counter
            // hits that OnHpChanged replays.
            SkillResultInfo shieldInfo = infos.Find((SkillResultInfo e) => { return e.Param.Key == Common.Types.SkillResultParameterType.Shield && e.HitActor == Owner; });

            if (shieldInfo != null)
            {
                Owner.SetShieldAmount(int.Parse(shieldInfo.Param.Value));
            }

            infos.Remove(shieldInfo);
            base.SetSkillResult(infos);
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            _remainTurn = _staticInfo.AliveTurn;
            Owner.OnHpChanged += OnHpChanged;
            Owner.AddBuff(_staticInfo.BuffId, _level, 1);
        }

        public override void TurnEnd(Common.Types.TeamType currentTurnTeam)
        {
            // Counter hits do not carry over between turns: the cursor and stored results are
            // reset before the base turn end runs.
            _index = 0;
            _resultInfos.Clear();

            Debug.Log("CounterAction TurnEnd : Owner Serial : " + Owner.Serial);
            base.TurnEnd(currentTurnTeam);

            if (_remainTurn <= 0)
            {
                // Unsubscribing before SkillEnd keeps later HP losses from firing counter hits for
                // a skill that has ended.
                Owner.OnHpChanged -= OnHpChanged;
                SkillEnd();
                Debug.Log("CounterAction SkillEnd");
            }

            IsDoing = false;
        }

        public override void Arrived()
        {
            Debug.Log("CounterAction Arrived : Owner Serial : " + Owner.Serial);
            base.Arrived();

            IsDoing = false;
        }

        private void OnHpChanged(ActorBase changedActor, int originHp, int delta, Common.Types.ChangeHpReason reason)
        {
            // Only HP loss (a negative delta) triggers a counter; heals and zero changes are
            // ignored.
            if (delta >= 0)
            {
                return;
            }

            if (_resultInfos == null)
            {
                return;
            }

            if (_index < _resultInfos.Count)
            {
                SkillResultInfo previousInfo = _resultInfos[_index];

                Owner.Hit(
                            previousInfo.HitActor,
                            float.Parse(previousInfo.Param.Value),
                            Common.Types.AttackType.Skill,
                            _staticInfo.HitEffectPath?.GetValue(),
                            _staticInfo.Id);

                ++_index;

                if (_index == _resultInfos.Count)
                {
                    IsDoing = false;
                }
            }
        }
    }
}
