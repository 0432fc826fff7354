namespace belberia
{
    using System.Windows.Forms;

    partial class Form1
    {
        // Form1.CS declares no field for these: the dump's choice, the EEPROM clone menus and
        // their file dialog.
        private System.Windows.Forms.ComboBox comboBoxDumpChoice;
        private System.Windows.Forms.ToolStripMenuItem cloneEEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cloneEEDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cloneEEUpToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialogEE;

        /// <summary>
        /// The datalogger's tools: dump and remote monitor on the Datalogger tab (below its other
        /// group boxes), the remote display beside the tabs, autodetect on the tool strip, the
        /// EEPROM clone, the bootloaders and the CAN adapter's test form in the Tools menu.
        /// </summary>
        partial void InitializeDataloggerTools()
        {
            this.groupBoxDump = new System.Windows.Forms.GroupBox();
            this.comboBoxDumpChoice = new System.Windows.Forms.ComboBox();
            this.dumpButton = new System.Windows.Forms.Button();
            this.cancelDumpButton = new System.Windows.Forms.Button();
            this.checkBoxCsv = new System.Windows.Forms.CheckBox();
            this.checkBoxTxt = new System.Windows.Forms.CheckBox();
            this.timerDump = new System.Windows.Forms.Timer(this.components);
            this.groupBoxMonitor = new System.Windows.Forms.GroupBox();
            this.rMonitorTB1 = new System.Windows.Forms.TextBox();
            this.rMonitorTB2 = new System.Windows.Forms.TextBox();
            this.rMonitorOpenButton = new System.Windows.Forms.Button();
            this.rMonitorCloseButton = new System.Windows.Forms.Button();
            this.remoteDisplayPanel = new System.Windows.Forms.Panel();
            this.groupBoxRemoteDisplay = new System.Windows.Forms.GroupBox();
            this.rdTextBox1 = new System.Windows.Forms.TextBox();
            this.ledGreenLabel = new System.Windows.Forms.Label();
            this.ledRedLabel = new System.Windows.Forms.Label();
            this.ledYellowLabel = new System.Windows.Forms.Label();
            this.rdSelButton = new System.Windows.Forms.Button();
            this.rdPlusButton = new System.Windows.Forms.Button();
            this.rdMinusButton = new System.Windows.Forms.Button();
            this.rdEnterButton = new System.Windows.Forms.Button();
            this.rdDiagButton = new System.Windows.Forms.Button();
            this.rdCloseButton = new System.Windows.Forms.Button();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.remoteDisplayToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonAutodetect = new System.Windows.Forms.ToolStripDropDownButton();
            this.startAutodetectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator45 = new System.Windows.Forms.ToolStripSeparator();
            this.backgroundWorkerAutodetect = new System.ComponentModel.BackgroundWorker();
            this.toolStripSeparator41 = new System.Windows.Forms.ToolStripSeparator();
            this.remoteDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cloneEEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cloneEEDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cloneEEUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootloaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cantestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootloaderMavToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mAV4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mAV8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mAV8mainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mAV8auxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootloaderM92ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootloaderM921ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootloaderM922ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootM922mainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootM922auxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootloaderM93ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootloaderGP200ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootloaderBMS20ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootBMS20MainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootBMS20AuxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootloaderSP3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootloaderSP3MainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootloaderSP3AuxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogEE = new System.Windows.Forms.SaveFileDialog();
            this.groupBoxDump.SuspendLayout();
            this.groupBoxMonitor.SuspendLayout();
            this.remoteDisplayPanel.SuspendLayout();
            this.groupBoxRemoteDisplay.SuspendLayout();
            // 
            // tabPage3: the dump and the remote monitor below the other group boxes
            // 
            this.tabPage3.Controls.Add(this.groupBoxDump);
            this.tabPage3.Controls.Add(this.groupBoxMonitor);
            // 
            // groupBoxDump
            // 
            this.groupBoxDump.Controls.Add(this.comboBoxDumpChoice);
            this.groupBoxDump.Controls.Add(this.dumpButton);
            this.groupBoxDump.Controls.Add(this.cancelDumpButton);
            this.groupBoxDump.Controls.Add(this.checkBoxCsv);
            this.groupBoxDump.Controls.Add(this.checkBoxTxt);
            this.groupBoxDump.Location = new System.Drawing.Point(6, 410);
            this.groupBoxDump.Name = "groupBoxDump";
            this.groupBoxDump.Size = new System.Drawing.Size(470, 95);
            this.groupBoxDump.Text = Woerter.groupBox_Dump;
            // 
            // comboBoxDumpChoice: the dumps of BlackBoxDumpMachineDue.tDMChoice, filled in DataloggerToolsInitGUI
            // 
            this.comboBoxDumpChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDumpChoice.Location = new System.Drawing.Point(10, 22);
            this.comboBoxDumpChoice.Name = "comboBoxDumpChoice";
            this.comboBoxDumpChoice.Size = new System.Drawing.Size(200, 21);
            // 
            // dumpButton
            // 
            this.dumpButton.Location = new System.Drawing.Point(220, 20);
            this.dumpButton.Name = "dumpButton";
            this.dumpButton.Size = new System.Drawing.Size(115, 25);
            this.dumpButton.Text = Woerter.Button_dump;
            this.toolTip1.SetToolTip(this.dumpButton, Woerter.TT_32_Dump);
            this.dumpButton.Click += new System.EventHandler(this.dumpButton_Click);
            // 
            // cancelDumpButton
            // 
            this.cancelDumpButton.Enabled = false;
            this.cancelDumpButton.Location = new System.Drawing.Point(345, 20);
            this.cancelDumpButton.Name = "cancelDumpButton";
            this.cancelDumpButton.Size = new System.Drawing.Size(115, 25);
            this.cancelDumpButton.Text = Woerter.Button_Cancel;
            this.cancelDumpButton.Click += new System.EventHandler(this.cancelDumpButton_Click);
            // 
            // checkBoxCsv, checkBoxTxt: the output formats of the dump's conversion
            // 
            this.checkBoxCsv.Location = new System.Drawing.Point(10, 58);
            this.checkBoxCsv.Name = "checkBoxCsv";
            this.checkBoxCsv.Size = new System.Drawing.Size(200, 24);
            this.checkBoxCsv.Text = Woerter.checkBoxCsv;
            this.toolTip1.SetToolTip(this.checkBoxCsv, Woerter.TT_33_CheckBoxCsv);
            this.checkBoxTxt.Checked = true;
            this.checkBoxTxt.Location = new System.Drawing.Point(220, 58);
            this.checkBoxTxt.Name = "checkBoxTxt";
            this.checkBoxTxt.Size = new System.Drawing.Size(200, 24);
            this.checkBoxTxt.Text = Woerter.checkBoxTxt;
            this.toolTip1.SetToolTip(this.checkBoxTxt, Woerter.TT_34_checkBoxTxt);
            // 
            // timerDump: polls the dump machine
            // 
            this.timerDump.Interval = 50;
            this.timerDump.Tick += new System.EventHandler(this.timerDump_Tick);
            // 
            // groupBoxMonitor
            // 
            this.groupBoxMonitor.Controls.Add(this.rMonitorTB1);
            this.groupBoxMonitor.Controls.Add(this.rMonitorTB2);
            this.groupBoxMonitor.Controls.Add(this.rMonitorOpenButton);
            this.groupBoxMonitor.Controls.Add(this.rMonitorCloseButton);
            this.groupBoxMonitor.Location = new System.Drawing.Point(486, 410);
            this.groupBoxMonitor.Name = "groupBoxMonitor";
            this.groupBoxMonitor.Size = new System.Drawing.Size(470, 115);
            this.groupBoxMonitor.Text = Woerter.groupBox_Monitor;
            // 
            // rMonitorTB1, rMonitorTB2: the monitor's two lines
            // 
            this.rMonitorTB1.Location = new System.Drawing.Point(10, 20);
            this.rMonitorTB1.Name = "rMonitorTB1";
            this.rMonitorTB1.ReadOnly = true;
            this.rMonitorTB1.Size = new System.Drawing.Size(450, 20);
            this.rMonitorTB2.Location = new System.Drawing.Point(10, 45);
            this.rMonitorTB2.Name = "rMonitorTB2";
            this.rMonitorTB2.ReadOnly = true;
            this.rMonitorTB2.Size = new System.Drawing.Size(450, 20);
            // 
            // rMonitorOpenButton
            // 
            this.rMonitorOpenButton.Location = new System.Drawing.Point(10, 77);
            this.rMonitorOpenButton.Name = "rMonitorOpenButton";
            this.rMonitorOpenButton.Size = new System.Drawing.Size(115, 25);
            this.rMonitorOpenButton.Text = Woerter.Button_Monitor_Open;
            this.toolTip1.SetToolTip(this.rMonitorOpenButton, Woerter.TT_41_RMonitor_Open);
            this.rMonitorOpenButton.Click += new System.EventHandler(this.rMonitorOpenButton_Click);
            // 
            // rMonitorCloseButton
            // 
            this.rMonitorCloseButton.Enabled = false;
            this.rMonitorCloseButton.Location = new System.Drawing.Point(135, 77);
            this.rMonitorCloseButton.Name = "rMonitorCloseButton";
            this.rMonitorCloseButton.Size = new System.Drawing.Size(115, 25);
            this.rMonitorCloseButton.Text = Woerter.Button_Monitor_Close;
            this.toolTip1.SetToolTip(this.rMonitorCloseButton, Woerter.TT_40_RMonitor_Close);
            this.rMonitorCloseButton.Click += new System.EventHandler(this.rMonitorCloseButton_Click);
            // 
            // remoteDisplayPanel: beside the tabs, shown while the remote display is open
            // 
            this.splitContainer1.Panel2.Controls.Add(this.remoteDisplayPanel);
            this.remoteDisplayPanel.Controls.Add(this.groupBoxRemoteDisplay);
            this.remoteDisplayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.remoteDisplayPanel.Name = "remoteDisplayPanel";
            // 
            // groupBoxRemoteDisplay
            // 
            this.groupBoxRemoteDisplay.Controls.Add(this.rdTextBox1);
            this.groupBoxRemoteDisplay.Controls.Add(this.ledGreenLabel);
            this.groupBoxRemoteDisplay.Controls.Add(this.ledRedLabel);
            this.groupBoxRemoteDisplay.Controls.Add(this.ledYellowLabel);
            this.groupBoxRemoteDisplay.Controls.Add(this.rdSelButton);
            this.groupBoxRemoteDisplay.Controls.Add(this.rdPlusButton);
            this.groupBoxRemoteDisplay.Controls.Add(this.rdMinusButton);
            this.groupBoxRemoteDisplay.Controls.Add(this.rdEnterButton);
            this.groupBoxRemoteDisplay.Controls.Add(this.rdDiagButton);
            this.groupBoxRemoteDisplay.Controls.Add(this.rdCloseButton);
            this.groupBoxRemoteDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxRemoteDisplay.Name = "groupBoxRemoteDisplay";
            this.groupBoxRemoteDisplay.Text = Woerter.groupBox_RemoteDisplay;
            // 
            // rdTextBox1: the board's two display lines
            // 
            this.rdTextBox1.BackColor = System.Drawing.Color.Black;
            this.rdTextBox1.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 11F);
            this.rdTextBox1.ForeColor = System.Drawing.Color.LightGreen;
            this.rdTextBox1.Location = new System.Drawing.Point(10, 20);
            this.rdTextBox1.Multiline = true;
            this.rdTextBox1.Name = "rdTextBox1";
            this.rdTextBox1.ReadOnly = true;
            this.rdTextBox1.Size = new System.Drawing.Size(250, 44);
            // 
            // ledGreenLabel, ledRedLabel, ledYellowLabel: the board's lights
            // 
            this.ledGreenLabel.BackColor = System.Drawing.Color.DarkGreen;
            this.ledGreenLabel.Location = new System.Drawing.Point(10, 72);
            this.ledGreenLabel.Name = "ledGreenLabel";
            this.ledGreenLabel.Size = new System.Drawing.Size(20, 10);
            this.ledRedLabel.BackColor = System.Drawing.Color.DarkRed;
            this.ledRedLabel.Location = new System.Drawing.Point(40, 72);
            this.ledRedLabel.Name = "ledRedLabel";
            this.ledRedLabel.Size = new System.Drawing.Size(20, 10);
            this.ledYellowLabel.BackColor = System.Drawing.Color.Olive;
            this.ledYellowLabel.Location = new System.Drawing.Point(70, 72);
            this.ledYellowLabel.Name = "ledYellowLabel";
            this.ledYellowLabel.Size = new System.Drawing.Size(20, 10);
            // 
            // rdSelButton, rdPlusButton, rdMinusButton, rdEnterButton, rdDiagButton: the board's keys
            // 
            this.RdButton(this.rdSelButton, "rdSelButton", "SEL", 10, 90);
            this.RdButton(this.rdPlusButton, "rdPlusButton", "+", 70, 90);
            this.RdButton(this.rdMinusButton, "rdMinusButton", "-", 130, 90);
            this.RdButton(this.rdEnterButton, "rdEnterButton", "ENTER", 190, 90);
            this.RdButton(this.rdDiagButton, "rdDiagButton", "DIAG", 10, 120);
            // 
            // rdCloseButton
            // 
            this.rdCloseButton.Location = new System.Drawing.Point(190, 120);
            this.rdCloseButton.Name = "rdCloseButton";
            this.rdCloseButton.Size = new System.Drawing.Size(70, 25);
            this.rdCloseButton.Text = Woerter.Button_Close;
            this.rdCloseButton.Click += new System.EventHandler(this.remoteDisplay_Click);
            // 
            // toolStrip1: remote display and autodetect
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator16,
            this.remoteDisplayToolStripButton,
            this.toolStripDropDownButtonAutodetect});
            // 
            // remoteDisplayToolStripButton
            // 
            this.remoteDisplayToolStripButton.Name = "remoteDisplayToolStripButton";
            this.remoteDisplayToolStripButton.Text = Woerter.TS_Menu_RemoteDisplay;
            this.remoteDisplayToolStripButton.ToolTipText = Woerter.TT_39_remote_display;
            this.remoteDisplayToolStripButton.Click += new System.EventHandler(this.remoteDisplay_Click);
            // 
            // toolStripDropDownButtonAutodetect: the start, then the ports found
            // 
            this.toolStripDropDownButtonAutodetect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startAutodetectToolStripMenuItem});
            this.toolStripDropDownButtonAutodetect.Name = "toolStripDropDownButtonAutodetect";
            this.toolStripDropDownButtonAutodetect.Text = Woerter.Button_Autodetection;
            this.toolStripDropDownButtonAutodetect.ToolTipText = Woerter.TT_92_Autodetection;
            this.MenuItem(this.startAutodetectToolStripMenuItem, "startAutodetectToolStripMenuItem", Woerter.TT_921_StartAutodetect, this.startAutodetect_Click);
            this.toolStripSeparator45.Name = "toolStripSeparator45";
            // 
            // backgroundWorkerAutodetect
            // 
            this.backgroundWorkerAutodetect.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAutodetect_DoWork);
            this.backgroundWorkerAutodetect.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerAutodetect_RunWorkerCompleted);
            // 
            // toolsToolStripMenuItem: remote display, EEPROM clone, bootloaders, CAN test
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator41,
            this.remoteDisplayToolStripMenuItem,
            this.cloneEEToolStripMenuItem,
            this.bootloaderToolStripMenuItem,
            this.cantestToolStripMenuItem});
            this.MenuItem(this.cantestToolStripMenuItem, "cantestToolStripMenuItem", "CAN test", this.cantest_Click);
            this.toolStripSeparator41.Name = "toolStripSeparator41";
            this.MenuItem(this.remoteDisplayToolStripMenuItem, "remoteDisplayToolStripMenuItem", Woerter.TS_Menu_RemoteDisplay, this.remoteDisplay_Click);
            this.cloneEEToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cloneEEDownToolStripMenuItem,
            this.cloneEEUpToolStripMenuItem});
            this.MenuItem(this.cloneEEToolStripMenuItem, "cloneEEToolStripMenuItem", "EEPROM clone", null);
            this.MenuItem(this.cloneEEDownToolStripMenuItem, "cloneEEDownToolStripMenuItem", "Read the board's EEPROM into a file...", this.cloneEEDown_Click);
            this.MenuItem(this.cloneEEUpToolStripMenuItem, "cloneEEUpToolStripMenuItem", "Write a file into the board's EEPROM...", this.cloneEEUp_Click);
            // 
            // bootloaderToolStripMenuItem: a firmware (.hex) upload per board family; each
            // item's Tag names its upload
            // 
            this.bootloaderToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bootloaderMavToolStripMenuItem,
            this.bootloaderM92ToolStripMenuItem,
            this.bootloaderM93ToolStripMenuItem,
            this.bootloaderGP200ToolStripMenuItem,
            this.bootloaderBMS20ToolStripMenuItem,
            this.bootloaderSP3ToolStripMenuItem});
            this.MenuItem(this.bootloaderToolStripMenuItem, "bootloaderToolStripMenuItem", Woerter.TS_Menu_Bootloader, null);
            this.bootloaderMavToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mAV4ToolStripMenuItem,
            this.mAV8ToolStripMenuItem});
            this.MenuItem(this.bootloaderMavToolStripMenuItem, "bootloaderMavToolStripMenuItem", Woerter.TS_Menu_BootloaderMAV, null);
            this.BootMenuItem(this.mAV4ToolStripMenuItem, "mAV4ToolStripMenuItem", "MAV4", tActivityUploader.BootloaderPIC, false);
            this.mAV8ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mAV8mainToolStripMenuItem,
            this.mAV8auxToolStripMenuItem});
            this.MenuItem(this.mAV8ToolStripMenuItem, "mAV8ToolStripMenuItem", "MAV8", null);
            this.BootMenuItem(this.mAV8mainToolStripMenuItem, "mAV8mainToolStripMenuItem", "Main", tActivityUploader.BootloaderMAV8main, false);
            this.BootMenuItem(this.mAV8auxToolStripMenuItem, "mAV8auxToolStripMenuItem", "Aux", tActivityUploader.BootloaderMAV8main, true);
            this.bootloaderM92ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bootloaderM921ToolStripMenuItem,
            this.bootloaderM922ToolStripMenuItem});
            this.MenuItem(this.bootloaderM92ToolStripMenuItem, "bootloaderM92ToolStripMenuItem", Woerter.TS_Menu_BootloaderM92, null);
            this.BootMenuItem(this.bootloaderM921ToolStripMenuItem, "bootloaderM921ToolStripMenuItem", "09.2.1", tActivityUploader.BootloaderPIC, false);
            this.bootloaderM922ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bootM922mainToolStripMenuItem,
            this.bootM922auxToolStripMenuItem});
            this.MenuItem(this.bootloaderM922ToolStripMenuItem, "bootloaderM922ToolStripMenuItem", "09.2.2", null);
            this.BootMenuItem(this.bootM922mainToolStripMenuItem, "bootM922mainToolStripMenuItem", "Main", tActivityUploader.BootloaderPIC, false);
            this.BootMenuItem(this.bootM922auxToolStripMenuItem, "bootM922auxToolStripMenuItem", "Aux", tActivityUploader.BootloaderPIC, true);
            this.BootMenuItem(this.bootloaderM93ToolStripMenuItem, "bootloaderM93ToolStripMenuItem", Woerter.TS_Menu_BootloaderM93, tActivityUploader.BootloaderM93, false);
            this.BootMenuItem(this.bootloaderGP200ToolStripMenuItem, "bootloaderGP200ToolStripMenuItem", Woerter.TS_Menu_BootloaderGP200, tActivityUploader.BootloaderPIC, false);
            this.bootloaderBMS20ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bootBMS20MainToolStripMenuItem,
            this.bootBMS20AuxToolStripMenuItem});
            this.MenuItem(this.bootloaderBMS20ToolStripMenuItem, "bootloaderBMS20ToolStripMenuItem", "BMS20", null);
            this.BootMenuItem(this.bootBMS20MainToolStripMenuItem, "bootBMS20MainToolStripMenuItem", "Main", tActivityUploader.BootloaderBMS20, false);
            this.BootMenuItem(this.bootBMS20AuxToolStripMenuItem, "bootBMS20AuxToolStripMenuItem", "Aux", tActivityUploader.BootloaderBMS20, true);
            this.bootloaderSP3ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bootloaderSP3MainToolStripMenuItem,
            this.bootloaderSP3AuxToolStripMenuItem});
            this.MenuItem(this.bootloaderSP3ToolStripMenuItem, "bootloaderSP3ToolStripMenuItem", "SP mk3", null);
            this.BootMenuItem(this.bootloaderSP3MainToolStripMenuItem, "bootloaderSP3MainToolStripMenuItem", "Main", tActivityUploader.BootloaderSPmk3, false);
            this.BootMenuItem(this.bootloaderSP3AuxToolStripMenuItem, "bootloaderSP3AuxToolStripMenuItem", "Aux", tActivityUploader.BootloaderSPmk3, true);
            // 
            // saveFileDialogEE: the EEPROM image read
            // 
            this.saveFileDialogEE.DefaultExt = "bin";
            this.saveFileDialogEE.Filter = "*.bin|*.bin|*.*|*.*";
            this.groupBoxDump.ResumeLayout(false);
            this.groupBoxMonitor.ResumeLayout(false);
            this.groupBoxMonitor.PerformLayout();
            this.groupBoxRemoteDisplay.ResumeLayout(false);
            this.groupBoxRemoteDisplay.PerformLayout();
            this.remoteDisplayPanel.ResumeLayout(false);
        }

        private void RdButton(Button b, string name, string text, int x, int y)
        {
            b.Enabled = false;
            b.Location = new System.Drawing.Point(x, y);
            b.Name = name;
            b.Size = new System.Drawing.Size(55, 25);
            b.Text = text;
            b.Click += new System.EventHandler(this.rdKeyButton_Click);
        }

        private void BootMenuItem(ToolStripMenuItem m, string name, string text, tActivityUploader activity, bool aux)
        {
            this.MenuItem(m, name, text, this.bootloader_Click);
            m.Tag = new UploaderInit(activity, null, aux, null);
        }
    }
}
