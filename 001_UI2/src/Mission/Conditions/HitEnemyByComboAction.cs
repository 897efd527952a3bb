/*
 * Clears the condition the first time any enemy present at Init is damaged by a combo action. Init
 * subscribes OnEnemyDamaged to the OnDamaged event of each enemy actor. The first hit of type
 * ComboAction detaches all those handlers, empties the list, and then clears the condition.
 */
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using DynamicInfo;
using Events;
using UnityEngine;

namespace Mission.Conditions
{
    public class HitEnemyByComboAction : AbstractCondition
    {
        private List<ActorBase> _targets = new List<ActorBase>();

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            _targets.AddRange(actorContainer.GetActors(MyInfo.Instance.GetEnemyTeamType()));
            for (int i = 0; i < _targets.Count; i++)
                _targets[i].OnDamaged += OnEnemyDamaged;
        }

        private void OnEnemyDamaged(Actor attacker, ActorBase defender, AttackType type)
        {
            // Damage of any other attack type leaves the subscriptions in place.
            if (type != AttackType.ComboAction)
                return;

            // Handlers are detached before clearing so that later combo hits do not report the
            // condition again.
            for (int i = 0; i < _targets.Count; i++)
            {
                if (_targets[i] != null)
                    _targets[i].OnDamaged -= OnEnemyDamaged;
            }

            _targets.Clear();
            OnClearCondition?.Invoke(this);
        }
    }
}
