// Stands in for the Unity engine's UI: a layout placing its children in a grid.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);

        public Vector2 spacing { get; set; }
    }
}
