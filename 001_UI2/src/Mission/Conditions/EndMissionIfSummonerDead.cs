/*
 * Checks once, shortly after starting, whether the enemy summoner is already dead, and if so holds
 * turn end and ends the mission with a true result. Start runs as a coroutine. It waits one frame,
 * looks up the enemy team's summoner, and logs an error and stops if there is none.
 */
using System.Collections;
using System.Collections.Generic;
using Common.StaticData.Mission;
using DynamicInfo;
using Events;
using UnityEngine;

namespace Mission.Conditions
{
    public class EndMissionIfSummonerDead : AbstractCondition, IStartableCondition
    {
        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            // Marked OnlyFail in Init, so Type takes this value only once Init has run.
            Type = ConditionType.OnlyFail;
        }

        public IEnumerator Start()
        {
            // Waits one frame before reading HP, so the check happens after the current frame
            // finishes.
            yield return null;

            Actor enemySummoner = actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
            if (enemySummoner == null)
            {
                Debug.LogError("Enemy summoner not found!");
                yield break;
            }

            if (enemySummoner.Hp <= 0)
            {
                // Turn end is held before the mission-end call.
                OnStopTurnEnd?.Invoke(true);
                OnEndMission?.Invoke(true);
            }
        }
    }
}
