/*
 * Clears the condition once one specific enemy, chosen by Id, has lost at least TargetDamage HP in
 * total. Init reads TargetId and TargetDamage, then finds the first enemy actor with that Id and
 * subscribes to its OnHpChanged. Release detaches the handler when a target was found. If no enemy
 * matches, an error is logged and nothing is subscribed.
 */
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using DynamicInfo;
using Events;
using UnityEngine;

namespace Mission.Conditions
{
    public class GiveNDamageToTarget : AbstractCondition
    {
        /// <summary>
        /// Running total of HP the target has lost.
        /// </summary>
        private int _damage;

        private ActorBase _target;

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            TargetId = ParamParser.GetInt(param, ConditionParamType.TargetId);
            TargetDamage = ParamParser.GetInt(param, ConditionParamType.TargetDamage);

            List<ActorBase> targets = actorContainer.GetActors(MyInfo.Instance.GetEnemyTeamType());
            // Only the first enemy with a matching Id is tracked, even if several share it.
            _target = targets.Find(enemy => enemy.Id == TargetId);
            if (_target == null)
            {
                Debug.LogError(string.Format("Target not found, Id : {0}", TargetId));
                // Returning here leaves _target null, so damage can never clear this condition.
                // Release also skips the unsubscribe in that case.
                return;
            }

            _target.OnHpChanged += OnEnemyHpChanged;
        }

        public int TargetId { get; private set; }

        public int TargetDamage { get; private set; }

        public override void Release()
        {
            base.Release();

            if (_target != null)
                _target.OnHpChanged -= OnEnemyHpChanged;
        }

        private void OnEnemyHpChanged(ActorBase changedActor, int originHp, int delta, ChangeHpReason reason)
        {
            // HP gains are ignored, and only drops count.
            if (delta > 0)
                return;

            // Damage arrives as a negative delta. With a TargetDamage of 40, hits of -15 and -30
            // total 45 and clear on the second hit.
            _damage += -delta;
            if (_damage >= TargetDamage)
                OnClearCondition?.Invoke(this);
        }
    }
}
