/*
 * Reports whether a touch is pressed close to the device's maximum pressure, on devices that
 * support both touch and pressure.
 */
using UnityEngine;

namespace Input
{
    public static class ForceTouchController
    {
        static int _logRemainCount = 100;

        public static bool ForceTouchable
        {
            get
            {
                return UnityEngine.Input.touchSupported && UnityEngine.Input.touchPressureSupported;
            }
        }

        public static bool IsForceTouched()
        {
            if (!ForceTouchable)
            {
                return false;
            }

            for (int i = 0; i < UnityEngine.Input.touchCount; ++i)
            {
                var touch = UnityEngine.Input.GetTouch(i);
                // A maximum within 0.1 of 1 ends the whole check with false, even if a later touch
                // would pass.
                if (Mathf.Abs(1f - touch.maximumPossiblePressure) < 0.1f)
                {
                    return false;
                }

                float pressure = touch.pressure;
                float maximumPossiblePressure = touch.maximumPossiblePressure;

                // Logs one touch's values once every 100 touches checked, not on every call.
                if (--_logRemainCount <= 0)
                {
                    UnityEngine.Debug.Log($"Touch {i} pressure : {pressure}, maxPressure : {maximumPossiblePressure}");
                    _logRemainCount = 100;
                }

                // The threshold sits 0.3 below the maximum: with a maximum of 3, a pressure of 2.7
                // or more counts.
                if (pressure >= maximumPossiblePressure - 0.3f)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsForceTouched(int touchId)
        {
            // touchId is used as an index into the current touches, not as a finger ID.
            if (touchId < 0 || touchId >= UnityEngine.Input.touchCount)
            {
                return false;
            }

            Touch touch = UnityEngine.Input.GetTouch(touchId);
            return ForceTouchable && Mathf.Abs(1f - touch.maximumPossiblePressure) >= 0.1f && touch.pressure >= touch.maximumPossiblePressure - 0.3f;
        }
    }
}
