// Stands in for the Unity engine's UI: an image showing a sprite.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }

        public Type type { get; set; }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }
}
