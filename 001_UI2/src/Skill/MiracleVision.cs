/*
 * Raises the guide-line bound limit for one set of actors when the skill activates, and puts it
 * back to the arrow guide-line value from static info at turn end. For the MyTeam_Summoner instant
 * type the set is every monster the owner's actor container returns for the owner's team;
 * otherwise it is just the target. The set is kept in _actors between ActiveSkill and TurnEnd so
 * the same actors get reset. Results are applied apart from this: each Buff entry buffs its hit
 * actor, and the skill then stops doing.
 */
using System.Collections.Generic;
using UnityEngine;

using Common.StaticData.Skill;

using Controllers;
using Effect;

namespace Skill
{
    class MiracleVision : SkillImpl
    {
        private Common.StaticData.Skill.MiracleVision _info = null;
        /// <summary>
        /// Actors whose MaxGuideLineBoundCount ActiveSkill changed; TurnEnd restores each one and
        /// then clears the list.
        /// </summary>
        private List<Actor> _actors = new List<Actor>();

        public MiracleVision() : base()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _info = (Common.StaticData.Skill.MiracleVision)_intergrateInfo;
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            for (int i = 0; i < infos.Count; ++i)
            {
                if (infos[i].Param.Key != Common.Types.SkillResultParameterType.Buff)
                {
                    continue;
                }

                // A null hit actor is skipped rather than buffed.
                Actor target = (Actor)(infos[i].HitActor);

                if (target == null)
                {
                    continue;
                }

                target.AddBuff(_info.BuffId, Level, 1);
            }

            IsDoing = false;
        }

        public override void ActiveSkill(Actor target)
        {
            base.ActiveSkill(target);

            DoAttackSkillAction();
            _actors.Clear();

            switch (_info.InstantSkillType)
            {
                case Common.Types.InstantSkillType.MyTeam_Summoner:
                    _actors.AddRange(Owner.GetActorContainer().GetMonsters(Owner.Team));
                    break;
                default:
                    _actors.Add(target);
                    break;
            }

            for (int i = 0; i < _actors.Count; ++i)
            {
                _actors[i].MaxGuideLineBoundCount = _info.MaxBoundCount;
            }
        }

        public override void TurnEnd(Common.Types.TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            for (int i = 0; i < _actors.Count; ++i)
            {
                _actors[i].MaxGuideLineBoundCount = Common.StaticInfo.StaticInfoManager.Instance.ArrowInfo.GuideLine.MaxBoundCount;
            }

            _actors.Clear();
        }
    }
}
