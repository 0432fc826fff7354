using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Text;
using System.Management;
using System.Security.Cryptography;
using Microsoft.Win32;

using System.Runtime.InteropServices;



namespace belberia
{
    public partial class Form1 : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
    {
        #region Main Form variables
        private int alarmCounter;
        private Boolean exitFlag;

        //LED display
        private LedDisplayGeneric ledDisplay;

        //Terminal
        public static Terminal myTerminal;
        public ByteScan byteScan;
        public TArrowEventArgs termArrowEventArgs;
        private TArrowEventHandler TArrowData;
        //Editor
        public static TextEditor myTextEditor;
        //Remote Display
        public static RemoteDisplay myRemoteDisplay;
        //Remote Monitor
        public static RemoteMonitor myRemoteMonitor;
        public static Boolean myRemoteMonitorReceiveEnabled;
        //Header
        public static HeaderDLDue myHeaderDLDue;
        //GeneralInfo
        public static GeneralInfoDue myGenInfoDue;
        //Gsm controller
        public static GsmController myGsmController;

        private string strRec;

        //miscellaneous containers instantiated here
        private VersionContainer myVC;

        //LogManager
        private LogManager myLogM;

        //Difference Box
        private DifferenceBox myLogBox;
        //StatusMessageLog (remembers the entire sequence of status messages of the current session)
        private LogManager statusMessageLog;

        //ConnectLog
        LogManager myConnectLog;

        //Terminal thread-safe calls
        public delegate void AddTextTerminalDisplayCallback(RichTextBox richtextbox, string text);
        public static AddTextTerminalDisplayCallback myAddTextTerminalDisplayCallback;
        public delegate void RefreshRichTerminalDisplayCallback(RichTextBox richtextbox, RichTextBox richtextboxShadow);
        public static RefreshRichTerminalDisplayCallback myRefreshRichTerminalDisplayCallback;
        //Remote Display thread-safe calls
        public delegate void AddTextRemoteDisplayCallback(RemoteDisplay remoteDisplay, string text);
        public static AddTextRemoteDisplayCallback myAddTextRemoteDisplayCallback;
        public delegate void RemoteDisplayDisEnableDiagCallback(Boolean onOff);
        public static RemoteDisplayDisEnableDiagCallback myRemoteDisplayDisEnableDiagCallback;
        public delegate void SetTextRemoteMonitorCallback(RemoteMonitor remoteMonitor, string text);
        public static SetTextRemoteMonitorCallback mySetTextRemoteMonitorCallbackLabel1;
        public static SetTextRemoteMonitorCallback mySetTextRemoteMonitorCallbackLabel2;
        public delegate void SetConnectionColorCallback(System.Drawing.Color color);
        public static SetConnectionColorCallback mySetConnectionColorCallback;
        public static DoSomethingDelegate myRefreshGsmButtonsCallback;
        public static DoSomethingDelegate myRefreshSinglePageCallback;
        //Folder browsing
        System.Windows.Forms.FolderBrowserDialog myfolderBrowserDialog;

        NamesContainer myNC;

        //IniManager: traditional .INI
        IniManager myIniManager;

        //SettingsObject
        SettingsObject mySettings;

        //SerialPortMgmt takes care of anything to do with serial ports
        SerialPortMgmt mySPMG;

        //ConnectManager takes care of connection and reconnection on selected serial port
        Connect myConnect;

        //SessionContainer takes care of session info to be logged
        SessionContainer mySC;

        User myUser;

        //Board Family Management
        BoardFamilyContainer myBFC;
        Produzione myProd;

        //Font container
        FontContainer myFontC;

        //line parser used by Terminal class
        LineParser myLP;

        //PhoneBook Management
        PhoneBook myPhoneBook;

        bool splitContainer1RestorePending = false;
        #endregion

        #region DEBUG battery
        static bool debugLogIsOn = false;

        //utilizzato da metodi readGeneralInfo e sendGeneralInfo
        string[] arrGenInfo;

        //parametri utilizzati per info date-time dei datalogger
        ValueType genInfoDateTime1 = 0;
        ValueType genInfoDateTime2 = 0;


        //enumerative type for general info operations
        enum tGenInfoStatusSerial
        {
            genInfoStatusSerialNotConnected,
            genInfoStatusSerialReadyToSend,
            genInfoStatusSerialWaitingConfirm,
            genInfoStatusSerialWaitingInput
        }
        
        tGenInfoStatusSerial genInfoStatusSerial = tGenInfoStatusSerial.genInfoStatusSerialNotConnected;
        

        //enumerative type for general info operations
        enum tGenInfoStatus
        {
            genInfoStatusNotConnected,
            genInfoStatusConnected,
            genInfoStatusReceiving,
            genInfoStatusWaitingConfirm,
            genInfoStatusDone
        }

        tGenInfoStatus genInfoStatus = tGenInfoStatus.genInfoStatusNotConnected;

        //HEAD
        int numPacketsHeader;
        byte[] headerUploadBuffer;
        byte[] headerDownloadBuffer;
        #endregion

        #region Windows resources
        System.Resources.ResXResourceReader rsxr = null;
        System.Resources.ResourceReader resr = null;
        System.Collections.IDictionaryEnumerator myEnum = null;


        Assembly myAsm;
        Assembly myAssemblyForResources;
        System.Globalization.CultureInfo myCI = null;
        System.IO.Stream myStream;
        string[] arrRes;
        System.Resources.ResourceManager myRM;

        private System.Reflection.ManifestResourceInfo myMRI;
        private System.Reflection.ManifestResourceInfo myMRI2;
        #endregion

        #region Menu items and drop-down strips
        private ToolStripDropDown mySPDropDown;
        private ToolStripDropDown myBFDropDown;
        private ToolStripDropDown myDeviceDropDown;
        //TreeView OpenClosed Dropdown Menu TSMenuItems
        ToolStripDropDownMenu myTreeDeviceDropDownMenu;
        //this one receives all selected device parent menu items
        ToolStripDropDownMenu deviceOpenOrSelectDropDownMenu;

        private ToolStripDropDown myPhoneBookDropDown;
        private ToolStripDropDown myLangDropDown;

        int numActiveLang;

        private ToolStripMenuItem deviceOpenDialogItem;
        private ToolStripSeparator deviceMenuSeparator;
        private ToolStripMenuItem deviceSelectionItem;
        private ToolStripSeparator deviceMenuSeparator2;
        private ToolStripMenuItem cfkViewOpenDialogItem;

        ToolStripItem[] arrSPItems;
        ToolStripItem[] arrBFItems;
        ToolStripItem[] arrPBItems;
        ToolStripItem[] arrLangtems;

        ToolStripMenuItem[] arrDevItems;
        ToolStripMenuItem[] arrDeviceParentFolderMenuItems;
        #endregion

        #region Dataloggers' structures
        //Black Box Dump Management
        public static BlackBoxDumpMachineDue myBlackBoxDumpMachineDue;

        DLplusParser debugDLpP;
        DLplusCompiler dbDLpCompiler;
        private byte[] compileBuffer;

        //to parse binary dump file
        System.IO.BinaryReader debugBr;

        //Vars handling the dump behaviour
        //TRUE  --> perform conversion and/or merge after dump
        //FALSE --> only store file
        static bool doMergeAfterDump = true;
        ValueType choosenDateTime = 0;
        static bool isFlexWB1 = false;
        #endregion

        #region WELRAVIA feedback to host
        private string[] arrFileTXT = new string[] { "PRG", "LOG" };
        private string[] arrPathFileTXT;

        private tRemoteDisplayState remoteDisplayState;

        //disponibilità delle porte di comunicazione seriale
        tAvailabilitySerialPort availabilitySerialPort = tAvailabilitySerialPort.Unknown;

        byte[] arrDumpAndMerge;

        bool dumpWellDone = false;

        string strRecDebug;
        int tl;
        int ss;

        static string strHelp = "";
        static string strHelp2 = "";

        static string dumpMessageStr = "";

        #endregion
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Main layout controls
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.GroupBox groupBoxTEditor;
        private System.Windows.Forms.GroupBox groupBoxSerialTerm;

        private System.Windows.Forms.GroupBox groupBoxWorkFile;
        private System.Windows.Forms.GroupBox groupBoxCustomCommands;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;

        private System.Windows.Forms.OpenFileDialog openFileDialogEdit;
        private SaveFileDialog saveFileDialogEdit;
        private System.Windows.Forms.OpenFileDialog openFileDialogDvj;
        private System.Windows.Forms.SaveFileDialog saveFileDialogDvj;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
        private System.Windows.Forms.OpenFileDialog openFileDialogH;

        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonSerialPort;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonBoard;
        private System.Windows.Forms.ToolStripMenuItem m5ToolStripMenuItem;
        private ToolStripMenuItem mD83ToolStripMenuItem;
        public System.Windows.Forms.ToolStripProgressBar StatusProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel statusMessage;
        private string statusLastMessageStr;
        private string statusMessageStrFull;

        System.Drawing.Size tmpSize;

        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem questionToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton cutToolStripButton;
        private System.Windows.Forms.ToolStripButton copyToolStripButton;
        private System.Windows.Forms.ToolStripButton pasteToolStripButton;
        private System.Windows.Forms.ToolStripButton helpToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem setFontToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setLanguageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem italianToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setFoldertoolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;

        private System.Windows.Forms.ToolStripButton terminalOpenToolStripButton;

        /// <summary>
        /// ToolStrip buttons MemoryVars
        /// </summary>
        private bool terminalOpenToolStripButton_EnableMemo;

        /// <summary>
        /// ToolStrip buttons MemoryVars
        /// </summary>
        private bool newToolStripButton_EnableMemo;
        /// <summary>
        /// ToolStrip buttons MemoryVars
        /// </summary>
        private bool openToolStripButton_EnableMemo;
        /// <summary>
        /// ToolStrip buttons MemoryVars
        /// </summary>
        private bool saveToolStripButton_EnableMemo;
        /// <summary>
        /// ToolStrip buttons MemoryVars
        /// </summary>
        private bool printToolStripButton_EnableMemo;
        /// <summary>
        /// ToolStrip buttons MemoryVars
        /// </summary>
        private bool closeToolStripButton_EnableMemo;
        /// <summary>
        /// ToolStrip buttons MemoryVars
        /// </summary>
        private bool cancelToolStripButton_EnableMemo;

        /// <summary>
        /// ToolStrip buttons MemoryVars
        /// </summary>
        private bool connectToolStripButton_EnableMemo;
        /// <summary>
        /// ToolStrip buttons MemoryVars
        /// </summary>
        private bool remoteDisplayToolStripButton_EnableMemo;

        /// <summary>
        /// ToolStrip buttons MemoryVars
        /// </summary>
        private bool helpToolStripButton_EnableMemo;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton connectToolStripButton;

        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.GroupBox groupBoxWorkDir;
        private System.Windows.Forms.GroupBox groupBoxGenInfoButtons;

        //general info buttons
        private System.Windows.Forms.TableLayoutPanel genInfoTableLayoutPanel;
        private System.Windows.Forms.Label genInfoLabel1;
        private System.Windows.Forms.Label genInfoLabel2;
        private System.Windows.Forms.Label genInfoLabel3;
        private System.Windows.Forms.Label genInfoLabel4;
        private System.Windows.Forms.Label genInfoLabel5;
        private System.Windows.Forms.Label genInfoLabel6;
        private System.Windows.Forms.TextBox genInfoTextBox3;
        private System.Windows.Forms.TextBox genInfoTextBox2;
        private System.Windows.Forms.TextBox genInfoTextBox1;
        private System.Windows.Forms.TextBox genInfoTextBox6;
        private System.Windows.Forms.TextBox genInfoTextBox5;
        private System.Windows.Forms.TextBox genInfoTextBox4;
        private System.Windows.Forms.Button genInfoStoreButton;
        private System.Windows.Forms.Button genInfoModifyButton;
        private System.Windows.Forms.Button genInfoLoadButton;

        private System.Windows.Forms.Button dumpFolderButton;
        private ToolStripLabel connectToolStripLabel;

        //BACKGROUND WORKERS
        //Per il download del dump, un thread dedicato
        private System.ComponentModel.BackgroundWorker backgroundWorkerDump;
        #endregion

        #region TabPage3->GeneralInfo added controls
        private System.Windows.Forms.GroupBox groupBoxGenInfo;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPageMachine;
        private System.Windows.Forms.TabPage tabPageLimiter;
        private System.Windows.Forms.TabPage tabPageDatalogger;

        //DATALOGGER CLOCK controls
        private System.Windows.Forms.Button clockButtonRead;
        private System.Windows.Forms.Button clockButtonSet;
        private System.Windows.Forms.GroupBox groupBoxClockDL;
        private System.Windows.Forms.Label clockLabel1;
        private System.Windows.Forms.Button clockButtonSetAny;
        private System.Windows.Forms.DateTimePicker clockDateTimePicker;

        //date pickers for times
        private System.Windows.Forms.DateTimePicker genInfoDateTimePicker1;
        private System.Windows.Forms.DateTimePicker genInfoDateTimePicker2;
        #endregion

        #region TabPage3: Header Op buttons
        private System.Windows.Forms.Button headerCompileButton;
        private System.Windows.Forms.Button convertButton;

        private System.Windows.Forms.Button headerUploadButton;
        private System.Windows.Forms.GroupBox groupBoxConvertBDL;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private ToolStripLabel toolStripLabel1;

        private System.Windows.Forms.GroupBox groupBoxHeaderOp;
        #endregion

        #region BaudRate Status bar pane
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelBaudRate;
        #endregion
        #region MAIN_FORM>TOP_CUSTOM_MENU
        private System.Windows.Forms.ToolStripMenuItem setTerminalStyleToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem logStyleStandardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logStyleSpaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logStyleSndRecToolStripMenuItem;
        /// <summary>
        /// Log folder for diagnostics
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem setLogFolderToolStripMenuItem;

        private System.Windows.Forms.Label repeatLabel;        
        private System.Windows.Forms.NumericUpDown RepeatNumericUpDown;

        private System.Windows.Forms.GroupBox groupBoxEtic0;

        private System.Windows.Forms.GroupBox groupBox21;
        private System.Windows.Forms.GroupBox groupBox51;

        private System.Windows.Forms.GroupBox groupBox222;
        private System.Windows.Forms.GroupBox groupBox221;
        private System.Windows.Forms.GroupBox groupBox220;
        private System.Windows.Forms.GroupBox groupBox22;

        /// <summary>
        /// Production Indexes record
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox23;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.GroupBox groupBox233;
        private System.Windows.Forms.GroupBox groupBox232;
        private System.Windows.Forms.GroupBox groupBox231;
        private System.Windows.Forms.ComboBox comboBoxEtic;
        private System.Windows.Forms.Button buttonEtic3;
        private System.Windows.Forms.Button buttonEtic2;
        private System.Windows.Forms.Button buttonEtic1;

        //menu items for the production indexes edit
        private System.Windows.Forms.ToolStripMenuItem setProduzioneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setProd1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setProd2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setProd3ToolStripMenuItem;

        private System.Windows.Forms.TextBox textBox21;

        private System.Windows.Forms.Label label211;
        private System.Windows.Forms.Button button212;
        private System.Windows.Forms.Button button211;

        private System.Windows.Forms.Label label212;

        private System.Windows.Forms.Label label222;

        private System.Windows.Forms.Label label220;

        private System.Windows.Forms.Label label221;

        private System.Windows.Forms.Label label231;
        private System.Windows.Forms.Panel panel230;
        private System.Windows.Forms.Label label233;

        private System.Windows.Forms.Label label232;

        private System.Windows.Forms.Label label230;
        private System.Windows.Forms.Button button213;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.GroupBox groupBox243;
        private System.Windows.Forms.GroupBox groupBox242;
        private System.Windows.Forms.GroupBox groupBox241;
        private System.Windows.Forms.Button button243;
        private System.Windows.Forms.Button button242;
        private System.Windows.Forms.Label label242;
        private System.Windows.Forms.Label label241;
        private System.Windows.Forms.Button button241;

        private System.Windows.Forms.Button button244;
        private System.Windows.Forms.Button button245;
        private System.Windows.Forms.Label label243;
        private System.Windows.Forms.GroupBox groupBoxTxtProd;

        private System.Windows.Forms.Button buttonTxtProd;

        private System.Windows.Forms.GroupBox groupBox25;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox textBox25;
        private System.Windows.Forms.Label labelEtic2;
        private System.Windows.Forms.Label labelEtic1;
        private System.Windows.Forms.TextBox textBox241;
        private System.Windows.Forms.GroupBox groupBox244;
        private System.Windows.Forms.TextBox textBox242;
        private System.Windows.Forms.Label label244;
        private System.Windows.Forms.TextBox textBoxTxtProd;
        private System.Windows.Forms.TextBox clockTextBox1;

        /// <summary>
        /// reset datalogger plus 'reset' button
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxResetDL;
        private System.Windows.Forms.Label clockLabelReset;
        private System.Windows.Forms.Button resetDataloggerButton;

        /// <summary>
        /// WorkFile is where COM history is logged
        /// </summary>
        private System.Windows.Forms.TextBox textBoxWorkFile;

        /// <summary>
        /// Logging Folder for diagnostics
        /// </summary>
        private System.Windows.Forms.TextBox textBoxWorkDir;
        #endregion

        #region Various Additinal tooltips
        private System.Windows.Forms.ToolTip toolTip1;

        private System.Windows.Forms.ToolTip toolTipH;

        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        #endregion

        #region DUMP status and groupbox
        private System.Windows.Forms.GroupBox groupBox245;
        private System.Windows.Forms.TextBox textBox245;

        /// <summary>
        /// DUMP's groupbox
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxDump;

        /// <summary>
        /// Dump blackbox button sits in this groupbox
        /// </summary>
        private System.Windows.Forms.Button dumpButton;

        /// <summary>
        /// CheckBox to select Csv output
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxCsv;

        /// <summary>
        /// CheckBox to select Txt output
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxTxt;
        #endregion
        #region COMPARA button
        /// <summary>
        /// Compare button on Header tabpage
        /// </summary>
        private System.Windows.Forms.Button HeaderCompareButton;
        #endregion
        #region B.WORKERS for uploading and downloading tab HEADER
        //head background write worker
        private System.ComponentModel.BackgroundWorker backgroundWorkerHeadUp;

        //head background read worker
        private System.ComponentModel.BackgroundWorker backgroundWorkerHeadDown;
        #endregion
        private ToolStripStatusLabel toolStripStatusLabel1;
        //B.WORKERS
        //gendata background workers
        private System.ComponentModel.BackgroundWorker backgroundWorkerGILoad;
        private System.ComponentModel.BackgroundWorker backgroundWorkerGIStore;
        /// <summary>
        /// Spanish language selection
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem spanishToolStripMenuItem;
        /// <summary>
        /// Russian language selection
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem russianToolStripMenuItem;

        #region for language elevation

        /// <summary>
        /// French language selection
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem frenchToolStripMenuItem;
        #endregion        
        /// <summary>
        /// Routines for print document
        /// </summary>
        private System.Drawing.Printing.PrintDocument printDocument1;
        
        /// <summary>
        /// German language selection
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem germanToolStripMenuItem;

        /// <summary>
        /// Print area I/O
        /// </summary>
        private System.IO.StringReader streamToPrint;
        private System.Windows.Forms.PrintDialog printDialog1;

        //ADDITIONS to menuStrip:
        #region MAIN_CUSTOMIZED_TOP_MENU
        //***File***
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;

        //Open
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        //Close
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        //Save
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

        //Print
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;

        //Exit
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;

        //***Edit***
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;

        //Cut
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;

        //Copy
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;

        //Paste
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;

        //Help
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;

        //About
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        #endregion

        #region MAIN_CUSTOMIZED_FORM_MEMBERS_NOT_FROM_MENU
        //Font for print:
        private System.Drawing.Font printFont;

        //Splash Screen Simplified Control
        private about myAbout;

        //Registration
		Registration myRegistration;
        #endregion

        #region CUSTOMIZED_SERIAL_TERM_TOOLSTRIP_AND_OTHER_DESIGNER_RESERVED
        //Frame built of panels
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;

        //Timer
        System.Windows.Forms.Timer myTimer;

        //Clock
        private System.Windows.Forms.Label clockMenuLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        #endregion
        #region GSM MODEM dedicated controls
        private System.Windows.Forms.ToolStripButton gsmCallStopToolStripButton;
        #endregion

        private System.ComponentModel.TypeConverter sizeConverter;

        #region CN LevelParser_P1 globals
        byte[] readBufferSciCom;
        PortDetection[] arrPortDetection;

        string versionBoardList;
        string[] chosenPort;
        #endregion

        #region Smart panel and smiley buttons
        private SmartPanel smartPanel;
        private SmartPanelEventHandler smartPanelData;
        private SmartPanelEventArgs smartPanelEA;
        /// <summary>
        /// chi sceglie lo stato finale del Serial Mode
        /// è chi avvia le procedure Connect o Disconnect
        /// </summary>
        private tSmileyState smileyEndState;

        private SmileyStateEventHandler smileyButtonData;
        private SmileyStateEventArgs smileyStateEA;

        // questo per forzare in caso di trigger da bottone smiley
        private bool smileyTriggeredDeviceLoad = false;

        private SmileyStateEventHandler deviceButtonData;
        private SmileyStateEventArgs deviceButtonStateEA;

        private SmileyStateEventHandler terminalButtonData;
        private SmileyStateEventArgs terminalButtonStateEA;

        private ActivityEventArgs activityStateEA;

        private ActivityEventHandler activitySerialPortData;
        private ActivityEventHandler activitySectionData;
        private ActivityEventHandler activityTerminalData;
        private ActivityEventHandler activityDataloggerData;
        private ActivityEventHandler activityUploaderData;

        //device button icons
        Image imgDeviceClose;
        Image imgDeviceOpen;

        Image imgSmileyCancel;
        Image imgSmileyCancelSad;

        Image imgSmileyClose;
        Image imgSmileyCloseSad;

        Image imgSmileyOpen;

        //terminal button icons
        Image imgTerminalClose;
        Image imgTerminalOpen;

        //datalogger connection info status pane buttons
        Image imgDataloggerConnected;
        Image imgDataloggerIdle;

        Image imgUserDataHome;

        //remote display icon
        Image imgDisplayRemoto;

        //GSM PRESENT ON/OFF buttons
        Image imgGsmOn;
        Image imgGsmOff;

        //file-open icon
        Image imgFileOpen32;

        Image imgDeviceList24;
        Image imgFileOpen24;
        Image imgTool24;
        Image imgButtonBoard;

        Image imgViewTag;

        Image imgFlagEN;
        #endregion

        #region FORCED COM port
        //selection string0 (for "free" port selection)
        string[] forcedPortChoice;
        #endregion

        static tGsmConnection gsmConnection = tGsmConnection.Undefined;

        int jj = 0;

        #region Convert background worker
        private System.ComponentModel.BackgroundWorker backgroundWorkerConvert;
        #endregion

        #region MSCOMM PORT CONTROL BOOLEAN
        static bool availablePortControllerNET = false;
        #endregion

        #region tStatusCheckGSM enum
        enum tStatusCheckGSM
        {
            tStatusCheckGSM_idle,
            tStatusCheckGSM_signal_level,
            tStatusCheckGSM_jp_consume_break,
            tStatusCheckGSM_disambiguate_answer,
            tStatusCheckGSM_done
        }

        tStatusCheckGSM statusCheckGSM = tStatusCheckGSM.tStatusCheckGSM_idle;
        #endregion

        #region JP_USE_DEBUG
        int counterTimeOut = 0;
        int byteCount = 0;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        #endregion

        int upperBound;
        private FlowLayoutPanel flowLayoutPanel1;
        System.ValueType rectDisplay;
        static bool skipFirstLogLine = true;

        #region NEW_REMOTE_DISPLAY_STUFFS
        private ToolStripButton remoteDisplayToolStripButton;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem remoteDisplayToolStripMenuItem;

        //REMOTE DISPLAY PANEL
        private Panel remoteDisplayPanel;

        //flag toggle
        static bool toggleRemoteDisplay = false;

        //GUI components
        private GroupBox groupBoxRemoteDisplay;
        private TextBox rdTextBox1;
        private Button rdDiagButton;
        private Button rdSelButton;
        private Button rdPlusButton;
        private Button rdMinusButton;
        private Button rdEnterButton;
        private Button rdCloseButton;
        private Label ledGreenLabel;
        private Label ledRedLabel;
        private Label ledYellowLabel;

        static int rdCyclicCounter = 0;

        static bool waitRdButtonsWakeUp = false;
        static int rdFreezeCycles = 0;
        #endregion

        #region RICH TERM ROW-0 AS LED_WINDOW


        #endregion

        #region Serial link objects
        public static CommonSerial myCommonSerial;

        public static BlackBoxInitDue myBlackBoxInitDue;
        public static PCANLink myPCANLink;
        public static PiSerial myPiSerial;
        #endregion

        #region Waves
        private static bool wavesMovement = false;
        #endregion

        #region Phone data
        private static string phoneNum;
        private static string phoneDescription;
        #endregion

        #region AS FRM/CFG: ADD_CONTROLS DELEGATES
        //FOR CROSS FORM CONTROLS SOLUTION
        RefreshGlobalGUICallback myRefreshGlobalGUICallback;

        // generic GUI calls (tx/rx leds)
        SetTxLightCallback mySetTxLightCallback;
        SetRxLightCallback mySetRxLightCallback;
        
        //OPEN/CLOSE EXTERNAL RD FORM
        RemoteDisplayExternalCloseCallback myRemoteDisplayExternalCloseCallback;

        //remote monitor as second window
        RemoteMonitorExternalCloseCallback myRemoteMonitorExternalCloseCallback;

        StatusProgressBarSetValueCallback myStatusProgressBarSetValueCallback;

        //TEXT EDITOR APPEND
        TextEditorAppendCallback myTextEditorAppendCallback;
        #endregion

        #region tSerialMode
        private tSerialMode currentSerialMode;
        #endregion

        #region GSM connection mutex
        private static System.Threading.Mutex gsmConnectionMutex = new System.Threading.Mutex(false);
        #endregion

        #region PRIVATE EVENTS
        private CommonSerialDataGsmConnectEventHandler CommonSerialDataData;

        public CommonSerialDataEventArgs FromForm1DataEventArgs;

        private SendToSerialCancellationPendingEventHandler toSerialCancellationPendingData;
        public System.EventArgs FromForm1ToTerminalEventArgs;

        //STATUS MESSAGE REROUTED
        private StatusMessageEventHandler statusMessageData;
        public StatusMessageEventArgs statusMessageEventArgs;

        //GSM
        private GsmStateEventHandler GsmCallData;
        private GsmStateEventHandler GsmCallStopData;
        public GsmStateEventArgs fromForm1GsmStateEventArgs;

        //WELRAVIA status client
        private BPEhStatusEventHandler BPEhData;
        public BPEhStatusEventArgs bpehStatusEventArgs;
        private BPEhStatusEventHandler bpehComTestData;
        private BPEhStatusEventHandler bpehPwdTestData;
        private BPEhStatusEventHandler bpehExeTestData;

        //Board Family
        private BoardFamilyEventHandler BFamilyData;
        public BoardFamilyEventArgs fromForm1BoardFamilyEventArgs;
        #endregion
        #region progress value
        #endregion
        #region TAB page remote monitor
        private System.Windows.Forms.GroupBox groupBoxMonitor;

        private System.Windows.Forms.Button rMonitorOpenButton;
        private System.Windows.Forms.Button rMonitorCloseButton;
        #endregion
        static bool TE_SendButtonRememberBeforeFreeze;

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuFontEnlarge;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuFontReduce;
        #region Dump cancel
        private System.Windows.Forms.Button cancelDumpButton;
        #endregion
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        #region serial port device name
        tPortStatusGsm selectedPortnameStatusGsm = tPortStatusGsm.Undefined;
        #endregion

        #region DEVICE INFO
        tPortStatusGsm[] arrPortStatus;
        string[] arrPortNames;
        #endregion

        #region Separators
        static char[] separatoriDeviceList = { ':', ',' };
        #endregion


        #region dropdown colors
        System.Drawing.Color dropDownItemBackgroundColor = SystemColors.Menu;
        System.Drawing.Color dropDownModifyItemBackgroundColor = System.Drawing.Color.LightSeaGreen;
        #endregion

        #region form sizes
        System.Drawing.Size mainFormSize;
        System.Drawing.Size dbSize;
        #endregion

        #region dropdown button horizontal menu
        private ToolStripDropDownButton gsmCallStartToolStripDropDownButton;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripStatusLabel toolStripStatusLabelPlaceholder;

        System.ComponentModel.ComponentResourceManager resources__ =
            new System.ComponentModel.ComponentResourceManager(typeof(Form1));
        #endregion

        private int rxLedCounter;
        private int txLedCounter;
        #region GSM menu
        private ToolStripMenuItem gsmToolStripMenuItem;
        private ToolStripMenuItem gsmCallStartToolStripMenuItem;
        private ToolStripMenuItem gsmCallStopToolStripMenuItem;
        #endregion
        #region PhoneBook management
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem phonebookToolStripMenuItem;

        private ToolStripSeparator toolStripSeparator20;

        private ToolStripMenuItem pinToolStripMenuItem;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private PinManager myPinManager;
        #endregion
        #region Update menu
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem downloadToolStripMenuItem;
        #endregion
        #region Add closing structures
        static bool activatePinManager = false;
        #endregion
        #region md5 word accumulator

        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        //byte vector which will keep word to be hashed
        private byte[] hashedMAC;
        //byte vector which will keep bare word mixed with salt
        private byte[] arrPlain;
        //conversion tool for utf-8 format (requires string input)
        UTF8Encoding ascii = new UTF8Encoding();
        static bool okMAC = false;
        private string[] plainMAC;
        
        #endregion
        #region misc
        private byte test_uchar = 255;
        private TableLayoutPanel tableLayoutPanel6;
        private TableLayoutPanel tableLayoutPanel9;
        #endregion
        #region menu items
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        #endregion
        #region tabPage4
        private System.Windows.Forms.TabPage tabPage4;
        #endregion
        #region show config worker
        private System.ComponentModel.BackgroundWorker backgroundWorkerShowCfg;
        #endregion
        #region TABLO BOX_OR_CONFIG
        //delegates

        private TabControlTabPageDoDelegate myTabControlTabPageSelectCallback;
        private TabControlSelectTabDelegate myTabControlSelectTabCallback;
        private ControlDoDelegate myControlUpdateCallback;
        private TabControlTabPageDoDelegate myTabControlAddTabPageCallback;
        private TabControlSetBooleanDelegate myTabControlSetMultilineCallback;
        private ControlControlDelegate myControlAddControlCallback;
        private TableLayoutAddControlDelegate myTableLayoutAddControlCallback;
        private ControlControlDelegate myControlRemoveControlCallback;

        private ControlSetDockStyleDelegate myControlSetDockStyleCallback;

        //generalized accessory methods
        private ControlSetLocationDelegate myControlSetLocationCallback;
        private ControlSetLocationDelegate myControlSetSizeCallback;
        private ControlSetBooleanDelegate myControlSetEnableCallback;
        private ControlSetBooleanDelegate myControlSetVisibleCallback;
        private ControlGetBooleanDelegate myControlGetEnableCallback;
        private ControlGetBooleanDelegate myControlGetVisibleCallback;
        private ControlSetTextDelegate myControlSetTextCallback;
        private ButtonSetIndexCallback myButtonSetImageIndexCallback;
        private ControlGetStringDelegate myControlGetTextCallback;
        private ControlDoDelegate myControlFocusCallback;
        private ControlDoDelegate myControlSuspendLayoutCallback;
        private ControlDoDelegate myControlResumeLayoutCallback;
        private ControlDoDelegate myControlClearCallback;
        private CheckBoxSetBooleanDelegate myCheckBoxSetCheckCallback;
        private NumUpDownInitDelegate myNumUpDownInitCallback;
        private ControlSetColorDelegate myControlSetColorCallback;
        private ControlSetColorDelegate myControlSetForeColorCallback;
        private ControlSetImageDelegate myControlSetImageCallback;
        private ScrollableControlSetBoolDelegate mySControlSetAutoscrollCallback;

        #region DIZIONARIO
        private DataGridViewSetRowHeaderWidthCallback myDataGridViewSetRowHeaderWidthCallback;
        #endregion

        SetStringBoolWarninglevelDelegate mySetStatusMessageCallback;

        SetBoolDelegate myActivateWavesCallback;

        BPEdeviceParser myDeviceParser = new BPEdeviceParser();

        TabPage[] arrTabPageConfig = new TabPage[5];
        TableLayoutPanel[] arrTableLayoutPanelConfig = new TableLayoutPanel[5];
        Label[] arrLabelIntestazioniConfig = new Label[5];
        FlowLayoutPanel[] arrFlowLayoutPanelConfig = new FlowLayoutPanel[5];
        int[] arrLabelConfigMaxWidth = new int[5]; //set equal to the number of homogeneous panels

        ParameterPanel[][] arrArrParPanel;

        System.Windows.Forms.Panel[] arrPanelH51;

        System.Windows.Forms.Panel[] arrPanelH52;
        System.Windows.Forms.RadioButton[] arrRadioButtonH52;

        TabPage[] arrTabPageMonitorLayout;

        Label[][] arrArrLabelMonitorLayout;


        int numXpoints = 123;

        int numZpoints = 123;

        private StringBuilder sbhCfg;

        string strTmpH;
        #endregion

        //MULTIHOST device names
        BoardInterfaceObject[] arrBoardInterfaceObj;

        //arrays for cfg and for external files on serial line
        BoardInterface[] arrBoardInterface;
        BoardInterface[] arrDefaultInterface;

        //set in detectInterface
        int detectedDefaultInterfaceIndex = (int)tDefaultInterface.dvb_2203sd;

        Dictionary<string, BoardInterface> dizBoardInterface;
        Dictionary<string, BoardInterface> dizDefaultInterface;

        #region monitor text callbacks
        BPEhSetCommandAnsTextLineCallback myBPEhSetCommandAnsTextLineCallback;
        BPEhSetMonitorLayoutTextLinesCallback myBPEhSetMonitorLayoutTextLinesCallback;
        #endregion
        SetBoolTwoDelegate myToolStripSpecialEnableCallback;

        #region BPEh links
        private System.ComponentModel.BackgroundWorker backgroundWorkerBPEh;
        private BPEhLink myBPEhLink;
        private AutoLink myAutoLink;
        private ConnectLink myConnectLink;
        private CloneEE myCloneEE;
        private Bootloader myBootloader;
        //DifferenceBox
        private DifferenceBox myBPEhDiffBox;
        #endregion
        private tBPEhOperation bpehOpRunning = tBPEhOperation.Idle;
        private tBPEhTableOperation bpehTableOpRunning = tBPEhTableOperation.Unknown;
        private string bpehOperationProgressMessage;
        private tBPEhDeviceStatus bpehDeviceStatus;
        private tBPEhConfigStatus bpehConfigStatus = tBPEhConfigStatus.Unknown;
        private tBPEhTablesStatus bpehTablesStatus = tBPEhTablesStatus.Unknown;

        #region bpeh autoload
        tBPEhConfigStatus retrieveStatusAutoload = tBPEhConfigStatus.Unknown;
        #endregion
        #region convert global context window for help
        private System.Windows.Forms.TabPage tabPage42;
        private byte[] helpArrConversion;
        private string helpStrConversion = string.Empty;
        private TableLayoutPanel tableLayoutPanelH51;
        #endregion
        private System.Windows.Forms.TabPage tabPage43;

        #region H2
        private SplitContainer splitContainerH1;
        private Panel panelH411;
        int bpehMonitorChoice = 0;

        int helpW = -1, helpH = -1;


        System.Windows.Forms.TabPage[] arrTabPageH7;
        System.Windows.Forms.FlowLayoutPanel[] arrFlowLayoutPanelH7;
        System.Windows.Forms.Panel[][] arrArrPanelH7;
        System.Windows.Forms.Label[][] arrArrLabelH7;
        System.Windows.Forms.TextBox[][] arrArrTextBoxH7;

        static int tabControlMonitorLayoutSelected = 0;
        #endregion

        #region DB
        static int dbIdle = 0;
        #endregion

        #region Monitor commands and answers
        string dbStr;
        string dbStr2;
        string dbStr3;
        string dbStr4;
        string[] arrAnsMonitor;
        string[] arrCmdMonitor;
        int[] arrCmdMonitorLines;
        int[] arrDemultiplex;
        bool isMultiplexed;
        int iCM;
        string cmdAnsSingle;
        string[] arrCmdAns;
        string[] arrDemultiAns;
        string[] arrDemultiArrCmdAns;
        #endregion
        
        #region table layout
        System.Windows.Forms.TableLayoutPanel tableLayoutPanH2;
        #endregion

        #region host menu
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripMenuItem welraviaHostToolStripMenuItem;
        #endregion

        #region EXCEPTION wrapping
        private string[] dbArrStr;
        #endregion

        #region pulldown menu for serial ports
        static string[] arrSmartSmileyPanelInit =
        {
            "SmartSmile71",
            "SmartSmile101",
            "SmartSmile52",
            "SmartSmile61",
            "SmartSmile52",
            "SmartSmile72",
            "SmartSmile73"
        };
        #endregion
        #region custom commands
        int dbInt;
        int dbInt2;
        
        private FlowLayoutPanel flowLayoutPanelCustomCommands;
        
        #endregion

        #region help string
        string helpStr = "";
        #endregion

        #region tables
        System.Windows.Forms.TabControl tabControlTables;
        System.Windows.Forms.TabPage[] arrTabPageTables = new System.Windows.Forms.TabPage[8];
        System.Windows.Forms.Panel[] arrPanelTables = new System.Windows.Forms.Panel[8];
        System.Windows.Forms.Label[] arrLabelTables = new System.Windows.Forms.Label[8];
        private DataGridView[] arrDataGridView = new DataGridView[8];
        private System.Windows.Forms.DataGridViewCellParsingEventHandler[] arrDataGridViewCellParsingHandler =
        new System.Windows.Forms.DataGridViewCellParsingEventHandler[8];
        private System.Windows.Forms.TextBox textBoxSelectionSN;
        #endregion

        #region production data
        string prodTmpStr, codiceTmpStr;

        //container for input data
        string[] arrProdStr = new string[12];

        private ComboBox comboBox21;
        #endregion

        #region tunnel
        private System.Windows.Forms.GroupBox groupBoxTunnel;
        private Button buttonD1;
        private Button buttonD2;
        #endregion
        private RangeSelection rangeSelection;
        bool customCommandsEnableState;

        private SplitContainer splitContainer3;
        private SplitContainer splitContainer4;
        private TableLayoutPanel tableLayoutPanel5;

        AuxFormIcon myAuxFormIcon;

        private System.ComponentModel.BackgroundWorker backgroundWorkerBPEhTable;
        bool ttIsShown = false;
        Control lastCtrl;
        Control ctrl;
        private string tipstring;
        //avoid tip flashing
        private string ttstr = "";
        
        static string strHelpFilePath;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonLang;

        static bool isInitCompletedForm1;

        #region flags for command loop cancellation
        bool abortBPEhTableOperation;
        bool abortJsonParameterOperation;
        bool bpehShowConfigurationValuesIsBusy;
        
        int debug_1;
        int debug_2;
        int debug_3;
        #endregion
        
        LabeledTextBox[] arrPanelAcqMonitor;
        LabeledTextBox[] arrPanelDefMonitor;
        LabeledTextBox[] arrPanelDefInput;
        string[] arrDeflectionInputStr;

        System.Windows.Forms.Label labelAcqMonitorResult;

        string[] arrStrAcqMom;

        string[] arrHelpStr;

        int acqSelectedRowIndex = -1;
        int deflectionSelectedRowIndex = -1;
        System.Windows.Forms.DataGridViewSelectedRowCollection debugSelectedRowCollection;

        bool acqMomInitCompleted = false;
        bool deflectionInitCompleted = false;

        /// <summary>
        /// Log file for Acq MOM sample monitoring
        /// </summary>
        System.IO.StreamWriter swLogAcquisizioni;

        DataGridViewGenericCallback myDataGridViewRowsClearCallback;
        DataGridViewOneObjectCallback myDataGridViewRowAddCallback;
        TableLayoutPanelInitCallback myTableLayoutPanelConfigInitCallback;

        ParameterPanel testParameterPanel;

        // config filenames and device aliases
        string[] bfpDeviceAliasEntries;
        string[] welraviaDeviceAliasEntries;
        string[] deviceAliasEntries;
        DeviceObject deviceObject;
        string currentCfgFilename;

        private bool cfgAtLeastOnceLoadedOrRetrieved;

        #region JSON stuffs
        object jsonObject;
        JSON deviceJson;
        JsonExpando jsonExpando;
        DeviceReader deviceReader;


        JSON testJson;
        #endregion

        #region cfg file layout
        System.Windows.Forms.TableLayoutPanel tableLayoutFileBFP;

        System.Windows.Forms.FlowLayoutPanel flowLayoutPanelCfgOpenSave;
        #endregion

        #region H2 button panels
        System.Windows.Forms.Panel buttonPanelH2;
        System.Windows.Forms.Panel buttonPanelH22;
        string strSavedCfg;
        #endregion

        #region device drop down buttons
        string deviceSelectDropDownButton = "";
        string deviceCloseDropDownButton = "";
        #endregion
        private System.Windows.Forms.ToolStripLabel gsmToolStripLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
        System.Windows.Forms.HelpProvider helpProvider1;
        int percentoBarra;

        bool debugColorEnable = false;

        int percentProgress = 0;

        int tablePercentProgress;

        int tableReportCount = 0;
        int tableReportTotalPoints;

        #region logical expression parser
        LogicalExpressionParser myLEparser;
        #endregion
        
        bool dbBool;

        private System.Windows.Forms.ToolStripMenuItem showLogToolStripMenuItem;
        private System.Windows.Forms.Timer timerRepeat;
        private System.Windows.Forms.Timer timerWaves;
        int wavesProgress = 0;
        private System.Windows.Forms.Timer timerDump;

        private System.Windows.Forms.ToolStripMenuItem remoteDisplayOpenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem remoteDisplayCloseToolStripMenuItem;

        private System.Windows.Forms.Timer timerRegistrationSplash;
        private int timerRegistrationSplashTime;

        private tSerialMode debugSerialMode;

        private System.Threading.Timer waitTimer;
        private System.Threading.AutoResetEvent waitAutoEvent;
        private System.Threading.TimerCallback waitTimerDelegate;

        private System.ComponentModel.BackgroundWorker backgroundWorkerExec;


        private TimerChecker waitTimeoutChecker;

        private System.Windows.Forms.ToolStripMenuItem showMessageLogToolStripMenuItem;

        BkgwArgs myBkgwArgs;

        private System.ComponentModel.BackgroundWorker backgroundWorkerSendOrCheck;

        bool cancelTArrowMultiple;

        private System.Windows.Forms.Button buttonTxtProdClear;

        #region tab pages and command panels
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TabControl tabControl4;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.TabControl tabControl5;
        #endregion

        SetIntDelegate WaitCS;
        int monitorElapsedTick;
        int monitorStartTick;

        private System.Windows.Forms.ToolStripMenuItem ini2dvjToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator26;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator27;
        private System.Windows.Forms.ToolStripMenuItem m92toPCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pCtoM92ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem homeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator28;
        private System.Windows.Forms.TabPage tabPageLab3Auto;
        private System.Windows.Forms.TabPage tabPageLab3Manual;
        private System.Windows.Forms.TabPage tabPageLab3Load;
        private System.Windows.Forms.TabPage tabPageCommandsMain;

        private DeviceDataEventHandler TablesDeviceData;
        private DeviceDataEventHandler CfgDeviceData;
        private DeviceDataEventArgs deviceDataArgs;

        #region Terminal display and editor
        private System.Windows.Forms.RichTextBox richTextBoxTerminalDisplay;
        private System.Windows.Forms.RichTextBox rtfShadow;
        private System.Drawing.Color customTerminalBackgroundColor;
        private TerminalDisplay rtDisplay;
        private System.Windows.Forms.Label labelHistory;
        private System.Windows.Forms.RichTextBox richTextBoxTerminalEdit;
        private System.Windows.Forms.Panel panelRepeat;
        private System.ComponentModel.BackgroundWorker backgroundWorkerAutodetect;
        private System.Windows.Forms.Button buttonTEcheck;
        private System.Windows.Forms.Button buttonTEsend;
        private System.Windows.Forms.Button buttonTEcancel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTxtCheck;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTxtGetTables;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTxtSend;
        private System.Windows.Forms.Button buttonTEgetTables;
        private System.Windows.Forms.Panel panelTEbuttons;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator30;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEchoChoice;
        private System.Windows.Forms.ToolStripMenuItem echoOffToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem echoOffLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem byteScanToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator31;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonAutodetect;
        private System.Windows.Forms.ToolStripMenuItem startAutodetectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuCancelTxtOp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator29;
        private System.Windows.Forms.ToolStripButton smartToolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem startOpenDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startSelectDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startAutoloadToolStripMenuItem;
        private System.Windows.Forms.Timer timerSmiley;
        private System.Windows.Forms.ImageList imageListButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem debugColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator34;
        private System.Windows.Forms.ToolStripMenuItem serialDiagToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem portInfoStartToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator35;
        private System.Windows.Forms.ToolStripMenuItem portInfoEnableToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxTEcheck;
        private System.Windows.Forms.ToolStripMenuItem dvjEncryptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dvjDecryptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enumserStartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HistoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortHistoryToolStripMenuItem;
        #endregion

        int MonitorLayoutStartStop_Width;
        int MonitorLayoutStartStop_Height;
        bool MonitorLayoutStartStop_running;
        int lineD;

        private System.Windows.Forms.ToolStripMenuItem tickStampToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showTickStampToolStripMenuItem;

        #region Config, tables and monitor tab pages
        private System.Windows.Forms.TabControl tabControlH2;
        private System.Windows.Forms.TabPage tabPageH21;
        private System.Windows.Forms.Panel panelConfig;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelConfig;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.GroupBox groupBoxH2;
        private System.Windows.Forms.Button buttonH22;
        private System.Windows.Forms.Button buttonH2;
        private System.Windows.Forms.GroupBox groupBoxH4;
        private System.Windows.Forms.Button buttonH44;
        private System.Windows.Forms.Button buttonH41;
        private System.Windows.Forms.Button buttonH43;
        private System.Windows.Forms.Button buttonH42;
        private System.Windows.Forms.TabControl tabControlConfig;
        private System.Windows.Forms.TabPage tabPageH24;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelT1;
        private System.Windows.Forms.Panel panelT2;
        private System.Windows.Forms.GroupBox groupBoxT22;
        private System.Windows.Forms.Button buttonT224;
        private System.Windows.Forms.Button buttonT223;
        private System.Windows.Forms.Button buttonT221;
        private System.Windows.Forms.Button buttonT222;
        private System.Windows.Forms.GroupBox groupBoxT21;
        private System.Windows.Forms.Button buttonT214;
        private System.Windows.Forms.Button buttonT213;
        private System.Windows.Forms.Button buttonT211;
        private System.Windows.Forms.Button buttonT212;
        private System.Windows.Forms.TabPage tabPageH22;
        private System.Windows.Forms.Panel panelH7;
        private System.Windows.Forms.Panel panelH221;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelEnhancedMonitor;
        private System.Windows.Forms.GroupBox groupBoxH222;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelH222;
        private System.Windows.Forms.Panel panelH71;
        private System.Windows.Forms.Button buttonH71;
        private System.Windows.Forms.Panel panelH73;
        private System.Windows.Forms.Label labelH73;
        private System.Windows.Forms.Panel panelH74;
        private System.Windows.Forms.NumericUpDown numericUpDownH74;
        private System.Windows.Forms.TabControl tabControlH7;
        private System.Windows.Forms.TabPage tabPageH23;
        private System.Windows.Forms.Panel panelH5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanH52;
        private System.Windows.Forms.GroupBox groupBoxH6;
        private System.Windows.Forms.TextBox textBoxH6;
        private System.Windows.Forms.Panel panelH52;
        private System.Windows.Forms.TabPage tabPageH25;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelAcqMomSx;
        private System.Windows.Forms.GroupBox groupBoxAcq3;
        private System.Windows.Forms.Label labelAcqMom;
        private System.Windows.Forms.Button buttonAcq1;
        private System.Windows.Forms.Button buttonAcq3;
        private System.Windows.Forms.Button buttonAcq2;
        private System.Windows.Forms.GroupBox groupBoxAcq2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelAcqMonitor;
        private System.Windows.Forms.GroupBox groupBoxAcq1;
        private System.Windows.Forms.DataGridView dataGridViewAcq;
        private System.Windows.Forms.TabPage tabPageH26;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDeflection;
        private System.Windows.Forms.GroupBox groupBoxDef4;
        private System.Windows.Forms.Label labelDeflection;
        private System.Windows.Forms.Button buttonDef1;
        private System.Windows.Forms.Button buttonDef3;
        private System.Windows.Forms.Button buttonDef2;
        private System.Windows.Forms.GroupBox groupBoxDef3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelDefMonitor;
        private System.Windows.Forms.GroupBox groupBoxDef2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelDefInput;
        private System.Windows.Forms.GroupBox groupBoxDef1;
        private System.Windows.Forms.DataGridView dataGridViewDef;
        private System.Windows.Forms.ImageList imageListLed;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEtichette;
        #endregion

        string[] displayMultilineText;
        int monitorSampleRate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator36;
        private System.Windows.Forms.ToolStripMenuItem showComPortScopeToolStripMenuItem;
        private CryptoService myCrypto;
        private DeviceDataEventArgs modifiedCfgEventArgs;
        System.Drawing.Point monitorLocation;
        private System.Windows.Forms.ToolStripMenuItem verboseMessagesToolStripMenuItem;
        bool modemGSMpresent;
        System.Drawing.Size savedMinimunSize;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator39;
        private System.Windows.Forms.ToolStripMenuItem forceComPortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folderHomeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folderUserToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folderLogToolStripMenuItem;
        System.Drawing.Size savedMaximunSize;
        private ProducerConsumer terminalComm;
        private System.ComponentModel.BackgroundWorker backgroundWorkerHistorySend;
        private System.Windows.Forms.Button buttonRepeat;
        private PrecisionTimer.Timer repeatPrecTimer;
        private System.Windows.Forms.ImageList imageList32;
        private System.Windows.Forms.ImageList imageList24;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.ToolStripLabel toolStripLabel6;
        private System.Windows.Forms.ToolStripLabel toolStripLabel7;
        bool[][] activeCommands;

        #region Text editor toolstrip
        private System.Windows.Forms.ToolStrip toolStripTextEdit;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripButton printToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton closeToolStripButton;
        private System.Windows.Forms.ToolStripButton cancelToolStripButton;
        private System.Windows.Forms.Panel panelTextEdit;
        private System.Windows.Forms.ToolStrip toolStripSerialTerm;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCustomCmd;
        private System.Windows.Forms.Panel panelCustomCmd;
        private System.Windows.Forms.ImageList imageList16;
        private System.Windows.Forms.Panel panelTerminalDisplay;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem terminalOpenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem paramListToolStripMenuItem;
        private System.Windows.Forms.Timer timerCheckDL;
        private System.Windows.Forms.TextBox rMonitorTB1;
        private System.Windows.Forms.TextBox rMonitorTB2;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem folderStatusLogToolStripMenuItem;
        private System.Windows.Forms.Panel panelZeroTE;
        private System.Windows.Forms.Panel panelZeroDisplay;
        private System.Windows.Forms.ToolStripButton saveAsToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList36;
        private System.Windows.Forms.ToolStripMenuItem dvjSpecialOpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dvjCfgDiffToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cfg2TxtToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private System.Windows.Forms.ToolStripMenuItem superuserToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel tsDvjUserLabel;
        private System.Windows.Forms.ToolStripMenuItem cloneTemplateToolStripMenuItem;
        #endregion

        #region Chat
        private System.Windows.Forms.ToolStripMenuItem chatToolStripMenuItem;
        bool chatMinMaxToggle1;
        bool chatMinMaxToggle2;
        int chatSplitterDistanceV1;
        bool chatSplitterDistanceToggle;
        int chatEnterGBoxTEditorHeight;
        private System.Windows.Forms.ToolStripLabel tsChatLabel;
        private System.Windows.Forms.ToolStripLabel tsCriptoLabel;
        bool criptoTerminalEnabled;
        bool gpdx;
        private System.Windows.Forms.ToolStripButton deviceUpdateToolStripButton;
        string developmentDeviceUpdateFilepath;
        bool foundOutOfRangeValues;
        private System.Windows.Forms.TabPage outOfRangeTabPage;
        private System.Windows.Forms.TabControl outOfRangeTabPageParent;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanT1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanT2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanT3;
        private System.Windows.Forms.Panel panelZeroCustomCmd;
        private System.Windows.Forms.ToolStrip toolStripCustomCmd;
        private System.Windows.Forms.Panel panelT1ChatTE;
        int gbW;
        int gbH;
        private System.Windows.Forms.GroupBox groupBoxChat2;
        private System.Windows.Forms.GroupBox groupBoxChat1;
        private System.Windows.Forms.Panel panelZeroChat2;
        private System.Windows.Forms.ToolStrip toolStripChat2;
        private System.Windows.Forms.Panel panelZeroChat1;
        private System.Windows.Forms.ToolStrip toolStripChat1;
        private System.Windows.Forms.ToolStripButton tsButtonErase1;
        private System.Windows.Forms.ToolStripButton tsButtonErase2;
        private System.Windows.Forms.ToolStripButton tsButtonIncrease1;
        private System.Windows.Forms.ToolStripButton tsButtonDecrease1;
        private System.Windows.Forms.ToolStripButton tsButtonIncrease2;
        private System.Windows.Forms.ToolStripButton tsButtonDecrease2;
        private System.Windows.Forms.ToolStripMenuItem DvjConverCompactTSMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator32;
        private System.Windows.Forms.ToolStripMenuItem blackboardTSMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripMenuItem diagTSMenuItem;
        private System.Windows.Forms.ImageList imageListFlags;
        Dictionary<string, Image> dizFlagImages;
        private System.Windows.Forms.GroupBox groupBoxH5;
        private System.Windows.Forms.Button buttonH51;
        private System.Windows.Forms.Button buttonH52;
        private System.Windows.Forms.SplitContainer splitContainerV1;
        private System.Windows.Forms.RichTextBox chatBox1;
        private System.Windows.Forms.RichTextBox chatBox2;
        System.Drawing.Color chatWelraviaColor;
        System.Drawing.Color chatCustomerColor;
        System.Drawing.Color chatBackColor;
        System.Drawing.Color chatFrameColor;
        System.Drawing.Color terminalFrameColor;
        float chatFontSize;
        bool chatWELRAVIA;
        System.Drawing.Color statusMessageForeColor;
        private System.Windows.Forms.ToolStripButton toolStripButtonWELRAVIA;
        private System.Windows.Forms.ToolStripButton toolStripButtonCustomer;
        private System.Windows.Forms.ToolStripButton toolStripButtonWELRAVIA2;
        private System.Windows.Forms.ToolStripButton toolStripButtonCustomer2;
        private System.Windows.Forms.ToolStripLabel toolStripLabelSep1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelSep2;
        #endregion

        #region Bootloaders and tools menus
        private System.Windows.Forms.ToolStripMenuItem bootloaderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootloaderMavToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootloaderM92ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootloaderM93ToolStripMenuItem;
        private TextFocusEventArgs textFocusEA;
        private TextFocusEventHandler textFocusData;
        private System.Windows.Forms.ToolStripMenuItem registrationToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel toolStripLabelSep22;
        private System.Windows.Forms.ToolStripLabel toolStripLabelSep11;
        private System.Windows.Forms.ToolStripButton tsButtonMinMax2;
        private System.Windows.Forms.ToolStripButton tsButtonMinMax1;
        private System.Windows.Forms.ToolStripMenuItem csvEncryptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outofdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem checkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interfaceListTSMenuItem;
        private System.Windows.Forms.ToolStripMenuItem treeTSMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadWeightComputeLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem computeFromLoadedFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsButtonHorizDecrease1;
        private System.Windows.Forms.ToolStripButton tsButtonHorizIncrease1;
        private System.Windows.Forms.ToolStripButton tsButtonHorizDecrease2;
        private System.Windows.Forms.ToolStripButton tsButtonHorizIncrease2;
        private System.Windows.Forms.ToolStripMenuItem showLicenseTSMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator33;
        private System.Windows.Forms.Panel panelEnvironment;
        private System.Windows.Forms.Label labelEnv;
        private System.Windows.Forms.ToolStripMenuItem folderStyleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folderPromptOffToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootloaderGP200ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator37;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem cfkViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zipLogFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator38;
        private System.Windows.Forms.ToolStripComboBox tsComboBoxLevel;
        private System.Windows.Forms.ToolStripMenuItem customSaveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem opacaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trasparenteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem superuserGetPwdToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator40;
        private System.Windows.Forms.ToolStripLabel toolStripPlaceholder1;
        private System.Windows.Forms.Panel panelContainerTerminalDisplay;
        private System.Windows.Forms.Panel panelContainerChatBox2;
        private System.Windows.Forms.Panel panelContainerChatBox1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripButton toolStripButtonPH5;
        private System.Windows.Forms.ToolStripButton toolStripButtonPH6;
        private System.Windows.Forms.ToolStripButton toolStripButtonPH3;
        bool monitorExclusion;
        private System.Windows.Forms.ToolStripMenuItem parList1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parList2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parList3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem step1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem step2ToolStripMenuItem;
        private tTextFocus textFocusLast;
        private tTextFocus textFocusCurrent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator43;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem folderLogZipToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folderStatusLogZipToolStripMenuItem;
        private GuiGenFrontEnd guiGenFrontEnd;
        private System.Windows.Forms.ToolStripMenuItem hidTSMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folderLogLeafToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootloaderBMS20ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootBMS20AuxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootBMS20MainToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootloaderM921ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootloaderM922ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootM922mainToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootM922auxToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator41;
        private System.Windows.Forms.ToolStripMenuItem installFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator42;
        private System.Windows.Forms.ToolStripMenuItem bbColorTSMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bbColorATSMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bbColorBTSMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bbColorCTSMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bbColorResetTSMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugLogOnToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem selectUserFolderToolsStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectUserFolderX86ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectUserProgramDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cantestToolStripMenuItem;
        private PCANBasicExample.CanForm1 canForm1;
        private System.Windows.Forms.ToolStripMenuItem mAV4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mAV8ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mAV8mainToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mAV8auxToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator45;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem userlevelElevationReqToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userlevelElevationGetPwdToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testaboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testabout2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testregistrationToolStripMenuItem;
        bool enabledCheckInhibit;
        ArrayList arrListCheckInhibitSender;
        private System.Windows.Forms.ToolStripMenuItem bootloaderSP3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootloaderSP3MainToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootloaderSP3AuxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bbColorFontChoiceToolStripMenuItem;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ToolStripButton tsButtonFont1;
        private System.Windows.Forms.ToolStripButton tsButtonFont2;
        private PiGui piGuiTest;
        private System.Windows.Forms.ToolStripMenuItem piGuiTestToolStripMenuItem;
        #endregion

        //blackboard log
        System.IO.StreamWriter swBbLog;

        #region Latest version check
        private System.Windows.Forms.WebBrowser webBrowser;
        string webBrowserRes;
        bool webBrowserDataCompleted;
        string verLatestUno;
        string verLatestDue;
        string foundVerLatest;
        Exception te;
        Exception te2;
        static bool dataHasArrived;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.WebBrowser webBrowser2;
        #endregion

        System.IO.BinaryWriter bw;

        [DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
        private static extern IntPtr WindowFromPoint(int ptx, int pty);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Form1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            this.Form1Closing(e);
        }
    }
}
