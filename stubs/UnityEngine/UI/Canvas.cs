// Stands in for the Unity engine's UI: the canvas the UI sits on (in the engine's namespace, as there).
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }

        public int sortingOrder { get; set; }

        public float scaleFactor { get; set; } = 1f;

        public Camera worldCamera { get; set; }
    }
}
