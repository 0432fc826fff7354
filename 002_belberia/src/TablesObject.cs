#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
#endregion

namespace belberia
{
	public class TablesObject : System.Windows.Forms.TabControl
	{
		#region STATIC MEMBERS
		// Data separator 
		public static string[] arrSepComma;
		/// <summary>
		/// These separators are public and static, so they are shared by every TablesObject.
		/// Reassigning or editing their contents changes how all instances split text.
		/// </summary>
		public static char[] arrSeparatori;
		// Data separator, values
		private static string[] arrSepValues;
		// Data separator, lines
		private static string[] arrSepLines;
		#endregion
		
		#region PUBLIC MEMBERS
		/// <summary>
		/// Jagged arrays: the outer array and each inner array are allocated separately. An inner
		/// slot stays null until it is assigned, so an outer Length says nothing about the inner
		/// sizes.
		/// </summary>
		public string[][] arrArrTabMemo;
		public int[][] arrArrTabNum;
		public TabControl[][] arrArrTabControlView;
		public TabPage[][] arrArrTabPageView;
		public TabPage[][] arrArrTabPage;
		public int numTabView;

		/// <summary>
		/// Null until the layout is built. Code that runs earlier, such as a key, cell or menu
		/// handler, must not assume these grids exist.
		/// </summary>
		public DataGridView[][] arrArrDataGridView;
		public Label[][] arrArrTabXlabel;
		public VelleMex.RotatingLabel[][] arrArrTabZrotLabel;
		public RichTextBox[][] arrArrTabRTB;
		public string[] arrStrAnnotazioni;
		
		public TabPage[] arrTabPageDescriOverview;
		public DataGridView[] arrDataGridViewDescriOverview;
		public Panel[] arrPanelDescriOverview;
		
		public bool refreshOverview;
		public string[] arrStrRefresh;
		
		// selected table group # from user feedback.
		public int selectedGroup;
		public TabPage[] arrGroupTabPage;
		public TabControl[] arrGroupTabControl;
		
		private PropertiesObject properties;

		public int numTabGroup;
		public int tabPerGroup;
		public int entryPerTab;
		public int numTabRequired; 
		public int absoluteNumTab; 
		
		public string firstSep;
		public string secondSep;
		public string thirdSep;
		public string fourthSep;
		public string finalSep;
		
		public int wTabPrompt;
		public int wPtEnable;
		
		public int zeroTabNumber;
		public int spanTabNumber;
		
		public int maxXtoSend;
		public int maxZtoSend;
		
		public string nameXlabels;
		public string nameZlabels;
		public string nameNtab;
		
		public string measureUnitX;
		public string measureUnitZ;
		
		public tTablesVarType variableType;
		public string clrTabCommand;		// clean tables command
		public string loadTabCommand;
		public string endtabWrite;
		
		public string firstColumnName;
		public string secondColumnName;
		public string thirdColumnName;
		public int columnLandMarkEnable;
		public int firstColumnLandMark;
		public int secondColumnLandMark;
		
		public int waitTimePostLoad;
		public int waitTimePostPrompt;
		
		public int absoluteTableEntry;
		
		public int waitTimePostClr;
		public int wtabxcomma0;
		public int stopFlow;
		
		public string RSONstr;
	
		public tTablesDim dim;
		
		public int xntab;
		public int zntab;
		
		public int[] arrGridX;
		public int[] arrGridZ;
		
		public string numXstr;
		public string numZstr;
		
		public string gridXstr;
		public string gridZstr;
		#endregion

		#region PRIVATE MEMBERS
		private string[] arrEntriesIntTableLayout2D;
		
		private BPEhLink link;
		
		/* Progress report */
		private int reportCount;
		private int reportTotalPoints;
		private int percentProgress;
		
		public tTablesStyle tablesStyle;
		private bool verifiedOK;
		
		private Crc16CLS crc16CLS;
		private tCRC crcType; 

		private int tablesNameStartInteger;
		public int readPacketMaxLen;
		public int clrTableTimeout;
		public int waitTimeStoreStab;
		public int waitTimeTabWrite;
		
		private string[] readM92 = { "TBDim", "4", 
				 "1", 
				 "1" };
		private string[] writeM92 = { "TBLoad", 
				"00",
				"tsdk01"};

		private string readTableCommand;
		private string writeTableCommand;
		
		private bool skipSendTableOnClearIdentical;
		
		public Icon iconPic;
		
		/// <summary>
		/// Not created in the constructor. Both builders are null until assigned, so any use must
		/// come after they are constructed.
		/// </summary>
		private System.Text.StringBuilder sb;
		private System.Text.StringBuilder sb2;
		#endregion

		#region CONTEXT MENU VARIABLES
		private ContextMenuStrip rowContextMenuStrip;
		private ContextMenuStrip colContextMenuStrip;
		private ContextMenuStrip cellContextMenuStrip;

		private ToolStripMenuItem tsMenuItem1;
		private ToolStripMenuItem tsMenuItem2;
		private ToolStripMenuItem tsMenuItem3;
		private ToolStripMenuItem tsMenuItem4;
		private ToolStripMenuItem tsMenuItem51;
		private ToolStripMenuItem tsMenuItem52;
		private ToolStripMenuItem tsMenuItem53;
		private ToolStripMenuItem tsMenuItem6;
		private ToolStripMenuItem tsMenuItem7;
		
		private int enteredRow;
		private int enteredCol;
		private Point cellPos;
		private int rowPosY;
		private int colPosX;
		#endregion
		
		private string[] sectionTab;
		
		#region CONSTRUCTOR
		/// <summary>
		/// Runs once, before the first instance is created or any static member is used. The
		/// separators are therefore always set before any parsing code can reach them.
		/// </summary>
		static TablesObject()
		{
			// Splitting on this exact sequence breaks lines only at CRLF. A text that ends lines
			// with a bare "\n" stays as one line, with the "\n" kept inside it.
			arrSepLines	= new string[]{"\r\n"};
			// The comma is also held in arrSepComma (string form) and arrSeparatori (char form).
			// This serves both String.Split overloads, so a change of separator has to be made in
			// all three to stay consistent.
			arrSepValues	= new string[]{","};
			arrSepComma	= new string[]{","};
			arrSeparatori	= new char[]{','};
		}
		
		/// <summary>Constructor </summary>
		public TablesObject(PropertiesObject refProp)
		{			
			// Starts as an empty array rather than null, so Length and foreach work before Load
			// has run.
			sectionTab		= new string[]{};

			// Empty rather than null for the same reason. Length is 0 until a 2D layout is loaded.
			arrEntriesIntTableLayout2D = new string[0];
			
			// The constructor only keeps the properties reference and builds no pages or grids.
			// The layout arrays below stay null until they are filled after construction.
			refProperties = refProp;
		}
		#endregion
		
		public void GetProperties(PropertiesObject po)
		{
		}

		public void Load(string tdim, string intSettings, 
		                 string[] arrStrSettings, 
		                 string[] arrStrDef,
		                 string[] arrTabGroupMemo)
		{
		}

		private void Load_2Dim(string intSettings, 
		                       string[] arrStrSettings, 
		                       string[] arrStrTableDef, 
		                       string[] arrTabGroupMemo)
		{
		}

		private void Load_3Dim(string intSettings, 
		                       string[] arrStrSettings, 
		                       string[] arrStrTableDef, 
		                       string[] arrTabGroupMemo)
		{
		}

		private void LoadTabGroup(int numTG, string[] arrTGM)
		{
		}
		
		public void SetIcon(Icon ipic)
		{
		}
		
		public void SetLink(CommonSerial refS, BoardFamilyContainer refBFC)
		{
		}
				
		#region Event definition for passing incoming data to main form
		/// <summary>
		/// Field-like events stay null while nothing is subscribed. Raising one without a handler
		/// attached throws, so each raise needs a null check or a copy to a local first.
		/// </summary>
		public event TablesDataEventHandler TablesData;
		
		public event TablesDataEventHandler TablesCmd;
		
		public event DeviceDataEventHandler DeviceData;
		#endregion
		
		public bool IsAnnotazioni()
		{
			return true;
		}
		
		public bool IsGridSynchro()
		{
			return true;
		}

		private void TableAnsPointSendEnabled(bool en)
		{
		}
		
		#region Table Style
		public void SetTablesStyle(tTablesStyle ts)
		{
		}
		#endregion

		#region EVENTS RELATED
		protected virtual void OnTablesDataModified(TablesDataEventArgs tdEA)
		{			
		}
		protected virtual void OnTablesCommand(TablesDataEventArgs tdEA)
		{			
		}
		protected virtual void OnDeviceData(DeviceDataEventArgs ddEA)
		{
		}
		protected virtual void OnTablesDescriptionModified(TablesDataEventArgs tdEA)
		{
		}

		private void TableGroupSelector_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		
		private void TableGroupSelector_Selecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
		{
		}
		#endregion

		#region Parsing incoming data management
		public void CheckInit()
		{
		}
		
		public string GetCheckReport()
		{
			return null;
		}
		
		public void SetCheckReport(string str)
		{
		}	
		
		public void CheckTableValue(int t, int posX, int posZ, int cfrVal)
		{
		}
		#endregion

		#region Dimensions and tables info read properties
		public int GetNumAllTablePoints()
		{
			return 0;
		}

		public int GetNumOneTablePoints()
		{
			return 0;
		}
		
		public void SetGridDim(int numX, int numZ, int rs)
		{
		}
		#endregion
		
		#region LAYOUT CONTROL
		private void EditFormInit()
		{
		}	
		#endregion
		
		#region USER INTERACTIONS INPUT
		public void ParseTables(string str)
		{
		}

		private void ParseTableSingle(int rSel, string str, int selGroup, string descri)
		{
		}
		#endregion
		
		#region KEYSTROKES INPUT
		private void arrDataGridView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void arrDataGridView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
		#endregion

		#region DATA EXCHANGE
		public string Marshall()
		{
			return null;
		}
		
		private string MarshallTable(int sel)
		{
			return null;
		}
		
		private string MarshallTableDescri(int sel)
		{
			return null;
		}
		#endregion

		#region RETURN CONDITIONS
		public int GetNumTabPages()
		{
			return 0;
		}
		#endregion
		
		#region INIT METHODs
		private void InitContextMenu()
		{
		}
		
		public void InitKnownGrid()
		{
		}

		public void InitNoInfo()
		{
		}
		
		public void Init3DimChoseXZlen(int zLen, int xLen)
		{
		}
		#endregion
		
		#region CELLS ROWS COLUMNS MANAGEMENT
		private void InsertRow(int row)
		{
		}

		private void DeleteRow(int row)
		{
		}
		
		private void InsertCol(int col)
		{
		}
		
		private void DeleteCol(int col)
		{
		}
		
		private void ParseClipBoard(string str)
		{
		}
		
		private void PasteFromClipboard()
		{
		}
		
		private void EditRowHeader(int row, string str)
		{
		}

		private void EditColHeader(int tabella, int col, string str)
		{
		}

		private void EditColHeader(int col, string str)
		{
		}

		private void SetColHeader(int col, string val)
		{
		}

		private void SetColHeader(int tabella, int col, string val)
		{		
		}
		
		private void SetRowHeader(int row, string val)
		{
		}
		
		private void RowHeaderMouseDoubleClick(object sender, 
		                                       System.Windows.Forms.DataGridViewCellMouseEventArgs e)
		{	
		}

		private void RowHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
		{	
		}

		private void ColHeaderMouseClick(object sender, 
		                                 System.Windows.Forms.DataGridViewCellMouseEventArgs e)
		{	
		}

		private void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void CellEnter(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{			
		}
		
		private void CellParsing(object sender, 
		                         System.Windows.Forms.DataGridViewCellParsingEventArgs e)
		{
		}

		private void Item1_Click(object sender, EventArgs e)
		{	
		}

		private void Item2_Click(object sender, EventArgs e)
		{
		}
		
		private void Item3_Click(object sender, EventArgs e)
		{
		}
		
		private void Item4_Click(object sender, EventArgs e)
		{
		}

		private void Item51_Click(object sender, EventArgs e)
		{	
		}

		private void Item52_Click(object sender, EventArgs e)
		{
		}
		
		private void Item53_Click(object sender, EventArgs e)
		{	
		}
		
		private void Item6_Click(object sender, EventArgs e)
		{
		}

		private void Item7_Click(object sender, EventArgs e)
		{
		}		
		#endregion
		
		#region COMMAND GENERATOR READ/WRITE
		public void InitRead()
		{
		}
		
		public string ReadAnsCmd(string str)
		{
			return null;
		}
		
		public string ReadCommand3D(int t, int z, int x)
		{
			return null;
		}
		
		public string ReadCommandSingle2D(int group, int table, int z)
		{ 
			return null;
		}

		public string ReadCommand2D(int group, int table, int z)
		{ 
			return null;
		}
		
		public int ExtractEntry(string str, int t, int z, int x)
		{
			return 0;
		}
		
		public int GetCellValueAndSelect(int t, int z, int x)
		{
			return 0;
		}
		
		public void CheckValue(int t, int z, int x)
		{
		}
		
		public void SetCellValue(int t, int z, int x, int val)
		{
		}
		
		public void SetCellTagValue(int t, int z, int x, int val)
		{
		}
		
		public void SetCellExternalValue(int t, int z, int x, int val)
		{
		}

		public void RowDeselect(int t, int z)
		{
		}
		
		public void AllRowsDeselect(int t)
		{
		}
		#endregion
		
		#region Read Actions
		private void ReportProgressInit(int num)
		{
		}
		
		private void ReportProgress()
		{
		}
		
		private void ReportProgress(int p)
		{
		}

		private void CheckIsReady()
		{
		}
		
		private void ShowCheckReport(tDeviceDataSelector checkType)
		{
		}
		#endregion

		#region MAIN EVENTS INTERFACE
		public void ReadTables()
		{
		}
		
		public void CheckTables()
		{
		}
		
		private void ReadOrCheckAllTables(bool check)
		{
		}

		private void ReadOrCheckTableSingle(bool check)
		{
		}
		
		private void ReadOrCheckSingleTableBody(int t, bool check)
		{
		}
		
		public void ReadGrid()
		{
		}
		
		public void SendGridAndCheckGrid()
		{
		}
		
		public void CheckGrid()
		{
		}
		#endregion

		#region MAIN WRITE INTERFACE
		#region Global table actions
		public void ClrTables(string str)
		{
		}
		
		private void ClrTablesGroupM93()
		{
		}
		#endregion

		#region Table write actions
		private void WriteTableValStr(int t, int x, int z, string val, int waitTime, 
		                              int waitStore)
		{	
		}
		
		private void SetSendSinglePoint(int t, int z, int x)
		{
		}
		
		public void SendSinglePoint()
		{			
		}
		
		private void SendSinglePointBack(int t, int z, int x)
		{	
		}
		
		public void SendTableSingle()
		{
		}
		
		public void SendTableSingleAndCheckSingle()
		{
		}
		
		public void SendAllTablesAndCheck()
		{
		}

		private void SendAllTables()
		{
		}
		
		private void SendWtab2D(int group, int t, int z)
		{
		}

		private string ComputeAndShowCRCTab(int t)
		{
			return null;
		}
		
		public void SendTableM93(int t)
		{
		}
		
		public void SendTable(int t, int resRow)
		{			
		}
		
		private bool IsWriteSignificant(int table)
		{
			return true;
		}
		
		public bool VerifiedOK()
		{
			return true;
		}
		
		public void VerifyAllTables()
		{
		}
		#endregion
		#endregion
		
		#region MAIN READ INTERFACE
		public void FromForm1_DataReceived(object sender, DeviceDataEventArgs ddea)
		{
		}

		#region PROCESSING
		private void TabControlSelectIndex(TabControl tabControl, int index)
		{
		}
		#endregion
		
		#region Other events
		private void RichTextBoxTablesDescri_TextChanged(object sender, System.EventArgs e)
		{
		}
		#endregion
		#endregion

		#region Table group host
		public void CloseTableGroup(int i)
		{
		}
		#endregion
		
		#region MOVE TO ACCESSORY LIBRARY
		/// <summary>
		/// Null until a method is assigned to it. Invoking it before then throws.
		/// </summary>
		private TabControlSelectTabDelegate myTabControlSelectIndexCallback;
		
		private void GroupTabControl_Selected(object sender, 
		                                      System.Windows.Forms.TabControlEventArgs e)
		{
		}
		#endregion
		#region MISC UI
		private Form editForm;
		private TextBox textBox;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Both flags start false by default and keep their value between calls until the code
		/// resets them.
		/// </summary>
		private bool ctrlDown;
		private bool cancelOperation;
		#endregion
		#region STATIC DATA
		/// <summary>
		/// Despite the region name, these are instance fields and not static. Each TablesObject
		/// keeps its own clipboard rows, send flags and single-point selection.
		/// </summary>
		private string[][] arrArrFromClipBoard;

		/// <summary>
		/// These start false. A value that must be re-sent at the start of each read or write pass
		/// has to be reset explicitly, because nothing here clears it between passes.
		/// </summary>
		private bool sentFirstRtab;
		private bool sentFirstWtab;
		private int rest;
		private int singlePointTable;
		private int singlePointRow;
		private int singlePointCol;
		private int tableSingleToSend;
		
		/// <summary>
		/// Both start false until set, so a grid is treated as neither consistent nor synchronized
		/// before any exchange has run.
		/// </summary>
		private bool gridIsConsistent;
		private bool gridIsSynchro;

		public tOnOff checkAlive;
		
		private int dbInt;
		private TablesDataEventHandler pz;
		private TablesDataEventHandler qa;
		public TablesDataEventArgs tablesModifiedDataArgs;
		public TablesDataEventArgs sendTablesDataArgs;
		public TablesDataEventArgs descriDataArgs;
		private DeviceDataEventHandler qb;
		public DeviceDataEventArgs deviceDataEventArgs;
		public TablesDataEventArgs cdmDataArgs;
		#endregion
		
		private PropertiesObject refProperties;
		private Regex rr;
		private MatchCollection mmcc;
	}
}
