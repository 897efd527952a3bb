// Stands in for the Unity engine's UI: a group fading its children (in the engine's namespace, as there).
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
