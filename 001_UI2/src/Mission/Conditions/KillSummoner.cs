/*
 * Decides the mission result when turn end becomes available, based on both summoners' HP.
 * OnTurnEndAvailable checks our summoner first and ends the mission with false if it is dead.
 * Otherwise, if the enemy summoner is dead, it ends with true. Both endings first hold turn end.
 * OnDead and OnTutorial2MonsterDeadEnd share _wait, which defers the win until the second one
 * rechecks the outcome.
 */
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using DynamicInfo;
using Events;
using UnityEngine;

namespace Mission.Conditions
{
    public class KillSummoner : AbstractCondition
    {
        /// <summary>
        /// While true, an enemy summoner at zero HP does not yet end the mission.
        /// </summary>
        private bool _wait;
        /// <summary>
        /// Records that the first enemy death was seen, so later deaths do not set _wait again.
        /// </summary>
        private bool _monsterDead;

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            eventHandler.AddHandler(this, EventAttributeType.OnTurnEndAvailable, OnTurnEndAvailable);
        }

        private void OnDead(EventParamType param)
        {
            OnDeadParam converted = param as OnDeadParam;

            // Deaths on our team are ignored, and only the first enemy death sets the flags.
            if (converted.Team == MyInfo.Instance.Team || _monsterDead)
                return;

            _monsterDead = true;
            _wait = true;
        }

        private void OnTutorial2MonsterDeadEnd(EventParamType param)
        {
            _wait = false;
            // Clears the deferral and reruns the summoner checks right away, using an empty event
            // parameter.
            OnTurnEndAvailable(new EventParamType());
        }

        private void OnTurnEndAvailable(EventParamType param)
        {
            Actor ourSummoner = actorContainer.GetSummoner(MyInfo.Instance.Team);
            // Our summoner is checked first, so if both summoners are dead the mission ends with
            // false.
            if (ourSummoner.Hp <= 0)
            {
                OnStopTurnEnd?.Invoke(true);
                OnEndMission?.Invoke(false);
                return;
            }

            Actor enemySummoner = actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
            if (enemySummoner == null)
            {
                Debug.LogError("Enemy summoner not found!");
                return;
            }

            if (enemySummoner.Hp <= 0)
            {
                // Returning here leaves turn end unheld while the win is deferred.
                if (_wait)
                    return;

                OnStopTurnEnd?.Invoke(true);
                OnEndMission?.Invoke(true);
            }
        }
    }
}
