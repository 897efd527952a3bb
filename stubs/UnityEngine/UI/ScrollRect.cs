// Stands in for the Unity engine's UI: a view that a drag scrolls over its content.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        public RectTransform content { get; set; }

        public bool vertical { get; set; } = true;

        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        /// <summary>
        /// 0 to 1 along the room the content has to move: x from the left end, y from the bottom
        /// end, with the content's top left at the view's top left when x is 0 and y is 1.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get
            {
                Rect view = ((RectTransform)transform).rect;
                float roomX = content.rect.width - view.width;
                float roomY = content.rect.height - view.height;
                Vector3 position = content.localPosition;
                return new Vector2(roomX > 0f ? -position.x / roomX : 0f, roomY > 0f ? 1f - position.y / roomY : 1f);
            }
        }

        /// <summary>
        /// Moves the content by the pointer's movement along the allowed axes.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content == null || !IsActive())
            {
                return;
            }
            content.localPosition += new Vector3(eventData.delta.x, vertical ? eventData.delta.y : 0f, 0f);
            onValueChanged.Invoke(normalizedPosition);
        }
    }
}
