/*
 * Supplies tooltip figures for the chain fire ball skill straight from its static record, with no
 * buff lookup. Count follows the record's ActiveMoveObject.Count, MaxHitCount is fixed at 1f, and
 * every other figure is 0f or null.
 */
using Common.Types;
using Common.StaticInfo;

namespace Common.SkillTooltip
{
    public class ChainFireBall : ISkillTooltip
    {
        Common.StaticData.Skill.ChainFireBall _staticInfo;

        /// <summary>
        /// Only stores its arguments; it reads no StaticInfoManager table.
        /// </summary>
        public ChainFireBall(Common.StaticData.Skill.ChainFireBall info, int level, bool isMono)
        {
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;
        }

        public override float NormalAttackDamageRate { get { return 0f; } }
        public override float SlingActionDamageRate { get { return 0f; } }
        public override float ComboActionDamageRate { get { return 0f; } }
        public override float DamageReduceRate { get { return 0f; } }
        /// <summary>
        /// Fixed at 1f regardless of level or record contents.
        /// </summary>
        public override float MaxHitCount { get { return 1f; } }
        /// <summary>
        /// This is the one figure taken from data, and it is read at call time. Editing
        /// ActiveMoveObject.Count in the record therefore changes the tooltip with no code change;
        /// for example, a value of 4 shows as 4f.
        /// </summary>
        public override float Count { get { return _staticInfo.ActiveMoveObject.Count; } }
        public override float HitInterval { get { return 0f; } }
        public override float PushSpeed { get { return 0f; } }
        public override float Radius { get { return 0f; } }
        public override float AliveTurn { get { return 0f; } }
        public override float ShieldAliveTurn { get { return 0f; } }
        public override float DampingSpeed { get { return 0f; } }
        public override System.Collections.Generic.List<int> ApplyMonsterIds { get { return null; } }

        public override float AdditionalNormalAttackDamageToSummoner { get { return 0f; } }
        public override float AdditionalNormalAttackDamageToMonster { get { return 0f; } }
        public override float AdditionalSlingActionDamageToSummoner { get { return 0f; } }
        public override float AdditionalSlingActionDamageToMonster { get { return 0f; } }
        public override float AdditionalComboActionDamageToSummoner { get { return 0f; } }
        public override float AdditionalComboActionDamageToMonster { get { return 0f; } }
    }
    
}
