/*
 * Converts between HTML color codes and Color values. An empty string and Color.Transparent map to
 * each other in both directions.
 */
using System.Drawing;

namespace MireRia.Common
{
    public static class UtilColor
    {
        public static Color HtmlCodeToColor(string code)
        {
            if (code == string.Empty)
            {
                return Color.Transparent;
            }
            else
            {
                return ColorTranslator.FromHtml(code);
            }
        }
        public static string ColorToHtmlCode(Color c)
        {
            if (c == Color.Transparent)
            {
                return "";
            }
            else
            {
                // Alpha is dropped, so R=255, G=0, B=128 gives "#FF0080".
                return $"#{c.R:X2}{c.G:X2}{c.B:X2}";
            }
        }
        public static Color RgbtoColor(int r, int g, int b)
        {
            return Color.FromArgb(r, g, b);
        }
    }
}
