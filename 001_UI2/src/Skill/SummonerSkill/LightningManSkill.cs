using Events;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Actions.Effect;
using Common.Types;

namespace Skill.SummonerSkill
{
    /// <summary>
    /// Summoner buff skill: adds the damage-penalty buff either to every living monster of the
    /// owner's team (MyTeam_Summoner) or to the owner alone. None waits for the Attack
    /// result frame before acting.
    /// </summary>
    public class LightningManSkill : SkillImpl
    {
        Common.StaticData.Skill.LightningManSkill _staticInfo = null;
        Controllers.SkillResultInfo _activeInfo = null;
        State _currentState = State.Ready;

        public LightningManSkill()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            _staticInfo = (Common.StaticData.Skill.LightningManSkill)this._intergrateInfo;
        }

        public override void SetSkillResult(List<Controllers.SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);
            _activeInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.Attack);
        }

        /// <summary>
        /// For skills of any type but None the action fires at once and IsDoing is cleared, so
        /// UpdateAction never runs its frame check for them.
        /// </summary>
        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);
            _currentState = State.Ready;
            if (_staticInfo.InstantSkillType != InstantSkillType.None)
            {
                // The base action runs here without the delayed AddBuff, so the buff is added once, now.
                base.DoAttackSkillAction();

                AddBuff();

                this._currentState = State.Active;
                this.IsDoing = false;
            }
        }

        void AddBuff()
        {
            if (_staticInfo.InstantSkillType == InstantSkillType.MyTeam_Summoner)
            {
                List<Actor> monsters = this.Owner.GetActorContainer().GetMonsters(this.Owner.Team);
                for (int i = 0; i < monsters.Count; ++i)
                {
                    if (monsters[i].IsDead) continue;
                    monsters[i].AddBuff(_staticInfo.DamagePenaltyBuffId, this._level, 1);
                }
            }
            else
            {
                this.Owner.AddBuff(_staticInfo.DamagePenaltyBuffId, this._level, 1);
            }
        }

        public override void UpdateAction(int frameCount)
        {
            if (this.IsDoing == false) return;

            // Fires at most once: the state moves to Active, and a missing Attack result means
            // it never fires.
            if (this._currentState == State.Ready && _activeInfo != null && _activeInfo.FrameCount <= frameCount)
            {
                this.DoAttackSkillAction();

                this._currentState = State.Active;
            }
        }

        public override void Arrived()
        {
            base.Arrived();
        }

        public override void DoAttackSkillAction()
        {
            base.DoAttackSkillAction();

            CoroutineManager.StartCoroutine(AddBuffCoroutine(_staticInfo.ProcessTime));
        }

        private IEnumerator AddBuffCoroutine(float delay)
        {
            yield return new WaitForSeconds(delay);
            AddBuff();
            this.IsDoing = false;
        }

        /// <summary>
        /// Ends the skill once the base turn countdown reaches zero or below.
        /// </summary>
        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);
            if (this._remainTurn <= 0)
                SkillEnd();
        }

        enum State
        {
            Ready,
            Active,
        }
    }
}
