// Stands in for the Unity engine's UI: a slider holding a value between its bounds.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float _value;

        public float maxValue { get; set; } = 1f;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get { return _value; }
            set
            {
                float clamped = Mathf.Clamp(value, 0f, maxValue);
                if (_value == clamped)
                {
                    return;
                }
                _value = clamped;
                onValueChanged.Invoke(_value);
            }
        }
    }
}
