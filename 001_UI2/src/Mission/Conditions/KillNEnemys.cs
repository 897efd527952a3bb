/*
 * Clears the condition after a set number of enemies, among those alive at Init, have died. Init
 * reads KillCount and collects living enemy monsters plus the enemy summoner if one exists. It
 * then subscribes OnDead, or clears at once if there are no targets. Each death event is matched
 * by serial against that list, and a match decrements KillCount.
 */
using System;
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using DynamicInfo;
using Events;

namespace Mission.Conditions
{
    public class KillNEnemys : AbstractCondition
    {
        /// <summary>
        /// Enemy actors alive at Init. Only deaths of these actors count.
        /// </summary>
        private List<Actor> _targets = new List<Actor>();

        public int KillCount { get; private set; }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            KillCount = ParamParser.GetInt(param, ConditionParamType.Count);
            TeamType enemyTeamType = MyInfo.Instance.GetEnemyTeamType();
            // Monsters already dead at Init are excluded. The summoner is added without a dead
            // check.
            _targets.AddRange(actorContainer.GetMonsters(enemyTeamType).FindAll(mon => mon.IsDead == false));
            if (actorContainer.GetSummoner(enemyTeamType) != null)
                _targets.Add(actorContainer.GetSummoner(enemyTeamType));

            // With nothing to kill, the condition clears at once and no death handler is
            // registered.
            if (_targets.Count == 0)
            {
                OnClearCondition?.Invoke(this);
                return;
            }

            eventHandler.AddHandler(this, EventAttributeType.OnDead, OnDead);
        }

        public void OnDead(EventParamType param)
        {
            OnDeadParam converted = param as OnDeadParam;

            // Deaths of actors outside the target list, including enemies spawned later, are
            // ignored.
            Actor target = _targets.Find(actor => actor.Serial == converted.Serial);
            if (target == null)
                return;
            if (MyInfo.Instance.IsMyTeam(target))
                return;

            // Clears only on exactly zero. With a KillCount of 2, the second tracked enemy death
            // clears the condition.
            KillCount--;
            if (KillCount == 0)
                OnClearCondition?.Invoke(this);
        }
    }
}
