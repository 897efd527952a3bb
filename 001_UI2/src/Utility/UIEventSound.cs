/*
 * Plays one configured UI sound when a chosen pointer event reaches this object. The sound paths
 * are read from StaticInfoManager's SoundInfo into a static dictionary that all instances share.
 * It is filled on the first Start that finds SoundInfo available. Only the click, down, enter,
 * exit and up handlers can play anything, and each one acts only when _triggerType names its own
 * event. The other handlers are empty virtual methods that a subclass can override.
 */
namespace Utility
{
	using Common.StaticInfo;
	using Effect;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.EventSystems;

	/// <summary>
	/// UI 이벤트사운드.
	/// </summary>
	public class UIEventSound : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler,
		IPointerClickHandler, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler,
		IScrollHandler, IUpdateSelectedHandler, ISelectHandler, IDeselectHandler, IMoveHandler, ISubmitHandler, ICancelHandler 
	{
		public enum SoundType
		{
			CommonButtonDown, // 버튼 클릭 시
			CommonPopupShow, // 팝업 등장 시
			CommonPopupHide, // 팝업 사라질 때
			CommonPageSlide, // 페이지 넘어갈 때
		}

		/// <summary>
		/// Stays null until some instance starts while SoundInfo is loaded. An instance that starts
		/// earlier leaves it null, and a later Start tries again.
		/// </summary>
		private static Dictionary<SoundType, string> soundPaths;

		[SerializeField]
		private SoundType _soundType;

		/// <summary>
		/// Chooses which of the five sound-playing handlers responds. Any other EventTriggerType,
		/// such as Drag, leaves the component silent.
		/// </summary>
		[SerializeField]
		private EventTriggerType _triggerType;

		private void Start()
		{
			// The fill runs only while soundPaths is null, so later instances reuse the first
			// one's entries and Add never meets a duplicate key.
			if (soundPaths == null && StaticInfoManager.Instance?.SoundInfo != null)
			{
				soundPaths = new Dictionary<SoundType, string>();

				soundPaths.Add(SoundType.CommonButtonDown, StaticInfoManager.Instance.SoundInfo.CommonButtonSfxPath);
				soundPaths.Add(SoundType.CommonPopupShow, StaticInfoManager.Instance.SoundInfo.CommonPopupShowSfxPath);
				soundPaths.Add(SoundType.CommonPopupHide, StaticInfoManager.Instance.SoundInfo.CommonPopupHideSfxPath);
				soundPaths.Add(SoundType.CommonPageSlide, StaticInfoManager.Instance.SoundInfo.CommonPageSlideSfxPath);
			}
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		public virtual void OnCancel(BaseEventData eventData)
		{
		}

		public virtual void OnDeselect(BaseEventData eventData)
		{
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
		}

		public virtual void OnDrop(PointerEventData eventData)
		{
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
		}

		public virtual void OnMove(AxisEventData eventData)
		{
		}

		/// <summary>
		/// The trigger guard and the lookup below are repeated in the other four pointer handlers.
		/// Nothing plays while soundPaths is still null.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (_triggerType != EventTriggerType.PointerClick)
			{
				return;
			}

			if (soundPaths != null && soundPaths.ContainsKey(_soundType))
			{
				// The stored path is passed exactly as SoundInfo supplied it, even if that value
				// is null or empty.
				EffectManager.Instance.PlayUISound(soundPaths[_soundType]);
			}
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (_triggerType != EventTriggerType.PointerDown)
			{
				return;
			}

			if (soundPaths != null && soundPaths.ContainsKey(_soundType))
			{
				EffectManager.Instance.PlayUISound(soundPaths[_soundType]);
			}
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			if (_triggerType != EventTriggerType.PointerEnter)
			{
				return;
			}

			if (soundPaths != null && soundPaths.ContainsKey(_soundType))
			{
				EffectManager.Instance.PlayUISound(soundPaths[_soundType]);
			}
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
			if (_triggerType != EventTriggerType.PointerExit)
			{
				return;
			}

			if (soundPaths != null && soundPaths.ContainsKey(_soundType))
			{
				EffectManager.Instance.PlayUISound(soundPaths[_soundType]);
			}
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (_triggerType != EventTriggerType.PointerUp)
			{
				return;
			}

			if (soundPaths != null && soundPaths.ContainsKey(_soundType))
			{
				EffectManager.Instance.PlayUISound(soundPaths[_soundType]);
			}
		}

		public virtual void OnScroll(PointerEventData eventData)
		{
		}

		public virtual void OnSelect(BaseEventData eventData)
		{
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
		}

		public virtual void OnUpdateSelected(BaseEventData eventData)
		{
		}
	}
}
