// Stands in for the Unity engine's UI: the base of the controls a pointer can press.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        public Transition transition { get; set; } = Transition.ColorTint;

        public bool interactable { get; set; } = true;

        public virtual bool IsInteractable()
        {
            return interactable;
        }

        /// <summary>
        /// A press selects the control in the current event system.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (IsInteractable() && EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }
}
