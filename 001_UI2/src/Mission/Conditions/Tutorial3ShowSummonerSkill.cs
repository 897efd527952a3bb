using System.Collections;
using Events;
using Input;
using UI2.Tutorial;

namespace Mission.Conditions
{
    /// <summary>
    /// Brings our summoner's skill into the skill bar and points at it with a direction message,
    /// with input blocked; clears when the message closes.
    /// </summary>
    public class Tutorial3ShowSummonerSkill : AbstractCondition, IStartableCondition
    {
        public IEnumerator Start()
        {
            EventSystem.Instance.SendMessage(EventAttributeType.OnSummonerSkillExplain, new EventParamType());

            UIRaycaster.Instance.ForceBlock = true;
            TutorialMessage.Instance.OnShowHideSummonerSkill(true);
            TutorialMessage.Instance.OnShowSelectSkill(0);
            yield return TutorialMessage.Instance.OnShowDirectionMessage(Localizing.Instance.GetValue("UI.InGame.MissionInfo.SummonerSkill.Guide"));

            TutorialMessage.Instance.OnHideSelectSkill();
            UIRaycaster.Instance.ForceBlock = false;
            OnClearCondition?.Invoke(this);
        }
    }
}
