// Stands in for the Unity engine's UI: an image showing a texture.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        public Texture texture { get; set; }

        /// <summary>
        /// Sizes the image to its texture's pixels.
        /// </summary>
        public void SetNativeSize()
        {
            if (texture != null)
            {
                RectTransform rectTransform = (RectTransform)transform;
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
            }
        }
    }
}
