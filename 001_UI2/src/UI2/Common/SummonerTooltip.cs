using UI2.Lobby.Deck;
using UI2.Lobby.Models;
using UnityEngine;

namespace UI2.Common
{
    /// <summary>
    /// Popup for a summoner card: the summoner skill's tooltip shown inside it, whose use button
    /// acts on the summoner's card. Closing the inner tooltip destroys this popup with it.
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
            SummonerModel summoner = DeckModel.Instance.GetSummoner(id);

            _skillTooltip.OnUseButtonClick += skillId => OnUseButtonClick(_summonerId);
            _skillTooltip.OnShow(summoner.SummonerSkillId);
        }
    }
}
