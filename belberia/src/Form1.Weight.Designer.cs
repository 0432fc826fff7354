namespace belberia
{
    partial class Form1
    {
        /// <summary>
        /// The weight (acquisition and calculation moment) and deflection pages of a device that
        /// has them (BPEhAcqMomInitGUI / BPEhDeflectionInitGUI lay them out when the device opens):
        /// the start / stop button of an acquisition from the board, the table of the computed
        /// points and the report of the computation; the Tools menu's load of a weight compute log
        /// and computation from it.
        /// </summary>
        private void InitializeWeightPages()
        {
            this.tabAcqMom = new System.Windows.Forms.CustomPage();
            this.statusBPEhAcqMom = new System.Windows.Forms.Label();
            this.cmdBPEhAcqMom = new System.Windows.Forms.Button();
            this.tBPEhAcqMomStop = new System.Windows.Forms.Label();
            this.BPEhAcqMomLabelApplyTableValues = new System.Windows.Forms.CustomLabel();
            this.labelAcqMonitorResult = new System.Windows.Forms.Label();
            this.tabDeflection = new System.Windows.Forms.CustomPage();
            this.statusBPEhDeflection = new System.Windows.Forms.Label();
            this.cmdBPEhDeflection = new System.Windows.Forms.Button();
            this.tBPEhDeflectionStop = new System.Windows.Forms.Label();
            this.BPEhDeflectionLabelApplyTableValues = new System.Windows.Forms.CustomLabel();
            this.labelDeflectionMonitorResult = new System.Windows.Forms.Label();
            this.loadWeightComputeLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.computeFromLoadedFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorkerAcq = new System.ComponentModel.BackgroundWorker();
            // 
            // tabAcqMom
            // 
            this.tabAcqMom.Controls.Add(this.statusBPEhAcqMom);
            this.tabAcqMom.Controls.Add(this.cmdBPEhAcqMom);
            this.tabAcqMom.Controls.Add(this.tBPEhAcqMomStop);
            this.tabAcqMom.Controls.Add(this.BPEhMonitorFeedback);
            this.tabAcqMom.Controls.Add(this.BPEhAcqMomData);
            // 
            // statusBPEhAcqMom: IndianRed while an acquisition runs
            // 
            this.statusBPEhAcqMom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusBPEhAcqMom.Location = new System.Drawing.Point(8, 12);
            this.statusBPEhAcqMom.Name = "statusBPEhAcqMom";
            this.statusBPEhAcqMom.Size = new System.Drawing.Size(16, 16);
            // 
            // cmdBPEhAcqMom
            // 
            this.cmdBPEhAcqMom.Location = new System.Drawing.Point(32, 6);
            this.cmdBPEhAcqMom.Name = "cmdBPEhAcqMom";
            this.cmdBPEhAcqMom.Size = new System.Drawing.Size(150, 28);
            this.cmdBPEhAcqMom.Text = Woerter.Button_Start + " / " + Woerter.Button_Stop;
            this.cmdBPEhAcqMom.Click += new System.EventHandler(this.cmdBPEhAcqMom_Click);
            // 
            // tBPEhAcqMomStop
            // 
            this.tBPEhAcqMomStop.AutoSize = true;
            this.tBPEhAcqMomStop.Location = new System.Drawing.Point(190, 13);
            this.tBPEhAcqMomStop.Name = "tBPEhAcqMomStop";
            // 
            // BPEhMonitorFeedback: the report of the computation
            // 
            this.BPEhMonitorFeedback.Controls.Add(this.labelAcqMonitorResult);
            this.BPEhMonitorFeedback.Name = "BPEhMonitorFeedback";
            this.BPEhMonitorFeedback.Size = new System.Drawing.Size(380, 380);
            this.BPEhMonitorFeedback.Text = Woerter.groupBox_AcqShowResult;
            // 
            // labelAcqMonitorResult
            // 
            this.labelAcqMonitorResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAcqMonitorResult.Name = "labelAcqMonitorResult";
            // 
            // BPEhAcqMomData: one row per computed point
            // 
            this.BPEhAcqMomData.AllowUserToAddRows = false;
            this.BPEhAcqMomData.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.BPEhAcqMomData.Name = "BPEhAcqMomData";
            this.BPEhAcqMomData.ReadOnly = true;
            this.BPEhAcqMomData.RowHeadersVisible = false;
            this.BPEhAcqMomData.Size = new System.Drawing.Size(780, 510);
            // 
            // tabDeflection
            // 
            this.tabDeflection.Controls.Add(this.statusBPEhDeflection);
            this.tabDeflection.Controls.Add(this.cmdBPEhDeflection);
            this.tabDeflection.Controls.Add(this.tBPEhDeflectionStop);
            this.tabDeflection.Controls.Add(this.BPEhMonitorFeedbackDeflection);
            this.tabDeflection.Controls.Add(this.BPEhDeflectionData);
            // 
            // statusBPEhDeflection
            // 
            this.statusBPEhDeflection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusBPEhDeflection.Location = new System.Drawing.Point(8, 12);
            this.statusBPEhDeflection.Name = "statusBPEhDeflection";
            this.statusBPEhDeflection.Size = new System.Drawing.Size(16, 16);
            // 
            // cmdBPEhDeflection
            // 
            this.cmdBPEhDeflection.Location = new System.Drawing.Point(32, 6);
            this.cmdBPEhDeflection.Name = "cmdBPEhDeflection";
            this.cmdBPEhDeflection.Size = new System.Drawing.Size(150, 28);
            this.cmdBPEhDeflection.Text = Woerter.Button_Start + " / " + Woerter.Button_Stop;
            this.cmdBPEhDeflection.Click += new System.EventHandler(this.cmdBPEhDeflection_Click);
            // 
            // tBPEhDeflectionStop
            // 
            this.tBPEhDeflectionStop.AutoSize = true;
            this.tBPEhDeflectionStop.Location = new System.Drawing.Point(190, 13);
            this.tBPEhDeflectionStop.Name = "tBPEhDeflectionStop";
            // 
            // BPEhMonitorFeedbackDeflection
            // 
            this.BPEhMonitorFeedbackDeflection.Controls.Add(this.labelDeflectionMonitorResult);
            this.BPEhMonitorFeedbackDeflection.Name = "BPEhMonitorFeedbackDeflection";
            this.BPEhMonitorFeedbackDeflection.Size = new System.Drawing.Size(380, 380);
            this.BPEhMonitorFeedbackDeflection.Text = Woerter.groupBox_AcqShowResult;
            // 
            // labelDeflectionMonitorResult
            // 
            this.labelDeflectionMonitorResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDeflectionMonitorResult.Name = "labelDeflectionMonitorResult";
            // 
            // BPEhDeflectionData: the rows of the last computed point
            // 
            this.BPEhDeflectionData.AllowUserToAddRows = false;
            this.BPEhDeflectionData.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.BPEhDeflectionData.Name = "BPEhDeflectionData";
            this.BPEhDeflectionData.ReadOnly = true;
            this.BPEhDeflectionData.RowHeadersVisible = false;
            this.BPEhDeflectionData.Size = new System.Drawing.Size(780, 510);
            // 
            // loadWeightComputeLogToolStripMenuItem
            // 
            this.loadWeightComputeLogToolStripMenuItem.Name = "loadWeightComputeLogToolStripMenuItem";
            this.loadWeightComputeLogToolStripMenuItem.Text = "Load weight compute log...";
            this.loadWeightComputeLogToolStripMenuItem.Click += new System.EventHandler(this.loadWeightComputeLogToolStripMenuItem_Click);
            // 
            // computeFromLoadedFileToolStripMenuItem
            // 
            this.computeFromLoadedFileToolStripMenuItem.Name = "computeFromLoadedFileToolStripMenuItem";
            this.computeFromLoadedFileToolStripMenuItem.Text = Woerter.Button_Compute + " from loaded file";
            this.computeFromLoadedFileToolStripMenuItem.Click += new System.EventHandler(this.computeFromLoadedFileToolStripMenuItem_Click);
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadWeightComputeLogToolStripMenuItem,
            this.computeFromLoadedFileToolStripMenuItem});
            this.toolsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.toolsToolStripMenuItemWeight_DropDownOpening);
            // 
            // backgroundWorkerAcq: the acquisition lines from the board
            // 
            this.backgroundWorkerAcq.WorkerReportsProgress = true;
            this.backgroundWorkerAcq.WorkerSupportsCancellation = true;
            this.backgroundWorkerAcq.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAcq_DoWork);
            this.backgroundWorkerAcq.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerAcq_ProgressChanged);
            this.backgroundWorkerAcq.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerAcq_RunWorkerCompleted);
        }

        private System.Windows.Forms.Label labelDeflectionMonitorResult;
        private System.ComponentModel.BackgroundWorker backgroundWorkerAcq;
    }
}
