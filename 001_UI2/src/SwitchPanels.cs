/*
 * Listens to the Toggle on this GameObject: switching it on shows Menu and hides Panel, switching
 * it off does the reverse.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI; 

public class SwitchPanels : MonoBehaviour
{ 
	public GameObject Menu;

	public GameObject Panel;

	private void Awake()
	{
		var toggle = GetComponent<Toggle>();
		toggle.onValueChanged.AddListener(OnToggleClick);
	}

	public void OnToggleClick(bool isActive)
	{ 
		Menu.SetActive(isActive);

		Panel.SetActive(!isActive);
	}
}
