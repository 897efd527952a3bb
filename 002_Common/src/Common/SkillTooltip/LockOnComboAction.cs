/*
 * Builds the tooltip figures for the LockOnComboAction skill from two tables. Damage and reduction
 * rates come from the buff table through GetBuffTableValue, keyed by the skill's BuffId, and
 * AliveTurn comes straight from the skill record. ApplyMonsterIds scans the actor table once and
 * keeps actors whose combo action type name appears in the skill's ApplyComboActionTypes. It then
 * caches the id list for later calls. Hit, count, push and radius figures are fixed at zero.
 */
using System.Collections.Generic;
using Common.NLog;
using Common.StaticData;
using Common.StaticInfo;
using Common.StaticData.Actor;
using Common.StaticData.ComboAction;
using Common.StaticData.Skill;
using Common.Types;

namespace Common.SkillTooltip {
    public class LockOnComboAction : ISkillTooltip {
        private StaticData.Skill.LockOnComboAction _staticInfo;
        private BuffInfo _buffInfo;

        /// <summary>
        /// Lazily filled cache of matching monster ids. Null means ApplyMonsterIds has not run yet,
        /// while an empty list means it ran and found no match.
        /// </summary>
        private List<int> _monsterIds;
        private Common.NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        public LockOnComboAction(StaticData.Skill.LockOnComboAction info, int level, bool isMono)
        {
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;
            // The BuffInfos lookup happens at construction, so the BuffId must resolve by the time
            // the tooltip is built; what the indexer does for an unknown id is up to the table
            // class.
            _buffInfo = StaticInfoManager.Instance.BuffInfos[_staticInfo.BuffId];
        }

        /// <summary>
        /// Each rate getter reads one StatusType entry of the same buff, so all ten rate properties
        /// move together when that buff row changes.
        /// </summary>
        public override float NormalAttackDamageRate
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.NormalDamageRate); }
        }

        public override float AdditionalNormalAttackDamageToSummoner
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToSummoner); }
        }

        public override float AdditionalNormalAttackDamageToMonster
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToMonster); }
        }

        public override float SlingActionDamageRate
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageRate); }
        }

        public override float AdditionalSlingActionDamageToSummoner
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToSummoner); }
        }

        public override float AdditionalSlingActionDamageToMonster
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToMonster); }
        }

        public override float ComboActionDamageRate
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageRate); }
        }

        public override float AdditionalComboActionDamageToSummoner
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToSummoner); }
        }

        public override float AdditionalComboActionDamageToMonster
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToMonster); }
        }

        public override float DamageReduceRate
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.DamageReduceRate); }
        }

        public override float MaxHitCount
        {
            get { return 0f; }
        }

        public override float Count
        {
            get { return 0f; }
        }

        public override float HitInterval
        {
            get { return 0f; }
        }

        public override float PushSpeed
        {
            get { return 0f; }
        }

        public override float Radius
        {
            get { return 0f; }
        }

        public override float AliveTurn
        {
            get { return _staticInfo.AliveTurn; }
        }

        public override float ShieldAliveTurn
        {
            get { return 0; }
        }

        public override float DampingSpeed
        {
            get { return 0; }
        }

        public override List<int> ApplyMonsterIds
        {
            get
            {
                // The scan runs only on the first call. Later calls return the same list object,
                // so changes to the actor or combo tables after that point are not reflected.
                if (_monsterIds == null) {
                    _monsterIds = new List<int>();
                    //모든 몬스터를 검사
                    foreach (ActorInfo info in StaticInfoManager.Instance.ActorInfos.GetList()) {
                        // Hidden actors and actors with ComboActionInfoId 0 are skipped before any
                        // lookup, so id 0 never reaches the ComboActionInfos table.
                        if (info.IsHide || info.ComboActionInfoId == 0)
                            continue;

                        ComboActionInfo cs = StaticInfoManager.Instance.ComboActionInfos[info.ComboActionInfoId];
                        // A missing combo action entry is logged with both ids, and that actor is
                        // skipped instead of the scan stopping.
                        if (cs == null) {
                            _logger.Error(string.Format("ComboActionInfo not found, Monster Id : {0}, ComboActionInfo Id : {1}", info.Id, info.ComboActionInfoId));
                            continue;
                        }

                        // Matching is by runtime class name. For example, a ComboActionInfo
                        // subclass named X matches only if ApplyComboActionTypes contains the
                        // exact string "X", so renaming that class changes which monsters qualify.
                        string typeName = cs.GetType().Name;
                        if (!_staticInfo.ApplyComboActionTypes.Contains(typeName))
                            continue;

                        _monsterIds.Add(info.Id);
                    }
                }

                return _monsterIds;
            }
        }
    }
}
