/*
 * Works in two steps. ActiveSkill plays the attack action and a shield-area effect at the
 * activating actor. SetSkillResult hands each Shield entry's value to its actor's shield. TurnEnd
 * ends the skill.
 */
using Common.StaticData.Skill;

using Controllers;
using Effect;
using UnityEngine;
using System.Collections.Generic;
using Actions;
using Common;
using Common.StaticData;
using Events;
using Utility;

namespace Skill
{
    /// <summary>
    /// Sets shields from Shield results; applying the results also finishes the skill.
    /// </summary>
    public class PickShield : SkillImpl
    {
        private Common.StaticData.Skill.PickShield _skillInfo;

        private Vector3 _targetPosition;

        public PickShield() : base()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _skillInfo = (Common.StaticData.Skill.PickShield)_intergrateInfo;
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            for (int i = 0; i < _resultInfos.Count; ++i)
            {
                SkillResultInfo info = _resultInfos[i];

                // Other kinds of entry are left unapplied by this skill.
                if (info.Param.Key != Common.Types.SkillResultParameterType.Shield)
                {
                    continue;
                }

                // Hit actors that are not an Actor are skipped.
                Actor target = info.HitActor as Actor;

                if (target == null)
                {
                    continue;
                }

                // The value is parsed to an int and passed to SetShieldAmount; for example, "50"
                // gives SetShieldAmount(50), and a value that is not an integer makes int.Parse
                // throw.
                target.SetShieldAmount(int.Parse(info.Param.Value));
            }

            IsDoing = false;
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            DoAttackSkillAction();

            SingletonMonoBehaviour<EffectManager>.Instance.Attach(owner.transform, owner.transform.position, _skillInfo.ShieldAreaEffectPath?.GetValue());
        }

        public override void TurnEnd(Common.Types.TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);
            SkillEnd();
        }
    }
}
