/*
 * Shows a series of localized NPC messages one after another while UI input is blocked, then
 * unblocks input and clears the condition. Init collects every LocaleKey parameter in list order
 * and reads optional DelayTime and Time values. Start waits the delay, sets the raycaster block,
 * and yields on each message's display routine in turn.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.StaticData.Mission;
using Common.Types;
using Events;
using Input;
using UI2.Tutorial;
using UnityEngine;

namespace Mission.Conditions
{
    public class TutorialNpcMessage : AbstractCondition, IStartableCondition
    {
        /// <summary>
        /// One entry per LocaleKey parameter, in the order they appear in the list.
        /// </summary>
        private List<string> _localKeys = new List<string>();
        private float _delayTime = default;
        /// <summary>
        /// Time per message when no Time parameter is given.
        /// </summary>
        private float _time = 9999f;

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            _localKeys.AddRange(param
                .FindAll(p => p.Type == ConditionParamType.LocaleKey)
                .Select(pair => pair.Value));
            // Optional values are read only if present, so missing ones keep the field defaults:
            // no delay and 9999 seconds.
            if (param.Exists(p => p.Type == ConditionParamType.DelayTime))
                _delayTime = ParamParser.GetFloat(param, ConditionParamType.DelayTime);
            if (param.Exists(p => p.Type == ConditionParamType.Time))
                _time = ParamParser.GetFloat(param, ConditionParamType.Time);
        }

        public IEnumerator Start()
        {
            yield return new WaitForSeconds(_delayTime);

            // Input is blocked only after the delay, so it is not blocked while waiting.
            UIRaycaster.Instance.ForceBlock = true;
            for (int i = 0; i < _localKeys.Count; i++)
            {
                // Each message is awaited before the next one starts, and each is given the same
                // _time.
                yield return TutorialMessage.Instance.OnShowNpcMessage(Localizing.Instance.GetValue(_localKeys[i]),
                    _time);
            }

            // If the list is empty, input is unblocked and the condition clears right after the
            // delay.
            UIRaycaster.Instance.ForceBlock = false;
            OnClearCondition?.Invoke(this);
        }
    }
}
