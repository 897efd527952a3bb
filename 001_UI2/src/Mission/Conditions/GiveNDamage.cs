/*
 * Clears the condition once enemy actors together have lost at least TargetDamage HP. Init
 * subscribes to the OnHpChanged event of each enemy actor present at that moment. Each HP drop is
 * added to a running total, and Release unsubscribes and empties the list. Actors added after Init
 * are not tracked.
 */
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using DynamicInfo;
using Events;
using UnityEngine;

namespace Mission.Conditions
{
    public class GiveNDamage : AbstractCondition
    {
        /// <summary>
        /// Enemies subscribed in Init; kept so Release can detach the same handlers.
        /// </summary>
        private List<ActorBase> _targets = new List<ActorBase>();
        /// <summary>
        /// Running total of HP lost across all tracked enemies.
        /// </summary>
        private int _damage;

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            TargetDamage = ParamParser.GetInt(param, ConditionParamType.TargetDamage);

            _targets.AddRange(actorContainer.GetActors(MyInfo.Instance.GetEnemyTeamType()));
            for (int i = 0; i < _targets.Count; i++)
                _targets[i].OnHpChanged += OnEnemyHpChanged;
        }

        public override void Release()
        {
            base.Release();

            for (int i = 0; i < _targets.Count; i++)
            {
                // Entries that have become null are skipped when detaching.
                if (_targets[i] == null)
                    continue;

                _targets[i].OnHpChanged -= OnEnemyHpChanged;
            }

            _targets.Clear();
        }

        public int TargetDamage { get; private set; }

        private void OnEnemyHpChanged(ActorBase changedActor, int originHp, int delta, ChangeHpReason reason)
        {
            // Healing (a positive delta) is ignored, while a zero delta adds nothing.
            if (delta > 0)
                return;

            // Delta is negative for damage, so it is negated. For example, hits of -30 and -25
            // against a TargetDamage of 50 give 55 and clear on the second hit.
            _damage += -delta;
            if (_damage >= TargetDamage)
                OnClearCondition?.Invoke(this);
        }
    }
}
