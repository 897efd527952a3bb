// Stands in for the Unity engine's UI: a dropdown list of options.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable, IPointerClickHandler
    {
        public class DropdownItem : MonoBehaviour, IPointerClickHandler
        {
            internal Dropdown _dropdown;
            internal int _index;

            public Text text { get; set; }

            public virtual void OnPointerClick(PointerEventData eventData)
            {
                _dropdown.OnSelectItem(_index);
            }
        }

        public class OptionData
        {
            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        private int _value;
        private GameObject _dropdownList;

        /// <summary>
        /// The hidden list that Show copies; one of its children holds the DropdownItem copied for each option.
        /// </summary>
        public RectTransform template { get; set; }

        public List<OptionData> options { get; set; } = new List<OptionData>();

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public int value
        {
            get { return _value; }
            set
            {
                int clamped = Mathf.Clamp(value, 0, options.Count - 1);
                if (clamped == _value || options.Count == 0)
                {
                    return;
                }
                // Unlike Unity, no caption is refreshed to show the newly chosen option.
                _value = clamped;
                onValueChanged.Invoke(_value);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            _value = 0;
        }

        public void AddOptions(List<string> optionList)
        {
            foreach (string option in optionList)
            {
                options.Add(new OptionData(option));
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Show();
        }

        public void Show()
        {
            if (!IsActive() || !IsInteractable() || _dropdownList != null || template == null
                || template.GetComponentInChildren<DropdownItem>(true) == null)
            {
                return;
            }
            // Only the list is made here. Unity's Show also puts a blocker behind it that closes
            // the list on a click outside.
            _dropdownList = Instantiate(template.gameObject, template.parent);
            _dropdownList.SetActive(true);
            DropdownItem itemTemplate = _dropdownList.GetComponentInChildren<DropdownItem>(true);
            for (int i = 0; i < options.Count; i++)
            {
                DropdownItem item = CreateItem(itemTemplate);
                item.transform.SetParent(itemTemplate.transform.parent, false);
                item.gameObject.SetActive(true);
                item._dropdown = this;
                item._index = i;
                if (item.text != null)
                {
                    item.text.text = options[i].text;
                }
            }
            itemTemplate.gameObject.SetActive(false);
        }

        public void Hide()
        {
            if (_dropdownList != null)
            {
                // Destroys the list at once, while Unity fades it out and destroys it after a
                // short delay.
                DestroyDropdownList(_dropdownList);
                _dropdownList = null;
            }
        }

        protected virtual DropdownItem CreateItem(DropdownItem itemTemplate)
        {
            return Instantiate(itemTemplate.gameObject).GetComponent<DropdownItem>();
        }

        protected virtual void DestroyDropdownList(GameObject dropdownList)
        {
            Destroy(dropdownList);
        }

        private void OnSelectItem(int index)
        {
            value = index;
            Hide();
        }
    }
}
