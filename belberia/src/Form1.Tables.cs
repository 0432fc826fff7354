using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace belberia
{
    /// <summary>
    /// The device's tables (its TablesObject, in the Tables page): loaded from and saved to a
    /// table file (.tab as text, .tablex encrypted through CryptoService), read from, sent to
    /// and checked against the board (backgroundWorkerBPEhTable, through BPEhLink).
    /// </summary>
    public partial class Form1
    {
        /// <summary>
        /// The device's tables in the Tables page; Form1 asks them its operations through
        /// TablesDeviceData and learns their edits (TablesData) and progress (DeviceData).
        /// </summary>
        private void TablesPlace()
        {
            TablesObject tables = deviceObject.tablesObj;
            tables.Dock = DockStyle.Fill;
            tabPageH24.Controls.Clear();
            tabPageH24.Controls.Add(tables);
            tabPageH24.Controls.Add(panelT2);
            tabControlH2.TabPages.Add(tabPageH24);
            TablesDeviceData = new DeviceDataEventHandler(tables.FromForm1_DataReceived);
            tables.TablesData += new TablesDataEventHandler(this.TablesObject_TablesData);
            tables.DeviceData += new DeviceDataEventHandler(this.TablesObject_DeviceData);
            currentTableFileName = null;
            BPEh_isTableModified = false;
            OnTablesStatusChange(tBPEhTablesStatus.New);
            TablesRefresh();
        }

        /// <summary>
        /// The file and board buttons while no operation runs; Cancel while one runs.
        /// </summary>
        private void TablesRefresh()
        {
            bool busy = backgroundWorkerBPEhTable.IsBusy;
            buttonT211.Enabled = buttonT212.Enabled = buttonT221.Enabled = buttonT222.Enabled = buttonT223.Enabled = !busy;
            buttonT224.Enabled = busy;
        }

        /// <summary>
        /// An edit of a cell or an annotation: the tables are modified (BPEhTableModified).
        /// </summary>
        private void TablesObject_TablesData(object sender, TablesDataEventArgs e)
        {
            if (e.status == tTablesStatus.CellModified || e.status == tTablesStatus.DescriModified)
            {
                BPEhTableModified();
                OnTablesStatusChange(tBPEhTablesStatus.Modified);
            }
        }

        /// <summary>
        /// The tables' progress (on the worker's thread) goes to the progress bar.
        /// </summary>
        private void TablesObject_DeviceData(object sender, DeviceDataEventArgs e)
        {
            if (e.selector == tDeviceDataSelector.ReportProgressTables && backgroundWorkerBPEhTable.IsBusy)
                backgroundWorkerBPEhTable.ReportProgress(e.percentProgress);
        }

        /// <summary>
        /// openFileDialog2 serves the firmware and EEPROM uploads too: each use sets its own
        /// filter and title.
        /// </summary>
        private void TablesOpenDialog()
        {
            openFileDialog2.Filter = FilterPattern.tablesChoice + "|" + FilterPattern.tablesChoice + "|*.*|*.*";
            openFileDialog2.FilterIndex = 1;
            openFileDialog2.Title = Woerter.TS_Menu_OpenTable;
            if (openFileDialog2.ShowDialog(this) == DialogResult.OK)
                TablesLoad(openFileDialog2.FileName);
        }

        /// <summary>
        /// Loads the table file into the tables; a file the tables refuse is named with the
        /// reason in the status bar, and the tables keep what they held.
        /// </summary>
        private void TablesLoad(string filepath)
        {
            OnTablesStatusChange(tBPEhTablesStatus.LoadingFromFile);
            try
            {
                bool encrypted = Path.GetExtension(filepath).Equals(FileExtensions.tabEncrypted, StringComparison.OrdinalIgnoreCase);
                deviceObject.tablesObj.ParseTables(encrypted ? myCrypto.ReadEncrypted(filepath) : File.ReadAllText(filepath));
            }
            catch (Exception ex)
            {
                OnTablesStatusChange(tBPEhTablesStatus.LoadError);
                statusMessage.Text = Path.GetFileName(filepath) + ": " + ex.Message;
                return;
            }
            currentTableFileName = filepath;
            BPEh_isTableModified = false;
            OnTablesStatusChange(tBPEhTablesStatus.LoadedFromFile);
            statusMessage.Text = Path.GetFileName(filepath);
        }

        private void TablesSaveDialog()
        {
            saveFileDialogTables.FileName = currentTableFileName ?? "";
            if (saveFileDialogTables.ShowDialog(this) == DialogResult.OK)
                TablesSave(saveFileDialogTables.FileName);
        }

        /// <summary>
        /// Saves the tables to the file: encrypted when its extension is .tablex, or when plain
        /// tables are blocked.
        /// </summary>
        private void TablesSave(string filepath)
        {
            OnTablesStatusChange(tBPEhTablesStatus.SavingToFile);
            try
            {
                string body = deviceObject.tablesObj.Marshall();
                if (ApplicationVariables.BlockTablesPlain || Path.GetExtension(filepath).Equals(FileExtensions.tabEncrypted, StringComparison.OrdinalIgnoreCase))
                    myCrypto.SaveGenericEncripted(body, filepath, FileExtensions.tabEncrypted);
                else
                    File.WriteAllText(filepath, body);
            }
            catch (Exception ex)
            {
                OnTablesStatusChange(tBPEhTablesStatus.SaveError);
                statusMessage.Text = Path.GetFileName(filepath) + ": " + ex.Message;
                return;
            }
            currentTableFileName = filepath;
            BPEh_isTableModified = false;
            OnTablesStatusChange(tBPEhTablesStatus.SavedToFile);
            statusMessage.Text = Path.GetFileName(filepath);
        }

        /// <summary>
        /// Starts reading (Read), sending and checking (Send) or checking (Check) the tables on
        /// the board of the serial port (opened if it is not).
        /// </summary>
        private void TablesOperationStart(tBPEhTableOperation op)
        {
            if (deviceObject == null || deviceObject.tablesObj == null || backgroundWorkerBPEhTable.IsBusy || backgroundWorkerBPEh.IsBusy)
                return;
            if (!DevicePortOpen())
                return;
            myCommonSerial.SetMode(tSerialMode.Generic);
            deviceObject.tablesObj.SetLink(myCommonSerial, myBFC);
            bpehTableOpRunning = op;
            OnTablesStatusChange(op == tBPEhTableOperation.Read ? tBPEhTablesStatus.RetrievingFromBoard : op == tBPEhTableOperation.Send ? tBPEhTablesStatus.UploadingToBoard : tBPEhTablesStatus.Checking);
            statusMessage.Text = bpehTablesStatus.ToString();
            StatusProgressBar.Value = 0;
            backgroundWorkerBPEhTable.RunWorkerAsync(op);
            TablesRefresh();
        }

        private void TablesOperationCancel()
        {
            if (backgroundWorkerBPEhTable.IsBusy)
            {
                backgroundWorkerBPEhTable.CancelAsync();
                TablesDeviceData(this, new DeviceDataEventArgs { tableOperation = tBPEhTableOperation.CancelOperation });
            }
        }

        private void backgroundWorkerBPEhTable_DoWork(object sender, DoWorkEventArgs e)
        {
            deviceDataArgs = new DeviceDataEventArgs { tableOperation = (tBPEhTableOperation)e.Argument };
            TablesDeviceData(this, deviceDataArgs);
            e.Cancel = backgroundWorkerBPEhTable.CancellationPending;
        }

        private void backgroundWorkerBPEhTable_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            StatusProgressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
        }

        /// <summary>
        /// The operation's outcome in the status bar. A check's differences are shown in a
        /// window; so is a send the board does not hold after it (BPEhShowDifference).
        /// </summary>
        private void backgroundWorkerBPEhTable_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            tBPEhTableOperation op = bpehTableOpRunning;
            bpehTableOpRunning = tBPEhTableOperation.Unknown;
            TablesObject tables = deviceObject.tablesObj;
            string report = (tables.GetCheckReport() ?? "").Replace("<b>** ", "").Replace("</b><br>", "\n");
            // done, failed
            tBPEhTablesStatus[] st = op == tBPEhTableOperation.Read ? new tBPEhTablesStatus[] { tBPEhTablesStatus.RetrievedFromBoard, tBPEhTablesStatus.RetrieveError }
                : op == tBPEhTableOperation.Send ? new tBPEhTablesStatus[] { tBPEhTablesStatus.UploadedToBoard, tBPEhTablesStatus.UploadError }
                : new tBPEhTablesStatus[] { tBPEhTablesStatus.Checked, tBPEhTablesStatus.CheckError };
            bool failed = e.Error != null || (op == tBPEhTableOperation.Send && !e.Cancelled && !tables.VerifiedOK());
            OnTablesStatusChange(e.Cancelled ? tBPEhTablesStatus.NotConsistent : failed ? st[1] : st[0]);
            if (op == tBPEhTableOperation.Read && !e.Cancelled && e.Error == null)
                BPEh_isTableModified = false;
            statusMessage.Text = bpehTablesStatus + (e.Error != null ? ": " + e.Error.Message : "");
            if (e.Error == null && !e.Cancelled && report.Length > 0)
            {
                if (op == tBPEhTableOperation.Send)
                    BPEhShowDifference(report, Woerter.TT_89_WriteTables);
                else
                {
                    if (myAuxFormIcon == null)
                        myAuxFormIcon = new AuxFormIcon { formIcon = this.Icon };
                    myBPEhDiffBox = new DifferenceBox(Woerter.TT_90_CheckTables, report, myAuxFormIcon, this.Height);
                    myBPEhDiffBox.Show(this);
                }
            }
            TablesRefresh();
        }

        private void buttonT211_Click(object sender, EventArgs e) { TablesOpenDialog(); }
        private void buttonT212_Click(object sender, EventArgs e) { TablesSaveDialog(); }
        private void buttonT221_Click(object sender, EventArgs e) { TablesOperationStart(tBPEhTableOperation.Read); }
        private void buttonT222_Click(object sender, EventArgs e) { TablesOperationStart(tBPEhTableOperation.Send); }
        private void buttonT223_Click(object sender, EventArgs e) { TablesOperationStart(tBPEhTableOperation.Check); }
        private void buttonT224_Click(object sender, EventArgs e) { TablesOperationCancel(); }
    }
}
