/*
 * Builds one numbered button per deck in DeckModel's list by cloning a template into a grid, and
 * reports the clicked deck number through OnButtonClick.
 */
using UI2.Lobby.Deck;
using UnityEngine;
using UnityEngine.UI;

public class CopyMessageBox : MonoBehaviour
{
    [SerializeField]
    private UIButton _indexButton;

    [SerializeField]
    private GridLayoutGroup _group;

    public OnButtonClickEvent OnButtonClick = new OnButtonClickEvent();

    private void Start()
    {
        var list = DeckModel.Instance.DeckList;
        int count = list.Count;

        for (int i = 0; i < count; i++)
        {
            // Copying to a local inside the loop gives each click lambda its own deck number
            // rather than a shared loop value.
            int deckNo = list[i].DeckNo;
            GameObject item = Instantiate(_indexButton.gameObject, _group.transform);
            item.SetActive(true);
            item.transform.Find("Text").GetComponent<Text>().text = deckNo.ToString();
            UIButton button = item.GetComponent<UIButton>();
            button.SelectObj = item.transform.Find("Select").gameObject;
            button.IntData = deckNo;
            button.onClick.AddListener(() => { OnButtonClick.Invoke(deckNo);});
        }
    }

    public class OnButtonClickEvent : UnityEngine.Events.UnityEvent<int>
    {
    }
}
