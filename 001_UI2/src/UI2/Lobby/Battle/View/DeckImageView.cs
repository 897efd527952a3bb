using System.Collections.Generic;
using DynamicInfo;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Lobby.Battle.View
{
    /// <summary>
    /// The current deck drawn on the battle screen: one image for each monster slot, in slot order.
    /// </summary>
    public class DeckImageView : MonoBehaviour
    {
        private const int MonsterStartSlot = 2;

        [SerializeField]
        private List<Image> _monsterImages;

        public void Init()
        {
            Dictionary<int, int> slotData = MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().SlotData;
            for (int i = 0; i < _monsterImages.Count; i++)
            {
                int id;
                bool hasMonster = slotData.TryGetValue(MonsterStartSlot + i, out id) && id != 0;
                _monsterImages[i].gameObject.SetActive(hasMonster);
                if (hasMonster)
                {
                    _monsterImages[i].sprite = LoadAllSprite.Instance.GetMonsterOrSkillAtlas(id);
                }
            }
        }
    }
}
