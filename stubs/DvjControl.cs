// Stands in for the outside control library DvjControl that DrawPanel uses. Only what it calls:
// colours from HTML texts, integers with a default, a label's font, and an X axis with labels.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DvjControl
{
    public static class COMUtils
    {
        /// <summary>
        /// "#RRGGBB", "#AARRGGBB" or a colour name; an empty or unknown text is black.
        /// </summary>
        public static Color HTMLcolorStringToColor(string str)
        {
            if (string.IsNullOrEmpty(str))
                return Color.Black;
            str = str.Trim();
            if (str.StartsWith("#") && str.Length == 9)
                return Color.FromArgb(int.Parse(str.Substring(1), NumberStyles.HexNumber));
            try
            {
                return ColorTranslator.FromHtml(str);
            }
            catch (Exception)
            {
                return Color.Black;
            }
        }

        public static int IntTryParseDef(string str, int def)
        {
            int v;
            return str != null && int.TryParse(str.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def;
        }
    }

    public static class ConstructFont
    {
        public static void Do(ref Label label, string family, FontStyle style, float size)
        {
            label.Font = new Font(family, size, style);
        }
    }

    public static class CurvedAxes
    {
        /// <summary>
        /// The X axis from left to right at y, a tick and a label every labelFreq units of
        /// min..max (none when labelFreq is 0).
        /// </summary>
        public static void DrawXaxesWithLabels(Pen pen, Graphics g, int min, int max, int left, int right, int y,
            int top, int bottom, int labelFreq, int tickLen, string family, FontStyle style, float size)
        {
            g.DrawLine(pen, left, y, right, y);
            if (labelFreq <= 0 || max <= min)
                return;
            using (Font font = new Font(family, size, style))
            using (Brush brush = new SolidBrush(pen.Color))
            {
                for (int v = min; v <= max; v += labelFreq)
                {
                    float x = left + (float)(v - min) * (right - left) / (max - min);
                    g.DrawLine(pen, x, y - 3, x, y + 3);
                    g.DrawString(v.ToString(CultureInfo.InvariantCulture), font, brush, x - 6, y + 4);
                }
            }
        }
    }
}
