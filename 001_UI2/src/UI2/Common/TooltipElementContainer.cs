using UnityEngine;
using UnityEngine.UI;

namespace UI2.Common
{
    /// <summary>
    /// A tooltip section: its title, description and sub title over a background whose height
    /// grows with the stat cells added under it.
    /// </summary>
    public class TooltipElementContainer : MonoBehaviour
    {
        [SerializeField]
        private Text _titleField;

        [SerializeField]
        private Text _descriptionField;

        [SerializeField]
        private Text _subTitleField;

        [SerializeField]
        private GameObject _evenBackground;

        /// <summary>
        /// Returns the section's height with its texts set.
        /// </summary>
        public float OnSetData(string title, string description, string subTitle, bool isEven)
        {
            _titleField.text = title;
            _descriptionField.text = description.Replace("\\n", System.Environment.NewLine);
            _subTitleField.text = subTitle;

            if (_evenBackground != null)
            {
                _evenBackground.SetActive(isEven);
            }

            return OnGetSize().y;
        }

        public Vector2 OnGetSize()
        {
            return GetComponent<RectTransform>().sizeDelta;
        }

        /// <summary>
        /// Grows the background by size and returns its new size.
        /// </summary>
        public Vector2 OnSetAddBackgroundSize(Vector2 size)
        {
            RectTransform rect = GetComponent<RectTransform>();
            rect.sizeDelta += size;
            return rect.sizeDelta;
        }
    }
}
