/*
 * The first time one of our non-summoner actors dies, this shows the monster-revive guide popup
 * and broadcasts OnMonsterDeadExplain, which PickShotBubble listens for to restart its turn count.
 * The popup is hidden after 5 scaled seconds or on any input press, whichever comes first. Because
 * _isDone is set once and never cleared, the explanation appears at most once per instance.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Common.StaticData;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;

using DynamicInfo;

using Events;

using UI2.Tutorial;

using Utility;

namespace Mission.Conditions
{
    public class MonsterReviveExplain : AbstractCondition
    {
        /// <summary>
        /// Set on the first qualifying death. It blocks later deaths from reopening the popup, and
        /// it lets the hide paths act.
        /// </summary>
        private bool _isDone;

        public MonsterReviveExplain()
        {
            Type = ConditionType.OnlyFail;
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            eventHandler.AddHandler(this, EventAttributeType.OnDead, OnDead);
            eventHandler.AddHandler(this, EventAttributeType.OnInputPress, OnInputPress);
        }

        private void OnDead(EventParamType param)
        {
            if (_isDone)
            {
                return;
            }

            var deadParam = param as OnDeadParam;

            var target = actorContainer.GetActor(deadParam.Serial);
            // Only objects that are Actor pass. Summoners and actors outside our team are ignored
            // without setting _isDone, so the popup waits for the first death that qualifies.
            if (target is Actor actor)
            {
                if (actor == null || actor.IsSummoner || !MyInfo.Instance.IsOurTeam(actor))
                {
                    return;
                }

                _isDone = true;
                EventSystem.Instance.SendMessage(EventAttributeType.OnMonsterDeadExplain, new EventParamType() { });
                TutorialMessage.Instance.OnShowRevivePopup(MyInfo.Instance.IsOurTeam(actor), Localizing.Instance.GetValue("UI.InGame.MissionInfo.MonsterRevive.Guide"));
                CoroutineManager.StartCoroutine(DelayHide());
            }
        }

        private IEnumerator DelayHide()
        {
            // This uses scaled time, so a time scale of 0 during the wait holds the popup open
            // until time runs again.
            yield return new WaitForSeconds(5.0f);

            if (!_isDone)
            {
                yield break;
            }

            TutorialMessage.Instance.OnHideRevivePopup();
        }

        /// <summary>
        /// Before the first qualifying death, input is ignored. After it, every press asks for the
        /// popup to hide, even if it is already hidden.
        /// </summary>
        private void OnInputPress(EventParamType param)
        {
            if (!_isDone)
            {
                return;
            }

            TutorialMessage.Instance.OnHideRevivePopup();
        }
    }
}
