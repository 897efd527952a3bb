/*
 * Waits for a hit on the enemy summoner that leaves it with no shield, then runs the inherited
 * shield explanation once. Init subscribes to the summoner's damage event, and Release
 * unsubscribes.
 */
using System.Collections;
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using DynamicInfo;
using Utility;

namespace Mission.Conditions
{
    /// <summary>
    /// Explains the enemy summoner's shield the first time a hit leaves it without one.
    /// </summary>
    public class Tutorial4ShowShieldDestroy : Tutorial4ShowShield
    {
        private Actor _summoner;

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            // Looked up once at Init; if null, no handler is attached and the explanation never
            // shows.
            _summoner = actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
            if (_summoner != null)
            {
                _summoner.OnDamaged += OnDamaged;
            }
        }

        public override void Release()
        {
            base.Release();

            if (_summoner != null)
            {
                // The handler may already have been removed by OnDamaged.
                _summoner.OnDamaged -= OnDamaged;
            }
        }

        /// <summary>
        /// Replaces the base start so nothing plays at once; the explanation waits for OnDamaged.
        /// </summary>
        public override IEnumerator Start()
        {
            yield break;
        }

        private void OnDamaged(Actor attacker, ActorBase defender, AttackType attackType)
        {
            // A hit that leaves Shield above 0 is ignored; e.g. shield 5 after a hit returns here,
            // while shield 0 goes on.
            if (_summoner.Shield > 0)
            {
                return;
            }

            // Unsubscribing before starting the coroutine keeps later hits from starting a second
            // explanation.
            _summoner.OnDamaged -= OnDamaged;
            CoroutineManager.StartCoroutine(ShowShield("UI.InGame.MissionInfo.ShieldDestroy"));
        }
    }
}
