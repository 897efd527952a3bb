// Stand-in for the Unity engine: touch, mouse and key input. This machine has no touch screen,
// pointer or keyboard that the game reads; the caller that plays the device (a test, or a
// program that drives the game) presses, moves and releases them between frames, and they are
// reported as the engine does, frame by frame. A desktop player: no touch is ever down.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<int> _heldButtons = new HashSet<int>();
        private static readonly Dictionary<int, int> _buttonDownFrames = new Dictionary<int, int>();
        private static readonly Dictionary<int, int> _buttonUpFrames = new Dictionary<int, int>();
        private static readonly Dictionary<KeyCode, int> _keyDownFrames = new Dictionary<KeyCode, int>();

        public static bool touchSupported { get { return false; } }

        public static bool touchPressureSupported { get { return false; } }

        public static int touchCount { get { return 0; } }

        public static Touch[] touches { get { return new Touch[0]; } }

        /// <summary>
        /// Where the pointer is, in screen pixels from the bottom left; the device moves it.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButton(int button) { return _heldButtons.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return InNextFrame(_buttonDownFrames, button); }
        public static bool GetMouseButtonUp(int button) { return InNextFrame(_buttonUpFrames, button); }
        public static bool GetKeyDown(KeyCode key) { return InNextFrame(_keyDownFrames, key); }

        /// <summary>
        /// The device presses a mouse button: down in the next frame, held until released.
        /// </summary>
        public static void PressMouseButton(int button)
        {
            _heldButtons.Add(button);
            _buttonDownFrames[button] = Time.frameCount;
        }

        /// <summary>
        /// The device lets a mouse button go: up in the next frame.
        /// </summary>
        public static void ReleaseMouseButton(int button)
        {
            _heldButtons.Remove(button);
            _buttonUpFrames[button] = Time.frameCount;
        }

        /// <summary>
        /// The device presses a key and lets it go: down in the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            _keyDownFrames[key] = Time.frameCount;
        }

        internal static void ResetInput()
        {
            mousePosition = Vector3.zero;
            _heldButtons.Clear();
            _buttonDownFrames.Clear();
            _buttonUpFrames.Clear();
            _keyDownFrames.Clear();
        }

        private static bool InNextFrame<T>(Dictionary<T, int> frames, T key)
        {
            int frame;
            return frames.TryGetValue(key, out frame) && frame == Time.frameCount;
        }
    }
}
