/*
 * A dropdown that fills each option's "Desc" child from a list supplied through OnSetDesc. It
 * matches strings to options by creation order and restarts the count whenever the opened list is
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class DescDropdown : UnityEngine.UI.Dropdown
{
    private List<string> _message;
    private List<DropdownItem> _itemLists = new List<DropdownItem>();

    protected override DropdownItem CreateItem(DropdownItem itemTemplate)
    {
        _itemLists.Add(itemTemplate);
        if(_message != null)
        {
            var text = itemTemplate.gameObject.transform.Find("Desc").GetComponent<UnityEngine.UI.Text>();
            if(text != null)
            {
                // The nth created item takes the nth string, because _itemLists counts items made
                // since the list last opened.
                text.text = _message[_itemLists.Count - 1];
            }
        }

        return base.CreateItem(itemTemplate);
    }

    protected override void DestroyDropdownList(GameObject dropdownList)
    {
        // Clearing here makes the next opening start again from the first description.
        _itemLists.Clear();
        base.DestroyDropdownList(dropdownList);
    }

    public void OnSetDesc(List<string> message)
    {
        _message = message;
    }
}
