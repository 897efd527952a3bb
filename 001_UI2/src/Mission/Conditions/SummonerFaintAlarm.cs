/*
 * At the start of each of the player's turns, shows the stun-state guide in the summoner speech
 * bubble if the enemy summoner exists and is fainted. The player's next input press hides it.
 * _isShowing links the two, so a press hides the bubble only once after each showing.
 */
using DynamicInfo;
using Events;
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace Mission.Conditions
{
    public class SummonerFaintAlarm : AbstractCondition
    {
        bool _isShowing = false;
        public SummonerFaintAlarm()
        {
            Type = ConditionType.OnlyFail;
        }

        public override void Init(List<Common.StaticData.Mission.ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            eventHandler.AddHandler(this, EventAttributeType.OnChangeTurn, OnChangeTurn);
            eventHandler.AddHandler(this, EventAttributeType.OnInputPress, OnInputPress);
        }

        /// <summary>
        /// True only when there is an enemy summoner and its SummonerFaintTurn is above 0. A count
        /// of 0 or less is treated as not fainted.
        /// </summary>
        bool AlarmAvailable()
        {
            var summoner = actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
            if (null == summoner)
            {
                return false;
            }

            if(summoner.SummonerFaintTurn <= 0)
            {
                return false;
            }
            return true;
        }

        void OnChangeTurn(EventParamType param)
        {
            var onChangeTurnParam = param as OnChangeTurnParam;
            if (MyInfo.Instance.Team != onChangeTurnParam.Team)
            {
                return;
            }

            if (false == AlarmAvailable())
            {
                return;
            }

            _isShowing = true;
            UI2.Tutorial.TutorialMessage.Instance.OnShowSummonerSpeechBubbleMessage(false, Localizing.Instance.GetValue("UI.InGame.MissionInfo.StunState.Guide"));
        }

        void OnInputPress(EventParamType param)
        {
            // Presses made while no bubble is up do nothing, so they never hide a bubble shown by
            // other code.
            if (false == _isShowing)
            {
                return;
            }

            _isShowing = false;
            UI2.Tutorial.TutorialMessage.Instance.OnHideSpeechBubbleMessage();
        }
    }
}
