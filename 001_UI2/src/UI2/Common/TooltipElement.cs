using UnityEngine;
using UnityEngine.UI;

namespace UI2.Common
{
    /// <summary>
    /// One stat cell of a tooltip: title, value and icon, and the next level's value when the card
    /// can be upgraded. Spacing and margin place the cells of a grid.
    /// </summary>
    public class TooltipElement : MonoBehaviour
    {
        [SerializeField]
        private Text _titleField;

        [SerializeField]
        private Text _valueField;

        [SerializeField]
        private Image _icon;

        [SerializeField]
        private GameObject _next;

        [SerializeField]
        private Text _nextValueField;

        [SerializeField]
        private Vector2 _spacing;

        [SerializeField]
        private float _leftMargin;

        public void OnSetData(string title, string value, string spriteName)
        {
            _titleField.text = title.Replace("\\n", System.Environment.NewLine);
            _valueField.text = value;

            if (_icon != null)
            {
                _icon.gameObject.SetActive(!string.IsNullOrEmpty(spriteName));
                if (!string.IsNullOrEmpty(spriteName))
                {
                    _icon.sprite = LoadAllSprite.Instance.GetCardAtlas(spriteName);
                }
            }

            if (_next != null)
            {
                _next.SetActive(false);
            }
        }

        public void OnSetNextData(string nextValue, bool isUpgradable)
        {
            _nextValueField.text = nextValue;
            _next.SetActive(isUpgradable);
        }

        public Vector2 GetSpacing()
        {
            return _spacing;
        }

        public float LeftMargin()
        {
            return _leftMargin;
        }
    }
}
