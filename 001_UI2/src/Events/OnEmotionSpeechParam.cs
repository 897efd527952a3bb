using Common.StaticData;
using Common.Types;

namespace Events
{
    public class OnEmotionSpeechParam : EventParamType
    {
        public TeamType Team;
        public EmotionStateInfo StateInfo;

        public OnEmotionSpeechParam(TeamType team, EmotionStateInfo stateInfo)
        {
            Team = team;
            StateInfo = stateInfo;
        }
    }
}
