/*
 * A button that plays press and release clips from an animator controller loaded from a bundle in
 * place of Selectable's own transitions. It adds down and up events, an optional highlight object
 * and free int and string payload fields.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(Animator))]
public class UIButton : Button
{
	public class OnButtonUpEvent : UnityEvent
	{
	}

	public class OnDownEvent : UnityEvent
	{
	}

	public enum ColorType
	{
		Red,
		Blue,
		Green,
		Gray
	}

	public GameObject SelectObj;

	public int IntData;

	public string StringData;

	private Animator ani;

	public OnButtonUpEvent OnButtonUp = new OnButtonUpEvent();

	public OnDownEvent OnButtonDown = new OnDownEvent();

	/// <summary>
	/// Gray has no case of its own and falls to the default dark gray.
	/// </summary>
	public static Color32 GetUIButtonColor(ColorType type)
	{
		Color32 result;
		switch (type)
		{
		default:
			result = new Color32(81, 81, 81, byte.MaxValue);
			break;
		case ColorType.Red:
			result = new Color32(231, 0, 0, byte.MaxValue);
			break;
		case ColorType.Blue:
			result = new Color32(0, 120, byte.MaxValue, byte.MaxValue);
			break;
		case ColorType.Green:
			result = new Color32(0, 171, 91, byte.MaxValue);
			break;
		}
		return result;
	}

	protected override void Start()
	{
		ani = GetComponent<Animator>();
		ani.enabled = true;
		ani.runtimeAnimatorController = BundleManager.Load<RuntimeAnimatorController>("ui/animation:Button");
		// Turning off the built-in transition stops it from competing with the animator clips.
		base.transition = Selectable.Transition.None;
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		// Pointer events can arrive before Start has assigned the animator.
		if (ani != null)
		{
			ani.Play("ButtonPressAni");
		}
		OnButtonDown.Invoke();
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		if (ani != null)
		{
			ani.Play("ButtonReleaseAni");
		}
		// A release that ends a drag does not raise OnButtonUp, so dragging across the button does
		// not count as a click.
		if (!eventData.dragging)
		{
			OnButtonUp.Invoke();
		}
	}

	public void OnSelected()
	{
		if (SelectObj != null)
		{
			SelectObj.SetActive(true);
		}
	}

	public void OnDeselect()
	{
		if (SelectObj != null)
		{
			SelectObj.SetActive(false);
		}
	}

	/// <summary>
	/// This uses the animator that Start assigns, so it has to be called after Start.
	/// </summary>
	public void OnUseAni(bool isUse = true)
	{
		ani.enabled = isUse;
	}
}
