/*
 * Displays one skill slot in the in-game skill bar: its mana cost, name, selection highlight,
 * cooldown fill and whether the player can currently afford it. OnSetInfo binds the slot to a
 * skill from the static skill table. After that, the button's click and long touch report that
 * skill's id through the assigned callbacks. The owner calls OnSetCoolTimeTurn and OnCheckDisable
 * as turns and MP change, and both do nothing while no skill is bound.
 */
using Common.StaticData.Skill;
using DG.Tweening;
using UI2.Common;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    public class SkillIcon : Icon
    {
        [SerializeField] private Text    _manaText = default;
        [SerializeField] private Image   _select = default;
        [SerializeField] private Image   _background = default;
        [SerializeField] private Image   _manaIcon = default;
        [SerializeField] private Text    _turnText = default;
        [SerializeField] private Image   _coolDownIcon = default;
        [SerializeField] private Text    _skillName = default;
        [SerializeField] public Text    Order = default;
        [SerializeField] private Image   _manaBackground = default;
        [SerializeField] private Image   _deco = default;
        [SerializeField] private Image   _lock = default;
        public System.Action<int> ClickAction;
        public System.Action<int> LongTouchAction;
        private SkillInfo _info;
        private int _level;
        
        private int _currentCoolTimeTurn;

        public SkillInfo Info
        {
            get { return _info; }
        }

        public int Level
        {
            get { return _level; }
        }        

        protected override void Start()
        {
            var button = GetComponent<ButtonController>();
            // Both handlers read _info when the touch happens, so they report whichever skill is
            // bound at that moment. With no callback assigned, the touch is ignored.
            button.OnButtonClick.AddListener(() =>
            {
                if (ClickAction == null)
                    return;
                
                ClickAction.Invoke(_info.Id);
            });
            
            button.OnLongTouch.AddListener(() =>
            {
                if (LongTouchAction == null)
                    return;
                
                LongTouchAction.Invoke(_info.Id);
            });
        }

        public void OnSetInfo(Events.OnInitRoomParam.SkillInfo info)
        {            
            _info = global::Common.StaticInfo.StaticInfoManager.Instance.SkillInfos[info.Id];
            _level = info.Level;
            
            _manaText.text       = _info.UsingCost.ToString();
            _skillName.text      = _info.Name.GetValue();

            // The name stays hidden until OnSelect shows it with the selection highlight.
            _skillName.gameObject.SetActive(false);
            
            // Skills with a nonzero owner actor get a red-orange mana background and decoration,
            // and others get a dark blue-grey. Either image may be left unassigned.
            if (_info.OwnerActorId != 0)
            {
                if (_manaBackground != null)
                    _manaBackground.color = new Color32(255, 51, 0, 255);

                if (_deco != null)
                    _deco.color = new Color32(255, 51, 0, 255);
            }
            else
            {
                if (_manaBackground != null)
                    _manaBackground.color = new Color32(50, 60, 83, 255);

                if (_deco != null)
                    _deco.color = new Color32(50, 60, 83, 255);
            }
            
            OnSet(_info.Id);

            // In mission 1 the cooldown overlay is filled completely and the lock image is shown.
            if (Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.SelectedMissionId == 1)
            {
                _coolDownIcon.fillAmount = 1;
                _lock.gameObject.SetActive(true);
            }
        }

        public void ClearInfo()
        {
            _info = null;
            _currentCoolTimeTurn = 0;

            _skillName.text = string.Empty;
            _skillName.gameObject.SetActive(false);

            OnSet(0);
        }

        public void OnSelect(bool isSelect)
        {
            _select.gameObject.SetActive(isSelect);
            _skillName.gameObject.SetActive(isSelect);
        }

        public void OnSetCoolTimeTurn(int currentCoolTimeTurn)
        {
            if (_info == null)
                return;

            // Refreshing the cooldown clears any selection highlight and re-checks affordability
            // before updating the cooldown display. Skills with no cooldown stop after that.
            _select.gameObject.SetActive(false);
            OnCheckDisable();

            if (_info.CoolTimeTurn == 0)
                return;

            _currentCoolTimeTurn = currentCoolTimeTurn;

            if (_currentCoolTimeTurn > 0)
            {
                _turnText.gameObject.transform.parent.gameObject.SetActive(true);
                _turnText.text = _currentCoolTimeTurn.ToString();
            }
            else
            {
                _turnText.gameObject.transform.parent.gameObject.SetActive(false);
            }

            // This is the fraction of the cooldown still left: for example, 2 of 4 turns gives
            // 0.5. At zero the overlay empties and the turn counter is hidden.
            _coolDownIcon.fillAmount = (_currentCoolTimeTurn / (float)_info.CoolTimeTurn);
        }

        public void OnCheckDisable()
        {
            if (_info == null)
                return;
            
            Color32 defualt = new Color32(73, 174, 255, 255);
            Color32 gray = new Color32(100, 100, 100, 255);
            // A skill is disabled only when its cost exceeds current MP, so cost 5 with 4 MP is
            // greyed out while cost 4 with 4 MP is not.
            bool isDisable = _info.UsingCost > InGameModel.Instance.Mp;
            _manaIcon.color = isDisable ? gray : defualt;
            _manaText.color = isDisable ? gray : defualt;
            OnSet(_info.Id, isDisable);
        }
    }
}
