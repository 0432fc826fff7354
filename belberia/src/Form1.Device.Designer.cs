using System.Drawing;
using System.Windows.Forms;

namespace belberia
{
    partial class Form1
    {
        /// <summary>
        /// The device part: the device drop-down, and the Device tab whose tab control takes the
        /// pages of the opened device (Config first) beside the buttons that open, save, read,
        /// send and check its configuration.
        /// </summary>
        partial void InitializeDevicePages()
        {
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tabPageDevice = new System.Windows.Forms.TabPage();
            this.tabControlH2 = new System.Windows.Forms.TabControl();
            this.tabPageH21 = new System.Windows.Forms.TabPage();
            this.panelConfig = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.groupBoxH2 = new System.Windows.Forms.GroupBox();
            this.buttonH2 = new System.Windows.Forms.Button();
            this.buttonH22 = new System.Windows.Forms.Button();
            this.groupBoxH4 = new System.Windows.Forms.GroupBox();
            this.buttonH41 = new System.Windows.Forms.Button();
            this.buttonH42 = new System.Windows.Forms.Button();
            this.buttonH43 = new System.Windows.Forms.Button();
            this.buttonH44 = new System.Windows.Forms.Button();
            this.openFileDialogDvj = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogH = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.backgroundWorkerBPEh = new System.ComponentModel.BackgroundWorker();
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Text = Woerter.groupBox_Device;
            this.toolStripDropDownButton1.ToolTipText = Woerter.TT_51_OpenDevice;
            this.toolStrip1.Items.Add(this.toolStripDropDownButton1);
            // 
            // tabPageDevice: in tabControl1 while a device is open
            // 
            this.tabPageDevice.Controls.Add(this.tabControlH2);
            this.tabPageDevice.Name = "tabPageDevice";
            this.tabPageDevice.Text = Woerter.groupBox_Device;
            this.tabPageDevice.ToolTipText = Woerter.TT_74_Device;
            this.tabPageDevice.UseVisualStyleBackColor = true;
            // 
            // tabControlH2: the device's pages (DevicePlaceTabs)
            // 
            this.tabControlH2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlH2.Name = "tabControlH2";
            // 
            // tabPageH21
            // 
            this.tabPageH21.Controls.Add(this.panelConfig);
            this.tabPageH21.Controls.Add(this.panel12);
            this.tabPageH21.Name = "tabPageH21";
            this.tabPageH21.Text = Woerter.tabPage_Config;
            this.tabPageH21.ToolTipText = Woerter.TT_75_Config;
            this.tabPageH21.UseVisualStyleBackColor = true;
            // 
            // panelConfig: takes the device's CfgObject
            // 
            this.panelConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelConfig.Name = "panelConfig";
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.groupBoxH4);
            this.panel12.Controls.Add(this.groupBoxH2);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel12.Height = 56;
            this.panel12.Name = "panel12";
            // 
            // groupBoxH2
            // 
            this.groupBoxH2.Controls.Add(this.buttonH22);
            this.groupBoxH2.Controls.Add(this.buttonH2);
            this.groupBoxH2.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBoxH2.Name = "groupBoxH2";
            this.groupBoxH2.Width = 260;
            // 
            // buttonH2
            // 
            this.buttonH2.Location = new System.Drawing.Point(6, 18);
            this.buttonH2.Name = "buttonH2";
            this.buttonH2.Size = new System.Drawing.Size(120, 28);
            this.buttonH2.Text = Woerter.TS_Menu_OpenConfig;
            this.toolTip1.SetToolTip(this.buttonH2, Woerter.TT_52_OpenCfg);
            this.buttonH2.Click += new System.EventHandler(this.buttonH2_Click);
            // 
            // buttonH22
            // 
            this.buttonH22.Location = new System.Drawing.Point(132, 18);
            this.buttonH22.Name = "buttonH22";
            this.buttonH22.Size = new System.Drawing.Size(120, 28);
            this.buttonH22.Text = Woerter.TS_Menu_SaveConfig;
            this.toolTip1.SetToolTip(this.buttonH22, Woerter.TT_53_SaveCfg);
            this.buttonH22.Click += new System.EventHandler(this.buttonH22_Click);
            // 
            // groupBoxH4
            // 
            this.groupBoxH4.Controls.Add(this.buttonH44);
            this.groupBoxH4.Controls.Add(this.buttonH43);
            this.groupBoxH4.Controls.Add(this.buttonH42);
            this.groupBoxH4.Controls.Add(this.buttonH41);
            this.groupBoxH4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxH4.Name = "groupBoxH4";
            this.groupBoxH4.Text = Woerter.groupBox_Config;
            // 
            // buttonH41
            // 
            this.buttonH41.Location = new System.Drawing.Point(6, 18);
            this.buttonH41.Name = "buttonH41";
            this.buttonH41.Size = new System.Drawing.Size(90, 28);
            this.buttonH41.Text = Woerter.Button_Read;
            this.toolTip1.SetToolTip(this.buttonH41, Woerter.TT_56_ReadCfg);
            this.buttonH41.Click += new System.EventHandler(this.buttonH41_Click);
            // 
            // buttonH42
            // 
            this.buttonH42.Location = new System.Drawing.Point(102, 18);
            this.buttonH42.Name = "buttonH42";
            this.buttonH42.Size = new System.Drawing.Size(90, 28);
            this.buttonH42.Text = Woerter.Button_Send;
            this.toolTip1.SetToolTip(this.buttonH42, Woerter.TT_57_SendCfg);
            this.buttonH42.Click += new System.EventHandler(this.buttonH42_Click);
            // 
            // buttonH43
            // 
            this.buttonH43.Location = new System.Drawing.Point(198, 18);
            this.buttonH43.Name = "buttonH43";
            this.buttonH43.Size = new System.Drawing.Size(90, 28);
            this.buttonH43.Text = Woerter.Button_Check;
            this.toolTip1.SetToolTip(this.buttonH43, Woerter.TT_58_CheckCfg);
            this.buttonH43.Click += new System.EventHandler(this.buttonH43_Click);
            // 
            // buttonH44
            // 
            this.buttonH44.Enabled = false;
            this.buttonH44.Location = new System.Drawing.Point(294, 18);
            this.buttonH44.Name = "buttonH44";
            this.buttonH44.Size = new System.Drawing.Size(90, 28);
            this.buttonH44.Text = Woerter.Button_Cancel;
            this.buttonH44.Click += new System.EventHandler(this.buttonH44_Click);
            // 
            // openFileDialogDvj
            // 
            this.openFileDialogDvj.Filter = "*.dvj, *.dvjx|*.dvj;*.dvjx|*.*|*.*";
            this.openFileDialogDvj.Title = Woerter.TS_Menu_OpenDevice;
            // 
            // openFileDialogH
            // 
            this.openFileDialogH.Filter = "*.cfg|*.cfg|*.*|*.*";
            this.openFileDialogH.Title = Woerter.TS_Menu_OpenConfig;
            // 
            // saveFileDialog2
            // 
            this.saveFileDialog2.DefaultExt = "cfg";
            this.saveFileDialog2.Filter = "*.cfg|*.cfg";
            this.saveFileDialog2.Title = Woerter.TS_Menu_SaveConfig;
            // 
            // backgroundWorkerBPEh: the configuration's read, send and check
            // 
            this.backgroundWorkerBPEh.WorkerReportsProgress = true;
            this.backgroundWorkerBPEh.WorkerSupportsCancellation = true;
            this.backgroundWorkerBPEh.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerBPEh_DoWork);
            this.backgroundWorkerBPEh.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerBPEh_ProgressChanged);
            this.backgroundWorkerBPEh.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerBPEh_RunWorkerCompleted);
            this.InitializeWeightPages();
            InitializeTablesPage();
        }

        private System.Windows.Forms.TabPage tabPageDevice;
        private System.Windows.Forms.ToolStripMenuItem deviceCloseItem;

        #region BPEh part (Form1.BPEh.cs): its controls and state
        // sw version, serial number and motor name of the board
        private ToolStripLabel BPEhSwVer, BPEhIntSwVer, BPEhRev, BPEhSN, BPEhMotorName;
        private string strBPEHver, strBPEHinternal, strBPEHdate, strBPEHserialnumber, strBPEHmotorname;
        private string strBPEHverTTT, strBPEHinternalTTT, strBPEHdateTTT, strBPEHserialnumberTTT;
        private string strBPEHverException, strBPEHinternalException, strBPEHdateException, strBPEHserialnumberException;

        // configuration show / commands
        private ToolStripMenuItem menuSaveSettingsBPEh, menuEnhMon;
        private Button BPEhParameterSave, BPEhParameterOperationAbort, cmdBPEhParameterOperationAbort, BPEhShowRun;
        private Button cmdRead, cmdReadPar, cmdWritePar, cmdBoardCheck, cmdDownload, cmdUpload, cmdUploadSection;
        private CustomerCommandsPanel respCustomerCommands;
        private BPEhResponse respondBPEh = new BPEhResponse();
        private RichTextBox richTextBoxConfig;
        private byte[] byteBuffer = new byte[0];
        private string thePeopleHaveChosen = "";
        private string BPEhMonitorCommand;
        private string BPEquestion = "";
        private int BPEh_check_cmd;

        // monitor
        private Panel graphDisplayControl;
        private ComboBox comboBoxSelectY2;
        private TextBox txtboxDelayDisp, txtboxStopAfter;
        private TrackBar BPEhMonitorZoomSlider;
        private Button cmdBPEhMonitorStart, cmdBPEhMonitorStartEnhMon, cmdMonitorStop;
        private Button NBPEhMonitorZoomIn, NBPEhMonitorZoomOut, NBPEhMonitorAutoscale, NBPEhMonitorRegen;
        private Button NBPEhMonitorLayout, NBPEhMonitorLayoutPrevious, NBPEhMonitorLayoutNext, NBPEhMonitorLayoutEdit, NBPEhMonitorLayoutSave;
        private Button NBPEhMonitorPointEdit, NBPEhMonitorPointSave, NBPEhMonitorPointLoad;
        private Button NBPEhMonitorInputOutputEdit, NBPEhMonitorInputOutputSave, NBPEhMonitorInputOutputLoad;
        private Button NBPEhMonitorCommandsEdit, NBPEhMonitorCommandsSave, NBPEhMonitorCommandsLoad;
        private Label statusBPEhMon, tBPEhMonitorStop, lb3Scopes, lbSpecialFunctions, lbAcquireConsole;
        private GraphicDisplaySettings cdtGraphic = new GraphicDisplaySettings();
        private MonitorCommand cmd = new MonitorCommand();
        private tBPEhMonitorOperations BPEhMonitorSetOperation;
        private int stdFormWidth = 1000, stdFormHeight = 700;
        private bool isInResize, isAcquiring, isDisplayed;
        private System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
        private long lastAcquireOrDeflect_Tick;

        // acquisition of the moment, deflection
        private CustomPage tabAcqMom, tabDeflection;
        private Label statusBPEhAcqMom, statusBPEhDeflection, tBPEhAcqMomStop, tBPEhDeflectionStop, label3;
        private Button cmdBPEhAcqMom, cmdBPEhDeflection;
        private Button cmdBPEhAcqMomApplyTableValues, cmdBPEhAcqMomCompute, cmdBPEhAcqMomCycle, BPEhAcqMomCommandsLoad, BPEhAcqMomCommandsSave;
        private Button cmdBPEhDeflectionApplyTableValues, cmdBPEhDeflectionCompute, cmdBPEhDeflectionCycle, BPEhDeflectionCommandsLoad, BPEhDeflectionCommandsSave;
        private CustomLabel BPEhAcqMomLabelApplyTableValues, BPEhDeflectionLabelApplyTableValues;
        private CustomLabel[] labelsGraphicMode2or1Acqmom, labelsGraphicMode6Deflection;
        private GroupBox BPEhMonitorFeedback = new GroupBox(), BPEhMonitorFeedbackDeflection = new GroupBox();
        private Panel BPEhAcqMomInputTable = new Panel(), BPEhDeflectionInputTable = new Panel();
        private DataGridView BPEhAcqMomData = new DataGridView(), BPEhDeflectionData = new DataGridView();
        private RadioButton BPEhCalcolaBTypeCurrent, BPEhCalcolaBTypeLinearExp, BPEhCalcolaBTypeQuadraticExp, BPEhCalcolaBTypeCubicalExp, BPEhCalcolaBTypeExponentialExp;
        private RadioButton BPEhIcCalcolaBTypeCurrent, BPEhIcCalcolaBTypeLinearExp, BPEhIcCalcolaBTypeQuadraticExp, BPEhIcCalcolaBTypeCubicalExp, BPEhIcCalcolaBTypeExponentialExp;
        private int BPEherParGuiSections, BPEherParJSONsections, BPEherParDataJSONsections;
        private int noteIndexEncoder, noteIndexGap0;
        private bool initACQMOM, initDEFLECTION;
        // first column labels of the two pages: count, place, top margin, draw mode, size, monitor section, title
        private int BPEh_AcqMom_1stColLabel, BPEh_Deflection_1stColLabel;
        private Point[] BPEh_AcqMom_1stColLabelPt = new Point[0], BPEh_Deflection_1stColLabelPt = new Point[0];
        private int[] BPEh_AcqMom_1stColLabelTopMarginAdd = new int[0], BPEh_Deflection_1stColLabelTopMarginAdd = new int[0];
        private tStrDrawMode[] BPEh_AcqMom_1stColLabelDrawMode = new tStrDrawMode[0], BPEh_Deflection_1stColLabelDrawMode = new tStrDrawMode[0];
        private int BPEh_AcqMom_1stColLabelRowWidth, BPEh_AcqMom_1stColLabelRowHeight, BPEh_AcqMom_1stColLabelColumnHeight, BPEh_Deflection_1stColLabelRowHeight;
        private int[] BPEh_AcqMom_1stColLabelMonitSec = new int[0], BPEh_Deflection_1stColLabelMonitSec = new int[0];
        private string[] BPEh_AcqMom_1stColLabelTitle = new string[0], BPEh_Deflection_1stColLabelTitle = new string[0];
        private GroupBox BPEhMotorData, BPEhMagReferenceValue, BPEhMotorType, BPEhMinMaxMagnetDirection, BPEhPolesOptions, BPEhTransductorsAccepted;
        private Label BPEhPoles_lab, BPEhRotationStart_lab, BPEhRotationStop_lab, BPEhMagnetMin_lab, BPEhMagnetMax_lab, BPEhStepOptimization_lab;
        private Label BPEhRef1_lab, BPEhRef2_lab, BPEhRef3_lab, BPEhRef4_lab, BPEhRef5_lab;

        // tables
        private CustomPage tabTables;
        private DataGridView tableGrid_1;
        private DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle(), dataGridViewCellStyle2 = new DataGridViewCellStyle();
        private Label BPEh_table1_label1Old, BPEh_table1_label1;
        private ComboBox BPEh_table1_comboBoxDataOld, BPEh_table1_columnsComboOld;
        private FlipComboBox BPEh_table1_comboBoxData, BPEh_table1_columnsCombo, comboBoxTabOpen;
        private Button flipDataGridComboBox1, tableToDataGridComboBox1, dataGridToTableComboBox1, cmdTabOpenLoad, cmdTabOpenCancel;
        private Button cmdInsertTable, cmdDeleteRow, cmdDeleteTable, cmdCheckBoard, cmdDownloadTables, cmdUploadTables, cmdBPEhStartStopReadWrite;
        private Button cmdSaveLoadLoadTables, cmdSaveLoadSaveTables, cmdDefaultsTables, cmdWCpointsLoad_Imported, cmdWCpointsCompute;
        private RadioButton BPEhTableOperation_start, BPEhTableOperation_read, BPEhTableOperation_write, BPEhTableOperation_cycle, BPEhTableOperation_try;
        private Label tST, tSTimp, labelWCinputTable, labelListOfLinkages, repl1_lab, repl2_lab, repl3_lab, repl4_lab, repl5_lab, repl6_lab;
        private TableState BPEh_table5 = new TableState();
        private string BPEh_table1_comboBoxDataCurrentTableName;
        private int BPEh_tables_instanced, BPEh_tab_count, BPEh_check_tablesInstanced, checkBPEhTablesPresence, BPEh_table_count;
        private int tableDataGridView_1DimOfParArray, ate_a_response;
        private bool readModeIsRetrieveAndDisplayInactiveTabpage, exitFromApplyingManually, firstRunAfterOpenConfig, tableOperationRun;
        private bool TablesDataRetrieved, BPEh_isTableModified, BPEhTableStartStopToggle, BPEhCheckDoDialogDiff = true;
        private tBPEhTableOperation BPEhTableSetOperation = tBPEhTableOperation.BPEhIdle;
        private System.ComponentModel.BackgroundWorker MyBackTables = new System.ComponentModel.BackgroundWorker();
        private System.ComponentModel.BackgroundWorker MyBackTablesPoller = new System.ComponentModel.BackgroundWorker();
        private System.Timers.Timer _timer = new System.Timers.Timer();
        private string currentTableFileName, currentTableDir, currentTableFileType;
        private DialogResult tBPEhOKCancel = DialogResult.OK;
        private string lang_xliff_filename;
        #endregion
    }
}
