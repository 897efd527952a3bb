/*
 * A heal skill that applies all stored results inside ActiveSkill. ActiveSkill reads whatever
 * SetSkillResult stored, so results need to be set first. HpDelta entries heal their actor by the
 * entry's value. Buff entries add the configured buff, with the entry's value as the third AddBuff
 * argument. It also plays the attack action and a heal effect at the activating actor, and it ends
 * at the next turn end.
 */
using Common;

using Common.StaticData;
using Common.StaticData.Skill;

using Controllers;
using Effect;
using Events;
using System.Collections.Generic;
using UnityEngine.Events;
using Utility;

namespace Skill
{
    public class PickMonsterHeal : SkillImpl
    {
        private Common.StaticData.Skill.PickMonsterHeal _skillInfo;

        public PickMonsterHeal() : base()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _skillInfo = (Common.StaticData.Skill.PickMonsterHeal)_intergrateInfo;
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);
            IsDoing = false;
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            DoAttackSkillAction();

            SingletonMonoBehaviour<EffectManager>.Instance.Attach(owner.transform, owner.transform.position, _skillInfo.HealEffectPath?.GetValue());

            for (int i = 0; i < _resultInfos.Count; ++i)
            {
                SkillResultInfo info = _resultInfos[i];

                if (info.Param.Key == Common.Types.SkillResultParameterType.HpDelta)
                {
                    // Entries whose hit actor is not an Actor are skipped.
                    Actor target = info.HitActor as Actor;

                    if (target == null)
                    {
                        continue;
                    }

                    // For example, an HpDelta value of "30" calls RecoverHp(30); int.Parse throws
                    // on a value that is not an integer.
                    target.RecoverHp(int.Parse(info.Param.Value));
                }
                else if (info.Param.Key == Common.Types.SkillResultParameterType.Buff)
                {
                    Actor target = info.HitActor as Actor;

                    if (target == null)
                    {
                        continue;
                    }

                    // The entry's parsed value becomes the third AddBuff argument, where
                    // MiracleVision and OgrePotion pass a fixed 1.
                    target.AddBuff(_skillInfo.BuffId, Level, int.Parse(info.Param.Value));
                }
            }
        }

        public override void TurnEnd(Common.Types.TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);
            SkillEnd();
        }
    }
}
