#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Globalization;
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
			// the board's syntax error answer, line delay and read terminator
			properties = po;
		}

		/// <summary>
		/// Builds the tables the device description gives: tdim "2" for tables of entries (rows)
		/// of up to three named columns, "3" for tables over an X grid (columns) and a Z grid
		/// (rows). Any other tdim is refused with a FormatException.
		/// </summary>
		public void Load(string tdim, string intSettings, 
		                 string[] arrStrSettings, 
		                 string[] arrStrDef,
		                 string[] arrTabGroupMemo)
		{
			tablesModifiedDataArgs = new TablesDataEventArgs();
			descriDataArgs = new TablesDataEventArgs();
			deviceDataEventArgs = new DeviceDataEventArgs();
			sb2 = new System.Text.StringBuilder();
			if (tdim == "2")
			{
				dim = tTablesDim.TwoDim;
				Load_2Dim(intSettings, arrStrSettings, arrStrDef, arrTabGroupMemo);
			}
			else if (tdim == "3")
			{
				dim = tTablesDim.ThreeDim;
				Load_3Dim(intSettings, arrStrSettings, arrStrDef, arrTabGroupMemo);
			}
			else
				throw new FormatException("device description: \"TablesLayoutType\" is 2 or 3, not " + tdim);
		}

		private void Load_2Dim(string intSettings, 
		                       string[] arrStrSettings, 
		                       string[] arrStrTableDef, 
		                       string[] arrTabGroupMemo)
		{
			// the columns are the ones named; the rows are the entries
			LoadSettings(intSettings, arrStrSettings, arrStrTableDef);
			LoadTabGroup(numTabGroup, arrTabGroupMemo);
			string[] arrColumnName = Array.FindAll(new string[] { firstColumnName, secondColumnName, thirdColumnName }, n => n.Length > 0);
			if (arrColumnName.Length == 0)
				throw new FormatException("device description: a table of two dimensions names its columns");
			SetGridDim(arrColumnName.Length, entryPerTab, 50);
			for (int x = 0; x < arrColumnName.Length; x++)
				SetColHeader(x, arrColumnName[x]);
			for (int z = 0; z < entryPerTab; z++)
				SetRowHeader(z, z.ToString(CultureInfo.InvariantCulture));
		}

		private void Load_3Dim(string intSettings, 
		                       string[] arrStrSettings, 
		                       string[] arrStrTableDef, 
		                       string[] arrTabGroupMemo)
		{
			// the columns are the X grid (gridXstr), the rows the Z grid (gridZstr)
			LoadSettings(intSettings, arrStrSettings, arrStrTableDef);
			arrGridX = Array.ConvertAll(gridXstr.Split(arrSeparatori), v => int.Parse(v.Trim(), CultureInfo.InvariantCulture));
			arrGridZ = Array.ConvertAll(gridZstr.Split(arrSeparatori), v => int.Parse(v.Trim(), CultureInfo.InvariantCulture));
			LoadTabGroup(numTabGroup, arrTabGroupMemo);
			InitKnownGrid();
		}

		/// <summary>
		/// The settings common to both layouts, each missing one 0 or empty (spanTabNumber 1).
		/// intSettings: numTabGroup, tabPerGroup, entryPerTab, zeroTabNumber, spanTabNumber,
		/// tablesNameStartInteger, waitTimePostClr, waitTimeTabWrite (ms), waitTimePostLoad (ms).
		/// arrStrSettings: nameNtab, nameXlabels, nameZlabels, measureUnitX, measureUnitZ,
		/// firstColumnName, secondColumnName, thirdColumnName, clrTabCommand, loadTabCommand,
		/// endtabWrite, firstSep, secondSep, thirdSep, fourthSep, finalSep, gridXstr, gridZstr.
		/// Table t (0 on, group by group) is named arrStrTableDef[t], else nameNtab and its
		/// number from tablesNameStartInteger on; the board knows it as zeroTabNumber +
		/// t * spanTabNumber.
		/// </summary>
		private void LoadSettings(string intSettings, string[] arrStrSettings, string[] arrStrTableDef)
		{
			int[] v = new int[9];
			v[4] = 1;
			string[] arr = intSettings.Split(arrSepComma, StringSplitOptions.None);
			for (int i = 0; i < arr.Length && i < v.Length; i++)
				v[i] = int.Parse(arr[i].Trim(), CultureInfo.InvariantCulture);
			numTabGroup = v[0]; tabPerGroup = v[1]; entryPerTab = v[2]; zeroTabNumber = v[3]; spanTabNumber = v[4];
			tablesNameStartInteger = v[5]; waitTimePostClr = v[6]; waitTimeTabWrite = v[7]; waitTimePostLoad = v[8];
			absoluteNumTab = numTabGroup * tabPerGroup;

			string[] s = new string[18];
			for (int i = 0; i < s.Length; i++)
				s[i] = i < arrStrSettings.Length && arrStrSettings[i] != null ? arrStrSettings[i] : "";
			nameNtab = s[0]; nameXlabels = s[1]; nameZlabels = s[2]; measureUnitX = s[3]; measureUnitZ = s[4];
			firstColumnName = s[5]; secondColumnName = s[6]; thirdColumnName = s[7];
			clrTabCommand = s[8]; loadTabCommand = s[9]; endtabWrite = s[10];
			firstSep = s[11]; secondSep = s[12]; thirdSep = s[13]; fourthSep = s[14]; finalSep = s[15];
			gridXstr = s[16]; gridZstr = s[17];

			arrArrTabMemo = new string[numTabGroup][];
			arrArrTabNum = new int[numTabGroup][];
			for (int g = 0; g < numTabGroup; g++)
			{
				arrArrTabMemo[g] = new string[tabPerGroup];
				arrArrTabNum[g] = new int[tabPerGroup];
				for (int t = 0; t < tabPerGroup; t++)
				{
					int abs = g * tabPerGroup + t;
					arrArrTabMemo[g][t] = abs < arrStrTableDef.Length ? arrStrTableDef[abs] : nameNtab + (tablesNameStartInteger + abs);
					arrArrTabNum[g][t] = zeroTabNumber + abs * spanTabNumber;
				}
			}
		}

		/// <summary>
		/// A page per group, holding a page per table: its grid, the X axis name above it and the
		/// Z axis name turned up beside it (three dimensions), its annotation (up to 36
		/// characters) below it.
		/// </summary>
		private void LoadTabGroup(int numTG, string[] arrTGM)
		{
			arrGroupTabPage = new TabPage[numTG];
			arrGroupTabControl = new TabControl[numTG];
			arrArrTabPage = new TabPage[numTG][];
			arrArrDataGridView = new DataGridView[numTG][];
			arrArrTabXlabel = new Label[numTG][];
			arrArrTabZrotLabel = new VelleMex.RotatingLabel[numTG][];
			arrArrTabRTB = new RichTextBox[numTG][];
			for (int g = 0; g < numTG; g++)
			{
				arrGroupTabPage[g] = new TabPage(g < arrTGM.Length ? arrTGM[g] : Woerter.groupBox_Tables + " " + (g + 1));
				arrGroupTabControl[g] = new TabControl();
				arrGroupTabControl[g].Dock = DockStyle.Fill;
				arrGroupTabPage[g].Controls.Add(arrGroupTabControl[g]);
				arrArrTabPage[g] = new TabPage[tabPerGroup];
				arrArrDataGridView[g] = new DataGridView[tabPerGroup];
				arrArrTabXlabel[g] = new Label[tabPerGroup];
				arrArrTabZrotLabel[g] = new VelleMex.RotatingLabel[tabPerGroup];
				arrArrTabRTB[g] = new RichTextBox[tabPerGroup];
				for (int t = 0; t < tabPerGroup; t++)
				{
					DataGridView dgv = arrArrDataGridView[g][t] = new DataGridView();
					dgv.Dock = DockStyle.Fill;
					dgv.AllowUserToAddRows = false;
					dgv.AllowUserToDeleteRows = false;
					dgv.Tag = g * tabPerGroup + t;
					dgv.CellParsing += new DataGridViewCellParsingEventHandler(CellParsing);
					dgv.DataError += new DataGridViewDataErrorEventHandler(CellDataError);
					dgv.CellValueChanged += new DataGridViewCellEventHandler(CellValueChanged);
					dgv.CellEnter += new DataGridViewCellEventHandler(CellEnter);

					Label xl = arrArrTabXlabel[g][t] = new Label();
					xl.Dock = DockStyle.Top;
					xl.TextAlign = ContentAlignment.MiddleCenter;
					xl.Text = nameXlabels + (measureUnitX.Length > 0 ? " [" + measureUnitX + "]" : "");
					VelleMex.RotatingLabel zl = arrArrTabZrotLabel[g][t] = new VelleMex.RotatingLabel();
					zl.RotateAngle = 270;
					zl.NewText = nameZlabels + (measureUnitZ.Length > 0 ? " [" + measureUnitZ + "]" : "");
					zl.Location = new Point(2, 40);
					// the label measures its text on its parent's width: it lies on the page, over
					// the strip kept for it
					Panel zp = new Panel();
					zp.Dock = DockStyle.Left;
					zp.Width = 24;
					xl.Visible = zp.Visible = zl.Visible = dim == tTablesDim.ThreeDim;

					RichTextBox rtb = arrArrTabRTB[g][t] = new RichTextBox();
					rtb.Dock = DockStyle.Bottom;
					rtb.Height = 24;
					rtb.Multiline = false;
					rtb.MaxLength = 36;
					rtb.Tag = dgv.Tag;
					rtb.TextChanged += new EventHandler(RichTextBoxTablesDescri_TextChanged);

					TabPage tp = arrArrTabPage[g][t] = new TabPage(arrArrTabMemo[g][t]);
					tp.Controls.Add(dgv);
					tp.Controls.Add(xl);
					tp.Controls.Add(zp);
					tp.Controls.Add(rtb);
					tp.Controls.Add(zl);
					zl.BringToFront();
					arrGroupTabControl[g].TabPages.Add(tp);
				}
				this.TabPages.Add(arrGroupTabPage[g]);
			}
		}
		
		public void SetIcon(Icon ipic)
		{
			iconPic = ipic;
		}
		
		/// <summary>
		/// The link to the board of the serial port; taken again for each operation, as the
		/// port may have changed.
		/// </summary>
		public void SetLink(CommonSerial refS, BoardFamilyContainer refBFC)
		{
			link = new BPEhLink(refS, refBFC);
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
			// the M92 boards read and write their tables with their own commands, the others
			// with rtab and wtab
			tablesStyle = ts;
			bool m92 = ts == tTablesStyle.M92TripleDouble || ts == tTablesStyle.M92TripleSingle;
			readTableCommand = m92 ? readM92[0] : "rtab";
			writeTableCommand = m92 ? writeM92[0] : "wtab";
		}
		#endregion

		#region EVENTS RELATED
		protected virtual void OnTablesDataModified(TablesDataEventArgs tdEA)
		{			
			if (TablesData != null)
				TablesData(this, tdEA);
		}
		protected virtual void OnTablesCommand(TablesDataEventArgs tdEA)
		{			
			if (TablesCmd != null)
				TablesCmd(this, tdEA);
		}
		protected virtual void OnDeviceData(DeviceDataEventArgs ddEA)
		{
			if (DeviceData != null)
				DeviceData(this, ddEA);
		}
		protected virtual void OnTablesDescriptionModified(TablesDataEventArgs tdEA)
		{
			if (TablesData != null)
				TablesData(this, tdEA);
		}

		private void TableGroupSelector_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		
		private void TableGroupSelector_Selecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
		{
		}
		#endregion

		#region Parsing incoming data management
		/// <summary>
		/// An empty report, and no cell marked as differing.
		/// </summary>
		public void CheckInit()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(CheckInit));
				return;
			}
			deviceDataEventArgs.ResetCheck();
			deviceDataEventArgs.SetCheckReport("");
			foreach (DataGridView[] arrDgv in arrArrDataGridView)
				foreach (DataGridView dgv in arrDgv)
					foreach (DataGridViewRow row in dgv.Rows)
						foreach (DataGridViewCell cell in row.Cells)
						{
							cell.Style.BackColor = Color.Empty;
							cell.ToolTipText = "";
						}
		}
		
		public string GetCheckReport()
		{
			return deviceDataEventArgs.checkResultStr;
		}
		
		public void SetCheckReport(string str)
		{
			deviceDataEventArgs.SetCheckReport(str);
		}	
		
		/// <summary>
		/// Compares the board's value of the cell (its Tag) with cfrVal, the grid's: a difference
		/// goes to the report and marks the cell.
		/// </summary>
		public void CheckTableValue(int t, int posX, int posZ, int cfrVal)
		{
			DataGridView dgv = arrArrDataGridView[t / tabPerGroup][t % tabPerGroup];
			int val = (int)dgv[posX, posZ].Tag;
			if (val != cfrVal)
			{
				SetCheckReport(string.Format(Woerter.VerifyMessage_FoundErrorOn, arrArrTabMemo[t / tabPerGroup][t % tabPerGroup], posZ, dgv.Columns[posX].HeaderText, val, cfrVal));
				SetCellExternalValue(t, posZ, posX, val);
			}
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
		
		/// <summary>
		/// Every table numX columns by numZ rows of zeros, rs the width of the row headers.
		/// </summary>
		public void SetGridDim(int numX, int numZ, int rs)
		{
			xntab = numX;
			zntab = numZ;
			foreach (DataGridView[] arrDgv in arrArrDataGridView)
				foreach (DataGridView dgv in arrDgv)
				{
					dgv.ColumnCount = numX;
					dgv.RowCount = numZ;
					dgv.RowHeadersWidth = rs;
					foreach (DataGridViewColumn col in dgv.Columns)
						col.SortMode = DataGridViewColumnSortMode.NotSortable;
					foreach (DataGridViewRow row in dgv.Rows)
						foreach (DataGridViewCell cell in row.Cells)
							cell.Value = 0;
				}
		}
		#endregion
		
		#region LAYOUT CONTROL
		private void EditFormInit()
		{
		}	
		#endregion
		
		#region USER INTERACTIONS INPUT
		/// <summary>
		/// Loads the tables of a table file's text (Marshall's format): each begins with its
		/// CREATE TABLE line (Pattern.Table2Dim or Pattern.Table3Dim, as the layout), naming
		/// one of the device's tables. A text without tables, a table the device has not or a
		/// malformed one is refused with a FormatException.
		/// </summary>
		public void ParseTables(string str)
		{
			rr = new Regex(dim == tTablesDim.ThreeDim ? Pattern.Table3Dim : Pattern.Table2Dim);
			mmcc = rr.Matches(str);
			if (mmcc.Count == 0)
				throw new FormatException("no table of " + (int)dim + " dimensions");
			for (int i = 0; i < mmcc.Count; i++)
			{
				string name = mmcc[i].Groups[3].Value.Trim().Trim('\'');
				int g = -1;
				for (int j = 0; j < numTabGroup && g < 0; j++)
					if (Array.IndexOf(arrArrTabMemo[j], name) >= 0)
						g = j;
				if (g < 0)
					throw new FormatException("table '" + name + "': the device has no such table");
				int begin = mmcc[i].Index + mmcc[i].Length;
				string body = str.Substring(begin, (i + 1 < mmcc.Count ? mmcc[i + 1].Index : str.Length) - begin).Trim();
				string descri = "";
				if (body.StartsWith("ALTER"))
				{
					int end = body.IndexOf(arrSepLines[0]);
					Match m = Regex.Match(end < 0 ? body : body.Substring(0, end), Pattern.TableDescri);
					if (!m.Success)
						throw new FormatException("table '" + name + "': malformed annotation");
					descri = m.Groups[6].Value;
					body = end < 0 ? "" : body.Substring(end);
				}
				ParseTableSingle(Array.IndexOf(arrArrTabMemo[g], name), body, g, descri);
			}
		}

		/// <summary>
		/// The rows of one table, a line each of its values separated by commas. A table whose
		/// rows or columns are not the grid's, or holding a value that is not an integer, is
		/// refused whole.
		/// </summary>
		private void ParseTableSingle(int rSel, string str, int selGroup, string descri)
		{
			DataGridView dgv = arrArrDataGridView[selGroup][rSel];
			string name = arrArrTabMemo[selGroup][rSel];
			string[] arrLine = str.Split(arrSepLines, StringSplitOptions.RemoveEmptyEntries);
			if (arrLine.Length != dgv.RowCount)
				throw new FormatException("table '" + name + "': " + arrLine.Length + " rows, the device's has " + dgv.RowCount);
			int[,] val = new int[dgv.RowCount, dgv.ColumnCount];
			for (int z = 0; z < arrLine.Length; z++)
			{
				string[] arrVal = arrLine[z].Split(arrSepValues, StringSplitOptions.None);
				if (arrVal.Length != dgv.ColumnCount)
					throw new FormatException("table '" + name + "', row " + z + ": " + arrVal.Length + " values, the device's table has " + dgv.ColumnCount + " columns");
				for (int x = 0; x < arrVal.Length; x++)
					if (!int.TryParse(arrVal[x].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out val[z, x]))
						throw new FormatException("table '" + name + "', row " + z + ": \"" + arrVal[x] + "\" is not an integer");
			}
			for (int z = 0; z < arrLine.Length; z++)
				for (int x = 0; x < dgv.ColumnCount; x++)
					dgv[x, z].Value = val[z, x];
			arrArrTabRTB[selGroup][rSel].Text = descri;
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
		/// <summary>
		/// The text of a table file: every table, group by group (MarshallTable).
		/// </summary>
		public string Marshall()
		{
			System.Text.StringBuilder sbAll = new System.Text.StringBuilder();
			for (int t = 0; t < absoluteNumTab; t++)
				sbAll.Append(MarshallTable(t));
			return sbAll.ToString();
		}
		
		/// <summary>
		/// CREATE TABLE '<name>' and its columns (Table_idz_max for three dimensions), the
		/// annotation (MarshallTableDescri), then a line of values, separated by commas, per row.
		/// Lines end in CR LF.
		/// </summary>
		private string MarshallTable(int sel)
		{
			DataGridView dgv = arrArrDataGridView[sel / tabPerGroup][sel % tabPerGroup];
			sb2.Length = 0;
			sb2.Append("CREATE TABLE '" + arrArrTabMemo[sel / tabPerGroup][sel % tabPerGroup] + "' (idTable INTEGER,idEColonne INTEGER,"
				+ "Table_name TEXT(96)[NOT NULL] DEFAULT 'none',Table_descri TEXT NOT NULL DEFAULT 'none',Table_comment TEXT DEFAULT 'no comment',"
				+ "Table_size INT(10)[DEFAULT 0],Table_tension INT(35)[DEFAULT 0],Table_nb_dim TINYINT[DEFAULT 0],Table_idx_max INT(10)[DEFAULT 0],"
				+ "Table_idy_max INT(10)," + (dim == tTablesDim.ThreeDim ? "Table_idz_max INT(10)," : "") + "PRIMARY KEY (idTable ASC));" + arrSepLines[0]);
			sb2.Append(MarshallTableDescri(sel));
			for (int z = 0; z < dgv.RowCount; z++)
			{
				for (int x = 0; x < dgv.ColumnCount; x++)
					sb2.Append((x > 0 ? arrSepValues[0] : "") + Convert.ToString(dgv[x, z].Value, CultureInfo.InvariantCulture));
				sb2.Append(arrSepLines[0]);
			}
			return sb2.ToString();
		}
		
		/// <summary>
		/// ALTER TABLE '<name>' RENAME TO '<annotation>' (Pattern.TableDescri); nothing when the
		/// table has no annotation.
		/// </summary>
		private string MarshallTableDescri(int sel)
		{
			string descri = arrArrTabRTB[sel / tabPerGroup][sel % tabPerGroup].Text;
			if (descri.Length == 0)
				return "";
			return "ALTER TABLE '" + arrArrTabMemo[sel / tabPerGroup][sel % tabPerGroup] + "' RENAME TO '" + descri + "'" + arrSepLines[0];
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
		
		/// <summary>
		/// Every table over the X grid (columns) and the Z grid (rows), their values the headers.
		/// </summary>
		public void InitKnownGrid()
		{
			SetGridDim(arrGridX.Length, arrGridZ.Length, 60);
			for (int x = 0; x < arrGridX.Length; x++)
				SetColHeader(x, arrGridX[x].ToString(CultureInfo.InvariantCulture));
			for (int z = 0; z < arrGridZ.Length; z++)
				SetRowHeader(z, arrGridZ[z].ToString(CultureInfo.InvariantCulture));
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
			for (int t = 0; t < absoluteNumTab; t++)
				SetColHeader(t, col, val);
		}

		private void SetColHeader(int tabella, int col, string val)
		{		
			arrArrDataGridView[tabella / tabPerGroup][tabella % tabPerGroup].Columns[col].HeaderText = val;
		}
		
		private void SetRowHeader(int row, string val)
		{
			foreach (DataGridView[] arrDgv in arrArrDataGridView)
				foreach (DataGridView dgv in arrDgv)
					dgv.Rows[row].HeaderCell.Value = val;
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
			enteredRow = e.RowIndex;
			enteredCol = e.ColumnIndex;
		}
		
		/// <summary>
		/// A cell takes integers only: other text leaves it as it was.
		/// </summary>
		private void CellParsing(object sender, 
		                         System.Windows.Forms.DataGridViewCellParsingEventArgs e)
		{
			int val;
			e.ParsingApplied = true;
			if (e.Value != null && int.TryParse(e.Value.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out val))
				e.Value = val;
			else
				e.Value = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Value;
		}

		/// <summary>
		/// Text the grid cannot take as the cell's integer (Mono parses it itself, raising no
		/// CellParsing) leaves the cell as it was.
		/// </summary>
		private void CellDataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
		{
			((DataGridView)sender).CancelEdit();
		}

		/// <summary>
		/// A value the user gives (the cell in edit mode, unlike a value loaded or read) raises
		/// TablesData (CellModified) with the table's index.
		/// </summary>
		private void CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			DataGridView dgv = (DataGridView)sender;
			if (dgv.IsCurrentCellInEditMode)
			{
				tablesModifiedDataArgs.Set(tTablesStatus.CellModified, (int)dgv.Tag);
				OnTablesDataModified(tablesModifiedDataArgs);
			}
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
		
		/// <summary>
		/// Sends the line (the board's line delay after the previous one): the board's answer,
		/// which begins with the line. Any other answer (its syntax error) is refused with a
		/// FormatException; no answer in time throws BPECommTimeOutException.
		/// </summary>
		public string ReadAnsCmd(string str)
		{
			link.WaitDelay(properties.lineDelay);
			string ans = link.SendAndWaitAnsBPE(str, -1);
			if (ans == null)
				throw new BPECommTimeOutException(LanguageCenter.ApplicationResource.getString("StringBPECommTimeoutCheckCable"));
			if (!ans.StartsWith(str))
				throw new FormatException(str + ": " + ans);
			return ans;
		}
		
		public string ReadCommand3D(int t, int z, int x)
		{
			return null;
		}
		
		public string ReadCommandSingle2D(int group, int table, int z)
		{ 
			return null;
		}

		/// <summary>
		/// Row z of the table: "rtab 1,0", answered "rtab 1,0=<v0>,<v1>,..." (with the
		/// description's separators).
		/// </summary>
		public string ReadCommand2D(int group, int table, int z)
		{ 
			return readTableCommand + firstSep + arrArrTabNum[group][table] + secondSep + z + finalSep;
		}
		
		/// <summary>
		/// The value of column x in the answer to a row's read.
		/// </summary>
		public int ExtractEntry(string str, int t, int z, int x)
		{
			string[] arr = str.Substring(str.IndexOf(thirdSep) + thirdSep.Length).Split(new string[] { fourthSep }, StringSplitOptions.None);
			if (x >= arr.Length)
				throw new FormatException(str + ": no value in column " + x);
			return int.Parse(arr[x].Trim(), CultureInfo.InvariantCulture);
		}
		
		public int GetCellValueAndSelect(int t, int z, int x)
		{
			return Convert.ToInt32(arrArrDataGridView[t / tabPerGroup][t % tabPerGroup][x, z].Value, CultureInfo.InvariantCulture);
		}
		
		public void CheckValue(int t, int z, int x)
		{
			CheckTableValue(t, x, z, GetCellValueAndSelect(t, z, x));
		}
		
		/// <summary>
		/// The grid shows the value (on its own thread when called from another).
		/// </summary>
		public void SetCellValue(int t, int z, int x, int val)
		{
			DataGridView dgv = arrArrDataGridView[t / tabPerGroup][t % tabPerGroup];
			if (dgv.InvokeRequired)
				dgv.Invoke(new Action<int, int, int, int>(SetCellValue), t, z, x, val);
			else
				dgv[x, z].Value = val;
		}
		
		/// <summary>
		/// The board's value of the cell, kept for the check.
		/// </summary>
		public void SetCellTagValue(int t, int z, int x, int val)
		{
			arrArrDataGridView[t / tabPerGroup][t % tabPerGroup][x, z].Tag = val;
		}
		
		/// <summary>
		/// Marks the cell as differing from the board, whose value its tooltip tells.
		/// </summary>
		public void SetCellExternalValue(int t, int z, int x, int val)
		{
			DataGridView dgv = arrArrDataGridView[t / tabPerGroup][t % tabPerGroup];
			if (dgv.InvokeRequired)
			{
				dgv.Invoke(new Action<int, int, int, int>(SetCellExternalValue), t, z, x, val);
				return;
			}
			dgv[x, z].Style.BackColor = Color.LightSalmon;
			dgv[x, z].ToolTipText = val.ToString(CultureInfo.InvariantCulture);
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
			reportTotalPoints = num;
			reportCount = 0;
			ReportProgress(0);
		}
		
		private void ReportProgress()
		{
			reportCount++;
			ReportProgress(reportTotalPoints == 0 ? 100 : 100 * reportCount / reportTotalPoints);
		}
		
		/// <summary>
		/// DeviceData (ReportProgressTables) with the percentage done.
		/// </summary>
		private void ReportProgress(int p)
		{
			percentProgress = p;
			deviceDataEventArgs.selector = tDeviceDataSelector.ReportProgressTables;
			deviceDataEventArgs.percentProgress = percentProgress;
			OnDeviceData(deviceDataEventArgs);
		}

		/// <summary>
		/// With checkAlive on, the board's console must answer first.
		/// </summary>
		private void CheckIsReady()
		{
			if (checkAlive == tOnOff.On)
				link.CheckIsReady(properties.syntaxErrString, properties.lineDelay);
		}
		
		private void ShowCheckReport(tDeviceDataSelector checkType)
		{
			deviceDataEventArgs.selector = checkType;
			OnDeviceData(deviceDataEventArgs);
		}
		#endregion

		#region MAIN EVENTS INTERFACE
		/// <summary>
		/// Reads every table from the board into its grid.
		/// </summary>
		public void ReadTables()
		{
			ReadOrCheckAllTables(false);
		}
		
		/// <summary>
		/// Reads every table from the board and compares it with its grid: the differences go
		/// to the report (deviceDataEventArgs.checkResultStr, raised as ShowCheckTables) and are
		/// marked in the grids.
		/// </summary>
		public void CheckTables()
		{
			ReadOrCheckAllTables(true);
		}
		
		private void ReadOrCheckAllTables(bool check)
		{
			cancelOperation = false;
			CheckInit();
			CheckIsReady();
			ReportProgressInit(absoluteNumTab * zntab);
			for (int t = 0; t < absoluteNumTab && !cancelOperation; t++)
				ReadOrCheckSingleTableBody(t, check);
			if (check)
				ShowCheckReport(tDeviceDataSelector.ShowCheckTables);
		}

		private void ReadOrCheckTableSingle(bool check)
		{
		}
		
		/// <summary>
		/// The table shown, then read row by row (stopping at a cancel).
		/// </summary>
		private void ReadOrCheckSingleTableBody(int t, bool check)
		{
			TabControlSelectIndex(this, t / tabPerGroup);
			TabControlSelectIndex(arrGroupTabControl[t / tabPerGroup], t % tabPerGroup);
			for (int z = 0; z < zntab && !cancelOperation; z++)
			{
				string ans = ReadAnsCmd(ReadCommand2D(t / tabPerGroup, t % tabPerGroup, z));
				for (int x = 0; x < xntab; x++)
				{
					int val = ExtractEntry(ans, t, z, x);
					if (check)
					{
						SetCellTagValue(t, z, x, val);
						CheckValue(t, z, x);
					}
					else
						SetCellValue(t, z, x, val);
				}
				ReportProgress();
			}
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
		/// <summary>
		/// Sends the clear command, then waits waitTimePostClr.
		/// </summary>
		public void ClrTables(string str)
		{
			ReadAnsCmd(str);
			System.Threading.Thread.Sleep(waitTimePostClr);
		}
		
		private void ClrTablesGroupM93()
		{
		}
		#endregion

		#region Table write actions
		/// <summary>
		/// Writes the values val of row z (from column x): "wtab 1,0=<v0>,<v1>,...", which the
		/// board repeats; then waits waitTime and waitStore.
		/// </summary>
		private void WriteTableValStr(int t, int x, int z, string val, int waitTime, 
		                              int waitStore)
		{	
			ReadAnsCmd(writeTableCommand + firstSep + arrArrTabNum[t / tabPerGroup][t % tabPerGroup] + secondSep + z + thirdSep + val + finalSep);
			System.Threading.Thread.Sleep(waitTime + waitStore);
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
		
		/// <summary>
		/// Sends every table, then checks the board holds them (VerifiedOK).
		/// </summary>
		public void SendAllTablesAndCheck()
		{
			SendAllTables();
			if (!cancelOperation)
				VerifyAllTables();
		}

		/// <summary>
		/// Every table row by row, then the load command when the description gives one.
		/// </summary>
		private void SendAllTables()
		{
			cancelOperation = false;
			verifiedOK = false;
			CheckIsReady();
			ReportProgressInit(absoluteNumTab * zntab);
			for (int t = 0; t < absoluteNumTab && !cancelOperation; t++)
				SendTable(t, 0);
			if (loadTabCommand.Length > 0 && !cancelOperation)
			{
				ReadAnsCmd(loadTabCommand);
				System.Threading.Thread.Sleep(waitTimePostLoad);
			}
		}
		
		private void SendWtab2D(int group, int t, int z)
		{
			DataGridView dgv = arrArrDataGridView[group][t];
			string[] arrVal = new string[dgv.ColumnCount];
			for (int x = 0; x < arrVal.Length; x++)
				arrVal[x] = Convert.ToString(dgv[x, z].Value, CultureInfo.InvariantCulture);
			WriteTableValStr(group * tabPerGroup + t, 0, z, string.Join(fourthSep, arrVal), waitTimeTabWrite, 0);
		}

		private string ComputeAndShowCRCTab(int t)
		{
			return null;
		}
		
		public void SendTableM93(int t)
		{
		}
		
		/// <summary>
		/// The table's rows from resRow on: cleared first and ended after, with the
		/// description's commands ("ctab 1", "wend 1") when it gives them.
		/// </summary>
		public void SendTable(int t, int resRow)
		{			
			TabControlSelectIndex(this, t / tabPerGroup);
			TabControlSelectIndex(arrGroupTabControl[t / tabPerGroup], t % tabPerGroup);
			if (clrTabCommand.Length > 0 && resRow == 0)
				ClrTables(clrTabCommand + firstSep + arrArrTabNum[t / tabPerGroup][t % tabPerGroup] + finalSep);
			for (int z = resRow; z < zntab && !cancelOperation; z++)
			{
				SendWtab2D(t / tabPerGroup, t % tabPerGroup, z);
				ReportProgress();
			}
			if (endtabWrite.Length > 0 && !cancelOperation)
				ReadAnsCmd(endtabWrite + firstSep + arrArrTabNum[t / tabPerGroup][t % tabPerGroup] + finalSep);
		}
		
		private bool IsWriteSignificant(int table)
		{
			return true;
		}
		
		/// <summary>
		/// True when the check after the last send found the board holding every table.
		/// </summary>
		public bool VerifiedOK()
		{
			return verifiedOK;
		}
		
		public void VerifyAllTables()
		{
			CheckTables();
			verifiedOK = !cancelOperation && deviceDataEventArgs.GetCheckResult() == tCheckResult.Ok;
		}
		#endregion
		#endregion
		
		#region MAIN READ INTERFACE
		/// <summary>
		/// The operation Form1 asks (on the thread that runs it); CancelOperation stops the
		/// one running after the row in progress.
		/// </summary>
		public void FromForm1_DataReceived(object sender, DeviceDataEventArgs ddea)
		{
			switch (ddea.tableOperation)
			{
				case tBPEhTableOperation.Read:
					ReadTables();
					break;
				case tBPEhTableOperation.Send:
					SendAllTablesAndCheck();
					break;
				case tBPEhTableOperation.Check:
					CheckTables();
					break;
				case tBPEhTableOperation.CancelOperation:
					cancelOperation = true;
					break;
			}
		}

		#region PROCESSING
		private void TabControlSelectIndex(TabControl tabControl, int index)
		{
			if (tabControl.InvokeRequired)
			{
				if (myTabControlSelectIndexCallback == null)
					myTabControlSelectIndexCallback = new TabControlSelectTabDelegate(TabControlSelectIndex);
				tabControl.Invoke(myTabControlSelectIndexCallback, tabControl, index);
			}
			else
				tabControl.SelectedIndex = index;
		}
		#endregion
		
		#region Other events
		/// <summary>
		/// An annotation the user changes raises TablesData (DescriModified) with the table's
		/// index; one loaded from a file does not.
		/// </summary>
		private void RichTextBoxTablesDescri_TextChanged(object sender, System.EventArgs e)
		{
			RichTextBox rtb = (RichTextBox)sender;
			if (rtb.Modified)
			{
				descriDataArgs.Set(tTablesStatus.DescriModified, (int)rtb.Tag);
				OnTablesDescriptionModified(descriDataArgs);
			}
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
