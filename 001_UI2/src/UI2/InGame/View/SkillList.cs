/*
 * Builds and drives the in-game skill bar. It creates one SkillIcon per skill, tracks which skills
 * the player has selected and in what order, and keeps a running total of their mana cost.
 * _skillIcon and _orders are parallel lists filled together in OnSetList, so an icon's index also
 * locates its order badge. OnToggleSkill adds or removes selections and renumbers the badges.
 * OnSkillActive later clears selections as skills are activated, playing each badge's exit
 * animation.
 */
using System.Collections.Generic;
using UI2.InGame.View;
using UnityEngine;
using UnityEngine.UI;
using Common.StaticInfo;
using Common.Types;
using Common.StaticData.Skill;
using Utility;
using Effect;
using System.Collections;

namespace UI2.InGame.View
{
    public class SkillList : MonoBehaviour
    {
        [SerializeField]
        private SkillIcon _skillIconElement = default;

        [SerializeField]
        private GameObject _order;

        [SerializeField]
        private GridLayoutGroup _grid = default;

        /// <summary>
        /// This is the sum of UsingCost over the currently raised icons: each select adds and each
        /// deselect or activation subtracts.
        /// </summary>
        private int _useMp;
        /// <summary>
        /// This is the vertical offset, in local units, by which a selected icon is raised above
        /// the row, and deselection lowers it by the same amount.
        /// </summary>
        private int _selectedPosY = 15;
        private List<SkillIcon> _selectSkills = new List<SkillIcon>();
        private List<SkillIcon> _skillIcon = new List<SkillIcon>();
        private List<Text> _orders = new List<Text>();

        private void Awake()
        {
            _grid.useGUILayout = false;
            _order.SetActive(false);
        }

        public SkillIcon GetIcon(int id)
        {
            return _skillIcon.Find(icon => icon.Info.Id == id);
        }

        public void OnSetList(List<Events.OnInitRoomParam.SkillInfo> infos, System.Action<int> action, System.Action<int> longTouchAction)
        {
            // Previous icons and badges are destroyed before rebuilding, so calling this again
            // replaces the bar rather than appending to it.
            for (int ii = 0; ii < _skillIcon.Count; ii++)
                Destroy(_skillIcon[ii].gameObject);
            _skillIcon.Clear();

            for (int ii = 0; ii < _orders.Count; ii++)
                Destroy(_orders[ii].gameObject);
            _orders.Clear();

            for (int i = 0; i < infos.Count; ++i)
            {
                GameObject gameObject = Instantiate(_skillIconElement.gameObject, _grid.gameObject.transform, false);
                SkillIcon skillIcon = gameObject.GetComponent<SkillIcon>();
                gameObject.SetActive(true);

                if (i < infos.Count)
                {
                    skillIcon.OnSetInfo(infos[i]);
                    // Each new icon forwards its skill id to the click and long-touch callbacks
                    // passed to this call.
                    skillIcon.ClickAction += action;
                    skillIcon.LongTouchAction += longTouchAction;
                    _orders.Add(skillIcon.Order);
                }
                else
                {
                    skillIcon.ClearInfo();
                    skillIcon.ClickAction = null;
                    skillIcon.LongTouchAction = null;
                }

                _skillIcon.Add(skillIcon);
            }
        }

        public void OnToggleSkill(int id, ToggleSkillResult result, List<int> toggledSkillIds, bool instant = false)
        {
            SkillIcon icon = _skillIcon.Find(x => x.Info.Id == id);

            if (icon == null)
            {
                return;
            }

            switch (result)
            {
                case ToggleSkillResult.Select:
                    {
                        SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(
                            StaticInfoManager.Instance.SoundInfo.SkillActiveButtonSfxPath);

                        // Selection moves the icon up by _selectedPosY and adds its cost. With
                        // instant set, the icon is raised and counted but not added to the ordered
                        // selection, so it gets no order badge.
                        icon.transform.localPosition += new Vector3(0, _selectedPosY, 0);
                        icon.OnSelect(true);
                        _useMp += icon.Info.UsingCost;

                        if (!instant)
                        {
                            _selectSkills.Add(icon);
                            OnSetOrder();
                        }
                    }
                    break;

                case ToggleSkillResult.Deselect:
                    {
                        SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(
                            StaticInfoManager.Instance.SoundInfo.SkillInactiveButtonSfxPath);

                        icon.transform.localPosition += new Vector3(0, -_selectedPosY, 0);
                        icon.OnSelect(false);
                        _useMp -= icon.Info.UsingCost;

                        // This mirrors selection: the icon is lowered and its cost subtracted, and
                        // unless instant is set it is dropped from the order and the remaining
                        // badges are renumbered.
                        if (!instant)
                        {
                            _selectSkills.Remove(icon);
                            OnSetOrder();
                        }
                    }
                    break;

                case ToggleSkillResult.Instant:
                    break;
            }
        }

        private void OnSetOrder()
        {
            // All badges are hidden, then shown again only for selected skills, numbered from 1 in
            // selection order. Selecting A then C shows 1 and 2, and deselecting A leaves C
            // showing 1.
            for (int i = 0; i < _orders.Count; ++i)
            {
                _orders[i].gameObject.transform.parent.gameObject.SetActive(false);
            }

            if (_selectSkills == null)
                return;

            for (int i = 0; i < _selectSkills.Count; ++i)
            {
                var index = _skillIcon.IndexOf(_selectSkills[i]);

                _orders[index].gameObject.transform.parent.gameObject.SetActive(true);
                _orders[index].text = (i + 1).ToString();
            }
        }

        public void OnSkillCoolTimeChange(int id, int coolTime)
        {
            var icon = _skillIcon.Find(x => x.Info.Id == id);

            if (icon == null)
                return;

            icon.OnSetCoolTimeTurn(coolTime);
        }

        public void OnCheckMp()
        {
            for (int i = 0; i < _skillIcon.Count; ++i)
            {
                _skillIcon[i].OnCheckDisable();
            }
        }

        public int GetActiveSkillUsingCost()
        {
            return _useMp;
        }

        public SkillIcon GetSkillIcon(int id)
        {
            return _skillIcon.Find(x => x.Info.Id == id);
        }

        public void OnSkillActive(List<int> ids)
        {
            for (int ii = 0; ii < ids.Count; ii++)
            {
                OnSkillActive(ids[ii]);
            }
        }

        public void OnSkillActive(int id)
        {
            var icon = _skillIcon.Find(x => x.Info.Id == id);
            if (icon == null)
                return;

            var index = _skillIcon.IndexOf(icon);

            // The badge's exit animation is delayed 0.1 s per slot position, so the icon at index
            // 2 plays it after 0.2 s, staggering the effect across the bar.
            Animator animator = _orders[index].transform.parent.gameObject.GetComponent<Animator>();
            CoroutineManager.StartCoroutine(OnShowOut(0.1f * index, animator));

            icon.transform.localPosition += new Vector3(0, -_selectedPosY, 0);
            icon.OnSelect(false);
            _useMp -= icon.Info.UsingCost;
            // The skill is removed from the selection without calling OnSetOrder, so the remaining
            // badges keep their numbers.
            _selectSkills.Remove(icon);
        }

        private IEnumerator OnShowOut(float duration, Animator ani)
        {
            yield return new WaitForSeconds(duration);
            ani.Play("SkillOrder_Shot");
        }

        public void OnShowHideSummonrSkillFromTutorialMessage(bool isShow)
        {
            // Shows or hides the first icon of the bar. While the bar is still empty, it waits one
            // second and tries again, repeating until icons exist.
            if(_skillIcon.Count > 0)
            {
                _skillIcon[0].gameObject.SetActive(isShow);
            }
            else
            {
                CoroutineManager.StartCoroutine(OnRetryOnShowHideSummonrSkillFromTutorialMessage(isShow));
            }
        }

        private IEnumerator OnRetryOnShowHideSummonrSkillFromTutorialMessage(bool isShow)
        {
            yield return new WaitForSeconds(1.0f);
            OnShowHideSummonrSkillFromTutorialMessage(isShow);
        }
    }
}
