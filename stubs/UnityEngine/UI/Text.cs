// Stands in for the Unity engine's UI: a text label.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public virtual string text { get; set; } = string.Empty;

        private const int FontSize = 14;

        /// <summary>
        /// No font is loaded: each character takes half the font size in width.
        /// </summary>
        public virtual float preferredWidth
        {
            get { return (text ?? string.Empty).Length * FontSize * 0.5f; }
        }
    }
}
