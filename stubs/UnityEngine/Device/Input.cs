// Stand-in for the Unity engine: touch and mouse input. This machine has neither a touch
// screen nor a pointer or keyboard the game reads, so no touch, button or key is ever down.
namespace UnityEngine
{
    public static class Input
    {
        public static bool touchSupported { get { return false; } }

        public static bool touchPressureSupported { get { return false; } }

        public static int touchCount { get { return 0; } }

        public static Touch[] touches { get { return new Touch[0]; } }

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
    }
}
