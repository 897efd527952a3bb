using System;
using System.Collections.Generic;
using Common.StaticInfo;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    /// <summary>
    /// The summoner's emotion buttons, in the order of the summoner's emotions. A button reports
    /// its index through ClickAction and the close button reports -1.
    /// </summary>
    public class EmotionMenu : MonoBehaviour
    {
        [SerializeField] private List<Button> _buttons;
        [SerializeField] private Button _closeButton;
        [SerializeField] private GameObject _off;

        public Action<int> ClickAction;

        private void Awake()
        {
            for (int i = 0; i < _buttons.Count; i++)
            {
                int index = i;
                _buttons[i].onClick.AddListener(() => ClickAction?.Invoke(index));
            }

            _closeButton.onClick.AddListener(() => ClickAction?.Invoke(-1));
        }

        public void OnInit(int summonerId)
        {
            var states = StaticInfoManager.Instance.EmotionInfos[summonerId].States;
            for (int i = 0; i < _buttons.Count; i++)
                _buttons[i].gameObject.SetActive(i < states.Count);
        }

        public void OnSetState(bool isOn)
        {
            _off.SetActive(!isOn);
        }
    }
}
