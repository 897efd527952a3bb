/*
 * Shows a localized speech bubble over one monster for a set time and clears the condition when
 * the bubble is hidden. Init reads the team, monster id, locale key, start delay and display time
 * from the params. Start runs as a coroutine: it waits the delay, finds the monster, shows the
 * bubble at its position, waits the display time and calls Hide. With the RemoveOnShot option a
 * shot also calls Hide, and the _ended flag lets only the first of the two calls hide the bubble
 * and raise the clear event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mission.Conditions
{
    public class MonsterSpeechBubble : AbstractCondition, IStartableCondition
    {
        Common.Types.TeamType _monsterTeam;
        int _monsterId;
        string _localeKey;
        float _delayTime;
        float _time;
        /// <summary>
        /// Set the first time Hide runs; it stops a second call from hiding the bubble or raising
        /// the clear event again.
        /// </summary>
        bool _ended = false;
        public MonsterSpeechBubble() { }

        public override void Init(List<Common.StaticData.Mission.ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            _monsterTeam = ParamParser.GetTeam(param);
            _monsterId = ParamParser.GetInt(param, Common.Types.ConditionParamType.GetInt);
            _localeKey= ParamParser.GetString(param, Common.Types.ConditionParamType.GetString);
            _delayTime = ParamParser.GetFloat(param, Common.Types.ConditionParamType.GetTime);
            _time = ParamParser.GetFloat(param, Common.Types.ConditionParamType.GetFloat);
            // Only the option value "RemoveOnShot" is acted on. With any other value, or no
            // option, the bubble closes on its timer alone.
            if (param.Exists(p => p.Type == Common.Types.ConditionParamType.GetOption))
            {
                var option = ParamParser.GetString(param, Common.Types.ConditionParamType.GetOption);
                switch (option)
                {
                    case "RemoveOnShot":
                        eventHandler.AddHandler(this, Events.EventAttributeType.OnShot, OnShot);
                        break;
                }
            }
        }
        public System.Collections.IEnumerator Start()
        {
            yield return new WaitForSeconds(_delayTime);
            var monster = actorContainer.GetMonsters(_monsterTeam).Find(mon => mon.Id == _monsterId);
            // If the id is not in the team's monster list, the coroutine logs an error and ends
            // before anything is shown.
            if(null == monster)
            {
                Debug.LogError(string.Format("Monster not found, Id : {0}",_monsterId));
                yield break;
            }

            UI2.Tutorial.TutorialMessage.Instance.OnShowMonsterSpeechBubbleMessage(monster.transform.position, Localizing.Instance.GetValue(_localeKey));
            yield return new WaitForSeconds(_time);
            Hide();
        }

        void Hide()
        {
            if (_ended)
            {
                return;
            }
            _ended = true;
            UI2.Tutorial.TutorialMessage.Instance.OnHideSpeechBubbleMessage();
            OnClearCondition?.Invoke(this);
        }

        void OnShot(Events.EventParamType param)
        {
            Hide();
        }
    }
}
