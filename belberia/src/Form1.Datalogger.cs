/*
 * Runs the Datalogger tab's operations and the GSM call. Slow device work runs on
 * BackgroundWorkers: general info load and store, header upload and compare, and BDL conversion.
 * Their completion handlers run back on the UI thread, write the status bar and re-enable
 * controls. headerUploadBuffer is set only by a header compile and then feeds both the upload and
 * the compare. The clock is exchanged as seconds counted from BlackBoxInitDue.epochWB1. A GSM call
 * wakes the modem when needed and dials only once the controller reports Idle; the controller's
 * messages are marshalled onto the UI thread, where they update gsmConnection and tell the links
 * and the serial side.
 */
namespace belberia
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// The Datalogger tab's jobs: connect, general info, header compile / upload / compare, BDL
    /// conversion, clock, reset; the GSM call and the phone book.
    /// </summary>
    public partial class Form1
    {
        private void connect_Click(object sender, EventArgs e)
        {
            this.ConnectStart();
        }

        private void genInfoLoadButton_Click(object sender, EventArgs e)
        {
            this.GenInfoLoadStart();
        }

        private void genInfoModifyButton_Click(object sender, EventArgs e)
        {
            this.GenInfoModifyStart();
        }

        private void genInfoStoreButton_Click(object sender, EventArgs e)
        {
            this.GenInfoStoreStart();
        }

        private void backgroundWorkerGILoad_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; an exception here reaches the completion handler as
            // e.Error rather than crashing the form.
            myGenInfoDue.Load();
        }

        private void backgroundWorkerGILoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                statusMessage.Text = e.Error.Message;
            // Runs whether or not the load failed, so the tab always leaves its loading state.
            this.GenInfoFromConnect();
        }

        private void backgroundWorkerGIStore_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = myGenInfoDue.Store();
        }

        private void backgroundWorkerGIStore_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Result is read only when e.Error is null, because
            // RunWorkerCompletedEventArgs.Result throws when the work failed; the unboxing to bool
            // matches Store's result.
            statusMessage.Text = e.Error != null ? e.Error.Message : Woerter.TT_30_GInfoStore + ((bool)e.Result ? ": OK" : ": ERROR");
            // Marked done on success and on failure alike, so the buttons never stay stuck in the
            // storing state.
            genInfoStatus = tGenInfoStatus.genInfoStatusDone;
            this.GenInfoButtonRefresh();
        }

        /// <summary>
        /// The DL+ text the user picks (null when none): its path.
        /// </summary>
        private string OpenDLplusSource()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "DL+ (*.txt)|*.txt|*.*|*.*";
                // A cancelled dialog gives null, which every caller checks before reading a file.
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>
        /// The binary image of a DL+ text (BDL): the compiled bytes followed by their 4 check bytes.
        /// </summary>
        private static byte[] CompileToBDL(DLplusCompiler compiler, string source)
        {
            // Must come before GetCompiled, which hands back the image this compile produced.
            byte[] check = compiler.CompileAndAddCheck(source);
            byte[] image = compiler.GetCompiled();
            // The image comes first and its check bytes follow it; with a 1000-byte image and 4
            // check bytes, bdl is 1004 long and the check starts at offset 1000.
            byte[] bdl = new byte[image.Length + check.Length];
            image.CopyTo(bdl, 0);
            check.CopyTo(bdl, image.Length);
            return bdl;
        }

        private void headerCompileButton_Click(object sender, EventArgs e)
        {
            string path = this.OpenDLplusSource();
            if (path == null)
                return;
            try
            {
                DLplusCompiler compiler = new DLplusCompiler();
                headerUploadBuffer = CompileToBDL(compiler, File.ReadAllText(path));
                statusMessage.Text = compiler.GetStructure();
            }
            catch (Exception ex)
            {
                // Cleared on failure so that an older image cannot be uploaded or compared after a
                // failed compile.
                headerUploadBuffer = null;
                statusMessage.Text = ex.Message;
            }
            // Upload and compare stay available only while a compiled image exists.
            headerUploadButton.Enabled = headerUploadBuffer != null;
            HeaderCompareButton.Enabled = headerUploadBuffer != null;
        }

        private void headerUploadButton_Click(object sender, EventArgs e)
        {
            // The header group stays disabled while the transfer runs; the shared completion
            // handler calls RefreshAvailabilitiesDL afterwards.
            groupBoxHeaderOp.Enabled = false;
            // The argument text becomes the prefix of the result message that DoWork builds.
            backgroundWorkerHeadUp.RunWorkerAsync(Woerter.Button_download);
        }

        private void HeaderCompareButton_Click(object sender, EventArgs e)
        {
            groupBoxHeaderOp.Enabled = false;
            backgroundWorkerHeadDown.RunWorkerAsync(Woerter.Button_Compare);
        }

        private void backgroundWorkerHeadUp_DoWork(object sender, DoWorkEventArgs e)
        {
            // Open must precede StartUpload so the transfer works on the current compiled image.
            myHeaderDLDue.Open(headerUploadBuffer);
            myHeaderDLDue.StartUpload();
            while (myHeaderDLDue.IsRunning())
            {
                myHeaderDLDue.UploadNextPacket();
                // The multiplication comes first to keep integer precision; packet 3 of 8 gives
                // 300 / 8 = 37, whereas 3 / 8 * 100 would give 0.
                backgroundWorkerHeadUp.ReportProgress(100 * myHeaderDLDue.GetCurrentNum() / myHeaderDLDue.GetNumPackets());
            }
            // The outcome is judged only after the loop ends, by whether every packet was
            // uploaded.
            e.Result = (string)e.Argument + (myHeaderDLDue.IsUploadCompleted() ? ": OK" : ": ERROR");
        }

        /// <summary>
        /// Reads the datalogger's header back and compares it with the compiled one.
        /// </summary>
        private void backgroundWorkerHeadDown_DoWork(object sender, DoWorkEventArgs e)
        {
            // The compiled image is opened as the reference that the bytes read back are verified
            // against.
            myHeaderDLDue.Open(headerUploadBuffer);
            myHeaderDLDue.StartRead();
            while (myHeaderDLDue.IsRunning())
            {
                myHeaderDLDue.ReadNextPacket();
                backgroundWorkerHeadDown.ReportProgress(100 * myHeaderDLDue.GetCurrentNum() / myHeaderDLDue.GetNumPackets());
            }
            // The read buffer is kept even when the read stopped early, so the partial data stays
            // available.
            headerDownloadBuffer = myHeaderDLDue.GetReadBuffer();
            // The && short-circuits, so Verify runs only after a complete read.
            e.Result = (string)e.Argument + (myHeaderDLDue.IsReadCompleted() && myHeaderDLDue.Verify() ? ": OK" : ": ERROR");
        }

        private void backgroundWorkerHeader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Capped at 100 so a report above the percentage range never reaches the progress bar.
            StatusProgressBar.Value = Math.Min(e.ProgressPercentage, 100);
        }

        private void backgroundWorkerHeader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The same handler serves upload and compare; each worker put its own labelled OK or
            // ERROR text in e.Result.
            statusMessage.Text = e.Error != null ? e.Error.Message : (string)e.Result;
            // The bar is cleared for the next transfer.
            StatusProgressBar.Value = 0;
            this.RefreshAvailabilitiesDL();
        }

        private void convertButton_Click(object sender, EventArgs e)
        {
            string path = this.OpenDLplusSource();
            // Cancelling the dialog starts nothing.
            if (path != null)
                backgroundWorkerConvert.RunWorkerAsync(path);
        }

        private void backgroundWorkerConvert_DoWork(object sender, DoWorkEventArgs e)
        {
            string path = (string)e.Argument;
            // The output sits beside the source with a .bdl extension, so C:\x\hdr.txt becomes
            // C:\x\hdr.bdl. That path is also the result the completion handler shows.
            e.Result = Path.ChangeExtension(path, ".bdl");
            // A fresh compiler is used for each conversion, and an existing .bdl file is
            // overwritten. Read, compile and write errors all come back as e.Error.
            File.WriteAllBytes((string)e.Result, CompileToBDL(new DLplusCompiler(), File.ReadAllText(path)));
        }

        private void backgroundWorkerConvert_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            statusMessage.Text = e.Error != null ? e.Error.Message : Woerter.Button_convert + ": " + e.Result;
        }

        private void clockButtonRead_Click(object sender, EventArgs e)
        {
            try
            {
                // A null value means the datalogger gave no time, which is reported as a failed
                // connection.
                ValueType seconds = myBlackBoxInitDue.GetAnyTimeDate();
                if (seconds == null)
                {
                    statusMessage.Text = Woerter.Connect_UnableToConnect;
                    return;
                }
                // The unboxing requires a boxed uint; any other type throws and lands in the
                // catch. For example, 86400 seconds shows epochWB1 plus one day.
                clockDateTimePicker.Value = BlackBoxInitDue.epochWB1.AddSeconds((uint)seconds);
                // Uses the picker's formatted text, so the label shows the time exactly as the
                // picker displays it.
                clockLabel1.Text = Woerter.clockLabel + ": " + clockDateTimePicker.Text;
            }
            catch (Exception ex)
            {
                statusMessage.Text = ex.Message;
            }
        }

        private void clockButtonSet_Click(object sender, EventArgs e)
        {
            this.SetDataloggerClock(DateTime.Now);
        }

        private void clockButtonSetAny_Click(object sender, EventArgs e)
        {
            this.SetDataloggerClock(clockDateTimePicker.Value);
        }

        /// <summary>
        /// The time setter's command, then the time in seconds since epochWB1.
        /// </summary>
        private void SetDataloggerClock(DateTime dateTime)
        {
            try
            {
                // The time setter command has to go out before the value is sent.
                myBlackBoxInitDue.ExecCommandWithEndOperation(SerialParser.GetKeyCommand(tCommand.TimeSetter), 1000);
                // The time goes out as whole seconds from epochWB1; one hour after the epoch gives
                // 3600.
                myBlackBoxInitDue.SetAnyTimeDate((uint)(dateTime - BlackBoxInitDue.epochWB1).TotalSeconds);
                statusMessage.Text = Woerter.clockButton_Set + ": " + dateTime;
            }
            catch (Exception ex)
            {
                statusMessage.Text = ex.Message;
            }
        }

        private void resetDataloggerButton_Click(object sender, EventArgs e)
        {
            try
            {
                myBlackBoxInitDue.ExecCommandWithEndOperation(SerialParser.GetKeyCommand(tCommand.Reset), 1000);
                // OK is shown only when the reset command returned without throwing.
                statusMessage.Text = Woerter.groupBox_ResetDL + ": OK";
            }
            catch (Exception ex)
            {
                statusMessage.Text = ex.Message;
            }
        }

        private void gsmCallStart_Click(object sender, EventArgs e)
        {
            this.GsmCallStart();
        }

        private void gsmCallStop_Click(object sender, EventArgs e)
        {
            // The text is empty because stopping a call needs no number.
            this.OnFromForm1DataGsmControl(new CommonSerialDataEventArgs("", tDisplayMode.GsmControllerBeginStopCall));
        }

        private void phonebookToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.PhoneBookModify();
        }

        private void pinToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The PIN request goes to the GSM controller before the manager window opens.
            this.OnFromForm1DataGsmControl(new CommonSerialDataEventArgs("", tDisplayMode.GsmControllerPinManagerRequest));
            myPinManager.Show();
        }

        /// <summary>
        /// A number of the phone book drop-down: it becomes the current one and is called.
        /// </summary>
        private void phoneBookItem_Click(object sender, EventArgs e)
        {
            // The Tag holds the number at index 0 and, optionally, a description at index 1; a
            // missing description becomes an empty string.
            string[] fields = (string[])((ToolStripItem)sender).Tag;
            this.SetCurrentPhoneNumber(fields[0], fields.Length > 1 ? fields[1] : "");
            this.GsmCallStart();
        }

        /// <summary>
        /// Calls the current number. A modem not ready yet, or whose port was closed since, is woken
        /// first, on the port chosen in the serial port menu; with a PIN to enter, the PIN manager
        /// opens and the call waits for the next start.
        /// </summary>
        private void GsmCallStart()
        {
            // phoneNum stays null until a number is chosen, so nothing is dialled before then.
            if (phoneNum == null)
            {
                statusMessage.Text = Woerter.GsmMessage_ChooseNumber;
                return;
            }
            // A modem that is not Idle, or a closed port, needs a wake-up before any call.
            if (gsmConnection != tGsmConnection.Idle || !CommonSerial.serialPort.IsOpen)
            {
                // The port picked in the serial port menu supplies the name and line settings for
                // the GSM link.
                System.IO.Ports.SerialPort port = CommonSerial.serialPort;
                if (port == null)
                {
                    statusMessage.Text = Woerter.DropDownButton_NoSerial;
                    return;
                }
                try
                {
                    // The port is reconfigured for GSM use with the same name, baud rate, parity,
                    // data bits and stop bits, and then opened.
                    myCommonSerial.UpdatePort(tPortStatusGsm.activeGSM, port.PortName, port.BaudRate, port.Parity, port.DataBits, port.StopBits);
                    myCommonSerial.Open();
                }
                catch (Exception ex)
                {
                    statusMessage.Text = ex.Message;
                    // If opening fails, no wake-up is sent and the error stays on the status bar.
                    return;
                }
                // The modem answers later; only its IsReady message sets gsmConnection to Idle.
                this.OnFromForm1DataGsmControl(new CommonSerialDataEventArgs("", tDisplayMode.GsmControllerWakeUp));
            }
            // Dials only when the connection is already Idle, so after a wake-up the call waits
            // for the next start. The text joins the number and the description with the first
            // field separator.
            if (gsmConnection == tGsmConnection.Idle)
                this.OnFromForm1DataGsmControl(new CommonSerialDataEventArgs(phoneNum + separatorFields[0] + phoneDescription, tDisplayMode.GsmControllerBeginCall));
        }

        /// <summary>
        /// The GSM controller's messages: shown on the status bar, kept as the connection state, and
        /// a call up or down told to the serial side.
        /// </summary>
        private void myGsmController_GsmControllerData(object sender, GsmConnectDataEventArgs e)
        {
            // Controller events can arrive from another thread. BeginInvoke re-posts the same call
            // onto the UI thread without blocking the sender, and this pass returns.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new GsmControllerDataEventHandler(this.myGsmController_GsmControllerData), sender, e);
                return;
            }
            switch (e.Message)
            {
                case tGsmConnectionMessage.StartingConnection:
                    statusMessage.Text = Woerter.GsmMessage_StartingConnectionWith + " " + e.Text;
                    this.SetSafeGsmConnection(tGsmConnection.Connecting);
                    break;
                case tGsmConnectionMessage.PeerIsConnected:
                    statusMessage.Text = Woerter.GsmMessage_ConnectedTo + " " + e.Text;
                    this.SetSafeGsmConnection(tGsmConnection.Running);
                    // A call counts as up only when the peer is connected; only this message and
                    // the closing group below notify the links.
                    this.GsmStateChanged(true);
                    break;
                case tGsmConnectionMessage.AbortingConnection:
                    statusMessage.Text = Woerter.GsmMessage_ForcingDrop;
                    this.SetSafeGsmConnection(tGsmConnection.Closing);
                    break;
                case tGsmConnectionMessage.ClosingConnection:
                    statusMessage.Text = Woerter.GsmMessage_ClosingConnectionWith;
                    this.SetSafeGsmConnection(tGsmConnection.Closing);
                    break;
                case tGsmConnectionMessage.CorrectlyClosedConnection:
                case tGsmConnectionMessage.AbortedCloseConnection:
                case tGsmConnectionMessage.NoCarrierFromPC:
                case tGsmConnectionMessage.NoDialtoneFromPC:
                    // One branch serves four end-of-call messages, and the chained conditional
                    // picks the matching text.
                    statusMessage.Text = e.Message == tGsmConnectionMessage.CorrectlyClosedConnection ? Woerter.GsmMessage_ClosedConnectionWith
                        : e.Message == tGsmConnectionMessage.AbortedCloseConnection ? Woerter.GsmMessage_CloseCallError
                        : e.Message == tGsmConnectionMessage.NoCarrierFromPC ? Woerter.GsmMessage_NoCarrier : Woerter.GsmMessage_NoDialtone;
                    this.SetSafeGsmConnection(tGsmConnection.Closed);
                    this.GsmStateChanged(false);
                    break;
                case tGsmConnectionMessage.IsReady:
                    // Idle is what lets GsmCallStart dial; this message changes no status text.
                    this.SetSafeGsmConnection(tGsmConnection.Idle);
                    break;
                case tGsmConnectionMessage.IsNotActive:
                case tGsmConnectionMessage.CableConnection:
                case tGsmConnectionMessage.NetRegistrationError:
                    statusMessage.Text = e.Message == tGsmConnectionMessage.IsNotActive ? Woerter.GsmMessage_ModemNotActive
                        : e.Message == tGsmConnectionMessage.CableConnection ? Woerter.GsmMessage_SerialComCable : Woerter.GsmMessage_NetError;
                    // A missing modem, a cable fault or a network registration error all leave the
                    // connection disabled until a new wake-up.
                    this.SetSafeGsmConnection(tGsmConnection.Disabled);
                    break;
                case tGsmConnectionMessage.PinManagerStart:
                    statusMessage.Text = Woerter.GsmMessage_PinRequired;
                    this.SetSafeGsmConnection(tGsmConnection.PinRequired);
                    // Automatic activation is set before the manager window appears.
                    myGsmController.SetActivation(tPinManagerActivation.Automatic);
                    myPinManager.Show();
                    break;
                case tGsmConnectionMessage.PIN_Error:
                    statusMessage.Text = Woerter.GsmMessage_PinError;
                    this.SetSafeGsmConnection(tGsmConnection.PinRequired);
                    break;
                // The messages from here on only change the status text and leave the connection
                // state alone.
                case tGsmConnectionMessage.CheckingPIN: statusMessage.Text = Woerter.GsmMessage_PinCheck; break;
                case tGsmConnectionMessage.PinInsertedOk: statusMessage.Text = Woerter.GsmMessage_PinOk; break;
                case tGsmConnectionMessage.PinEnabled: statusMessage.Text = Woerter.GsmMessage_PinEnabledAgain; break;
                case tGsmConnectionMessage.PinDisabled: statusMessage.Text = Woerter.GsmMessage_PinDisabled; break;
                case tGsmConnectionMessage.FailedPinDisEnable: statusMessage.Text = Woerter.GsmMessage_PinStateChangeFailed; break;
                case tGsmConnectionMessage.PinManagerOperation: statusMessage.Text = Woerter.GsmMessage_PinManagerOp; break;
                case tGsmConnectionMessage.NetSearching: statusMessage.Text = Woerter.GsmMessage_NetSearch; break;
                case tGsmConnectionMessage.NetRegistered: statusMessage.Text = Woerter.GsmMessage_NetRegistered; break;
            }
            // Runs after every message, including ones no case matched, so the buttons always
            // follow gsmConnection.
            this.RefreshGsmButtons();
        }

        /// <summary>
        /// A call up (true) or down, told to the links and to the serial port.
        /// </summary>
        private void GsmStateChanged(bool running)
        {
            // A fresh args object is created on each change, and the same instance goes to both
            // receivers.
            fromForm1GsmStateEventArgs = new GsmStateEventArgs();
            fromForm1GsmStateEventArgs.Value = running;
            this.OnFromForm1GsmState(fromForm1GsmStateEventArgs);
            // The links are told first and the serial side second.
            this.OnFromForm1GsmStateToCommonSerial(fromForm1GsmStateEventArgs);
        }
    }
}
