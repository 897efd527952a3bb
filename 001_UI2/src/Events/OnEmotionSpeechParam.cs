/*
 * Event payload pairing a team with an EmotionInfo.StateInfo for that team's emotion speech.
 */
using Common.StaticData;
using Common.Types;

namespace Events
{
    public class OnEmotionSpeechParam : EventParamType
    {
        public TeamType Team;
        public EmotionInfo.StateInfo StateInfo;

        public OnEmotionSpeechParam(TeamType team, EmotionInfo.StateInfo stateInfo)
        {
            Team = team;
            StateInfo = stateInfo;
        }
    }
}
