/*
 * Clears the condition when one skill, used by our side, has hit a set number of distinct
 * defenders. Init reads SkillId and HitCount. It gathers our team's monsters plus our summoner if
 * present, and subscribes OnSkillHit on each. Every hit with the matching skill id on a defender
 * not yet recorded adds that defender and decrements HitCount. Release detaches the attacker
 * handlers.
 */
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using DynamicInfo;
using Events;
using UnityEngine;

namespace Mission.Conditions
{
    public class HitNTargetsBySkill : AbstractCondition
    {
        /// <summary>
        /// Our actors subscribed in Init, used again by Release to unsubscribe.
        /// </summary>
        private List<Actor> _attackers = new List<Actor>();
        /// <summary>
        /// Defenders already counted. Repeat hits on the same defender do not count again.
        /// </summary>
        private List<ActorBase> _targets = new List<ActorBase>();

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            // The skill id is read from the TargetId parameter and the number of hits from Count.
            SkillId = ParamParser.GetInt(param, ConditionParamType.TargetId);
            HitCount = ParamParser.GetInt(param, ConditionParamType.Count);

            TeamType ourTeam = MyInfo.Instance.Team;
            _attackers.AddRange(actorContainer.GetMonsters(ourTeam));
            // The summoner is added only when our team has one.
            if (actorContainer.GetSummoner(ourTeam) != null)
                _attackers.Add(actorContainer.GetSummoner(ourTeam));
            for (int i = 0; i < _attackers.Count; i++)
                _attackers[i].OnSkillHit += OnSkillHit;
        }

        public int SkillId { get; private set; }

        public int HitCount { get; private set; }

        public override void Release()
        {
            base.Release();

            for (int i = 0; i < _attackers.Count; i++)
            {
                if (_attackers[i] == null)
                    continue;

                _attackers[i].OnSkillHit -= OnSkillHit;
            }

            _attackers.Clear();
        }

        private void OnSkillHit(Actor attacker, ActorBase defender, int skillId)
        {
            if (skillId != SkillId)
                return;
            // Only distinct defenders count toward HitCount.
            if (_targets.Contains(defender))
                return;

            _targets.Add(defender);
            HitCount--;
            // Clears only on exactly zero. With a HitCount of 3, hitting A, A, B and C clears on
            // the hit on C.
            if (HitCount == 0)
                OnClearCondition?.Invoke(this);
        }
    }
}
