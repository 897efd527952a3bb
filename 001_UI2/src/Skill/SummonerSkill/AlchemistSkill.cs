/*
 * A summoner skill that throws a parabolic missile toward the owner; on arrival it applies the
 * buffs and heals in its results and attaches an area effect. The state moves from Ready to
 * Missile_Go once ProcessTime has passed in fixed steps, and to Active when the missile lands.
 * HpDelta results are also held for TurnStart. TurnEnd removes the area effect and ends the skill
 * once AliveTurn has run out on the owner's turns.
 */
namespace Skill.SummonerSkill
{
    using System.Collections.Generic;
    using Actions.Effect;
    using Common.StaticData.Skill;
    using Common.Types;
    using Controllers;
    using Effect;
    using UnityEngine;

    internal class AlchemistSkill : SkillImpl
    {
        private enum State
        {
            Ready,
            Missile_Go,
            Active,
        }

        private Common.StaticData.Skill.AlchemistSkill _skillInfo = null;
        Actor _summoner = null;
        /// <summary>
        /// Created on the first activation and reused afterwards, so its arrival handler is
        /// subscribed only once.
        /// </summary>
        ParabolicMissile _missile = null;
        /// <summary>
        /// Captured in SetSkillResult and used later as the area effect's position.
        /// </summary>
        Vector3 _targetPosition = Vector3.zero;
        int _areaEffectSerial = 0;


        State _currentState = State.Ready;

        /// <summary>
        /// HpDelta results waiting for TurnStart; each SetSkillResult appends to the list instead
        /// of replacing it.
        /// </summary>
        List<SkillResultInfo> _hpRecoverList = new List<SkillResultInfo>();

        public AlchemistSkill()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _skillInfo = (Common.StaticData.Skill.AlchemistSkill)_intergrateInfo;
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);
            _summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);
            _remainTurn = _skillInfo.AliveTurn;

            if (_missile == null)
            {
                _missile = new ParabolicMissile(_summoner.gameObject, _skillInfo.ParabolicMissile, 0);
                _missile.OnArrived += OnMissileArrive;
            }

            DoAttackSkillAction();
            _currentState = State.Ready;
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);
            // HpDelta results are also kept for TurnStart, but the arrival handler clears this list,
            // so heals are only reapplied there when the missile has not yet arrived.
            _hpRecoverList.AddRange(_resultInfos.FindAll(e => e.Param.Key == SkillResultParameterType.HpDelta));
            _targetPosition = Owner.transform.position;
            _missile.Go(_targetPosition, false);

            // If the missile has already landed in this activation, new results do not restart the
            // per-frame work.
            if (_currentState == State.Active)
            {
                IsDoing = false;
            }
        }

        public override void UpdateAction(int frameCount)
        {
            if (!IsDoing)
                return;

            // _time grows by the fixed step on each call. Example: with 0.02 s steps and
            // ProcessTime 0.5, the missile goes after about 25 calls.
            _time += Time.fixedDeltaTime;

            if (_currentState == State.Ready && _skillInfo.ProcessTime <= _time)
            {
                _missile.Go(Owner.transform.position, false);
                _currentState = State.Missile_Go;
            }

            if (_currentState == State.Missile_Go)
            {
                // The missile advances only in Missile_Go; its arrival switches the state to
                // Active, which stops these updates.
                _missile.Update(Time.fixedDeltaTime, frameCount);
            }
        }

        public override void TurnStart(TeamType currentTurnTeam)
        {
            // Each living target is healed by its parsed value, and the list is emptied so the
            // heals apply once. Unlike the arrival handler, this uses int.Parse, which throws on a
            // non-numeric value.
            for (int i = 0; i < _hpRecoverList.Count; i++)
            {
                var target = (Actor)_hpRecoverList[i].HitActor;

                if (target.IsDead)
                    continue;

                target.RecoverHp(int.Parse(_hpRecoverList[i].Param.Value));
            }
            _hpRecoverList.Clear();
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            // The countdown started from AliveTurn at activation, and the base TurnEnd lowered it
            // only on the owner's turns.
            if (_remainTurn <= 0)
            {
                EffectManager.Instance.Detach(_areaEffectSerial);
                _areaEffectSerial = 0;
                SkillEnd();
            }

            // Results are cleared at every turn end, after the expiry check.
            _resultInfos.Clear();
        }

        /// <summary>
        /// Applies each result to its actor: Buff adds the skill's buff at the current level, and
        /// HpDelta heals by the value only when it parses as an integer. Other keys are ignored.
        /// </summary>
        void OnMissileArrive(ParabolicMissile obj)
        {
            for (int i = 0; i < _resultInfos.Count; i++)
            {
                var target = (Actor)_resultInfos[i].HitActor;

                if (_resultInfos[i].Param.Key == SkillResultParameterType.Buff)
                {
                    target.AddBuff(_skillInfo.BuffId, _level, 1, false);
                }
                else if (_resultInfos[i].Param.Key == SkillResultParameterType.HpDelta)
                {
                    int hp = 0;

                    if (int.TryParse(_resultInfos[i].Param.Value, out hp))
                    {
                        target.RecoverHp(hp);
                    }
                }
            }

            _hpRecoverList.Clear();

            // Attached at the position captured in SetSkillResult; its serial is detached when the
            // skill expires in TurnEnd.
            _areaEffectSerial = EffectManager.Instance.Attach(Owner.transform, _targetPosition, _skillInfo.AreaEffectPath?.GetValue());
            IsDoing = false;
            _currentState = State.Active;
        }
    }
}
