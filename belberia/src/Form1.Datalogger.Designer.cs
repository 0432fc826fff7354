namespace belberia
{
    using System.Windows.Forms;

    partial class Form1
    {
        /// <summary>
        /// The general info lines 1-6, in their order.
        /// </summary>
        private TextBox[] genInfoTextBoxes;

        /// <summary>
        /// The Datalogger tab (connect, general info, header, BDL conversion, clock, reset) and the
        /// connect and GSM menu items and buttons.
        /// </summary>
        partial void InitializeDataloggerPage()
        {
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gsmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gsmCallStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gsmCallStopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.phonebookToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.pinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.connectToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.connectToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.gsmCallStartToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.gsmCallStopToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.gsmToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.groupBoxGenInfo = new System.Windows.Forms.GroupBox();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPageMachine = new System.Windows.Forms.TabPage();
            this.tabPageDatalogger = new System.Windows.Forms.TabPage();
            this.genInfoTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.genInfoLabel1 = new System.Windows.Forms.Label();
            this.genInfoLabel2 = new System.Windows.Forms.Label();
            this.genInfoLabel3 = new System.Windows.Forms.Label();
            this.genInfoLabel4 = new System.Windows.Forms.Label();
            this.genInfoLabel5 = new System.Windows.Forms.Label();
            this.genInfoLabel6 = new System.Windows.Forms.Label();
            this.genInfoTextBox1 = new System.Windows.Forms.TextBox();
            this.genInfoTextBox2 = new System.Windows.Forms.TextBox();
            this.genInfoTextBox3 = new System.Windows.Forms.TextBox();
            this.genInfoTextBox4 = new System.Windows.Forms.TextBox();
            this.genInfoTextBox5 = new System.Windows.Forms.TextBox();
            this.genInfoTextBox6 = new System.Windows.Forms.TextBox();
            this.genInfoDateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.genInfoDateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.groupBoxGenInfoButtons = new System.Windows.Forms.GroupBox();
            this.genInfoLoadButton = new System.Windows.Forms.Button();
            this.genInfoModifyButton = new System.Windows.Forms.Button();
            this.genInfoStoreButton = new System.Windows.Forms.Button();
            this.groupBoxHeaderOp = new System.Windows.Forms.GroupBox();
            this.headerCompileButton = new System.Windows.Forms.Button();
            this.headerUploadButton = new System.Windows.Forms.Button();
            this.HeaderCompareButton = new System.Windows.Forms.Button();
            this.groupBoxConvertBDL = new System.Windows.Forms.GroupBox();
            this.convertButton = new System.Windows.Forms.Button();
            this.groupBoxClockDL = new System.Windows.Forms.GroupBox();
            this.clockLabel1 = new System.Windows.Forms.Label();
            this.clockDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.clockButtonRead = new System.Windows.Forms.Button();
            this.clockButtonSet = new System.Windows.Forms.Button();
            this.clockButtonSetAny = new System.Windows.Forms.Button();
            this.groupBoxResetDL = new System.Windows.Forms.GroupBox();
            this.resetDataloggerButton = new System.Windows.Forms.Button();
            this.backgroundWorkerGILoad = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerGIStore = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerHeadUp = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerHeadDown = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerConvert = new System.ComponentModel.BackgroundWorker();
            // 
            // toolsToolStripMenuItem: connect and the GSM menu
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.gsmToolStripMenuItem});
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Text = Woerter.TS_Menu_Connect;
            this.connectToolStripMenuItem.ToolTipText = Woerter.TT_15_connect;
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connect_Click);
            this.gsmToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gsmCallStartToolStripMenuItem,
            this.gsmCallStopToolStripMenuItem,
            this.toolStripSeparator19,
            this.phonebookToolStripMenuItem,
            this.toolStripSeparator20,
            this.pinToolStripMenuItem});
            this.gsmToolStripMenuItem.Name = "gsmToolStripMenuItem";
            this.gsmToolStripMenuItem.Text = Woerter.TS_Menu_GSM;
            this.gsmCallStartToolStripMenuItem.Name = "gsmCallStartToolStripMenuItem";
            this.gsmCallStartToolStripMenuItem.Text = Woerter.TS_Menu_GSM_CallStart;
            this.gsmCallStartToolStripMenuItem.Click += new System.EventHandler(this.gsmCallStart_Click);
            this.gsmCallStopToolStripMenuItem.Name = "gsmCallStopToolStripMenuItem";
            this.gsmCallStopToolStripMenuItem.Text = Woerter.TS_Menu_GSM_CallStop;
            this.gsmCallStopToolStripMenuItem.Click += new System.EventHandler(this.gsmCallStop_Click);
            this.phonebookToolStripMenuItem.Name = "phonebookToolStripMenuItem";
            this.phonebookToolStripMenuItem.Text = Woerter.TS_Menu_PhoneBook;
            this.phonebookToolStripMenuItem.Click += new System.EventHandler(this.phonebookToolStripMenuItem_Click);
            this.pinToolStripMenuItem.Name = "pinToolStripMenuItem";
            this.pinToolStripMenuItem.Text = Woerter.TS_Menu_GSM_PINManagement;
            this.pinToolStripMenuItem.Click += new System.EventHandler(this.pinToolStripMenuItem_Click);
            // 
            // toolStrip1: connect and the GSM call buttons
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator6,
            this.connectToolStripButton,
            this.connectToolStripLabel,
            this.toolStripSeparator25,
            this.gsmCallStartToolStripDropDownButton,
            this.gsmCallStopToolStripButton,
            this.gsmToolStripLabel});
            this.connectToolStripButton.Name = "connectToolStripButton";
            this.connectToolStripButton.Text = Woerter.TS_Button_connect;
            this.connectToolStripButton.ToolTipText = Woerter.TT_03_Connect;
            this.connectToolStripButton.Click += new System.EventHandler(this.connect_Click);
            // connectToolStripLabel: the datalogger's peer and serial number; its colour is the
            // terminal's connection light, which the padding keeps in sight without a text.
            this.connectToolStripLabel.Name = "connectToolStripLabel";
            this.connectToolStripLabel.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.connectToolStripLabel.ToolTipText = Woerter.TT_17_connectLabel;
            this.connectToolStripLabel.Click += new System.EventHandler(this.connect_Click);
            this.gsmCallStartToolStripDropDownButton.Name = "gsmCallStartToolStripDropDownButton";
            this.gsmCallStartToolStripDropDownButton.Text = Woerter.TS_Menu_GSM_CallStart;
            this.gsmCallStartToolStripDropDownButton.ToolTipText = Woerter.TT_42_GsmCallStart;
            this.gsmCallStopToolStripButton.Name = "gsmCallStopToolStripButton";
            this.gsmCallStopToolStripButton.Text = Woerter.TS_Menu_GSM_CallStop;
            this.gsmCallStopToolStripButton.ToolTipText = Woerter.TT_43_GsmCallStop;
            this.gsmCallStopToolStripButton.Click += new System.EventHandler(this.gsmCallStop_Click);
            this.gsmToolStripLabel.Name = "gsmToolStripLabel";
            this.gsmToolStripLabel.ToolTipText = Woerter.PhoneBook_CurrentNumber;
            // 
            // tabPage3
            // 
            this.tabPage3.AutoScroll = true;
            this.tabPage3.Controls.Add(this.groupBoxGenInfo);
            this.tabPage3.Controls.Add(this.groupBoxHeaderOp);
            this.tabPage3.Controls.Add(this.groupBoxConvertBDL);
            this.tabPage3.Controls.Add(this.groupBoxClockDL);
            this.tabPage3.Controls.Add(this.groupBoxResetDL);
            // 
            // groupBoxGenInfo
            // 
            this.groupBoxGenInfo.Controls.Add(this.tabControl2);
            this.groupBoxGenInfo.Controls.Add(this.groupBoxGenInfoButtons);
            this.groupBoxGenInfo.Location = new System.Drawing.Point(6, 6);
            this.groupBoxGenInfo.Name = "groupBoxGenInfo";
            this.groupBoxGenInfo.Size = new System.Drawing.Size(470, 330);
            this.groupBoxGenInfo.Text = Woerter.groupBox_GenInfo;
            this.tabControl2.Controls.Add(this.tabPageMachine);
            this.tabControl2.Controls.Add(this.tabPageDatalogger);
            this.tabControl2.Location = new System.Drawing.Point(6, 19);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.Size = new System.Drawing.Size(458, 245);
            this.tabPageMachine.Controls.Add(this.genInfoTableLayoutPanel);
            this.tabPageMachine.Name = "tabPageMachine";
            this.tabPageMachine.UseVisualStyleBackColor = true;
            this.tabPageDatalogger.Controls.Add(this.genInfoDateTimePicker1);
            this.tabPageDatalogger.Controls.Add(this.genInfoDateTimePicker2);
            this.tabPageDatalogger.Name = "tabPageDatalogger";
            this.tabPageDatalogger.UseVisualStyleBackColor = true;
            // 
            // genInfoTableLayoutPanel: the lines 1-6, a label and a text box each
            // 
            this.genInfoTextBoxes = new System.Windows.Forms.TextBox[] { this.genInfoTextBox1, this.genInfoTextBox2,
                this.genInfoTextBox3, this.genInfoTextBox4, this.genInfoTextBox5, this.genInfoTextBox6 };
            System.Windows.Forms.Label[] genInfoLabels = new System.Windows.Forms.Label[] { this.genInfoLabel1, this.genInfoLabel2,
                this.genInfoLabel3, this.genInfoLabel4, this.genInfoLabel5, this.genInfoLabel6 };
            this.genInfoTableLayoutPanel.ColumnCount = 2;
            this.genInfoTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.genInfoTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.genInfoTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.genInfoTableLayoutPanel.Name = "genInfoTableLayoutPanel";
            this.genInfoTableLayoutPanel.RowCount = 6;
            for (int i = 0; i < 6; i++)
            {
                this.genInfoTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F / 6));
                genInfoLabels[i].Name = "genInfoLabel" + (i + 1);
                genInfoLabels[i].Dock = System.Windows.Forms.DockStyle.Fill;
                genInfoLabels[i].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.genInfoTextBoxes[i].Name = "genInfoTextBox" + (i + 1);
                this.genInfoTextBoxes[i].Dock = System.Windows.Forms.DockStyle.Fill;
                this.genInfoTableLayoutPanel.Controls.Add(genInfoLabels[i], 0, i);
                this.genInfoTableLayoutPanel.Controls.Add(this.genInfoTextBoxes[i], 1, i);
            }
            // 
            // genInfoDateTimePicker1/2: the lines 7-8
            // 
            this.genInfoDateTimePicker1.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.genInfoDateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.genInfoDateTimePicker1.Location = new System.Drawing.Point(10, 15);
            this.genInfoDateTimePicker1.MinDate = BlackBoxInitDue.epochWB1;
            this.genInfoDateTimePicker1.Name = "genInfoDateTimePicker1";
            this.genInfoDateTimePicker1.Size = new System.Drawing.Size(200, 20);
            this.genInfoDateTimePicker2.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.genInfoDateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.genInfoDateTimePicker2.Location = new System.Drawing.Point(10, 45);
            this.genInfoDateTimePicker2.MinDate = BlackBoxInitDue.epochWB1;
            this.genInfoDateTimePicker2.Name = "genInfoDateTimePicker2";
            this.genInfoDateTimePicker2.Size = new System.Drawing.Size(200, 20);
            // 
            // groupBoxGenInfoButtons
            // 
            this.groupBoxGenInfoButtons.Controls.Add(this.genInfoLoadButton);
            this.groupBoxGenInfoButtons.Controls.Add(this.genInfoModifyButton);
            this.groupBoxGenInfoButtons.Controls.Add(this.genInfoStoreButton);
            this.groupBoxGenInfoButtons.Location = new System.Drawing.Point(6, 268);
            this.groupBoxGenInfoButtons.Name = "groupBoxGenInfoButtons";
            this.groupBoxGenInfoButtons.Size = new System.Drawing.Size(458, 56);
            this.groupBoxGenInfoButtons.Text = Woerter.groupBox_GenInfoButtons;
            this.genInfoLoadButton.Location = new System.Drawing.Point(6, 20);
            this.genInfoLoadButton.Name = "genInfoLoadButton";
            this.genInfoLoadButton.Size = new System.Drawing.Size(140, 25);
            this.genInfoLoadButton.Text = Woerter.Button_Load;
            this.genInfoLoadButton.Click += new System.EventHandler(this.genInfoLoadButton_Click);
            this.toolTip1.SetToolTip(this.genInfoLoadButton, Woerter.TT_29_GIinfoLoad);
            this.genInfoModifyButton.Location = new System.Drawing.Point(156, 20);
            this.genInfoModifyButton.Name = "genInfoModifyButton";
            this.genInfoModifyButton.Size = new System.Drawing.Size(140, 25);
            this.genInfoModifyButton.Text = Woerter.Button_Modify;
            this.genInfoModifyButton.Click += new System.EventHandler(this.genInfoModifyButton_Click);
            this.toolTip1.SetToolTip(this.genInfoModifyButton, Woerter.TT_31_GinfoModify);
            this.genInfoStoreButton.Location = new System.Drawing.Point(306, 20);
            this.genInfoStoreButton.Name = "genInfoStoreButton";
            this.genInfoStoreButton.Size = new System.Drawing.Size(140, 25);
            this.genInfoStoreButton.Text = Woerter.Button_Save;
            this.genInfoStoreButton.Click += new System.EventHandler(this.genInfoStoreButton_Click);
            this.toolTip1.SetToolTip(this.genInfoStoreButton, Woerter.TT_30_GInfoStore);
            // 
            // groupBoxHeaderOp: compile a DL+ text, upload it, compare it with the datalogger's
            // 
            this.groupBoxHeaderOp.Controls.Add(this.headerCompileButton);
            this.groupBoxHeaderOp.Controls.Add(this.headerUploadButton);
            this.groupBoxHeaderOp.Controls.Add(this.HeaderCompareButton);
            this.groupBoxHeaderOp.Location = new System.Drawing.Point(486, 6);
            this.groupBoxHeaderOp.Name = "groupBoxHeaderOp";
            this.groupBoxHeaderOp.Size = new System.Drawing.Size(230, 130);
            this.groupBoxHeaderOp.Text = Woerter.groupBox_HeaderOp;
            this.headerCompileButton.Location = new System.Drawing.Point(10, 20);
            this.headerCompileButton.Name = "headerCompileButton";
            this.headerCompileButton.Size = new System.Drawing.Size(210, 25);
            this.headerCompileButton.Text = Woerter.Button_Compile;
            this.headerCompileButton.Click += new System.EventHandler(this.headerCompileButton_Click);
            this.headerUploadButton.Enabled = false;
            this.headerUploadButton.Location = new System.Drawing.Point(10, 55);
            this.headerUploadButton.Name = "headerUploadButton";
            this.headerUploadButton.Size = new System.Drawing.Size(210, 25);
            this.headerUploadButton.Text = Woerter.Button_download;
            this.headerUploadButton.Click += new System.EventHandler(this.headerUploadButton_Click);
            this.HeaderCompareButton.Enabled = false;
            this.HeaderCompareButton.Location = new System.Drawing.Point(10, 90);
            this.HeaderCompareButton.Name = "HeaderCompareButton";
            this.HeaderCompareButton.Size = new System.Drawing.Size(210, 25);
            this.HeaderCompareButton.Text = Woerter.Button_Compare;
            this.HeaderCompareButton.Click += new System.EventHandler(this.HeaderCompareButton_Click);
            // 
            // groupBoxConvertBDL: a DL+ text to its binary file (.bdl) beside it
            // 
            this.groupBoxConvertBDL.Controls.Add(this.convertButton);
            this.groupBoxConvertBDL.Location = new System.Drawing.Point(486, 142);
            this.groupBoxConvertBDL.Name = "groupBoxConvertBDL";
            this.groupBoxConvertBDL.Size = new System.Drawing.Size(230, 60);
            this.groupBoxConvertBDL.Text = Woerter.groupBox_ConvertBDL;
            this.convertButton.Location = new System.Drawing.Point(10, 22);
            this.convertButton.Name = "convertButton";
            this.convertButton.Size = new System.Drawing.Size(210, 25);
            this.convertButton.Text = Woerter.Button_convert;
            this.convertButton.Click += new System.EventHandler(this.convertButton_Click);
            // 
            // groupBoxClockDL
            // 
            this.groupBoxClockDL.Controls.Add(this.clockLabel1);
            this.groupBoxClockDL.Controls.Add(this.clockDateTimePicker);
            this.groupBoxClockDL.Controls.Add(this.clockButtonRead);
            this.groupBoxClockDL.Controls.Add(this.clockButtonSet);
            this.groupBoxClockDL.Controls.Add(this.clockButtonSetAny);
            this.groupBoxClockDL.Location = new System.Drawing.Point(726, 6);
            this.groupBoxClockDL.Name = "groupBoxClockDL";
            this.groupBoxClockDL.Size = new System.Drawing.Size(250, 150);
            this.groupBoxClockDL.Text = Woerter.groupBox_ClockDL;
            this.clockLabel1.Location = new System.Drawing.Point(10, 20);
            this.clockLabel1.Name = "clockLabel1";
            this.clockLabel1.Size = new System.Drawing.Size(230, 20);
            this.clockLabel1.Text = Woerter.clockLabel;
            this.clockDateTimePicker.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.clockDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.clockDateTimePicker.Location = new System.Drawing.Point(10, 45);
            this.clockDateTimePicker.MinDate = BlackBoxInitDue.epochWB1;
            this.clockDateTimePicker.Name = "clockDateTimePicker";
            this.clockDateTimePicker.Size = new System.Drawing.Size(230, 20);
            this.clockButtonRead.Location = new System.Drawing.Point(10, 78);
            this.clockButtonRead.Name = "clockButtonRead";
            this.clockButtonRead.Size = new System.Drawing.Size(110, 25);
            this.clockButtonRead.Text = Woerter.clockButton_Read;
            this.clockButtonRead.Click += new System.EventHandler(this.clockButtonRead_Click);
            this.toolTip1.SetToolTip(this.clockButtonRead, Woerter.TT_01_ReadTime);
            this.clockButtonSet.Location = new System.Drawing.Point(130, 78);
            this.clockButtonSet.Name = "clockButtonSet";
            this.clockButtonSet.Size = new System.Drawing.Size(110, 25);
            this.clockButtonSet.Text = Woerter.clockButton_Set;
            this.clockButtonSet.Click += new System.EventHandler(this.clockButtonSet_Click);
            this.toolTip1.SetToolTip(this.clockButtonSet, Woerter.TT_02_SetTime);
            this.clockButtonSetAny.Location = new System.Drawing.Point(10, 112);
            this.clockButtonSetAny.Name = "clockButtonSetAny";
            this.clockButtonSetAny.Size = new System.Drawing.Size(110, 25);
            this.clockButtonSetAny.Text = Woerter.Button_Send;
            this.clockButtonSetAny.Click += new System.EventHandler(this.clockButtonSetAny_Click);
            // 
            // groupBoxResetDL
            // 
            this.groupBoxResetDL.Controls.Add(this.resetDataloggerButton);
            this.groupBoxResetDL.Location = new System.Drawing.Point(726, 162);
            this.groupBoxResetDL.Name = "groupBoxResetDL";
            this.groupBoxResetDL.Size = new System.Drawing.Size(250, 60);
            this.groupBoxResetDL.Text = Woerter.groupBox_ResetDL;
            this.resetDataloggerButton.Location = new System.Drawing.Point(10, 22);
            this.resetDataloggerButton.Name = "resetDataloggerButton";
            this.resetDataloggerButton.Size = new System.Drawing.Size(230, 25);
            this.resetDataloggerButton.Text = Woerter.Button_DL_Reset;
            this.resetDataloggerButton.Click += new System.EventHandler(this.resetDataloggerButton_Click);
            this.toolTip1.SetToolTip(this.resetDataloggerButton, Woerter.TT_35_DataloggerReset);
            // 
            // background workers
            // 
            this.backgroundWorkerGILoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerGILoad_DoWork);
            this.backgroundWorkerGILoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerGILoad_RunWorkerCompleted);
            this.backgroundWorkerGIStore.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerGIStore_DoWork);
            this.backgroundWorkerGIStore.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerGIStore_RunWorkerCompleted);
            this.backgroundWorkerHeadUp.WorkerReportsProgress = true;
            this.backgroundWorkerHeadUp.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerHeadUp_DoWork);
            this.backgroundWorkerHeadUp.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerHeader_ProgressChanged);
            this.backgroundWorkerHeadUp.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerHeader_RunWorkerCompleted);
            this.backgroundWorkerHeadDown.WorkerReportsProgress = true;
            this.backgroundWorkerHeadDown.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerHeadDown_DoWork);
            this.backgroundWorkerHeadDown.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerHeader_ProgressChanged);
            this.backgroundWorkerHeadDown.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerHeader_RunWorkerCompleted);
            this.backgroundWorkerConvert.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerConvert_DoWork);
            this.backgroundWorkerConvert.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerConvert_RunWorkerCompleted);
        }
    }
}
