using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace belberia
{
    /// <summary>
    /// The device part of the main window: a device description opened into its pages (the
    /// Device tab), its configuration loaded from and saved to a .cfg file, read from, sent to
    /// and checked against the board (backgroundWorkerBPEh, through BPEhLink).
    /// </summary>
    public partial class Form1
    {
        /// <summary>
        /// Opens the description chosen in the dialog.
        /// </summary>
        private void DeviceOpenDialog()
        {
            if (openFileDialogDvj.ShowDialog(this) == DialogResult.OK)
                DeviceOpen(openFileDialogDvj.FileName);
        }

        /// <summary>
        /// Reads the description (.dvj as it is, .dvjx through CryptoService), expands it into
        /// deviceObject and shows its pages. A description that does not decode or expand is
        /// refused with its message.
        /// </summary>
        private void DeviceOpen(string filepath)
        {
            DeviceClose();
            OnDeviceStatusChange(tBPEhDeviceStatus.Loading);
            try
            {
                deviceReader = new DeviceReader();
                if (Path.GetExtension(filepath).Equals(".dvjx", StringComparison.OrdinalIgnoreCase))
                {
                    string plain = null;
                    DeviceReadEncrypted(filepath, ref plain);
                    if (plain == null)
                        throw new NotSupportedException(Path.GetExtension(filepath));
                    deviceReader.SetRawStr(plain);
                }
                else
                    deviceReader.SetRawStr(File.ReadAllBytes(filepath));
                deviceJson = new JSON();
                jsonObject = deviceJson.JsonDecode(deviceReader.GetRawStr());
                if (jsonObject == null)
                    throw new FormatException(deviceJson.GetErrorMessage());
                if (myLEparser == null)
                    myLEparser = new LogicalExpressionParser();
                if (myPCANLink == null)
                {
                    // the CAN adapter of the device's panels (CAN checks, plausibility)
                    myPCANLink = new PCANLink();
                    myPCANLink.Init(250);
                }
                if (myPiSerial == null)
                    myPiSerial = new PiSerial(myIniManager.GetValue(tIniKeys.piReservedSerialPort));
                if (jsonExpando == null)
                    jsonExpando = new JsonExpando(myIniManager, myVC, myNC, myLEparser, mySettings, myCommonSerial, myBFC, myPCANLink, myPiSerial);
                jsonExpando.SetIcon(this.Icon);
                deviceObject = (DeviceObject)jsonExpando.Expand(jsonObject, deviceReader, debugColorEnable);
                deviceObject.SetFilepath(filepath);
            }
            catch (Exception ex)
            {
                deviceObject = null;
                OnDeviceStatusChange(tBPEhDeviceStatus.LoadingError);
                statusMessage.Text = Path.GetFileName(filepath) + ": " + ex.Message;
                MessageBox.Show(this, ex.Message, Path.GetFileName(filepath), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (deviceObject.tabControlCfg != null)
            {
                CfgDeviceData = new DeviceDataEventHandler(this.CfgObject_DeviceData);
                deviceObject.tabControlCfg.DeviceData += CfgDeviceData;
            }
            DevicePlaceTabs(Path.GetFileNameWithoutExtension(filepath));
            statusMessage.Text = Path.GetFileName(filepath);
            OnDeviceStatusChange(tBPEhDeviceStatus.Loaded);
            OnConfigStatusChange(tBPEhConfigStatus.Unknown);
            BPEhDeviceRefresh();
        }

        /// <summary>
        /// The text of an encrypted description, read through CryptoService (Form1.DeviceCrypto.cs).
        /// </summary>
        partial void DeviceReadEncrypted(string filepath, ref string plain);

        /// <summary>
        /// Takes the device's pages away.
        /// </summary>
        private void DeviceClose()
        {
            if (backgroundWorkerBPEh.IsBusy || backgroundWorkerAcq.IsBusy || backgroundWorkerBPEhTable.IsBusy)
                return;
            // another tab is selected before the device's pages go, so that the tab control
            // taking the focus from them never selects a page that is gone
            if (tabControl1.SelectedTab == tabPageDevice)
                tabControl1.SelectedIndex = 0;
            tabControlH2.TabPages.Clear();
            panelConfig.Controls.Clear();
            tabControl1.TabPages.Remove(tabPageDevice);
            if (deviceObject != null && deviceObject.tabControlCfg != null)
                deviceObject.tabControlCfg.DeviceData -= CfgDeviceData;
            deviceObject = null;
            currentCfgFilename = null;
            OnDeviceStatusChange(tBPEhDeviceStatus.None);
            BPEhDeviceRefresh();
        }

        /// <summary>
        /// The device's pages in the order of arrTabOrder (the Config page alone when the
        /// description gives none) in the Device tab, which is selected.
        /// </summary>
        private void DevicePlaceTabs(string name)
        {
            tDeviceTab[] order = deviceObject.arrTabOrder;
            if (order == null || order.Length == 0)
                order = new tDeviceTab[] { tDeviceTab.Config };
            tabControlH2.TabPages.Clear();
            foreach (tDeviceTab tab in order)
            {
                switch (tab)
                {
                    case tDeviceTab.Config:
                        if (deviceObject.tabControlCfg == null)
                            break;
                        deviceObject.tabControlCfg.Dock = DockStyle.Fill;
                        panelConfig.Controls.Add(deviceObject.tabControlCfg);
                        tabControlH2.TabPages.Add(tabPageH21);
                        break;
                    case tDeviceTab.Monitor:
                        AddMonitorTab();
                        break;
                    case tDeviceTab.Command:
                        AddCommandsTab();
                        break;
                    case tDeviceTab.Tables:
                        TablesPlace();
                        break;
                    case tDeviceTab.WeightCompute:
                        BPEhAcqMomInitGUI();
                        tabControlH2.TabPages.Add(tabAcqMom);
                        break;
                    case tDeviceTab.DeflectionCompute:
                        BPEhDeflectionInitGUI();
                        tabControlH2.TabPages.Add(tabDeflection);
                        break;
                    case tDeviceTab.Lab3Auto:
                        AddDeviceTab(deviceObject.lab3auto, tab.ToString());
                        break;
                    case tDeviceTab.Lab3Manual:
                        AddDeviceTab(deviceObject.lab3manual, tab.ToString());
                        break;
                    case tDeviceTab.Lab3Load:
                        AddDeviceTab(deviceObject.lab3load, tab.ToString());
                        break;
                }
            }
            tabPageDevice.Text = name;
            if (!tabControl1.TabPages.Contains(tabPageDevice))
                tabControl1.TabPages.Add(tabPageDevice);
            tabControl1.SelectedTab = tabPageDevice;
        }

        /// <summary>
        /// A page of tabControlH2 holding the device's control (none when it is not one).
        /// </summary>
        private void AddDeviceTab(object obj, string text)
        {
            Control c = obj as Control;
            if (c == null)
                return;
            TabPage tp = new TabPage(text);
            c.Dock = DockStyle.Fill;
            tp.Controls.Add(c);
            tabControlH2.TabPages.Add(tp);
        }

        /// <summary>
        /// The configuration buttons: the file ones while a configuration is shown and no
        /// operation runs; Cancel while one runs.
        /// </summary>
        private void BPEhDeviceRefresh()
        {
            bool cfg = deviceObject != null && deviceObject.tabControlCfg != null;
            bool busy = backgroundWorkerBPEh.IsBusy;
            buttonH2.Enabled = buttonH22.Enabled = cfg && !busy;
            buttonH41.Enabled = buttonH42.Enabled = buttonH43.Enabled = cfg && !busy;
            buttonH44.Enabled = busy;
        }

        /// <summary>
        /// Loads the .cfg file chosen into the Config pages.
        /// </summary>
        private void CfgOpenDialog()
        {
            if (openFileDialogH.ShowDialog(this) == DialogResult.OK)
                CfgLoad(openFileDialogH.FileName);
        }

        /// <summary>
        /// Loads the .cfg file into the Config pages. When the file and the pages don't hold the
        /// same parameters the ones in common are loaded, and the others listed in a window.
        /// </summary>
        private void CfgLoad(string filepath)
        {
            OnConfigStatusChange(tBPEhConfigStatus.LoadingFromFile);
            try
            {
                deviceObject.LoadCfgJson(File.ReadAllText(filepath), filepath);
            }
            catch (Exception ex)
            {
                OnConfigStatusChange(tBPEhConfigStatus.LoadingError);
                statusMessage.Text = Path.GetFileName(filepath) + ": " + ex.Message;
                return;
            }
            currentCfgFilename = filepath;
            cfgAtLeastOnceLoadedOrRetrieved = true;
            OnConfigStatusChange(deviceObject.ParsedCfgOK() ? tBPEhConfigStatus.LoadedFromFile : tBPEhConfigStatus.LoadingError);
            statusMessage.Text = Path.GetFileName(filepath) + ": " + bpehConfigStatus;
            if (!deviceObject.ParsedCfgOK())
            {
                if (myAuxFormIcon == null)
                    myAuxFormIcon = new AuxFormIcon { formIcon = this.Icon };
                myBPEhDiffBox = new DifferenceBox(Path.GetFileName(filepath), deviceObject.GetCfgMessages(), myAuxFormIcon, this.Height);
                myBPEhDiffBox.Show(this);
            }
        }

        /// <summary>
        /// Saves the Config pages' values to the .cfg file chosen.
        /// </summary>
        private void CfgSaveDialog()
        {
            saveFileDialog2.FileName = currentCfgFilename ?? "";
            if (saveFileDialog2.ShowDialog(this) == DialogResult.OK)
                CfgSave(saveFileDialog2.FileName);
        }

        private void CfgSave(string filepath)
        {
            try
            {
                File.WriteAllText(filepath, deviceObject.SaveCfgJson());
            }
            catch (Exception ex)
            {
                OnConfigStatusChange(tBPEhConfigStatus.SaveError);
                statusMessage.Text = Path.GetFileName(filepath) + ": " + ex.Message;
                return;
            }
            currentCfgFilename = filepath;
            OnConfigStatusChange(tBPEhConfigStatus.SavedToFile);
            statusMessage.Text = Path.GetFileName(filepath);
        }

        /// <summary>
        /// The serial port of a device job, opened when it is not. False, and the status bar says
        /// why, when none is chosen (it asks for one) or it does not open.
        /// </summary>
        private bool DevicePortOpen()
        {
            if (CommonSerial.serialPort == null)
            {
                SetStatusMessage(Woerter.Term_StopComType, tStatusMessageWarningLevel.Warning);
                return false;
            }
            try
            {
                if (!myCommonSerial.IsOpen())
                    myCommonSerial.Open();
            }
            catch (Exception ex)
            {
                statusMessage.Text = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts reading (Read), sending (Upload) or checking (Check) the configuration on the
        /// board of the serial port (opened if it is not; none chosen, the status bar asks for one).
        /// </summary>
        private void BPEhConfigOperationStart(tBPEhOperation op)
        {
            if (deviceObject == null || deviceObject.tabControlCfg == null || backgroundWorkerBPEh.IsBusy)
                return;
            if (!DevicePortOpen())
                return;
            myBPEhLink = new BPEhLink(myCommonSerial, myBFC);
            myCommonSerial.SetMode(tSerialMode.Generic);
            deviceObject.tabControlCfg.SetLink(myBPEhLink);
            bpehOpRunning = op;
            OnConfigStatusChange(op == tBPEhOperation.Read ? tBPEhConfigStatus.RetrievingFromBoard : op == tBPEhOperation.Upload ? tBPEhConfigStatus.UploadingToBoard : tBPEhConfigStatus.Checking);
            statusMessage.Text = bpehConfigStatus.ToString();
            StatusProgressBar.Value = 0;
            backgroundWorkerBPEh.RunWorkerAsync(op);
            BPEhDeviceRefresh();
        }

        private void BPEhConfigOperationCancel()
        {
            if (backgroundWorkerBPEh.IsBusy)
            {
                backgroundWorkerBPEh.CancelAsync();
                deviceObject.tabControlCfg.Cancel();
            }
        }

        private void backgroundWorkerBPEh_DoWork(object sender, DoWorkEventArgs e)
        {
            CfgObject cfg = deviceObject.tabControlCfg;
            switch ((tBPEhOperation)e.Argument)
            {
                case tBPEhOperation.Read:
                    e.Result = cfg.Read();
                    break;
                case tBPEhOperation.Upload:
                    e.Result = cfg.Send();
                    break;
                default:
                    e.Result = cfg.Check();
                    break;
            }
            e.Cancel = backgroundWorkerBPEh.CancellationPending;
        }

        /// <summary>
        /// CfgObject's progress (on the worker's thread) goes to the progress bar.
        /// </summary>
        private void CfgObject_DeviceData(object sender, DeviceDataEventArgs e)
        {
            if (e.selector == tDeviceDataSelector.ReportProgressConfig && backgroundWorkerBPEh.IsBusy)
                backgroundWorkerBPEh.ReportProgress(e.percentProgress);
        }

        private void backgroundWorkerBPEh_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            StatusProgressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
        }

        /// <summary>
        /// The operation's outcome in the status bar; the check's differences and the
        /// parameters the board refused in a window.
        /// </summary>
        private void backgroundWorkerBPEh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            tBPEhOperation op = bpehOpRunning;
            bpehOpRunning = tBPEhOperation.Idle;
            DeviceDataEventArgs dd = deviceObject.tabControlCfg.deviceDataEventArgs;
            // done, cancelled, failed
            tBPEhConfigStatus[] st = op == tBPEhOperation.Read ? new tBPEhConfigStatus[] { tBPEhConfigStatus.RetrievedFromBoard, tBPEhConfigStatus.RetrieveAborted, tBPEhConfigStatus.RetrieveError }
                : op == tBPEhOperation.Upload ? new tBPEhConfigStatus[] { tBPEhConfigStatus.UploadedToBoard, tBPEhConfigStatus.UploadAborted, tBPEhConfigStatus.UploadError }
                : new tBPEhConfigStatus[] { tBPEhConfigStatus.Checked, tBPEhConfigStatus.CheckAborted, tBPEhConfigStatus.CheckError };
            OnConfigStatusChange(e.Error != null ? st[2] : e.Cancelled ? st[1] : st[0]);
            if (op == tBPEhOperation.Read && e.Error == null && !e.Cancelled)
                cfgAtLeastOnceLoadedOrRetrieved = true;
            statusMessage.Text = bpehConfigStatus + (e.Error != null ? ": " + e.Error.Message : "");
            string report = (dd.fullReport ?? "") + (op == tBPEhOperation.Check ? (dd.checkResultStr ?? "").Replace("<b>** ", "").Replace("</b><br>", "\n") : "");
            if (e.Error == null && !e.Cancelled && report.Trim().Length > 0)
            {
                if (myAuxFormIcon == null)
                    myAuxFormIcon = new AuxFormIcon { formIcon = this.Icon };
                myBPEhDiffBox = new DifferenceBox(op == tBPEhOperation.Check ? Woerter.TT_58_CheckCfg : bpehConfigStatus.ToString(), report, myAuxFormIcon, this.Height);
                myBPEhDiffBox.Show(this);
            }
            BPEhDeviceRefresh();
        }
    }
}
