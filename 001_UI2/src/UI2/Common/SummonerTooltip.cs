using UI2.Lobby.Deck;
using UI2.Lobby.Models;
using UnityEngine;

namespace UI2.Common
{
    /// <summary>
    /// Popup for a summoner card: the summoner skill's tooltip shown inside it, whose use button
    /// acts on the summoner's card and whose upgrade asks the lobby for the skill's level-up.
    /// Closing the inner tooltip destroys this popup with it.
    /// </summary>
    public class SummonerTooltip : MonoBehaviour
    {
        [SerializeField]
        private SkillTooltip _skillTooltip;

        public System.Action<int> OnUseButtonClick;

        private int _summonerId;

        public void OnShow(int id)
        {
            _summonerId = id;
            _skillTooltip.OnUseButtonClick += skillId => OnUseButtonClick(_summonerId);
            _skillTooltip.OnRequestUpgrade.AddListener(FindObjectOfType<LobbyHandler>().LevelUpSummonerSkill);
            OnSetSkillInfo(false);
        }

        /// <summary>
        /// Shows the summoner skill at its level now; with isHideNextLevel, without the next
        /// level and the buttons.
        /// </summary>
        public void OnSetSkillInfo(bool isHideNextLevel)
        {
            SummonerModel summoner = DeckModel.Instance.GetSummoner(_summonerId);
            if (isHideNextLevel)
            {
                _skillTooltip.OnShowLevelInfo(summoner.SummonerSkillId, DeckModel.Instance.GetSkill(summoner.SummonerSkillId).Level);
            }
            else
            {
                _skillTooltip.OnShow(summoner.SummonerSkillId);
            }
        }
    }
}
