/*
 * Holds references to a background RectTransform, three text fields and a container object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpElementContainer : MonoBehaviour
{
	public RectTransform BackgroundRt;
	public Text NameField;
	public Text TitleField;
	public Text DescField;
	public GameObject Container;
}
