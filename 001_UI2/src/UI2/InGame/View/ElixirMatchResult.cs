using System;
using Events;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    /// <summary>
    /// An elixir match's result: won or lost, both players' names and the elixir and gold it
    /// gave. The button runs ClickAction.
    /// </summary>
    public class ElixirMatchResult : MonoBehaviour
    {
        [SerializeField] private GameObject _win;
        [SerializeField] private GameObject _lose;
        [SerializeField] private Text _blueName;
        [SerializeField] private Text _redName;
        [SerializeField] private Text _elixir;
        [SerializeField] private Text _gold;
        [SerializeField] private Button _okButton;

        public Action ClickAction;

        private void Awake()
        {
            _okButton.onClick.AddListener(() => ClickAction?.Invoke());
        }

        public void OnSetData(OnStageResultParam param, OnArenaMatchResultParam.TeamInfo blueTeam, OnArenaMatchResultParam.TeamInfo redTeam)
        {
            _win.SetActive(param.IsWin);
            _lose.SetActive(!param.IsWin);
            _blueName.text = blueTeam.Name;
            _redName.text = redTeam.Name;
            _elixir.text = param.Elixir.ToString();
            _gold.text = param.Gold.ToString();
        }
    }
}
