/*
 * Draws one reading as a legend label, a value label, a horizontal bar inside a bordered container
 * and a unit label, laid out in a flow that runs top-down when the orientation is "Vertical". The
 * constructor reads the bar's minimum and maximum, sizes the bar area from what the labels leave
 * of the width, and starts with no value shown. SetAndShow parses the first comma field as an
 * integer, shows it and scales the bar's width between min and max. Text that does not parse goes
 * to SetUnknown, which shows dashes and empties the bar.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.IO.Ports;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;



namespace belberia
{
    /// <summary>
    /// Operator panel that shows a reading as a labelled bar between a minimum and a maximum.
    /// </summary>
    public class HistoPanel : ActivePanel
    {
        private Panel panelBar;
        private Panel panelContainer;
        private Label legenda;
        private Label value;
        private Label unit;
        private int panelBarLen;
        private int min;
        private int max;
        private int[] pad;
        /// <summary>
        /// Shared by every instance and assigned once in the static constructor, before any
        /// instance is created.
        /// </summary>
        private static char[] sep;
        private int val;
        private int currentBarLen;

        static HistoPanel()
        {
            sep = new char[] {','};
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HistoPanel(bool bck, int w, int h, int midW, int midW2, int midW3, string orientation, string strLegenda, string[] arrUnit,
            ContentAlignment calgn, ContentAlignment calgn2, string mmsv, string fname, float fsize, FontStyle fstyle, string fColor, int[] arrPad, string strChoiceAlign)
        {
            // "min,max,..." is the bar's range (0..100 when not given)
            min = 0;
            max = 100;
            if (!string.IsNullOrEmpty(mmsv))
            {
                string[] arr = mmsv.Split(sep);
                // int.Parse throws on non-numeric text. With only the minimum given, max stays
                // 100.
                min = int.Parse(arr[0].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                if (arr.Length > 1)
                    max = int.Parse(arr[1].Trim(), System.Globalization.CultureInfo.InvariantCulture);
            }
            // When no padding is given, all four values are zero.
            pad = arrPad ?? new int[4];
            // A size of zero or less keeps the control's font, and an empty font name keeps its
            // family.
            Font font = fsize > 0 ? new Font(string.IsNullOrEmpty(fname) ? Font.FontFamily.Name : fname, fsize, fstyle) : Font;
            // legend, value, bar and unit side by side (one under the other when vertical)
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            flow.FlowDirection = orientation == "Vertical" ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            flow.WrapContents = false;
            legenda = new Label { Text = strLegenda, TextAlign = calgn, Font = font, Width = midW > 0 ? midW : 80, Height = h - 6 };
            value = new Label { Text = "", TextAlign = calgn2, Font = font, Width = midW2 > 0 ? midW2 : 60, Height = h - 6 };
            unit = new Label { Text = arrUnit != null && arrUnit.Length > 0 ? arrUnit[0] : "", Font = font, Width = midW3 > 0 ? midW3 : 40, Height = h - 6 };
            // The bar area is what the three labels and 30 pixels of spacing leave. For example, w
            // = 400 with label widths 80, 60 and 40 gives 190, and the result is never below 10.
            panelBarLen = Math.Max(10, w - legenda.Width - value.Width - unit.Width - 30);
            panelContainer = new Panel { Size = new Size(panelBarLen, h - 10), BorderStyle = BorderStyle.FixedSingle };
            // The bar starts at zero width inside the container, and only its width shows the
            // reading.
            panelBar = new Panel { Location = new Point(0, 0), Size = new Size(0, h - 12), BackColor = bck ? Color.DarkBlue : Color.SteelBlue };
            panelContainer.Controls.Add(panelBar);
            flow.Controls.AddRange(new Control[] { legenda, value, panelContainer, unit });
            Controls.Add(flow);
            color(fColor, null);
            Populate(this, 0, 0, w, h, pad, false, false);
            SetUnknown();
        }

        /// <summary>
        /// The first value of the answer ("123" or "123,..."), its number and its bar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAndShow(string str)
        {
            int v;
            string first = str.Split(sep)[0].Trim();
            if (!int.TryParse(first, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v))
            {
                SetUnknown();
                return;
            }
            val = v;
            strValue = first;
            value.Text = first;
            // The value is clamped to min..max, then scaled to panelBarLen with a long product so
            // that large values cannot overflow int. With min 0, max 100, a bar of 190 and v = 25,
            // the width is 25 * 190 / 100 = 47, and v = 150 gives the full 190. When max is not
            // above min, the bar stays empty.
            currentBarLen = max > min ? (int)((long)(Math.Max(min, Math.Min(max, v)) - min) * panelBarLen / (max - min)) : 0;
            panelBar.Width = currentBarLen;
        }

        /// <summary>
        /// No value: dashes and an empty bar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUnknown()
        {
            // val and strValue keep the last good reading.
            value.Text = "---";
            currentBarLen = 0;
            panelBar.Width = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDescription()
        {
            return legenda.Text;
        }
    }
}
