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

        /// <summary>
        /// Sizes the image to its sprite's pixels.
        /// </summary>
        public void SetNativeSize()
        {
            if (sprite != null)
            {
                RectTransform rectTransform = (RectTransform)transform;
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = sprite.rect.size;
            }
        }
    }
}
