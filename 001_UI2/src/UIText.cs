/*
 * Localizes a Text once at Start, using the authored text as the lookup key.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(Text))]
public class UIText : MonoBehaviour
{
	private Text textField;

	private string _key;

	private void Start()
	{
		textField = GetComponent<Text>();
		// Empty text is left as it is, with no lookup.
		if (!(textField.text == string.Empty))
		{
			if (_key == null)
			{
				_key = textField.text;
			}
			textField.text = Localizing.Instance.GetValue(_key);
		}
	}
}
