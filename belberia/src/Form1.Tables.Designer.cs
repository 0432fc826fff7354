namespace belberia
{
    partial class Form1
    {
        /// <summary>
        /// The Tables page of the device (tabControlH2): the buttons that open and save a table
        /// file, and read, send, check and cancel against the board, above the device's tables.
        /// </summary>
        private void InitializeTablesPage()
        {
            this.tabPageH24 = new System.Windows.Forms.TabPage();
            this.panelT2 = new System.Windows.Forms.Panel();
            this.groupBoxT21 = new System.Windows.Forms.GroupBox();
            this.buttonT211 = new System.Windows.Forms.Button();
            this.buttonT212 = new System.Windows.Forms.Button();
            this.groupBoxT22 = new System.Windows.Forms.GroupBox();
            this.buttonT221 = new System.Windows.Forms.Button();
            this.buttonT222 = new System.Windows.Forms.Button();
            this.buttonT223 = new System.Windows.Forms.Button();
            this.buttonT224 = new System.Windows.Forms.Button();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogTables = new System.Windows.Forms.SaveFileDialog();
            this.backgroundWorkerBPEhTable = new System.ComponentModel.BackgroundWorker();
            // 
            // tabPageH24: takes the device's TablesObject (TablesPlace)
            // 
            this.tabPageH24.Controls.Add(this.panelT2);
            this.tabPageH24.Name = "tabPageH24";
            this.tabPageH24.Text = Woerter.tabPage_Tables;
            this.tabPageH24.ToolTipText = Woerter.TT_76_Tables;
            this.tabPageH24.UseVisualStyleBackColor = true;
            // 
            // panelT2
            // 
            this.panelT2.Controls.Add(this.groupBoxT22);
            this.panelT2.Controls.Add(this.groupBoxT21);
            this.panelT2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelT2.Height = 56;
            this.panelT2.Name = "panelT2";
            // 
            // groupBoxT21
            // 
            this.groupBoxT21.Controls.Add(this.buttonT212);
            this.groupBoxT21.Controls.Add(this.buttonT211);
            this.groupBoxT21.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBoxT21.Name = "groupBoxT21";
            this.groupBoxT21.Width = 260;
            // 
            // buttonT211
            // 
            this.buttonT211.Location = new System.Drawing.Point(6, 18);
            this.buttonT211.Name = "buttonT211";
            this.buttonT211.Size = new System.Drawing.Size(120, 28);
            this.buttonT211.Text = Woerter.TS_Menu_OpenTable;
            this.toolTip1.SetToolTip(this.buttonT211, Woerter.TT_54_OpenTables);
            this.buttonT211.Click += new System.EventHandler(this.buttonT211_Click);
            // 
            // buttonT212
            // 
            this.buttonT212.Location = new System.Drawing.Point(132, 18);
            this.buttonT212.Name = "buttonT212";
            this.buttonT212.Size = new System.Drawing.Size(120, 28);
            this.buttonT212.Text = Woerter.Button_SaveAs;
            this.toolTip1.SetToolTip(this.buttonT212, Woerter.TT_86_SaveAsTables);
            this.buttonT212.Click += new System.EventHandler(this.buttonT212_Click);
            // 
            // groupBoxT22
            // 
            this.groupBoxT22.Controls.Add(this.buttonT224);
            this.groupBoxT22.Controls.Add(this.buttonT223);
            this.groupBoxT22.Controls.Add(this.buttonT222);
            this.groupBoxT22.Controls.Add(this.buttonT221);
            this.groupBoxT22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxT22.Name = "groupBoxT22";
            this.groupBoxT22.Text = Woerter.groupBox_Tables;
            // 
            // buttonT221
            // 
            this.buttonT221.Location = new System.Drawing.Point(6, 18);
            this.buttonT221.Name = "buttonT221";
            this.buttonT221.Size = new System.Drawing.Size(90, 28);
            this.buttonT221.Text = Woerter.Button_Read;
            this.toolTip1.SetToolTip(this.buttonT221, Woerter.TT_88_ReadTables);
            this.buttonT221.Click += new System.EventHandler(this.buttonT221_Click);
            // 
            // buttonT222
            // 
            this.buttonT222.Location = new System.Drawing.Point(102, 18);
            this.buttonT222.Name = "buttonT222";
            this.buttonT222.Size = new System.Drawing.Size(90, 28);
            this.buttonT222.Text = Woerter.Button_Send;
            this.toolTip1.SetToolTip(this.buttonT222, Woerter.TT_89_WriteTables);
            this.buttonT222.Click += new System.EventHandler(this.buttonT222_Click);
            // 
            // buttonT223
            // 
            this.buttonT223.Location = new System.Drawing.Point(198, 18);
            this.buttonT223.Name = "buttonT223";
            this.buttonT223.Size = new System.Drawing.Size(90, 28);
            this.buttonT223.Text = Woerter.Button_Check;
            this.toolTip1.SetToolTip(this.buttonT223, Woerter.TT_90_CheckTables);
            this.buttonT223.Click += new System.EventHandler(this.buttonT223_Click);
            // 
            // buttonT224
            // 
            this.buttonT224.Enabled = false;
            this.buttonT224.Location = new System.Drawing.Point(294, 18);
            this.buttonT224.Name = "buttonT224";
            this.buttonT224.Size = new System.Drawing.Size(90, 28);
            this.buttonT224.Text = Woerter.Button_Cancel;
            this.toolTip1.SetToolTip(this.buttonT224, Woerter.TT_91_CancelTables);
            this.buttonT224.Click += new System.EventHandler(this.buttonT224_Click);
            // 
            // saveFileDialogTables
            // 
            this.saveFileDialogTables.DefaultExt = ApplicationVariables.BlockTablesPlain ? FileExtensions.tabEncrypted.Substring(1) : FileExtensions.tabPlain.Substring(1);
            this.saveFileDialogTables.Filter = FilterPattern.tablesChoice + "|" + FilterPattern.tablesChoice;
            this.saveFileDialogTables.Title = Woerter.TT_86_SaveAsTables;
            // 
            // backgroundWorkerBPEhTable: the tables' read, send and check
            // 
            this.backgroundWorkerBPEhTable.WorkerReportsProgress = true;
            this.backgroundWorkerBPEhTable.WorkerSupportsCancellation = true;
            this.backgroundWorkerBPEhTable.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerBPEhTable_DoWork);
            this.backgroundWorkerBPEhTable.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerBPEhTable_ProgressChanged);
            this.backgroundWorkerBPEhTable.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerBPEhTable_RunWorkerCompleted);
        }

        private System.Windows.Forms.SaveFileDialog saveFileDialogTables;
    }
}
