using UnityEngine.EventSystems;

namespace AiUnity.Common.LogUI.Scripts
{
    // A custom event interface to handle changes to a button's state
    public interface IButtonStateChange : IEventSystemHandler
    {
        void ButtonStateChange(ButtonState buttonState);
    }

    /// <summary>
    /// Single-bit values so states combine with bitwise OR; for example, Pressed | Highlighted is
    /// 3.
    /// </summary>
    public enum ButtonState
    {
        Pressed = 1 << 0,
        Highlighted = 1 << 1,
        Disabled = 1 << 2
    }
}
