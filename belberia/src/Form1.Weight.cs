using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace belberia
{
    /// <summary>
    /// The weight and deflection computations of the open device (WeightCompute, DeflectionCompute):
    /// their acquisition lines from the board through BPEhLink (backgroundWorkerAcq), written to the
    /// work log as they come, or the lines of a loaded weight compute log; each point of acqSamples
    /// lines averaged, computed and shown.
    /// </summary>
    public partial class Form1
    {
        // the computation the running acquisition feeds, and its work log
        private tDeviceTab acqTabRunning;
        private string acqWorkLogPath;
        // the weight compute log loaded (its lines in arrStrAcqMom)
        private string weightComputeLogPath;

        /// <summary>
        /// Starts an acquisition for the computation of tab (its toggle has just turned to
        /// running): acqSamples lines a point, one point for the weight, acqPoints for the
        /// deflection. When it cannot start, the toggle turns back.
        /// </summary>
        private void BPEhAcqStart(tDeviceTab tab)
        {
            if (deviceObject == null || (tab == tDeviceTab.WeightCompute ? (object)deviceObject.wc : deviceObject.dc) == null
                || backgroundWorkerAcq.IsBusy || backgroundWorkerBPEh.IsBusy)
            {
                BPEhAcqToggle(tab);
                return;
            }
            if (!DevicePortOpen())
            {
                BPEhAcqToggle(tab);
                return;
            }
            myCommonSerial.SetMode(tSerialMode.Generic);
            string cmd;
            int lines, delay;
            if (tab == tDeviceTab.WeightCompute)
            {
                cmd = deviceObject.wc.acqCommand;
                lines = deviceObject.wc.acqPerPoint;
                delay = deviceObject.wc.GetCycleDelay();
            }
            else
            {
                cmd = deviceObject.dc.acqCommand;
                lines = deviceObject.dc.acqPoints * deviceObject.dc.acqPerPoint;
                delay = deviceObject.dc.GetCycleDelay();
            }
            BPEhAcqClear(tab);
            acqTabRunning = tab;
            acqWorkLogPath = Path.Combine(mySettings.logFolder, (tab == tDeviceTab.WeightCompute ? "WeightCompute_" : "DeflectionCompute_") + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".log");
            StatusProgressBar.Value = 0;
            statusMessage.Text = cmd;
            backgroundWorkerAcq.RunWorkerAsync(new object[] { cmd, lines, delay });
        }

        private void BPEhAcqToggle(tDeviceTab tab)
        {
            if (tab == tDeviceTab.WeightCompute)
                BPEhAcqMomStartStopToggle();
            else
                BPEhDeflectionStartStopToggle();
        }

        private void backgroundWorkerAcq_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] arg = (object[])e.Argument;
            string cmd = (string)arg[0];
            int lines = (int)arg[1];
            BPEhLink link = new BPEhLink(myCommonSerial, myBFC);
            for (int i = 0; i < lines; i++)
            {
                if (backgroundWorkerAcq.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                string line = link.SendAndWaitAnsBPE(cmd, -1);
                if (line == null)
                    throw new TimeoutException(cmd + ": no answer from the board");
                backgroundWorkerAcq.ReportProgress(100 * (i + 1) / lines, line);
                Thread.Sleep((int)arg[2]);
            }
        }

        private void backgroundWorkerAcq_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            StatusProgressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            string line = (string)e.UserState;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(acqWorkLogPath));
                File.AppendAllText(acqWorkLogPath, line + Environment.NewLine);
                BPEhAcqLine(acqTabRunning, line);
            }
            catch (Exception ex)
            {
                statusMessage.Text = line + ": " + ex.Message;
                backgroundWorkerAcq.CancelAsync();
            }
        }

        /// <summary>
        /// The acquisition's end (done, stopped or failed) in the status bar; the toggle turns
        /// back to stopped.
        /// </summary>
        private void backgroundWorkerAcq_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                statusMessage.Text = e.Error.Message;
            else if (!e.Cancelled)
                statusMessage.Text = acqWorkLogPath;
            Label status = acqTabRunning == tDeviceTab.WeightCompute ? statusBPEhAcqMom : statusBPEhDeflection;
            if (new WinColors(status.BackColor).WinColor == tWinColors.Red)
                BPEhAcqToggle(acqTabRunning);
        }

        /// <summary>
        /// Empties the page of tab for a new acquisition or log, its table headed with the
        /// columns of the computation's points.
        /// </summary>
        private void BPEhAcqClear(tDeviceTab tab)
        {
            DataGridView grid = tab == tDeviceTab.WeightCompute ? BPEhAcqMomData : BPEhDeflectionData;
            string[] headers;
            if (tab == tDeviceTab.WeightCompute)
            {
                WeightCompute wc = deviceObject.wc;
                wc.ResetAvgCounter();
                headers = new string[1 + 2 * 4 + 3];
                for (int i = 0; i < 2 * 4; i++)
                    headers[1 + i] = wc.monitorLabel.Length == 2 * 4 ? wc.monitorLabel[i] : (i + 1).ToString();
                headers[1 + 2 * 4] = "Xpos";
                headers[1 + 2 * 4 + 1] = "Xneg";
                headers[1 + 2 * 4 + 2] = "";
                labelAcqMonitorResult.Text = "";
            }
            else
            {
                DeflectionCompute dc = deviceObject.dc;
                dc.ResetAvgCounter();
                headers = new string[dc.numVariables + 1];
                for (int i = 1; i < dc.numVariables - 1; i++)
                    headers[i] = dc.arrHeader[1] + " " + i;
                headers[dc.numVariables - 1] = dc.arrHeader[0];
                headers[dc.numVariables] = "Svpn";
                labelDeflectionMonitorResult.Text = "";
            }
            headers[0] = "#";
            grid.Rows.Clear();
            grid.Columns.Clear();
            foreach (string h in headers)
                grid.Columns.Add(h, h);
        }

        /// <summary>
        /// One acquisition line into the computation of tab: averaged into the current point; a
        /// completed point is computed, its rows put in the table and its report shown.
        /// </summary>
        private void BPEhAcqLine(tDeviceTab tab, string line)
        {
            if (tab == tDeviceTab.WeightCompute)
            {
                WeightCompute wc = deviceObject.wc;
                wc.AcqLineConvertToFloat(line);
                wc.StartAvgCounter();
                wc.AcquireNextLine();
                if (!wc.IsStorePointCompleted())
                    return;
                wc.AddPoint();
                wc.Compute();
                BPEhAcqMomData.Rows.Add(wc.GetStrPointForView(BPEhAcqMomData.Rows.Count + 1, true));
                labelAcqMonitorResult.Text = wc.PrintComputed();
                wc.ResetAvgCounter();
                BPEhMonitorFeedback.Show();
                BPEhAcqMomData.Show();
            }
            else
            {
                DeflectionCompute dc = deviceObject.dc;
                dc.AcqLineConvertToFloat(line);
                dc.StartAvgCounter();
                dc.AcquireNextLine();
                if (!dc.IsStorePointCompleted())
                    return;
                dc.Compute();
                BPEhDeflectionData.Rows.Clear();
                for (int i = 0; i < dc.numVariables - 2; i++)
                    BPEhDeflectionData.Rows.Add(dc.GetStrPointForView(i, false));
                labelDeflectionMonitorResult.Text = dc.PrintComputed();
                dc.ResetAvgCounter();
                BPEhMonitorFeedbackDeflection.Show();
                BPEhDeflectionData.Show();
            }
        }

        /// <summary>
        /// Loads the weight compute log chosen (the lines of an acquisition, as the work log holds
        /// them).
        /// </summary>
        private void WeightComputeLogLoadDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "*.log|*.log|*.*|*.*";
                dialog.InitialDirectory = mySettings.logFolder;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    WeightComputeLogLoad(dialog.FileName);
            }
        }

        private void WeightComputeLogLoad(string filepath)
        {
            try
            {
                arrStrAcqMom = Array.FindAll(File.ReadAllLines(filepath), l => l.Trim().Length > 0);
            }
            catch (Exception ex)
            {
                statusMessage.Text = Path.GetFileName(filepath) + ": " + ex.Message;
                return;
            }
            weightComputeLogPath = filepath;
            statusMessage.Text = Path.GetFileName(filepath) + ": " + arrStrAcqMom.Length + " lines";
        }

        /// <summary>
        /// Computes the weight from the loaded log's lines, acqSamples lines a point, on the
        /// weight page. A log shorter than a point is refused.
        /// </summary>
        private void WeightComputeFromLoadedFile()
        {
            if (deviceObject == null || deviceObject.wc == null || arrStrAcqMom == null || backgroundWorkerAcq.IsBusy)
            {
                statusMessage.Text = "No weight computation or no loaded log";
                return;
            }
            WeightCompute wc = deviceObject.wc;
            string name = Path.GetFileName(weightComputeLogPath);
            BPEhAcqClear(tDeviceTab.WeightCompute);
            tabControlH2.SelectedTab = tabAcqMom;
            if (arrStrAcqMom.Length < wc.acqPerPoint)
            {
                statusMessage.Text = labelAcqMonitorResult.Text = name + ": " + arrStrAcqMom.Length + " lines, a point needs " + wc.acqPerPoint;
                BPEhMonitorFeedback.Show();
                return;
            }
            for (int i = 0; i < arrStrAcqMom.Length; i++)
            {
                try
                {
                    BPEhAcqLine(tDeviceTab.WeightCompute, arrStrAcqMom[i]);
                }
                catch (Exception ex)
                {
                    statusMessage.Text = labelAcqMonitorResult.Text = name + ", line " + (i + 1) + ": " + ex.Message;
                    BPEhMonitorFeedback.Show();
                    return;
                }
            }
            statusMessage.Text = name + ": points " + BPEhAcqMomData.Rows.Count;
        }

        /// <summary>
        /// The log can be loaded while the device has a weight computation, and computed once
        /// loaded.
        /// </summary>
        private void WeightComputeMenusRefresh()
        {
            bool wc = deviceObject != null && deviceObject.wc != null && !backgroundWorkerAcq.IsBusy;
            loadWeightComputeLogToolStripMenuItem.Enabled = wc;
            computeFromLoadedFileToolStripMenuItem.Enabled = wc && arrStrAcqMom != null;
        }

        private void cmdBPEhAcqMom_Click(object sender, EventArgs e) { BPEhAcqMomStartStopToggle(); }
        private void cmdBPEhDeflection_Click(object sender, EventArgs e) { BPEhDeflectionStartStopToggle(); }
        private void loadWeightComputeLogToolStripMenuItem_Click(object sender, EventArgs e) { WeightComputeLogLoadDialog(); }
        private void computeFromLoadedFileToolStripMenuItem_Click(object sender, EventArgs e) { WeightComputeFromLoadedFile(); }
        private void toolsToolStripMenuItemWeight_DropDownOpening(object sender, EventArgs e) { WeightComputeMenusRefresh(); }
    }
}
