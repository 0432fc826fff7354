/*
 * Holds the RTF pieces and settings for the terminal's text display, together with the command
 * history of the edit line. Init builds the RTF header from font and colour tables, a generator
 * group and paragraph settings, and sets the send and receive prefixes; InitRTF returns a similar
 * header. History lines are kept unique in an ArrayList, newest last unless alphabetical sorting
 * is on. KeyUp and KeyDown move indexH through the list via HistoryGetLine and place the chosen
 * line in rtfEditHistoryBuffer. Only HistoryReset creates the list, so it must run before any
 * history call.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Collections;

namespace belberia
{
    [Serializable]
    public class TerminalDisplay
    {
        #region members
        
        public string rtfBegin;
        public string rtfBody;              // plettri della stampa
        public string rtfEnd;
        public string rtfEndNl;

        public string sendBufferRTF;
        public string sendBufferKrypto;
        public string sendBufferByteScan;

        public string rtfEditHistoryBuffer;

        public bool rtfEditHistoryOn;
        public int rtfCurrentFontSize;
        public int rtfPreviousFontSize;
        public string rtfLineEnd;           // crlf o nl
        /// <summary>
        /// FontIncreaseDecrease keeps rtfIndexFontSize within the bounds of this array, 0 to 2.
        /// </summary>
        public static int[] rtfArrFontSizes = { 16, 24, 36 };
        public int rtfIndexFontSize;
        public string rtfPraefixSnd;      // Tx (rosso)
        public string rtfPraefixRec;      // Rx (blue)

        public string init;
        public string riga1;
        public string riga2;
        public string rigaLed;
        public string rigaBuz;
        public string helpRiga;

        public int indexCol;
        /// <summary>
        /// Steps back from the newest history line: 0 is the empty edit line, 1 the newest entry.
        /// </summary>
        public int indexH;
        public string strLed1_Red;			// "b"
        public string strLed2_Yellow;		// "c"
        public string strLed3_Green;		// "d"
        public string prefixLed;		    // "$PBPE_LED1.Id"

        /// <summary>
        /// Null until HistoryReset runs.
        /// </summary>
        ArrayList historyList;
        string lastInsertedInHistory;
        bool histotySortAlpha;
        #endregion members


        #region methods

        #region Constructors
        public TerminalDisplay()
        {
            Init();
        }

        private void Init()
        {
            riga1     = "";
            riga2     = "";
            rigaLed   = "";   // per isolarle dal testo vero
            rigaBuz   = "";   // per isolarle dal testo vero
            helpRiga = TerminalMain.msgL.SearchByCodeAndPrefix("CBPE", "P");
            rtfCurrentFontSize  = TerminalMain.AppSettings.RtfDisplayFontIndex;
            rtfPreviousFontSize = TerminalMain.AppSettings.RtfDisplayFontIndex;
            rtfLineEnd          = "crlf";
            rtfIndexFontSize  = TerminalMain.AppSettings.RtfDisplayFontIndex;
            // In RTF, \cf1 selects colour-table entry 1 (red 255), \strike turns strikeout on and
            // \i0 turns italic off.
            rtfPraefixSnd     = "{\\cf1\\strike\\i0 ";
            // Received text uses the default colour \cf0, no strikeout and italic on.
            rtfPraefixRec     = "{\\cf0\\strike0\\i1 ";

            sendBufferRTF  = "";
            sendBufferKrypto = "";
            sendBufferByteScan = "";
            // Verbatim strings keep the backslashes literal; the colour table starts with ";", so
            // entry 0 is the automatic colour.
            rtfBegin = @"{\rtf1\ansi\deff0{\fonttbl{\f0\fcharset0\fnil\fprq0\fttruetype\v\fdecor Courier New;}}";
            rtfBegin += @"{\colortbl ;\red255\green0\blue0;\red64\green64\blue0;\red0\green128\blue64;}";
            rtfBegin += @"{\*\generator BPErray v" + TerminalMain.version + " (C)" + TerminalMain.year + ", tdev}";
            // \fs16 is in half-points, so text starts at 8 points.
            rtfBegin += @"\viewkind4\uc1\pard\ltrpar\cf0\strike0\f0\fs16\lang7177 ";
            rtfEnd    = @"\par";
            rtfBody   = "";
            rtfEditHistoryOn = false;
            rtfEditHistoryBuffer = "";
            histotySortAlpha = false;
        }

        public string InitRTF()
        {
            string str = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1040{\fonttbl{\f0\fcharset0\fnil\fprq0\fttruetype\v\fdecor Courier New;}}";
            str += @"{\colortbl ;\red255\green0\blue0;\red64\green64\blue0;\red0\green128\blue64;}";

            str += @"{\*\generator BPErray v" + TerminalMain.version + " (C)" + TerminalMain.year + ", tdev}";
            str += @"\viewkind4\uc1\pard\ltrpar\cf0\strike0\f0\fs16\lang7177 ";
            return str;
        }
        #endregion Constructors

        public void FontIncreaseDecrease(int delta)
        {
            // For example, index 2 with delta +1 gives 3, which is clamped back to 2; the result
            // is also saved to AppSettings.
            rtfIndexFontSize += delta;
            if (rtfIndexFontSize < 0)
                rtfIndexFontSize = 0;
            if (rtfIndexFontSize > rtfArrFontSizes.Length - 1)
                rtfIndexFontSize = rtfArrFontSizes.Length - 1;
            TerminalMain.AppSettings.RtfDisplayFontIndex = rtfIndexFontSize;
        }

        public void HistoryInsertLine(string str)
        {
            // A line typed ends any walk through the history.
            indexH = 0;
            // Empty lines and lines holding only a line break are never stored.
            if ((str == "") || (str == "\r") || (str == "\n") || (str == "\r\n"))
                return;
            // An immediate repeat of the last stored line is ignored.
            if (str == lastInsertedInHistory)
                return;

            lastInsertedInHistory = str.Replace('\u0001', ' ');
            // Removes an earlier equal entry, so each line appears once and a reused line moves to
            // the end.
            foreach (String elem in historyList)
            {
                if (elem == lastInsertedInHistory)
                {
                    historyList.Remove(elem);
                    break;
                }
            }

            historyList.Add(lastInsertedInHistory);
            if (histotySortAlpha == true)
            {
                historyList.Sort();
            }
        }

        public string HistoryGetLine(int step)
        {
            string riga = null;
            int max = historyList.Count;
            if (max <= 0)
                return riga;
            // With 3 lines, step 1 returns item 2 (the newest), step 3 returns item 0, and step 4
            // returns null.
            if (max >= step)
            {
                riga = (string)historyList[max - step];
            }
            return riga;
        }

        public void SetSortHistotyAlpha(bool val)
        {
            histotySortAlpha = val;
            // Turning sorting on sorts at once; turning it off does not restore the insertion
            // order.
            if (histotySortAlpha == true)
            {
                historyList.Sort();
            }
        }

        #region Work
        /// <summary>
        /// Arrow down: one line newer in the history (indexH steps back); past the newest the
        /// edit line is empty again and history editing ends.
        /// </summary>
        public void KeyDown()
        {
            if (indexH > 0)
                indexH--;
            // Going from indexH 1 down to 0 clears the buffer and ends history editing.
            rtfEditHistoryBuffer = indexH > 0 ? HistoryGetLine(indexH) : "";
            rtfEditHistoryOn = indexH > 0;
        }

        /// <summary>
        /// Arrow up: one line older in the history, stopping at the oldest; the line goes to
        /// rtfEditHistoryBuffer.
        /// </summary>
        public void KeyUp()
        {
            // With 3 lines, a fourth press leaves indexH at 3, the oldest line.
            if (indexH < historyList.Count)
                indexH++;
            string riga = HistoryGetLine(indexH);
            rtfEditHistoryBuffer = riga ?? "";
            rtfEditHistoryOn = riga != null;
        }

        #endregion Work

        public void HistoryReset()
        {
            // Drops all lines and returns to the empty edit line.
            historyList = new ArrayList();
            indexH = 0;
        }

        #endregion methods
    }
}
