/*
 * Shows one row per legend, each a lamp that is on, off or idle, driven by one integer taken from
 * the first comma-separated field of an answer string. The constructor turns the optional
 * "position,length" list into arrPos and arrLen, picks the three lamp images, builds a flow of
 * CheckItem rows under the optional header, and leaves every row idle. SetAndShow parses the value
 * and masks each row's bit field out of it, and falls back to SetUnknown when parsing fails. The
 * Copy entry of the context menu writes the header and the rows' current states to the clipboard.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Resources;
using System.IO.Ports;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Runtime.CompilerServices;
using Microsoft.Win32;


namespace belberia
{
    /// <summary>
    /// Operator panel listing status bits with legends. A context menu offers copying what is
    /// shown.
    /// </summary>
    public class CheckListPanel : ActivePanel
    {
        private tCheckListType cltype;
        private string headerStr;
        private DescriptionPanel headerPanel;
        private CheckItem[] arrCheck;
        private CheckItem checkLegenda;
        private bool isVertical;
        private bool isLeft;
        private bool showMemo;
        private CheckItem explainCheckOn;
        private CheckItem explainCheckOff;
        private Image imgOn;
        private Image imgOff;
        private Image imgIdle;
        private int[] arrPos;
        private int[] arrLen;
        private string tmp;
        private tLed bitValue;
        private string lastStrValue;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem tsMenuItemCopy;
        private int maxLenLegende;
        private int maxLenSoluzioni;
        private string[][] arrArrEntry;
        private int binaryConversionWidth;

        /// <summary>
        /// NoInlining stops the JIT from inlining this method, so it keeps its own frame in stack
        /// traces. The same holds for every member marked this way in these panels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckListPanel(bool bck, tCheckListType clt, DescriptionPanel hP, ArrayList _arrPL, string[] _arrLegende, string[] _arrCodeArgs, int w, int h, int bord_w, int bord_h, BorderStyle bs, bool sm, float fsize, FontStyle fstyle, string fColor_, ContentAlignment calgn, ContentAlignment h_calgn, ImageList imgList, string orient, ArrayList listaIntestazioni, int midW2, ArrayList _listaTS, int midW3, ArrayList entryList, bool explain, int bcw)
        {
            // one row a legend; _arrPL gives each row's bits of the value as "position,length"
            // (one bit a row, in order, when not given); imgList holds the on, off and idle
            // pictures
            cltype = clt;
            headerPanel = hP;
            headerStr = hP != null ? hP.GetDescriptionText() : "";
            isVertical = orient != "Horizontal";
            isLeft = calgn == ContentAlignment.MiddleLeft || calgn == ContentAlignment.TopLeft || calgn == ContentAlignment.BottomLeft;
            showMemo = sm;
            binaryConversionWidth = bcw;
            // The number of legends fixes the number of rows, and _arrPL, _arrCodeArgs and
            // _listaTS are read only up to it. Shorter lists leave the remaining rows at their
            // defaults.
            int n = _arrLegende.Length;
            arrPos = new int[n];
            arrLen = new int[n];
            for (int i = 0; i < n; i++)
            {
                arrPos[i] = i;
                arrLen[i] = 1;
                if (_arrPL != null && i < _arrPL.Count)
                {
                    // An entry "3,2" gives position 3 and length 2, and "5" gives position 5 with
                    // the default length 1. A non-numeric part makes int.Parse throw
                    // FormatException out of the constructor.
                    string[] pl = Convert.ToString(_arrPL[i], System.Globalization.CultureInfo.InvariantCulture).Split(',');
                    arrPos[i] = int.Parse(pl[0].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                    if (pl.Length > 1)
                        arrLen[i] = int.Parse(pl[1].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            // Images come from imgList by index: 0 is on, 1 is off and 2 is idle. A missing image
            // is drawn as a disc, and the on disc is red for an Error list and green otherwise.
            imgOn = imgList != null && imgList.Images.Count > 0 ? imgList.Images[0] : LedDisplayPanel.Disc(cltype == tCheckListType.Error ? Color.Red : Color.LimeGreen);
            imgOff = imgList != null && imgList.Images.Count > 1 ? imgList.Images[1] : LedDisplayPanel.Disc(Color.DimGray);
            imgIdle = imgList != null && imgList.Images.Count > 2 ? imgList.Images[2] : LedDisplayPanel.Disc(Color.Gold);

            contextMenuStrip = new ContextMenuStrip();
            tsMenuItemCopy = new ToolStripMenuItem("Copy");
            tsMenuItemCopy.Click += new EventHandler(TsMenuItemCopy_Click);
            contextMenuStrip.Items.Add(tsMenuItemCopy);
            // The menu is set as the panel's own context menu and is also handed to every row
            // below, so right-clicking anywhere offers Copy.
            ContextMenuStrip = contextMenuStrip;

            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            flow.AutoScroll = true;
            flow.FlowDirection = isVertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            // Because it is added before the rows, the header comes first in the flow.
            if (hP != null)
                flow.Controls.Add(hP);
            arrCheck = new CheckItem[n];
            for (int i = 0; i < n; i++)
            {
                string code = _arrCodeArgs != null && i < _arrCodeArgs.Length ? _arrCodeArgs[i] : null;
                object solution = _listaTS != null && i < _listaTS.Count ? _listaTS[i] : null;
                // A font size of zero or less falls back to 8 points.
                arrCheck[i] = new CheckItem(bck, false, 16, 16, calgn, isLeft, isVertical, imgOn, imgOff, imgIdle, fsize > 0 ? fsize : 8f, contextMenuStrip,
                    cltype == tCheckListType.Error, bs, bord_w, null, code, _arrLegende[i], solution, midW2, midW3);
                arrCheck[i].Size = new Size(w - 10, 22);
                // maxLenLegende ends as the length in characters of the longest legend.
                maxLenLegende = Math.Max(maxLenLegende, _arrLegende[i].Length);
                flow.Controls.Add(arrCheck[i]);
            }
            Controls.Add(flow);
            color(fColor_, null);
            Size = new Size(w, h);
            // Rows stay idle until the first value that parses.
            SetUnknown();
        }

        /// <summary>
        /// Copies the rows shown ("legend: ON") to the clipboard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TsMenuItemCopy_Click(object sender, EventArgs e)
        {
            // The header comes first. With no header panel, headerStr is empty and the copied text
            // starts with a blank line.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(headerStr + Environment.NewLine);
            foreach (CheckItem ci in arrCheck)
                sb.Append(ci.GetDescription() + ": " + ci.GetValueOnOff() + Environment.NewLine);
            Clipboard.SetText(sb.ToString());
        }

        /// <summary>
        /// The answer's first value (decimal, 0x hexadecimal, or binary digits when a binary width
        /// is set): a row is on when any of its bits is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAndShow(string strRaw)
        {
            long v;
            // Only the first comma field counts, so "0x2C,5" gives "0x2C".
            tmp = strRaw.Split(',')[0].Trim();
            bool ok;
            if (tmp.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                ok = long.TryParse(tmp.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out v);
            else if (binaryConversionWidth > 0)
            {
                // Binary is read only when binaryConversionWidth is positive, and "1011" gives 11.
                // Any other digit raises FormatException, which marks the value as bad.
                ok = tmp.Length > 0;
                v = 0;
                try { v = Convert.ToInt64(tmp, 2); } catch (FormatException) { ok = false; }
            }
            else
                ok = long.TryParse(tmp, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v);
            // An unparsable value idles every row but leaves strValue and lastStrValue at the last
            // good value.
            if (!ok)
            {
                SetUnknown();
                return;
            }
            lastStrValue = tmp;
            strValue = tmp;
            for (int i = 0; i < arrCheck.Length; i++)
            {
                // The mask is arrLen[i] ones shifted to arrPos[i]. With v = 0x2C (101100),
                // position 2 with length 2 gives (44 >> 2) & 3 = 3, so the row is on. Position 0
                // with length 2 gives 44 & 3 = 0, so the row is off.
                bitValue = ((v >> arrPos[i]) & ((1L << arrLen[i]) - 1)) != 0 ? tLed.lOn : tLed.lOff;
                arrCheck[i].SetAndShow(bitValue);
            }
        }

        /// <summary>
        /// No value: every row idle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUnknown()
        {
            foreach (CheckItem ci in arrCheck)
                ci.SetAndShow(tLed.lIdle);
        }

        /// <summary>
        /// Returns the panel's own array, so callers work on the live rows.
        /// </summary>
        public CheckItem[] GetItems()
        {
            return arrCheck;
        }
    }
}
