/*
 * Waits for the summoner-shield-emerge event and, the first time it concerns the enemy team, runs
 * the inherited shield explanation with its own message.
 */
using System.Collections;
using System.Collections.Generic;
using Common.StaticData.Mission;
using DynamicInfo;
using Events;
using Utility;

namespace Mission.Conditions
{
    /// <summary>
    /// Explains the enemy summoner's shield the first time it emerges.
    /// </summary>
    public class Tutorial4ShowShieldEmerge : Tutorial4ShowShield
    {
        private bool _shown;

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            eventHandler.AddHandler(this, EventAttributeType.OnSummonerShieldEmerge, OnSummonerShieldEmerge);
        }

        /// <summary>
        /// Nothing plays at start; the event handler starts the coroutine instead.
        /// </summary>
        public override IEnumerator Start()
        {
            yield break;
        }

        private void OnSummonerShieldEmerge(EventParamType param)
        {
            var emergeParam = param as OnSummonerShieldEmergeParam;
            // Skips own-team emergences and any event after the first, since the handler stays
            // registered.
            if (_shown || emergeParam.Team == MyInfo.Instance.Team)
            {
                return;
            }

            // Set before starting, so another event that arrives while the coroutine runs is
            // ignored.
            _shown = true;
            CoroutineManager.StartCoroutine(ShowShield("UI.InGame.MissionInfo.ShieldEmerge"));
        }
    }
}
