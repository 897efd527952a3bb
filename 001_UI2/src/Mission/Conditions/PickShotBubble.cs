/*
 * Once per instance, points a speech bubble at one of our own shootable monsters to suggest
 * picking it as the shot. It only tries at the start of our turns, after at least two of them have
 * passed since the last reset, and then only on a coin flip. The two explain events restart that
 * count, which delays this hint behind the other explanations. When it fires, it broadcasts
 * OnPickShotExplain and shows the bubble. The bubble hides after 5 seconds or on input, and hiding
 * then reports the condition cleared.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Common.StaticData.ComboAction;
using Common.StaticData;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;

using DynamicInfo;

using Effect;

using Events;

using UI2.Tutorial;

namespace Mission.Conditions
{
    public class PickShotBubble : AbstractCondition
    {
        /// <summary>
        /// Set when the bubble is shown. It stops further triggering and gates Hide, so input
        /// before activation does nothing.
        /// </summary>
        private bool _activated;
        /// <summary>
        /// Counts our turn starts since the last revive or summoner-skill explanation, with resets
        /// to 0 coming from those events.
        /// </summary>
        private int _turnCount;

        public PickShotBubble()
        {
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            eventHandler.AddHandler(this, EventAttributeType.OnMonsterDeadExplain, OnMonsterDeadExplain);
            eventHandler.AddHandler(this, EventAttributeType.OnSummonerSkillExplain, OnSummonerSkillExplain);
            eventHandler.AddHandler(this, EventAttributeType.OnChangeTurn, OnChangeTurn);
            eventHandler.AddHandler(this, EventAttributeType.OnInputPress, OnInputPress);
        }

        private void OnMonsterDeadExplain(EventParamType param)
        {
            _turnCount = 0;
        }

        private void OnSummonerSkillExplain(EventParamType param)
        {
            _turnCount = 0;
        }

        private void OnChangeTurn(EventParamType param)
        {
            var changeTurnParam = param as OnChangeTurnParam;
            if (_activated || changeTurnParam.Team != MyInfo.Instance.Team)
            {
                return;
            }

            // Example: after a reset, the first of our turns makes the count 1 and returns. The
            // second makes it 2 and reaches the coin flip. If the flip fails, the third turn makes
            // it 3 and flips again.
            ++_turnCount;
            if (_turnCount < 2)
            {
                return;
            }

            // The integer overload of Random.Range excludes the upper bound, so this returns 0 or
            // 1 with equal chance and skips half of the eligible turns.
            if (Random.Range(0, 2) == 0)
            {
                return;
            }

            // Copies the container's list so the removals below do not change the container's own
            // monster list.
            var monsters = new List<Actor>(actorContainer.GetMonsters(MyInfo.Instance.Team));
            monsters.Remove(actorContainer.CurrentTurnActor);
            // Drops monsters that cannot be shot or are dead. The current turn actor was removed
            // just above, so the hint never points at the monster about to act.
            monsters.RemoveAll((mon) =>
            {
                var result = true;
                return !mon.IsShotable || mon.IsDead == result;
            });

            // With no candidate, this leaves _activated false, and the next eligible turn tries
            // again.
            if (monsters.Count == 0)
            {
                return;
            }

            EventSystem.Instance.SendMessage(EventAttributeType.OnPickShotExplain, new EventParamType() { });

            _activated = true;
            // Picks a random index in [0, Count). For example, with 3 candidates it returns 0, 1
            // or 2.
            CoroutineManager.StartCoroutine(ShowProcess(monsters[Random.Range(0, monsters.Count)].transform.position));
        }

        private IEnumerator ShowProcess(Vector3 position)
        {
            TutorialMessage.Instance.OnShowPickShotSpeechBubble(position, Localizing.Instance.GetValue("UI.InGame.MissionInfo.MonsterPick.Guide"));
            yield return new WaitForSeconds(5.0f);

            Hide();
        }

        private void OnInputPress(EventParamType param)
        {
            Hide();
        }

        /// <summary>
        /// Both the 5-second timeout and an input press lead here. Once activated, each call hides
        /// the bubble and invokes OnClearCondition.
        /// </summary>
        private void Hide()
        {
            if (!_activated)
            {
                return;
            }

            TutorialMessage.Instance.OnHideSpeechBubbleMessage();

            OnClearCondition?.Invoke(this);
        }
    }
}
