/*
 * Shows one localized direction message while UI input is blocked, then unblocks input and clears
 * the condition. Init reads the locale key, and the Start coroutine waits on the message display
 * routine before it clears.
 */
using System.Collections;
using System.Collections.Generic;
using Common.StaticData.Mission;
using Events;
using Input;
using UI2.Tutorial;
using UnityEngine;

namespace Mission.Conditions
{
    public class TutorialSystemMessage : AbstractCondition, IStartableCondition
    {
        public string LocaleKey { get; private set; }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            LocaleKey = ParamParser.GetString(param, Common.Types.ConditionParamType.LocaleKey);
        }

        public IEnumerator Start()
        {
            // The block covers exactly the time the message routine takes to finish.
            UIRaycaster.Instance.ForceBlock = true;
            yield return TutorialMessage.Instance.OnShowDirectionMessage(Localizing.Instance.GetValue(LocaleKey));
            UIRaycaster.Instance.ForceBlock = false;
            OnClearCondition?.Invoke(this);
        }
    }
}
