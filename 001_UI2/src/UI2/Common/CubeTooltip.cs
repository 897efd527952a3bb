/*
 * Shows what a cube grade contains, through one lazily created popup. OnShow picks an arena level,
 * which is either the cubeLevel passed in or the player's orb level raised to at least 1. It sets
 * the header and looks up the OrbInfo for that arena and grade. It then fills the total and the
 * rare, epic and legendary counts, hides the rows with no count, and places the grade's icon.
 * Close unregisters the back handler and destroys the popup, and OnDestroy clears the static so
 * the next access builds a fresh one.
 */
using System.Collections.Generic;
using Common;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Common
{
    public class CubeTooltip : PopupController
    {
        [SerializeField]
        private Text _nameField;

        [SerializeField]
        private Text _mysticOrbLevelField;

        [SerializeField]
        private Transform _iconContainer;

        [SerializeField]
        private GameObject _rareNumber;

        [SerializeField]
        private GameObject _epicNumber;
        
        [SerializeField]
        private GameObject _legendNumber;
     
        [SerializeField]
        private Text _totalTextField;
        
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _background;

        static CubeTooltip _instance;
        
        /// <summary>
        /// The prefab is loaded and instantiated on first access, and again after a previous
        /// instance has been destroyed.
        /// </summary>
        public static CubeTooltip Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = Instantiate(BundleManager.Load<GameObject>("ui2/common:CubeTooltip"));
                    _instance = go.GetComponent<CubeTooltip>();
                }
                return _instance;
            }
        }

        public void OnShow(ConsumeGrade grade, int cubeLevel = 0)
        {
            GameManager.Instance.BackButtonController.OnAddBack(Close);

            int arenaPoint = LobbyModel.Instance.ArenaPoint;
            int arenaLevel = LobbyModel.Instance.MysticOrbLevel;

            // An orb level of 0 is treated as arena 1.
            if (arenaLevel == 0)
            {
                arenaLevel = 1;
            }

            // An explicit cubeLevel overrides the player's level and always uses the arena title
            // format.
            if (cubeLevel != 0)
            {
                arenaLevel = cubeLevel;
                _mysticOrbLevelField.text = string.Format(Localizing.Instance.GetValue("UI.Craft.Arenainfo.Title"), arenaLevel.ToString());
            }
            else
            {
                // Without an explicit level, a Common tier league grade shows the arena title. Any
                // other grade shows that grade's localized name, e.g. the key
                // "UI.TierLeagueInfo.Grade." plus the grade name.
                var tierLeagueGrade = StaticInfoManager.Instance.GetTierLeagueGrade(arenaPoint);
                if (tierLeagueGrade == ConsumeGrade.Common)
                {
                    _mysticOrbLevelField.text = string.Format(Localizing.Instance.GetValue("UI.Craft.Arenainfo.Title"), arenaLevel.ToString());
                }
                else
                {
                    _mysticOrbLevelField.text = Localizing.Instance.GetValue("UI.TierLeagueInfo.Grade." + tierLeagueGrade);
                }
            }

            CubeUIInfo cubeUiInfo = StaticInfoManager.Instance.CubeUIInfos[grade];

            var orbList = StaticInfoManager.Instance.OrbInfos.GetList();
            var filterList = new List<OrbInfo>();

            // Orb infos are first narrowed to the chosen arena, and the first entry matching the
            // cube grade is then used.
            foreach (var item in orbList)
            {
                if (item.Arena == arenaLevel)
                {
                    filterList.Add(item);
                }
            }

            _nameField.text = cubeUiInfo.Name.GetValue();

            var orbInfo = filterList.Find(x => x.ConsumeGrade == grade);
            _totalTextField.text = "x" + orbInfo.TotalNumCard.ToString();

            // Count text is written only for positive counts; rows with zero are hidden below
            // instead.
            if (orbInfo.RareCount > 0)
            {
                _rareNumber.transform.Find("Number").GetComponent<Text>().text = "x" + orbInfo.RareCount.ToString();
            }

            if (orbInfo.EpicCount > 0)
            {
                _epicNumber.transform.Find("Number").GetComponent<Text>().text = "x" + orbInfo.EpicCount.ToString();
            }
            
            if (orbInfo.LegendaryCount > 0)
            {
                _legendNumber.transform.Find("Number").GetComponent<Text>().text = "x" + orbInfo.LegendaryCount.ToString();
            }

            _rareNumber.SetActive(orbInfo.RareCount > 0);
            _epicNumber.SetActive(orbInfo.EpicCount > 0);
            _legendNumber.SetActive(orbInfo.LegendaryCount > 0);
            
            // The icon prefab is picked by the grade's enum name from the craft bundle and
            // centered in the container.
            var icon = Instantiate(BundleManager.Load<GameObject>("ui2/craft:" + grade.ToString()), _iconContainer, false);
            icon.transform.localPosition = Vector3.zero;
            _closeButton.onClick.AddListener(Close);
            _background.onClick.AddListener(Close);
        }

        private void Close()
        {
            GameManager.Instance.BackButtonController.OnRemoveBack(Close);
            Destroy(gameObject);
        }

        private void OnDestroy()
        {
            // Clearing the static lets Instance recreate the popup after Close destroys it.
            _instance = null;
        }
    }
}
