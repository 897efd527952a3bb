/*
 * Shows a localized speech bubble for a summoner, then hides it and clears the condition. Init
 * reads the team, locale key, delay and display time from the parameters. The Start coroutine
 * waits the delay, shows the bubble, waits the display time, hides the bubble and clears.
 */
using System.Collections;
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using DynamicInfo;
using Events;
using UI2.Tutorial;
using UnityEngine;

namespace Mission.Conditions
{
    public class SummonerSpeechBubble : AbstractCondition, IStartableCondition
    {
        private TeamType _summonerTeam;
        private string _localeKey;
        private float _delayTime;
        private float _time;

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            // The summoner's team decides which side the bubble is shown on, through the boolean
            // passed at display time.
            _summonerTeam = ParamParser.GetTeam(param);
            _localeKey = ParamParser.GetString(param, ConditionParamType.LocaleKey);
            _delayTime = ParamParser.GetFloat(param, ConditionParamType.DelayTime);
            _time = ParamParser.GetFloat(param, ConditionParamType.Time);
        }

        public IEnumerator Start()
        {
            yield return new WaitForSeconds(_delayTime);
            // The first argument is true when the configured team is ours. The text is resolved
            // from the locale key at display time, not in Init.
            TutorialMessage.Instance.OnShowSummonerSpeechBubbleMessage(MyInfo.Instance.Team == _summonerTeam,
                Localizing.Instance.GetValue(_localeKey));
            // For example, a DelayTime of 1 and a Time of 3 hide the bubble and clear about 4
            // seconds after Start begins.
            yield return new WaitForSeconds(_time);
            TutorialMessage.Instance.OnHideSpeechBubbleMessage();
            OnClearCondition?.Invoke(this);
        }
    }
}
