using System;
using Common.Types;
using Events;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Mission
{
    /// <summary>
    /// A mission's result: won or lost, under the title of its match type, with the gold and
    /// elixir it gave; the first tutorial shows no reward. The button runs ClickAction.
    /// </summary>
    public class MissionResult : MonoBehaviour
    {
        [SerializeField] private Text _title;
        [SerializeField] private GameObject _win;
        [SerializeField] private GameObject _lose;
        [SerializeField] private GameObject _rewards;
        [SerializeField] private Text _gold;
        [SerializeField] private Text _elixir;
        [SerializeField] private Button _okButton;

        public Action ClickAction;

        private void Awake()
        {
            _okButton.onClick.AddListener(() => ClickAction?.Invoke());
        }

        public void OnSetData(OnStageResultParam param, bool isFirstTutorial, ArenaMatchType matchType)
        {
            _title.text = Localizing.Instance.GetValue("UI.Mission.Result.Title." + matchType);
            _win.SetActive(param.IsWin);
            _lose.SetActive(!param.IsWin);

            _rewards.SetActive(!isFirstTutorial);
            _gold.text = param.Gold.ToString();
            _elixir.text = param.Elixir.ToString();
        }
    }
}
