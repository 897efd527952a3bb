// Stand-in for the Unity engine: colour parsing.
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        // Reads "#RGB", "#RGBA", "#RRGGBB" or "#RRGGBBAA"; on failure the colour is default.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default(Color);
            // Only the '#' forms are read here, while Unity also accepts colour names such as
            // "red".
            if (string.IsNullOrEmpty(htmlString) || htmlString[0] != '#')
            {
                return false;
            }
            string hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                var doubled = new System.Text.StringBuilder();
                foreach (char c in hex)
                {
                    doubled.Append(c).Append(c);
                }
                hex = doubled.ToString();
            }
            if (hex.Length == 6)
            {
                hex += "FF";
            }
            uint value;
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }
            color = new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
            return true;
        }
    }
}
