namespace belberia
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// The datalogger's tools: black-box dump, remote display, remote monitor, autodetect,
    /// EEPROM clone and firmware upload. Their classes raise events off the window's thread:
    /// each handler here hands on to it first.
    /// </summary>
    public partial class Form1
    {
        /// <summary>
        /// True while the port is open because a tool opened it: the tool closes it again at its
        /// end. A port already open (terminal, connection) stays open.
        /// </summary>
        private bool toolsPortOwned;

        /// <summary>
        /// The last firmware upload was refused or failed (its final report still comes).
        /// </summary>
        private bool bootloaderAborted;

        /// <summary>
        /// The tools' events and the dump's choices; runs once the tools' objects exist.
        /// </summary>
        private void DataloggerToolsInitGUI()
        {
            myBlackBoxDumpMachineDue.FlowProgressDataDumpCable += myBlackBoxDumpMachineDue_FlowProgressDataDumpCable;
            myRemoteDisplayDisEnableDiagCallback = RemoteDisplayDisEnableDiag;
            myRemoteMonitor.RemoteMonitorData += myRemoteMonitor_RemoteMonitorData;
            myCloneEE.ProgressChanged += myCloneEE_ProgressChanged;
            myBootloader.ProgressChanged += myBootloader_ProgressChanged;
            foreach (BlackBoxDumpMachineDue.tDMChoice choice in Enum.GetValues(typeof(BlackBoxDumpMachineDue.tDMChoice)))
                if (choice != BlackBoxDumpMachineDue.tDMChoice.None)
                    comboBoxDumpChoice.Items.Add(choice);
            comboBoxDumpChoice.SelectedItem = BlackBoxDumpMachineDue.tDMChoice.DumpAll;
        }

        /// <summary>
        /// The port of a tool: the one open, else the selected one opened with the board family's
        /// line settings. False, and the status bar says why, when there is none.
        /// </summary>
        private bool ToolsPortOpen()
        {
            if (CommonSerial.serialPort != null && CommonSerial.serialPort.IsOpen)
                return true;
            if (!SelectedPortOpen())
                return false;
            toolsPortOwned = true;
            return true;
        }

        /// <summary>
        /// At a tool's end: its own port is closed, an open terminal gets its mode back.
        /// </summary>
        private void ToolsPortRelease()
        {
            if (toolsPortOwned)
            {
                myCommonSerial.SetMode(tSerialMode.Generic);
                myCommonSerial.ReleaseSerialPort();
                toolsPortOwned = false;
            }
            else if (terminalOpenToolStripButton.Checked)
                myCommonSerial.SetMode(tSerialMode.Terminal);
        }

        #region Dump
        /// <summary>
        /// Asks the board for the chosen dump; the timer then runs the dump machine until its
        /// end. The files the boxes choose go to the dump folder (Dump_&lt;name&gt;.txt, .csv);
        /// without the conversion after the dump only the .txt is stored.
        /// </summary>
        private void DumpStart()
        {
            if (!ToolsPortOpen())
                return;
            dumpButton.Enabled = false;
            cancelDumpButton.Enabled = true;
            StatusProgressBarSetValue(0);
            myBlackBoxDumpMachineDue.saveTxt = !doMergeAfterDump || checkBoxTxt.Checked;
            myBlackBoxDumpMachineDue.saveCsv = doMergeAfterDump && checkBoxCsv.Checked;
            myBlackBoxDumpMachineDue.DownloadRequest((BlackBoxDumpMachineDue.tDMChoice)comboBoxDumpChoice.SelectedItem);
            timerDump.Start();
        }

        private void DumpCancel()
        {
            timerDump.Stop();
            myBlackBoxDumpMachineDue.Cancel();
            SetStatusMessage("Dump cancelled: " + comboBoxDumpChoice.SelectedItem, tStatusMessageWarningLevel.Warning);
            DumpEnd();
        }

        private void DumpEnd()
        {
            timerDump.Stop();
            dumpButton.Enabled = true;
            cancelDumpButton.Enabled = false;
            ToolsPortRelease();
        }

        private void myBlackBoxDumpMachineDue_FlowProgressDataDumpCable(object sender, FlowProgressDataEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new FlowProgressDataEventHandler(myBlackBoxDumpMachineDue_FlowProgressDataDumpCable), sender, e);
                return;
            }
            switch (e.GetStatus())
            {
                case tStatusDumpCable.ProgressUploadOperationData:
                    StatusProgressBarSetValue(e.GetProgress());
                    SetStatusMessage(e.GetMessage(), tStatusMessageWarningLevel.Standard);
                    break;
                // Steps of a session still running.
                case tStatusDumpCable.GenericMessaggeToBeLogged:
                case tStatusDumpCable.WarningNoIndicationToBeLogged:
                    SetStatusMessage(e.GetMessage(), tStatusMessageWarningLevel.Warning);
                    break;
                case tStatusDumpCable.SetUploadOperationIdle:
                    StatusProgressBarSetValue(100);
                    SetStatusMessage(e.GetMessage(), tStatusMessageWarningLevel.CompletedOK);
                    DumpEnd();
                    break;
                // Refused or failed: the session is over.
                default:
                    SetStatusMessage(e.GetMessage(), tStatusMessageWarningLevel.Alarm);
                    DumpEnd();
                    break;
            }
        }
        #endregion

        #region Remote display
        /// <summary>
        /// Opens the board's display beside the tabs (the port is reopened at the display's
        /// speed), or closes it.
        /// </summary>
        private void RemoteDisplayToggleOpenClose()
        {
            if (!toggleRemoteDisplay)
            {
                if (!ToolsPortOpen())
                    return;
                SetStatusMessage(Woerter.RDisplayMessage_Init, tStatusMessageWarningLevel.Standard);
                rdTextBox1.Clear();
                splitContainer1.Panel2Collapsed = false;
                splitContainer1.SplitterDistance = Math.Max(0, splitContainer1.Width - 300);
                RemoteDisplayDisEnableDiag(true);
                toggleRemoteDisplay = true;
                remoteDisplayState = tRemoteDisplayState.Open;
                // A display stops listening to the port at its Close: each opening has its own.
                myRemoteDisplay = new RemoteDisplay(myCommonSerial, myNC, myVC, tDisplayLineTag.Terminal);
                myRemoteDisplay.RemoteDisplayData += myRemoteDisplay_RemoteDisplayData;
                try
                {
                    myRemoteDisplay.Open(tGsmConnection.Idle);
                    SetStatusMessage("", tStatusMessageWarningLevel.Standard);
                }
                catch (Exception ex)
                {
                    RemoteDisplayToggleOpenClose();
                    SetStatusMessage(ex.Message, tStatusMessageWarningLevel.Alarm);
                    return;
                }
            }
            else
            {
                SetStatusMessage(Woerter.RDisplayMessage_Closing, tStatusMessageWarningLevel.Standard);
                myRemoteDisplay.Close();
                toggleRemoteDisplay = false;
                remoteDisplayState = tRemoteDisplayState.Closed;
                RemoteDisplayDisEnableDiag(false);
                splitContainer1.Panel2Collapsed = true;
                ToolsPortRelease();
            }
            remoteDisplayToolStripButton.Checked = remoteDisplayToolStripMenuItem.Checked = toggleRemoteDisplay;
        }

        private void myRemoteDisplay_RemoteDisplayData(object sender, RemoteDisplayDataEventArgs e)
        {
            AddTextRemoteDisplay(e.GetLine(), e.GetDisplayMode());
        }
        #endregion

        #region Remote monitor
        /// <summary>
        /// The monitor's header and legend lines ship in the program's Z folder; the monitor reads
        /// them where the names point, so they are copied there at first use.
        /// </summary>
        private void RemoteMonitorFilesInit()
        {
            foreach (tNames idx in new[] { tNames.idxPath2, tNames.idxPath8 })
            {
                string target = myNC.GetPath1(idx).Replace('\\', Path.DirectorySeparatorChar);
                string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Z", Path.GetFileName(target));
                if (File.Exists(target) || !File.Exists(shipped))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(shipped, target);
            }
        }

        /// <summary>
        /// Waits for the board's call: the monitor opens off the window's thread, as it holds the
        /// line for about three seconds.
        /// </summary>
        private void RemoteMonitorOpen()
        {
            try
            {
                RemoteMonitorFilesInit();
            }
            catch (Exception ex)
            {
                SetStatusMessage(ex.Message, tStatusMessageWarningLevel.Alarm);
                return;
            }
            if (!ToolsPortOpen())
                return;
            rMonitorOpenButton.Enabled = false;
            rMonitorCloseButton.Enabled = true;
            rMonitorTB1.Text = rMonitorTB2.Text = "";
            SetStatusMessage(Woerter.RDisplayMessage_PleaseWait, tStatusMessageWarningLevel.Standard);
            RemoteMonitorWait();
        }

        /// <summary>
        /// Opens the monitor for the board's next call, off the window's thread.
        /// </summary>
        private void RemoteMonitorWait()
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    myRemoteMonitor.Open(tGsmConnection.GSM_CONNECTED);
                }
                catch (Exception ex)
                {
                    BeginInvoke(new MethodInvoker(delegate { SetStatusMessage(ex.Message, tStatusMessageWarningLevel.Alarm); RemoteMonitorClose(); }));
                }
            });
        }

        private void RemoteMonitorClose()
        {
            myRemoteMonitor.ExternalClose();
            myRemoteMonitor.timer.Stop();
            rMonitorOpenButton.Enabled = true;
            rMonitorCloseButton.Enabled = false;
            ToolsPortRelease();
        }

        private void myRemoteMonitor_RemoteMonitorData(object sender, RemoteMonitorDataEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new RemoteMonitorDataEventHandler(myRemoteMonitor_RemoteMonitorData), sender, e);
                return;
            }
            rMonitorTB1.Text = e.GetLine1();
            rMonitorTB2.Text = e.GetLine2();
            // The board has ended its call; the monitor waits for the next one until closed.
            if (!myRemoteMonitor.IsOpen())
            {
                SetStatusMessage("Remote monitor session ended: " + myNC.GetPath1(tNames.idxPath9), tStatusMessageWarningLevel.CompletedOK);
                if (rMonitorCloseButton.Enabled)
                    RemoteMonitorWait();
            }
        }
        #endregion

        #region Autodetect
        /// <summary>
        /// Asks every serial port for a board's version; the terminal is closed first, as each
        /// port is opened in turn.
        /// </summary>
        private void AutodetectStart()
        {
            if (backgroundWorkerAutodetect.IsBusy)
                return;
            if (terminalOpenToolStripButton.Checked)
                TerminalToggleOpenClose();
            SetStatusMessage(Woerter.TT_924, tStatusMessageWarningLevel.Standard);
            backgroundWorkerAutodetect.RunWorkerAsync(mySettings.boardFamilyName);
        }

        private void backgroundWorkerAutodetect_DoWork(object sender, DoWorkEventArgs e)
        {
            AutoLink link = new AutoLink(myCommonSerial, myBFC);
            List<PortDetection> found = new List<PortDetection>();
            foreach (string name in myCommonSerial.CheckAvailablePorts().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                PortDetection pd = new PortDetection { portName = name, baudRate = 19200, boardFamilyName = (string)e.Argument, firmwareVer = "" };
                try
                {
                    link.Setup(pd.portName, pd.baudRate);
                    link.Open();
                    pd.firmwareVer = link.GetVer(pd.boardFamilyName);
                }
                catch (Exception)
                {
                    // A port that will not open has no board.
                }
                link.Close();
                pd.isActive = pd.firmwareVer != "";
                found.Add(pd);
            }
            e.Result = found.ToArray();
        }

        /// <summary>
        /// The ports answering go to the drop-down (a click selects one); the first of them
        /// becomes the program's port, set back to the board family's line settings.
        /// </summary>
        private void backgroundWorkerAutodetect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SetStatusMessage(e.Error.Message, tStatusMessageWarningLevel.Alarm);
                return;
            }
            arrPortDetection = (PortDetection[])e.Result;
            toolStripDropDownButtonAutodetect.DropDownItems.Clear();
            toolStripDropDownButtonAutodetect.DropDownItems.Add(startAutodetectToolStripMenuItem);
            toolStripDropDownButtonAutodetect.DropDownItems.Add(toolStripSeparator45);
            PortDetection best = Array.Find(arrPortDetection, pd => pd.isActive);
            versionBoardList = "";
            foreach (PortDetection pd in arrPortDetection)
            {
                if (!pd.isActive)
                    continue;
                pd.isBestMatch = pd == best;
                versionBoardList += pd.portName + ": " + pd.firmwareVer + "  ";
                ToolStripMenuItem item = new ToolStripMenuItem(pd.portName + ": " + pd.firmwareVer);
                item.Checked = pd.isBestMatch;
                string port = pd.portName;
                item.Click += delegate { ChangeSerialPort(port, false); };
                toolStripDropDownButtonAutodetect.DropDownItems.Add(item);
            }
            if (best == null)
            {
                SetStatusMessage(Woerter.Button_Autodetection + ": no board answers", tStatusMessageWarningLevel.Warning);
                return;
            }
            ChangeSerialPort(best.portName, false);
            SetStatusMessage(versionBoardList.Trim(), tStatusMessageWarningLevel.CompletedOK);
        }
        #endregion

        #region EEPROM clone
        private void CloneEEDownDialog()
        {
            if (saveFileDialogEE.ShowDialog(this) == DialogResult.OK)
                CloneEEStart(tActivityUploader.CloneEEdown, saveFileDialogEE.FileName);
        }

        private void CloneEEUpDialog()
        {
            openFileDialog2.Filter = "*.bin|*.bin|*.*|*.*";
            openFileDialog2.FilterIndex = 1;
            openFileDialog2.Title = "EEPROM image to write into the board";
            if (openFileDialog2.ShowDialog(this) == DialogResult.OK)
                CloneEEStart(tActivityUploader.CloneEEup, openFileDialog2.FileName);
        }

        /// <summary>
        /// Reads the board's EEPROM into the file (CloneEEdown) or writes the file into it
        /// (CloneEEup); ProgressChanged tells the end.
        /// </summary>
        private void CloneEEStart(tActivityUploader activity, string path)
        {
            byte[] image = null;
            try
            {
                if (activity == tActivityUploader.CloneEEup)
                    image = File.ReadAllBytes(path);
            }
            catch (Exception ex)
            {
                SetStatusMessage(ex.Message, tStatusMessageWarningLevel.Alarm);
                return;
            }
            if (!ToolsPortOpen())
                return;
            cloneEEToolStripMenuItem.Enabled = false;
            StatusProgressBarSetValue(0);
            myCloneEE.Open();
            try
            {
                if (activity == tActivityUploader.CloneEEdown)
                    myCloneEE.Download(path);
                else
                    myCloneEE.Upload(image);
            }
            catch (Exception ex)
            {
                SetStatusMessage(ex.Message, tStatusMessageWarningLevel.Alarm);
                CloneEEEnd();
            }
        }

        private void CloneEEEnd()
        {
            myCloneEE.Close();
            ToolsPortRelease();
            cloneEEToolStripMenuItem.Enabled = true;
        }

        private void myCloneEE_ProgressChanged(object sender, CloneEEDataEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new CloneEEDataEventHandler(myCloneEE_ProgressChanged), sender, e);
                return;
            }
            StatusProgressBarSetValue(e.GetProgress());
            string msg = e.GetMessage();
            if (!msg.StartsWith("Clone "))
            {
                SetStatusMessage(msg, tStatusMessageWarningLevel.Standard);
                return;
            }
            SetStatusMessage(msg, msg.StartsWith("Clone completed") ? tStatusMessageWarningLevel.CompletedOK : tStatusMessageWarningLevel.Alarm);
            CloneEEEnd();
        }
        #endregion

        #region Firmware upload
        /// <summary>
        /// Picks the .hex file for the upload the menu item names.
        /// </summary>
        private void BootloaderDialog(UploaderInit menu)
        {
            openFileDialog2.Filter = "*.hex|*.hex|*.*|*.*";
            openFileDialog2.FilterIndex = 1;
            openFileDialog2.Title = "Firmware (.hex) to upload";
            openFileDialog2.InitialDirectory = mySettings.lastFwUpdateDialogFolder;
            if (openFileDialog2.ShowDialog(this) != DialogResult.OK)
                return;
            mySettings.lastFwUpdateDialogFolder = Path.GetDirectoryName(openFileDialog2.FileName);
            BootloaderStart(menu.isAux ? new UploaderInit(menu.uploaderActivity, openFileDialog2.FileName, true, null)
                : new UploaderInit(menu.uploaderActivity, openFileDialog2.FileName));
        }

        private void BootloaderStart(UploaderInit ui)
        {
            if (!ToolsPortOpen())
                return;
            bootloaderAborted = false;
            bootloaderToolStripMenuItem.Enabled = false;
            StatusProgressBarSetValue(0);
            myBootloader.Start(ui);
        }

        /// <summary>
        /// Aborted: refused or failed; 100: the upload's worker has finished.
        /// </summary>
        private void myBootloader_ProgressChanged(object sender, UploadDataEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new UploadDataEventHandler(myBootloader_ProgressChanged), sender, e);
                return;
            }
            StatusProgressBarSetValue(e.GetProgress());
            if (e.GetState() == tUploadState.Aborted)
            {
                bootloaderAborted = true;
                SetStatusMessage(e.GetMessage(), tStatusMessageWarningLevel.Alarm);
            }
            else if (e.GetProgress() < 100)
                SetStatusMessage(e.GetMessage(), tStatusMessageWarningLevel.Standard);
            if (e.GetProgress() < 100)
                return;
            if (!bootloaderAborted)
                SetStatusMessage(e.GetMessage(), tStatusMessageWarningLevel.CompletedOK);
            ToolsPortRelease();
            bootloaderToolStripMenuItem.Enabled = true;
        }
        #endregion

        private void dumpButton_Click(object sender, EventArgs e)
        {
            this.DumpStart();
        }

        private void cancelDumpButton_Click(object sender, EventArgs e)
        {
            this.DumpCancel();
        }

        private void timerDump_Tick(object sender, EventArgs e)
        {
            myBlackBoxDumpMachineDue.Cycle();
        }

        private void rMonitorOpenButton_Click(object sender, EventArgs e)
        {
            this.RemoteMonitorOpen();
        }

        private void rMonitorCloseButton_Click(object sender, EventArgs e)
        {
            this.RemoteMonitorClose();
        }

        private void remoteDisplay_Click(object sender, EventArgs e)
        {
            this.RemoteDisplayToggleOpenClose();
        }

        private void rdKeyButton_Click(object sender, EventArgs e)
        {
            // The key's text is the command the board takes.
            myRemoteDisplay.SendCommand(((Button)sender).Text);
        }

        private void startAutodetect_Click(object sender, EventArgs e)
        {
            this.AutodetectStart();
        }

        private void cloneEEDown_Click(object sender, EventArgs e)
        {
            this.CloneEEDownDialog();
        }

        private void cloneEEUp_Click(object sender, EventArgs e)
        {
            this.CloneEEUpDialog();
        }

        private void bootloader_Click(object sender, EventArgs e)
        {
            this.BootloaderDialog((UploaderInit)((ToolStripItem)sender).Tag);
        }

        /// <summary>
        /// The CAN adapter's test form, made again once it was closed.
        /// </summary>
        private void cantest_Click(object sender, EventArgs e)
        {
            if (this.canForm1 == null || this.canForm1.IsDisposed)
                this.canForm1 = new PCANBasicExample.CanForm1();
            this.canForm1.Show();
            this.canForm1.BringToFront();
        }
    }
}
