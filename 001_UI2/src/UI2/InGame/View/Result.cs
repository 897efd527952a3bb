using System;
using System.Collections.Generic;
using Events;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    /// <summary>
    /// A match's result: won or lost, the rating change, the gold and elixir it gave. Its reward
    /// motion starts on the first frame, once the view has handed over the elixir icons. The
    /// button runs ClickAction.
    /// </summary>
    public class Result : MonoBehaviour
    {
        [SerializeField] private GameObject _win;
        [SerializeField] private GameObject _lose;
        [SerializeField] private Text _eloDelta;
        [SerializeField] private Text _gold;
        [SerializeField] private Text _elixir;
        [SerializeField] private Button _okButton;
        [SerializeField] private List<Transform> _elixirIconsPos;

        public Action ClickAction;

        private void Awake()
        {
            _okButton.onClick.AddListener(() => ClickAction?.Invoke());
        }

        private void Start()
        {
            var motion = GetComponent<ResultMotion>();
            motion.ElixirIconsPos = _elixirIconsPos;
            motion.OnShowRewards();
        }

        public void OnSetData(OnStageResultParam param)
        {
            _win.SetActive(param.IsWin);
            _lose.SetActive(!param.IsWin);
            _eloDelta.text = param.EloDelta > 0 ? "+" + param.EloDelta : param.EloDelta.ToString();
            _gold.text = param.Gold.ToString();
            _elixir.text = param.Elixir.ToString();
        }
    }
}
