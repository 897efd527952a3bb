/*
 * Holds the title and subtitle labels that Element fills in to show a shop event badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventMark : MonoBehaviour
{
    [SerializeField]
    public Text TitleField;
    [SerializeField]
    public Text SubTitleField;
}
