namespace belberia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// The Terminal tab's jobs: the serial console (keys, display, font, echo, log style) and
    /// the text editor's buttons, print and .txt send / check.
    /// </summary>
    public partial class Form1
    {
        #region Terminal page handlers
        private void terminalOpen_Click(object sender, EventArgs e) { this.TerminalToggleOpenClose(); }
        private void newEdit_Click(object sender, EventArgs e) { this.TerminalEditNew(); }
        private void openEdit_Click(object sender, EventArgs e) { this.TerminalEditOpenDialog(); }
        private void saveEdit_Click(object sender, EventArgs e) { this.TerminalEditSave(); }
        private void saveAsEdit_Click(object sender, EventArgs e) { this.TerminalEditSaveAsDialog(); }
        private void printEdit_Click(object sender, EventArgs e) { this.PrintFromString(this.richTextBoxTerminalEdit.Text); }
        private void closeEdit_Click(object sender, EventArgs e) { this.TerminalEditClose(); }
        private void cancelEdit_Click(object sender, EventArgs e) { this.TerminalEditCancel(); }
        private void cutEdit_Click(object sender, EventArgs e) { this.TerminalEditCut(); }
        private void copyEdit_Click(object sender, EventArgs e) { this.TerminalEditCopy(); }
        private void pasteEdit_Click(object sender, EventArgs e) { this.TerminalEditPaste(); }
        private void selectAllEdit_Click(object sender, EventArgs e) { this.TerminalEditSelectAll(); }
        private void richTextBoxTerminalEdit_SelectionChanged(object sender, EventArgs e) { this.RefreshCutCopyPasteUndo(); }
        private void richTextBoxTerminalDisplay_SelectionChanged(object sender, EventArgs e) { this.RefreshCopyPasteFromTerminalDisplay(); }
        private void txtSend_Click(object sender, EventArgs e) { if (this.checkBoxTEcheck.Checked) this.TxtSendAndCheckMultiple(); else this.TxtSend(); }
        private void txtCheck_Click(object sender, EventArgs e) { this.TxtCheck(); }
        private void txtGetTables_Click(object sender, EventArgs e) { this.TxtGetTables(); }
        private void fontEnlarge_Click(object sender, EventArgs e) { this.TerminalFontIncreaseDecrease(1); }
        private void fontReduce_Click(object sender, EventArgs e) { this.TerminalFontIncreaseDecrease(-1); }
        private void showTickStamp_Click(object sender, EventArgs e) { this.mySettings.tickLog = this.showTickStampToolStripMenuItem.Checked; }
        private void showMessageLog_Click(object sender, EventArgs e) { this.ShowLogWindow(Woerter.TS_Menu_Verbose, this.myLogM); }
        private void statusMessage_Click(object sender, EventArgs e) { this.ShowLogWindow(Woerter.TS_Menu_ShowsStatusLog, this.statusMessageLog); }

        private void txtCancel_Click(object sender, EventArgs e)
        {
            this.cancelTArrowMultiple = true;
            this.OnFromForm1ToTerminalCancelSend(this.FromForm1ToTerminalEventArgs);
        }

        private void richTextBoxTerminalEdit_TextChanged(object sender, EventArgs e)
        {
            if (myTextEditor.GetStatusTE() != tStatusTerminalEdit.Off)
                this.TE_RefreshTerminalEdit(tStatusTerminalEdit.Modified);
        }

        private void setFont_Click(object sender, EventArgs e)
        {
            this.fontDialog1.Font = this.richTextBoxTerminalEdit.Font;
            if (this.fontDialog1.ShowDialog(this) != DialogResult.OK)
                return;
            this.myFontC.SetFont(this.fontDialog1.Font);
            this.mySettings.fontString = TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(this.fontDialog1.Font);
            this.richTextBoxTerminalEdit.Font = this.fontDialog1.Font;
            this.TerminalDisplayFontRefresh();
        }

        private void logStyle_Click(object sender, EventArgs e)
        {
            this.mySettings.terminalLogStyle = sender == this.logStyleSpaceToolStripMenuItem ? tDisplayLineTag.OneSpace
                : sender == this.logStyleSndRecToolStripMenuItem ? tDisplayLineTag.Decorated : tDisplayLineTag.Nothing;
            this.TerminalMenuChecks();
        }

        /// <summary>
        /// Echo off and echo off with log exclude each other; with neither the sent lines show.
        /// </summary>
        private void echo_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            bool check = !item.Checked;
            this.echoOffToolStripMenuItem.Checked = false;
            this.echoOffLogToolStripMenuItem.Checked = false;
            item.Checked = check;
        }

        /// <summary>
        /// The blackboard (datalogger monitor) colours kept in the settings: back colour, the
        /// default and the customer's text colour, and the reset of all three.
        /// </summary>
        private void bbColor_Click(object sender, EventArgs e)
        {
            if (sender == this.bbColorResetTSMenuItem)
                this.mySettings.BlackboardColorReset();
            else if (sender == this.bbColorATSMenuItem)
                this.BlackboardColorDialog(ref this.mySettings.bbBackColorARGB);
            else if (sender == this.bbColorBTSMenuItem)
                this.BlackboardColorDialog(ref this.mySettings.bbForeColorWelraviaARGB);
            else
                this.BlackboardColorDialog(ref this.mySettings.bbForeColorCustomerARGB);
        }

        private void BlackboardColorDialog(ref int argb)
        {
            using (ColorDialog cd = new ColorDialog())
            {
                cd.Color = Color.FromArgb(argb);
                if (cd.ShowDialog(this) == DialogResult.OK)
                    argb = cd.Color.ToArgb();
            }
        }

        private void richTextBoxTerminalDisplay_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            this.TerminalKeyPress(e.KeyChar);
        }

        /// <summary>
        /// Up and down walk through the lines typed before; Ctrl+Shift+S starts the byte scan
        /// again from its first entry.
        /// </summary>
        private void richTextBoxTerminalDisplay_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                if (e.KeyCode == Keys.Up)
                    this.rtDisplay.KeyUp();
                else
                    this.rtDisplay.KeyDown();
                this.rtDisplay.sendBufferRTF = this.rtDisplay.rtfEditHistoryBuffer;
                this.labelHistory.Text = this.rtDisplay.sendBufferRTF;
                e.Handled = true;
            }
            else if (e.Control && e.Shift && e.KeyCode == Keys.S)
            {
                this.byteScan.Reset();
                this.byteScanToolStripMenuItem.Checked = true;
                e.Handled = true;
            }
        }
        #endregion

        #region Terminal page helpers
        /// <summary>
        /// A key typed in the terminal: Enter sends the line, Backspace takes back a character.
        /// </summary>
        private void TerminalKeyPress(char c)
        {
            if (!this.terminalOpenToolStripButton.Checked)
                return;
            if (c == '\r')
                this.TerminalSendLine();
            else if (c == '\b' && this.rtDisplay.sendBufferRTF.Length > 0)
                this.rtDisplay.sendBufferRTF = this.rtDisplay.sendBufferRTF.Substring(0, this.rtDisplay.sendBufferRTF.Length - 1);
            else if (c >= ' ')
                this.rtDisplay.sendBufferRTF += c;
            this.labelHistory.Text = this.rtDisplay.sendBufferRTF;
        }

        /// <summary>
        /// Sends the typed line (in byte-scan mode the next byte-scan entry) with the board's
        /// terminator; it shows in the display unless echo is off, and goes to the message log
        /// with echo off and log.
        /// </summary>
        private void TerminalSendLine()
        {
            bool scan = this.byteScanToolStripMenuItem.Checked;
            string line = this.rtDisplay.sendBufferRTF;
            if (scan)
                line = this.rtDisplay.sendBufferByteScan = this.byteScan.ShowNext();
            else
                this.rtDisplay.HistoryInsertLine(line);
            this.rtDisplay.sendBufferRTF = "";
            try
            {
                myCommonSerial.Write(line);
            }
            catch (Exception ex)
            {
                this.SetStatusMessage(ex.Message, tStatusMessageWarningLevel.Alarm);
                return;
            }
            if (this.echoOffLogToolStripMenuItem.Checked)
                this.myLogM.AppendLine(DateTime.Now.ToString("HH:mm:ss.fff ") + line);
            else if (!this.echoOffToolStripMenuItem.Checked)
                this.terminalComm.SendToDisplay(line + "\r\n", scan ? tDisplayMode.ByteScan : tDisplayMode.Standard, tDirectionOnSerial.Send, DateTime.Now.Ticks);
        }

        private void CommonSerial_DataTerminal(object sender, CommonSerialDataEventArgs e)
        {
            this.terminalComm.SendToDisplay(e.GetLine(), tDisplayMode.Standard, tDirectionOnSerial.Receive, DateTime.Now.Ticks);
        }

        // The display's font name, read by the ProducerConsumer's thread.
        private string terminalFontName = "Courier New";
        // True when the next character shown starts a line (ProducerConsumer's thread).
        private bool terminalAtLineStart = true;
        // Line ends not shown yet: each goes in front of the next text, so that the display
        // never ends with an empty line (where Mono's RichTextBox would put the next text).
        private int terminalParPending;

        /// <summary>
        /// DisplayAddAndProcess of the ProducerConsumer: the text as RTF (in the font, size and
        /// log style chosen; Tx/Rx prefixes when decorated or a log line; a tick stamp at each
        /// line start when on), added at the display's end on the window's thread.
        /// </summary>
        private void TerminalDisplayAddAndProcess(TerminalDataEventArgs tea)
        {
            StringBuilder sb = new StringBuilder(this.rtDisplay.rtfBegin.Replace("Courier New", this.terminalFontName)
                .Replace(@"\fs16", @"\fs" + TerminalDisplay.rtfArrFontSizes[this.rtDisplay.rtfIndexFontSize]));
            bool send = tea.GetDirection() != tDirectionOnSerial.Receive;
            bool decorated = this.mySettings.terminalLogStyle == tDisplayLineTag.Decorated || tea.GetDisplayMode() == tDisplayMode.Log;
            if (decorated)
                sb.Append(send ? this.rtDisplay.rtfPraefixSnd : this.rtDisplay.rtfPraefixRec);
            foreach (char c in tea.GetLine())
            {
                if (c == '\r')
                    continue;
                if (c == '\n')
                {
                    this.terminalParPending += send && this.mySettings.terminalLogStyle == tDisplayLineTag.OneSpace ? 2 : 1;
                    this.terminalAtLineStart = true;
                    continue;
                }
                for (; this.terminalParPending > 0; this.terminalParPending--)
                    sb.Append(@"\par ");
                if (this.terminalAtLineStart && this.mySettings.tickLog)
                    sb.Append(DateTime.Now.ToString("HH:mm:ss.fff "));
                this.terminalAtLineStart = false;
                if (c == '\\' || c == '{' || c == '}')
                    sb.Append('\\').Append(c);
                else if (c == '\t')
                    sb.Append(@"\tab ");
                else if (c > 255)
                    sb.Append(@"\u").Append((int)c).Append('?');
                else if (c > 127)
                    sb.Append(@"\'").Append(((int)c).ToString("x2"));
                else if (c >= ' ')
                    sb.Append(c);
            }
            if (decorated)
                sb.Append('}');
            string rtf = sb.Append('}').ToString();
            this.OnTerminalDisplay(delegate { myAddTextTerminalDisplayCallback(this.richTextBoxTerminalDisplay, rtf); }, false);
        }

        private void AddTextTerminalDisplay(RichTextBox richtextbox, string text)
        {
            richtextbox.SelectionStart = richtextbox.TextLength;
            richtextbox.SelectionLength = 0;
            richtextbox.SelectedRtf = text;
            richtextbox.ScrollToCaret();
        }

        /// <summary>
        /// DisplayReduceBuffer of the ProducerConsumer: the older half of the display goes.
        /// </summary>
        private void TerminalDisplayReduceBuffer()
        {
            string rest = "";
            this.OnTerminalDisplay(delegate
            {
                this.richTextBoxTerminalDisplay.Select(0, this.richTextBoxTerminalDisplay.TextLength / 2);
                this.richTextBoxTerminalDisplay.SelectedText = "";
                rest = this.richTextBoxTerminalDisplay.Text;
            }, true);
            this.terminalComm.InitDisplayBuffer(rest);
        }

        /// <summary>
        /// Runs action on the display's thread (waiting for it when wait), or here while the
        /// display has no window yet; nothing once the window is gone.
        /// </summary>
        private void OnTerminalDisplay(MethodInvoker action, bool wait)
        {
            try
            {
                if (!this.richTextBoxTerminalDisplay.InvokeRequired)
                    action();
                else if (wait)
                    this.richTextBoxTerminalDisplay.Invoke(action);
                else
                    this.richTextBoxTerminalDisplay.BeginInvoke(action);
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// The display's font: its size from the TerminalDisplay's index (RTF half points), its
        /// family from the font chosen.
        /// </summary>
        private void TerminalDisplayFontRefresh()
        {
            Font font = new Font(this.myFontC.GetFont() != null ? this.myFontC.GetFont().FontFamily : new FontFamily("Courier New"),
                TerminalDisplay.rtfArrFontSizes[this.rtDisplay.rtfIndexFontSize] / 2f);
            this.terminalFontName = font.Name;
            this.richTextBoxTerminalDisplay.Font = font;
            this.richTextBoxTerminalDisplay.SelectAll();
            this.richTextBoxTerminalDisplay.SelectionFont = font;
            this.richTextBoxTerminalDisplay.Select(this.richTextBoxTerminalDisplay.TextLength, 0);
        }

        private void TerminalFontIncreaseDecrease(int delta)
        {
            this.rtDisplay.FontIncreaseDecrease(delta);
            this.TerminalDisplayFontRefresh();
        }

        private void TerminalMenuChecks()
        {
            this.logStyleStandardToolStripMenuItem.Checked = this.mySettings.terminalLogStyle != tDisplayLineTag.OneSpace && this.mySettings.terminalLogStyle != tDisplayLineTag.Decorated;
            this.logStyleSpaceToolStripMenuItem.Checked = this.mySettings.terminalLogStyle == tDisplayLineTag.OneSpace;
            this.logStyleSndRecToolStripMenuItem.Checked = this.mySettings.terminalLogStyle == tDisplayLineTag.Decorated;
            this.showTickStampToolStripMenuItem.Checked = this.mySettings.tickLog;
        }

        /// <summary>
        /// Shows msg on the status bar (coloured by level), keeps it in the status log and tells
        /// the subscribers of fromForm1StatusMessage.
        /// </summary>
        private void SetStatusMessage(string msg, tStatusMessageWarningLevel level)
        {
            this.statusMessage.Text = msg;
            this.statusMessage.ForeColor = level == tStatusMessageWarningLevel.Alarm ? Color.Red
                : level == tStatusMessageWarningLevel.Warning ? Color.DarkOrange
                : level == tStatusMessageWarningLevel.CompletedOK ? Color.DarkGreen : SystemColors.ControlText;
            this.statusLastMessageStr = msg;
            this.statusMessageLog.AppendLine(DateTime.Now.ToString("HH:mm:ss ") + msg);
            this.statusMessageEventArgs.message = msg;
            this.statusMessageEventArgs.level = level;
            this.raise_fromForm1StatusMessage(this, this.statusMessageEventArgs);
        }

        private void ShowLogWindow(string title, LogManager log)
        {
            if (this.myAuxFormIcon == null)
                this.myAuxFormIcon = new AuxFormIcon { formIcon = this.Icon };
            this.myLogBox = new DifferenceBox(title, log.ShowLog(), this.myAuxFormIcon, this.Height);
            this.myLogBox.Show(this);
        }

        /// <summary>
        /// Progress of the Terminal's .txt operation, handed on to the window's thread.
        /// </summary>
        private void Terminal_TArrowData(object sender, TArrowEventArgs e)
        {
            this.OnArrowOperation(e);
        }

        private void Form1_ArrowOperationMessage(object sender, TArrowEventArgs e)
        {
            this.SetStatusMessage(e.message, e.operation >= tArrowOperation.AbortedSend ? tStatusMessageWarningLevel.Alarm : tStatusMessageWarningLevel.Standard);
            this.StatusProgressBarSetValue(e.progress);
        }

        /// <summary>
        /// Starts the worker on operation, with the command (the editor's text, or the tables
        /// command) and the answer timeout of the INI.
        /// </summary>
        private void SendOrCheckStart(tArrowOperation operation, string commandStr)
        {
            if (this.backgroundWorkerSendOrCheck.IsBusy)
                return;
            this.myBkgwArgs = new BkgwArgs();
            this.myBkgwArgs.commandStr = commandStr;
            this.myBkgwArgs.numLines = this.richTextBoxTerminalEdit.Lines.Length;
            this.myBkgwArgs.timeout = Convert.ToInt32(this.myIniManager.GetValue(tIniKeys.timeOutValue) ?? "2000");
            this.myBkgwArgs.statusMessageEnable = true;
            this.termArrowEventArgs = new TArrowEventArgs(operation);
            this.cancelTArrowMultiple = false;
            this.SendOrCheckRefresh(operation);
            this.backgroundWorkerSendOrCheck.RunWorkerAsync(this.myBkgwArgs);
        }

        /// <summary>
        /// Opens path in the editor.
        /// </summary>
        private void TerminalEditOpen(string path)
        {
            try
            {
                this.richTextBoxTerminalEdit.Text = File.ReadAllText(path, Encoding.Default);
            }
            catch (Exception ex)
            {
                this.SetStatusMessage(ex.Message, tStatusMessageWarningLevel.Alarm);
                return;
            }
            myTextEditor.SetLastOpenedFile(path);
            myTextEditor.SetLastWorkingFile(path);
            this.mySettings.lastTxtDialogFolder = Path.GetDirectoryName(path);
            this.TerminalEditShowWorkingFile();
            this.TE_RefreshTerminalEdit(tStatusTerminalEdit.Open);
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs ev)
        {
            float lineHeight = this.printFont.GetHeight(ev.Graphics);
            float y = ev.MarginBounds.Top;
            string line;
            while (y + lineHeight <= ev.MarginBounds.Bottom && (line = this.streamToPrint.ReadLine()) != null)
            {
                ev.Graphics.DrawString(line, this.printFont, Brushes.Black, ev.MarginBounds.Left, y);
                y += lineHeight;
            }
            ev.HasMorePages = this.streamToPrint.Peek() >= 0;
        }
        #endregion
    }
}
