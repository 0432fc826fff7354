/*
 * Shows an integer as a row of LEDs on a panel. The constructor fills the panel with a
 * LedDisplayGeneric and gives each of its LEDs a default lit disc, a dark disc, a size and a place
 * in the row. SetAndShow parses the first comma-separated field of a string and sets each LED from
 * one bit of the value; any text that fails to parse goes to SetUnknown instead. Start, Stop and
 * SetImages pass straight through to the inner display.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.IO.Ports;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;


namespace belberia
{
    public class LedDisplayPanel : ActivePanel
    {
        private LedDisplayGeneric ledDisplay;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LedDisplayPanel(bool bck, string strType, int w, int h)
        {
            // The length of arrLed, which LedDisplayGeneric builds from strType, sets how many
            // LEDs the row has.
            ledDisplay = new LedDisplayGeneric(strType);
            ledDisplay.Dock = DockStyle.Fill;
            // lit and dark pictures until SetImages gives the display's own; the LEDs side by side
            for (int i = 0; i < ledDisplay.arrLed.Length; i++)
            {
                ledDisplay.arrLed[i].SetImages(Disc(Color.LimeGreen), Disc(Color.DimGray));
                ledDisplay.arrLed[i].Size = new Size(18, 18);
                // Each LED is 18 pixels wide and placed every 20 pixels, which leaves a 2-pixel
                // gap; LED 3 sits at x=60.
                ledDisplay.arrLed[i].Location = new Point(i * 20, 2);
            }
            if (bck) BackColor = Color.LightGreen;
            Controls.Add(ledDisplay);
            Size = new Size(w, h);
            SetUnknown();
        }

        /// <summary>
        /// A filled disc of the colour, the image of a lit or dark LED.
        /// </summary>
        internal static Image Disc(Color c)
        {
            // The disc keeps a 1-pixel margin inside the 16x16 bitmap, and the caller owns the
            // returned image.
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush b = new SolidBrush(c))
                g.FillEllipse(b, 1, 1, 14, 14);
            return bmp;
        }

        /// <summary>
        /// The answer's first value (decimal, or hexadecimal after 0x): bit i lights LED i.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAndShow(string str)
        {
            // Only the text before the first comma is read, so "0x1F, 3" gives "0x1F".
            string first = str.Split(',')[0].Trim();
            int v;
            // "0x1F" drops its prefix and parses as hex to 31, which lights LEDs 0 to 4. Decimal
            // "5" lights LEDs 0 and 2.
            bool ok = first.StartsWith("0x", System.StringComparison.OrdinalIgnoreCase)
                ? int.TryParse(first.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out v)
                : int.TryParse(first, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v);
            if (!ok)
            {
                // On a parse failure strValue keeps its earlier text.
                SetUnknown();
                return;
            }
            // The raw text, such as "0x1F", is kept rather than the parsed number.
            strValue = first;
            for (int i = 0; i < ledDisplay.arrLed.Length; i++)
                ledDisplay.arrLed[i].SetState((v & (1 << i)) != 0 ? tLed.On : tLed.Off);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            ledDisplay.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            ledDisplay.Stop();
        }

        /// <summary>
        /// No value: all LEDs dark.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUnknown()
        {
            ledDisplay.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetImages(ImageList ilist)
        {
            ledDisplay.SetImages(ilist);
        }

        public tLed GetLedState(int i)
        {
            // i is not range-checked, so an index outside arrLed throws IndexOutOfRangeException.
            return ledDisplay.arrLed[i].GetState();
        }
    }
}
