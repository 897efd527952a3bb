/*
 * Invokes OnHide and then deactivates its own object on any frame while the left mouse button is
 * held.
 */
using UnityEngine;
using UnityEngine.Events;

public class TouchClose : MonoBehaviour
{
	public class OnHideEvent : UnityEvent
	{
	}

	public OnHideEvent OnHide = new OnHideEvent();

	private void Update()
	{
		if (base.gameObject.activeSelf && UnityEngine.Input.GetMouseButton(0))
		{
			OnHide.Invoke();
			base.gameObject.SetActive(false);
		}
	}
}
