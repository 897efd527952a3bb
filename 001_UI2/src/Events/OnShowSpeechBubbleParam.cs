/*
 * Event payload for a speech bubble from a skill or a summoner action, with an info id, the team
 * side, and optional speech and action texts.
 */
namespace Events
{
    public class OnShowSpeechBubbleParam : EventParamType
    {
        public enum SpeechType
        {
            Skill,
            SummonerAction,
        }

        public SpeechType Type;
        public int InfoId;
        public bool IsMyTeam;
        public string SpeechText;
        public string ActionMessage;

        /// <summary>
        /// Both texts default to null, so callers may pass only type, id and side.
        /// </summary>
        public OnShowSpeechBubbleParam(SpeechType type, int infoId, bool isMyTeam, string speechText = null, string actionMessage = null)
        {
            Type = type;
            InfoId = infoId;
            IsMyTeam = isMyTeam;
            SpeechText = speechText;
            ActionMessage = actionMessage;
        }
    }
}
