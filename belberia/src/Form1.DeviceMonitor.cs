using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace belberia
{
    /// <summary>
    /// The device's Monitor tab (its sections' panels under a start/stop bar: while it runs, the
    /// commands of the first section are read from the board in turn through BPEhLink, each
    /// answer shown on the sections' panels and each round a line of the CSV log) and its
    /// Commands tab (a command's button sends its text to the board and shows the answer).
    /// </summary>
    public partial class Form1
    {
        private BackgroundWorker backgroundWorkerMonitor;
        private BPEhLink monitorLink;

        /// <summary>
        /// The Monitor tab: the start/stop bar above the monitor's section tabs.
        /// </summary>
        private void AddMonitorTab()
        {
            MonitorObject mo = deviceObject.tabControlMonitor;
            if (mo == null)
                return;
            if (backgroundWorkerMonitor == null)
            {
                backgroundWorkerMonitor = new BackgroundWorker();
                backgroundWorkerMonitor.WorkerReportsProgress = true;
                backgroundWorkerMonitor.WorkerSupportsCancellation = true;
                backgroundWorkerMonitor.DoWork += new DoWorkEventHandler(backgroundWorkerMonitor_DoWork);
                backgroundWorkerMonitor.ProgressChanged += new ProgressChangedEventHandler(backgroundWorkerMonitor_ProgressChanged);
                backgroundWorkerMonitor.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerMonitor_RunWorkerCompleted);
            }
            this.cmdBPEhMonitorStart = new Button();
            this.cmdBPEhMonitorStart.Name = "cmdBPEhMonitorStart";
            this.cmdBPEhMonitorStart.Text = Woerter.Button_Start;
            this.cmdBPEhMonitorStart.Size = new System.Drawing.Size(100, 26);
            this.cmdBPEhMonitorStart.Click += new EventHandler(this.cmdBPEhMonitorStart_Click);
            this.statusBPEhMon = new Label();
            this.statusBPEhMon.Name = "statusBPEhMon";
            this.statusBPEhMon.Size = new System.Drawing.Size(16, 26);
            this.tBPEhMonitorStop = new Label();
            this.tBPEhMonitorStop.Name = "tBPEhMonitorStop";
            this.tBPEhMonitorStop.AutoSize = true;
            this.tBPEhMonitorStop.Padding = new Padding(0, 6, 0, 0);
            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = DockStyle.Top;
            bar.Height = 34;
            bar.Controls.AddRange(new Control[] { this.cmdBPEhMonitorStart, this.statusBPEhMon, this.tBPEhMonitorStop });
            TabPage tp = new TabPage(Woerter.groupBox_Monitor);
            mo.Dock = DockStyle.Fill;
            mo.ItemSize = new System.Drawing.Size(90, 22);
            tp.Controls.Add(mo);
            tp.Controls.Add(bar);
            tabControlH2.TabPages.Add(tp);
            // the first tab is the monitor's empty one
            if (mo.TabPages.Count > 1)
                mo.SelectedIndex = 1;
            monitorSampleRate = 1;
        }

        private void cmdBPEhMonitorStart_Click(object sender, EventArgs e)
        {
            BPEhMonitorLayoutStartStopToggle();
            if (isAcquiring)
                MonitorStart();
            else
                MonitorStop();
            cmdBPEhMonitorStart.Text = isAcquiring ? Woerter.Button_Stop : Woerter.Button_Start;
        }

        /// <summary>
        /// Opens the port when it is not, starts the log and the plots, and the reading.
        /// </summary>
        private void MonitorStart()
        {
            MonitorObject mo = deviceObject == null ? null : deviceObject.tabControlMonitor;
            if (mo == null || backgroundWorkerMonitor.IsBusy)
                return;
            if (!DevicePortOpen())
            {
                BPEhMonitorLayoutStartStopToggle();
                return;
            }
            monitorLink = new BPEhLink(myCommonSerial, myBFC);
            myCommonSerial.SetMode(tSerialMode.Generic);
            mo.isRunning = true;
            mo.LogStart();
            mo.Start_Plot();
            monitorStartTick = Environment.TickCount;
            backgroundWorkerMonitor.RunWorkerAsync(mo.GetArrCommandsSelected());
        }

        private void MonitorStop()
        {
            if (backgroundWorkerMonitor != null && backgroundWorkerMonitor.IsBusy)
                backgroundWorkerMonitor.CancelAsync();
        }

        /// <summary>
        /// Rounds of the commands until stopped: each answer (with the ms its read took) and
        /// each round's end go to the window's thread.
        /// </summary>
        private void backgroundWorkerMonitor_DoWork(object sender, DoWorkEventArgs e)
        {
            string[] cmds = (string[])e.Argument;
            while (!backgroundWorkerMonitor.CancellationPending && cmds.Length > 0)
            {
                for (int i = 0; i < cmds.Length && !backgroundWorkerMonitor.CancellationPending; i++)
                {
                    int t = Environment.TickCount;
                    string ans = monitorLink.ReadMonitorWithAns(cmds[i]);
                    backgroundWorkerMonitor.ReportProgress(0, new object[] { i, ans, Environment.TickCount - t });
                }
                backgroundWorkerMonitor.ReportProgress(0, null);
            }
            e.Cancel = true;
        }

        private void backgroundWorkerMonitor_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            MonitorObject mo = deviceObject == null ? null : deviceObject.tabControlMonitor;
            if (mo == null || !mo.isRunning)
                return;
            object[] r = e.UserState as object[];
            monitorElapsedTick = Environment.TickCount - monitorStartTick;
            if (r != null)
                mo.SetValue((int)r[0], (string)r[1], (int)r[2], monitorSampleRate);
            else
                mo.LogWrite();
        }

        private void backgroundWorkerMonitor_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MonitorObject mo = deviceObject == null ? null : deviceObject.tabControlMonitor;
            if (mo != null)
            {
                mo.isRunning = false;
                mo.Stop_Plot();
                mo.LogStop();
            }
            if (e.Error != null)
                statusMessage.Text = e.Error.Message;
            // stopped by a failed read: the bar back to start
            if (isAcquiring)
            {
                BPEhMonitorLayoutStartStopToggle();
                cmdBPEhMonitorStart.Text = Woerter.Button_Start;
            }
        }

        /// <summary>
        /// The Commands tab, its buttons' commands sent by BPEhSendCommand.
        /// </summary>
        private void AddCommandsTab()
        {
            CommandsObject co = deviceObject.tabControlCmd;
            if (co == null)
                return;
            co.CommandSend -= new CommandEventHandler(BPEhSendCommand);
            co.CommandSend += new CommandEventHandler(BPEhSendCommand);
            AddDeviceTab(co, Woerter.groupBox_Commands);
        }

        /// <summary>
        /// A command's button (sender: its CommandPanel), confirmed first when it asks so: its
        /// text (with the value put before the closing ';' for a command that sets one) goes to
        /// the board, whose answer the panel and the status bar show. Not while the monitor reads.
        /// </summary>
        private void BPEhSendCommand(object sender, EventArgs e)
        {
            CommandPanel cp = sender as CommandPanel;
            if (cp == null)
                return;
            if (backgroundWorkerMonitor != null && backgroundWorkerMonitor.IsBusy)
            {
                statusMessage.Text = Woerter.groupBox_Monitor + ": " + Woerter.Button_Stop;
                return;
            }
            if (cp.IsConfimRequired() && MessageBox.Show(this, cp.GetMemo(), cp.button.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            string text = cp.GetCommandText();
            if (cp.textBox != null && text.EndsWith(";"))
                text = text.Insert(text.Length - 1, " " + cp.GetSetValueStr());
            string ans;
            try
            {
                if (!myCommonSerial.IsOpen())
                    myCommonSerial.Open();
                BPEhLink link = new BPEhLink(myCommonSerial, myBFC);
                myCommonSerial.SetMode(tSerialMode.Generic);
                cp.IsActive = false;
                ans = link.SendAndWaitAns(text, 1000);
            }
            catch (Exception ex)
            {
                ans = ex is BPECommTimeOutException ? LanguageCenter.ApplicationResource.getString("StringBPECommTimeoutCheckCable") : ex.Message;
            }
            finally
            {
                cp.BtnToUp(null);
            }
            cp.ShowAnswer(ans);
            statusMessage.Text = cp.name + ": " + ans;
        }
    }
}
