/*
 * After an optional delay, Start shows the localized text for the GetString key in the mission
 * state message, with an empty string as the first argument. The delay comes from the GetTime
 * param and defaults to 0 seconds. Init is inherited, so the params are read only when Start runs.
 */
using System;
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using UnityEngine;

namespace Mission.Conditions
{

    public class ShowMissionMessage : AbstractCondition, IStartableCondition
    {
        public ShowMissionMessage()
        {
            Type = Mission.ConditionType.OnlyFail;
        }
        
        public System.Collections.IEnumerator Start()
        {
            float delayTime = 0f;
            if (param.Exists(p => p.Type == ConditionParamType.GetTime))
            {
                delayTime = ParamParser.GetFloat(param, ConditionParamType.GetTime);
            }
            yield return new WaitForSeconds(delayTime);
            var localeKey = ParamParser.GetString(param, ConditionParamType.GetString);
            UI2.Mission.MissionStateMessage.Instance.OnSetMessage(string.Empty, Localizing.Instance.GetValue(localeKey));
        }
    }
}
