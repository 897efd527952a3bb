using UI2.Common;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    /// <summary>
    /// The summoner's MP gauge, with a preview of the MP left once the toggled skills are paid and
    /// of the MP the next turn adds.
    /// </summary>
    public class ManaGauge : ProgressBar
    {
        [SerializeField] private Text _value;
        [SerializeField] private Image _prevProgressBar;
        [SerializeField] private Text _addValue;
        [SerializeField] private GameObject _rageMode;

        public void OnSetValue(int value, int max)
        {
            OnChangeValue(value, max);
            _value.text = value.ToString();
            _prevProgressBar.fillAmount = _progressBar.fillAmount;
            _addValue.gameObject.SetActive(false);
        }

        /// <summary>
        /// For example, 6 of 10 MP with a cost of 4 toggled leaves the preview at 0.2.
        /// </summary>
        public void OnSetPrev(int cost)
        {
            _prevProgressBar.fillAmount = (float)(Value - cost) / Max;
        }

        public void OnSetAddValue()
        {
            _addValue.text = "+" + InGameModel.Instance.AddTurnMp;
            _addValue.gameObject.SetActive(true);
        }

        public void OnSetRageModeMana()
        {
            _rageMode.SetActive(true);
        }
    }
}
