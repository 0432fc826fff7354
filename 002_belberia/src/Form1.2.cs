namespace belberia
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.IO.Ports;
	using System.Management;
	using System.Resources;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Windows.Forms;

	/// <summary>
	/// BPE terminal main form
	/// </summary>
	/// <remarks>
	/// Version info on AssemblyInfo.cs
	/// </remarks>
	public partial class Form1 : Form, IMessageFilter
	{
		/// <summary>
		/// BDL 2.1 - constructor
		/// </summary>
		public Form1()
		{
			this.InitializeComponent();
			Application.AddMessageFilter(this);

			myVC = new VersionContainer();
			myVC.CheckGlobalizationNumberDecimalSeparator();
			myIniManager = new IniManager();
			mySettings = SettingsManager.Load();
			TerminalMain.AppSettings = mySettings;
			myNC = new NamesContainer(mySettings.savePath, mySettings.savePath, mySettings.lastUsername, mySettings.savePath, mySettings.logFolder, myVC);
			myNC.SetDefaultDir(mySettings.savePath);
			myNC.AddComputerToLogFilename(Environment.MachineName);
			SetProgramEnvironment();

			myUser = new User(myVC);
			mySC = new SessionContainer();
			myBFC = new BoardFamilyContainer();
			myFontC = new FontContainer(mySettings.fontString);
			myLP = new LineParser(";");
			myTextEditor = new TextEditor();
			myLogM = new LogManager();
			statusMessageLog = new LogManager();
			myConnectLog = new LogManager();
			myCommonSerial = new CommonSerial(myIniManager);
			myAuxFormIcon = new AuxFormIcon { formIcon = this.Icon };
			myConnectLink = new ConnectLink(myCommonSerial, myBFC);
			myGenInfoDue = new GeneralInfoDue(myCommonSerial);
			myHeaderDLDue = new HeaderDLDue(myCommonSerial);
			myBlackBoxInitDue = new BlackBoxInitDue(myCommonSerial, System.Globalization.CultureInfo.CurrentCulture);
			myPinManager = new PinManager();
			myGsmController = new GsmController(myCommonSerial, myPinManager);
			FromForm1DataGsmController += myGsmController.GsmController_DataReceived;
			fromForm1GsmState += myConnectLink.GsmState_DataReceived;
			fromForm1GsmStateToCommonSerial += myCommonSerial.StateGsm_Received;
			myGsmController.GsmControllerData += myGsmController_GsmControllerData;

			// The window comes back as it was closed; a location of (-1, -1) keeps the start position.
			this.StartPosition = mySettings.mainWindowStartPosition;
			this.Size = mySettings.mainWindowSize;
			if (mySettings.mainWindowLocation.X >= 0 && mySettings.mainWindowLocation.Y >= 0)
			{
				this.StartPosition = FormStartPosition.Manual;
				this.Location = mySettings.mainWindowLocation;
			}

			InitMainMenuIcons();
			LanguageInit();
			InitSerialPortDropDown();
			InitBoardFamilyDropDown();
			RetrievePhoneList();
			InitPhoneBookDropDown();
			TerminalInitGUI();
			GenInfoInit();
			RefreshTabPageDL();
			RefreshGsmButtons();
			InitRestGUI();
			RefreshOnTabControl1Selection(0, true);
			LocalizeStrings();
			isInitCompletedForm1 = true;
		}

		/// <summary>
		/// BDL 2.1 - do and do not
		/// </summary>
		private void DoAndDoNot()
		{
		}

		/// <summary>
		/// BDL 2.1 - message filter
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool PreFilterMessage(ref Message m)
		{
			// Every message goes on to its control.
			return false;
		}

		/// <summary>
		/// BDL 2.1 - report generic status message sent by the Terminal form
		/// </summary>
		public event TArrowEventHandler arrowOperationMessage;

		/// <summary>
		/// BDL 2.1 - report generic status message sent by the Terminal form
		/// </summary>
		protected void raise_arrowOperationMessage(object value0, TArrowEventArgs value1)
		{
			// The delegate is copied to a local first. A handler removed on another thread between
			// the null check and the call then cannot leave a null to invoke, and the local keeps
			// the subscriber list as it was at copy time.
			TArrowEventHandler arrowOperationMessageEvent = this.arrowOperationMessage;
			// With no subscriber the request is dropped silently; nothing is queued for later.
			if (arrowOperationMessageEvent != null)
			{
				// Handlers run one after another on the raising thread. If one throws, the later
				// ones are skipped and the exception reaches whoever called OnArrowOperation.
				arrowOperationMessageEvent(value0, value1);
			}
		}

		/// <summary>
		/// update ADO Board Family item menu - it is used to NET serialController - NOT USED IN THIS PROGRAM
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
		public event CommonSerialDataGsmConnectEventHandler FromForm1DataGsmController;

		/// <summary>
		/// update ADO Board Family item menu - it is used to NET serialController - NOT USED IN THIS PROGRAM
		/// </summary>
		protected void raise_FromForm1DataGsmController(object value0, CommonSerialDataEventArgs value1)
		{
			// Same copy-then-check pattern as raise_arrowOperationMessage. Without the local copy,
			// a concurrent unsubscribe could turn the checked field null before the call.
			CommonSerialDataGsmConnectEventHandler fromForm1DataGsmControllerEvent = this.FromForm1DataGsmController;
			if (fromForm1DataGsmControllerEvent != null)
			{
				// Runs synchronously on the caller's thread; there is no switch to the UI thread
				// here.
				fromForm1DataGsmControllerEvent(value0, value1);
			}
		}

		/// <summary>
		/// update ADO Board Family item menu - it is used to NET serialController - NOT USED IN THIS PROGRAM
		/// </summary>
		public event SendToSerialCancellationPendingEventHandler FromForm1ToTerminal;

		/// <summary>
		/// update ADO Board Family item menu - it is used to NET serialController - NOT USED IN THIS PROGRAM
		/// </summary>
		protected void raise_FromForm1ToTerminal(object value0, EventArgs value1)
		{
			// Local copy taken before the null test for the same reason as in the other raise
			// methods.
			SendToSerialCancellationPendingEventHandler fromForm1ToTerminalEvent = this.FromForm1ToTerminal;
			if (fromForm1ToTerminalEvent != null)
			{
				// The EventArgs instance is handed through unchanged, so every handler sees the
				// same object.
				fromForm1ToTerminalEvent(value0, value1);
			}
		}

		/// <summary>
		/// BDL 2.0 - report status message sent by this Main form
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
		public event StatusMessageEventHandler fromForm1StatusMessage;

		/// <summary>
		/// BDL 2.0 - report status message sent by this Main form
		/// </summary>
		protected void raise_fromForm1StatusMessage(object value0, StatusMessageEventArgs value1)
		{
			// Local copy guards against a handler being removed between the check and the call.
			StatusMessageEventHandler receiverEvent = this.fromForm1StatusMessage;
			if (receiverEvent != null)
			{
				// Status messages reach subscribers on whatever thread raised them; handlers that
				// update controls must marshal to the UI thread themselves.
				receiverEvent(value0, value1);
			}
		}

		/// <summary>
		/// BDL 2.0 - report status info about gsm functions
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
		public event GsmStateEventHandler fromForm1GsmState;

		/// <summary>
		/// BDL 2.0 - report status info about gsm functions
		/// </summary>
		protected void raise_fromForm1GsmState(object value0, GsmStateEventArgs value1)
		{
			// Copy first, then test, so the invoked list cannot become null in between.
			GsmStateEventHandler fromForm1GsmStateEvent = this.fromForm1GsmState;
			if (fromForm1GsmStateEvent != null)
			{
				// fromForm1GsmState and fromForm1GsmStateToCommonSerial share GsmStateEventHandler
				// but are separate events. A subscriber to one never receives what is raised on
				// the other.
				fromForm1GsmStateEvent(value0, value1);
			}
		}

		/// <summary>
		/// BDL 2.0 - report status info about gsm connection to the common serial
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
		public event GsmStateEventHandler fromForm1GsmStateToCommonSerial;

		/// <summary>
		/// BDL 2.0 - report status info about gsm connection to the common serial
		/// </summary>
		protected void raise_fromForm1GsmStateToCommonSerial(object value0, GsmStateEventArgs value1)
		{
			// Local copy taken before the null test, as in the other raise methods.
			GsmStateEventHandler fromForm1GsmStateToCommonSerialEvent = this.fromForm1GsmStateToCommonSerial;
			if (fromForm1GsmStateToCommonSerialEvent != null)
			{
				// Raised separately from fromForm1GsmState, so the common serial side only gets
				// the GSM states explicitly sent through this path.
				fromForm1GsmStateToCommonSerialEvent(value0, value1);
			}
		}

		/// <summary>
		/// BDL 2.0 - report changes on BPE status
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
		public event BPEhStatusEventHandler bpehStatusMessage;

		/// <summary>
		/// BDL 2.0 - report changes on BPE status
		/// </summary>
		protected void raise_bpehStatusMessage(object value0, BPEhStatusEventArgs value1)
		{
			// Copy first, then test, so a concurrent unsubscribe cannot null the delegate between
			// check and call.
			BPEhStatusEventHandler bpehStatusMessageEvent = this.bpehStatusMessage;
			if (bpehStatusMessageEvent != null)
			{
				// bpehStatusMessage, DeviceStatusData, ConfigStatusData and TablesStatusData all
				// use BPEhStatusEventHandler. Each is still its own subscriber list, so raising
				// one does not notify the others.
				bpehStatusMessageEvent(value0, value1);
			}
		}

		/// <summary>
		/// BDL 2.0 - update DeviceStatus page
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
		public event BPEhStatusEventHandler DeviceStatusData;

		/// <summary>
		/// BDL 2.0 - update DeviceStatus page
		/// </summary>
		protected void raise_DeviceStatusData(object value0, BPEhStatusEventArgs value1)
		{
			// Local copy taken before the null test, as in the other raise methods.
			BPEhStatusEventHandler deviceStatusDataEvent = this.DeviceStatusData;
			if (deviceStatusDataEvent != null)
			{
				// Handlers for the device page run on the raising thread and in subscription
				// order.
				deviceStatusDataEvent(value0, value1);
			}
		}

		/// <summary>
		/// BDL 2.0 - update ConfigStatus page
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
		public event BPEhStatusEventHandler ConfigStatusData;

		/// <summary>
		/// BDL 2.0 - update ConfigStatus page
		/// </summary>
		protected void raise_ConfigStatusData(object value0, BPEhStatusEventArgs value1)
		{
			// Copy first, then test, for the same reason as the other raise methods.
			BPEhStatusEventHandler configStatusDataEvent = this.ConfigStatusData;
			if (configStatusDataEvent != null)
			{
				// Only subscribers of ConfigStatusData are called; device and tables subscribers
				// are untouched.
				configStatusDataEvent(value0, value1);
			}
		}

		/// <summary>
		/// BDL 2.0 - update TablesStatus page
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
		public event BPEhStatusEventHandler TablesStatusData;

		/// <summary>
		/// BDL 2.0 - update TablesStatus page
		/// </summary>
		protected void raise_TablesStatusData(object value0, BPEhStatusEventArgs value1)
		{
			// Local copy guards against a handler being removed between the check and the call.
			BPEhStatusEventHandler tablesStatusDataEvent = this.TablesStatusData;
			if (tablesStatusDataEvent != null)
			{
				// Only subscribers of TablesStatusData are called here.
				tablesStatusDataEvent(value0, value1);
			}
		}

		/// <summary>
		/// BDL 2.1 - update Form1 BoardFamily properties (x500/x880 BPE only)
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
		public event BoardFamilyEventHandler fromForm1BoardFamily;

		/// <summary>
		/// BDL 2.1 - update Form1 BoardFamily properties (x500/x880 BPE only)
		/// </summary>
		protected void raise_fromForm1BoardFamily(object value0, BoardFamilyEventArgs value1)
		{
			// Copy first, then test, so the list invoked is the one seen at copy time.
			BoardFamilyEventHandler receiver = this.fromForm1BoardFamily;
			if (receiver != null)
			{
				// An exception thrown by a board family handler propagates out to the caller of
				// OnFromForm1BoardFamily and skips any later handlers.
				receiver(value0, value1);
			}
		}

		/// <summary>
		/// BDL 2.0 - generic wait system event
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA1303:Do not pass literals as localized parameters", MessageId = "belberia.TSys.ShowMessage(System.String)")]
		private void WaitTimer(int val) {
}

		/// <summary>
		/// Terminal Form1 Closing 
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2100:Review SQL queries for security vulnerabilities")]
		private void Form1Closing(FormClosingEventArgs fcea) {
			if (this.WindowState == FormWindowState.Normal)
			{
				mySettings.mainWindowSize = this.Size;
				mySettings.mainWindowLocation = this.Location;
			}
			SettingsManager.Save(mySettings);
		}

		/// <summary>
		/// Terminal close brutal stop
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void Form1CloseBrutalStop() {
}

		/// <summary>
		/// Wipe out obsolete status log files
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void WipeOutObsoleteStatusLogFiles() {
}

		/// <summary>
		/// ----------------- begin of inner communication event handlers -----------------
		/// </summary>
		protected virtual void OnFromForm1DataGsmControl(CommonSerialDataEventArgs csdEA)
		{
			// The form itself is always passed as sender, so a handler cannot tell which object
			// asked for the raise.
			this.raise_FromForm1DataGsmController(this, csdEA);
		}

		/// <summary>
		/// ----------------- begin of inner communication event handlers -----------------
		/// </summary>
		protected virtual void OnFromForm1GsmState(GsmStateEventArgs gsEA)
		{
			// Unlike OnArrowOperation, this does not switch to the UI thread; handlers run on
			// whichever thread called it.
			this.raise_fromForm1GsmState(this, gsEA);
		}

		/// <summary>
		/// ----------------- begin of inner communication event handlers -----------------
		/// </summary>
		protected virtual void OnFromForm1GsmStateToCommonSerial(GsmStateEventArgs gsEA)
		{
			// Takes the same GsmStateEventArgs type as OnFromForm1GsmState but raises the other
			// event, so the choice of method decides which subscribers are reached.
			this.raise_fromForm1GsmStateToCommonSerial(this, gsEA);
		}

		/// <summary>
		/// ----------------- begin of inner communication event handlers -----------------
		/// </summary>
		protected virtual void OnBPEhStatusChange(BPEhStatusEventArgs sEA)
		{
			// Runs on the caller's thread. Because the method is virtual, an override that skips
			// this call stops bpehStatusMessage from being raised at all.
			this.raise_bpehStatusMessage(this, sEA);
		}

		/// <summary>
		/// ------------------- on device change, needed by communication -----------------
		/// </summary>
		protected virtual void OnDeviceStatusChange(tBPEhDeviceStatus ds) {
}

		/// <summary>
		/// ------------------- on config change, needed by communication -----------------
		/// </summary>
		protected virtual void OnConfigStatusChange(tBPEhConfigStatus cs) {
}

		/// <summary>
		/// ------------------- on tables change, needed by communication -----------------
		/// </summary>
		protected virtual void OnTablesStatusChange(tBPEhTablesStatus ts) {
}

		/// <summary>
		/// BDL 2.0 - on send cancellation pending to a serial, needed by this
		/// </summary>
		protected virtual void OnFromForm1ToTerminalCancelSend(EventArgs ea)
		{
			// The given EventArgs is passed on as is, with the form as sender; no cancellation
			// state is held by the form itself.
			this.raise_FromForm1ToTerminal(this, ea);
		}

		/// <summary>
		/// ------------------- on board family change, needed by x500/x880 communication -----------------
		/// </summary>
		protected virtual void OnFromForm1BoardFamily(BoardFamilyEventArgs bfEA)
		{
			// Runs on the caller's thread, and an override that omits this call suppresses
			// fromForm1BoardFamily entirely.
			this.raise_fromForm1BoardFamily(this, bfEA);
		}

		/// <summary>
		/// ----------------- generic operation request from the Terminal form -----------------
		/// </summary>
		protected virtual void OnArrowOperation(TArrowEventArgs taEA)
		{
			// InvokeRequired is true only when the call comes from a thread other than the one
			// that owns the form's handle. Before the handle exists it reports false, so an early
			// call runs the handlers on the calling thread.
			if (this.InvokeRequired == true)
			{
				// The call re-enters this same method, so the second pass finds InvokeRequired
				// false and takes the raise branch. Handlers therefore run on the UI thread
				// whenever a handle exists.
				OnArrowOperationDelegate d = this.OnArrowOperation;
				// Invoke is synchronous: the calling thread blocks until the UI thread has run the
				// re-entered call. The UI thread must not be waiting on that thread at this point,
				// or both stop.
				this.Invoke(d, new object[] { taEA });
			}
			else
			{
				// Only this branch raises the event, and it is reached on the owning thread, so
				// subscribers may touch controls directly.
				this.raise_arrowOperationMessage(this, taEA);
			}
		}

		/// <summary>
		/// set safe value for gsm connection cliccing on "OK"
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void SetSafeGsmConnection(tGsmConnection val) {
			gsmConnectionMutex.WaitOne();
			gsmConnection = val;
			gsmConnectionMutex.ReleaseMutex();
		}

		/// <summary>
		/// helper method - toggle startEnable and stopEnable
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void GsmStartStopEnable([MarshalAs(UnmanagedType.U1)] bool startEnable, [MarshalAs(UnmanagedType.U1)] bool stopEnable) {
			gsmCallStartToolStripMenuItem.Enabled = startEnable;
			gsmCallStartToolStripDropDownButton.Enabled = startEnable;
			gsmCallStopToolStripMenuItem.Enabled = stopEnable;
			gsmCallStopToolStripButton.Enabled = stopEnable;
		}

		/// <summary>
		/// refresh Connection buttons availability
		/// </summary>
		private void RefreshGsmButtons() {
			// A call starts while none is up or on its way, and stops while it is up.
			GsmStartStopEnable(gsmConnection != tGsmConnection.Connecting && gsmConnection != tGsmConnection.Running && gsmConnection != tGsmConnection.Closing,
				gsmConnection == tGsmConnection.Running);
		}

		/// <summary>
		/// refresh visibility of Level related fields
		/// </summary>
		private void RefreshLevelVisible() {
			myVis.SetLevel(myUser.GetLevel());
			groupBoxConvertBDL.Visible = myVis.groupBoxConvertBDL;
			groupBoxHeaderOp.Visible = myVis.groupBoxHeaderOp;
			groupBoxGenInfo.Visible = myVis.groupBoxGenInfo;
			groupBoxClockDL.Visible = myVis.groupBoxClockDL;
			groupBoxResetDL.Visible = myVis.groupBoxResetDL;
			clockButtonRead.Visible = myVis.clockButtonRead;
			clockButtonSet.Visible = myVis.clockButtonSet;
			clockButtonSetAny.Visible = myVis.clockButtonSetAny;
			clockDateTimePicker.Visible = myVis.clockDateTimePicker;
		}

		/// <summary>
		/// refresh availability of Level related fields
		/// </summary>
		private void RefreshLevelEnable() {
			myEn.SetLevel(myUser.GetLevel());
			groupBoxConvertBDL.Enabled = myEn.groupBoxConvertBDL;
			clockButtonRead.Enabled = myEn.clockButtonRead;
			clockButtonSet.Enabled = myEn.clockButtonSet;
			clockButtonSetAny.Enabled = myEn.clockButtonSetAny;
			clockDateTimePicker.Enabled = myEn.clockDateTimePicker;
			RefreshAvailabilitiesDL();
		}

		/// <summary>
		/// refresh groupBoxDownload availability
		/// </summary>
		private void RefreshAvailabilitiesDL() {
			// The boxes that talk to the datalogger wait for a recognised one.
			bool dl = mySC.IsRecognisedDL();
			groupBoxHeaderOp.Enabled = myEn.groupBoxHeaderOp && dl;
			groupBoxGenInfo.Enabled = myEn.groupBoxGenInfo && dl;
			groupBoxClockDL.Enabled = myEn.groupBoxClockDL && dl;
			groupBoxResetDL.Enabled = myEn.groupBoxResetDL && dl;
		}

		/// <summary>
		/// refresh tabPageDownload availability
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void RefreshTabPageDL() {
			RefreshLevelVisible();
			RefreshLevelEnable();
		}

		/// <summary>
		/// progress bar securer value setting method needed by callback
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void StatusProgressBarSetValue(int val) {
		}

		/// <summary>
		/// search the PortControllerNET.dll
		/// </summary>
		private void LookForPortControllerNET() {
}

		/// <summary>
		/// helper method - exploring a folder
		/// </summary>
		private void ExploreFolder(string path) {
}

		/// <summary>
		/// helper method - execute batch on path
		/// </summary>
		private void Execute(string batchPath) {
}

		/// <summary>
		/// command console start
		/// </summary>
		private void ConsoleStart() {
}

		/// <summary>
		/// set program environment
		/// startTime and path read from INI file
		/// </summary>
		private void SetProgramEnvironment() {
			// The INI's startEnvironment first; the command-line argument ("-fromWB1", "-fromWB2") wins.
			myVC.SetStartEnv(myIniManager.GetValue(tIniKeys.startEnvironment));
			string[] args = Environment.GetCommandLineArgs();
			if (args.Length > 1)
			{
				myVC.SetStartEnv(args[1]);
			}
		}

		/// <summary>
		/// find out the program environment
		/// startTime, startupPath and initialPath values already present
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
		[ResourceExposure(ResourceScope.Process)]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsProgramEnvironmentBPEexternal() {
			return myVC.IsBPEexternal();
		}

		/// <summary>
		/// start remote display for watching logging
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void AddTextRemoteDisplay(string testo, tDisplayMode dmode) {
}

		/// <summary>
		/// enable/disable standard Form1 disabled controls
		/// </summary>
		private void RemoteDisplayDisEnableDiag([MarshalAs(UnmanagedType.U1)] bool en) {
        }

		/// <summary>
		/// remote display initializations
		/// </summary>
		private void RichTextDisplayInit() {
        }

		/// <summary>
		/// set label console connection color
		/// </summary>
		private void SetConnectionColor(Color color)
		{
		}

		/// <summary>
		/// parzialeToolStrip1 set position
		/// </summary>
		private void SetParzialeToolStrip1() {
        }

		/// <summary>
		/// terminal edit - refresh terminal edit
		/// </summary>
		private void TE_RefreshTerminalEdit(tStatusTerminalEdit statusTE) {
		}

		/// <summary>
		/// terminal edit - open dialog
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditOpenDialog() {
        }

		/// <summary>
		/// terminal edit - show working file
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditShowWorkingFile() {
		}

		/// <summary>
		/// terminal edit - shorten filepath
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private string ShortenFilepath(string path) {
			return null;
		}

		/// <summary>
		/// save the terminal edit 
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditSave() {
		}

		/// <summary>
		/// save as
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditSaveAsDialog() {
		}

		/// <summary>
		/// terminal edit - cancel terminal edit file
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditCancel() {
		}

		/// <summary>
		/// terminal edit - new terminal edit file
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditNew() {
		}

		/// <summary>
		/// terminal edit - close terminal edit file
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditClose() {
		}

		/// <summary>
		/// terminal edit - cut
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditCut() {
		}

		/// <summary>
		/// terminal edit - copy
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditCopy() {
		}

		/// <summary>
		/// terminal edit - paste
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditPaste() {
		}

		/// <summary>
		/// terminal edit - undo
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditUndo(object sender, EventArgs e) {
		}

		/// <summary>
		/// terminal edit - select all
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditSelectAll() {
		}

		/// <summary>
		/// enable/disable cut/copy/paste/undo on TerminalEdit GUI
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void RefreshCutCopyPasteUndo() {
		}

		/// <summary>
		/// enable/disable copy and paste on terminal display
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void RefreshCopyPasteFromTerminalDisplay() {
		}

		/// <summary>
		/// generic print character string
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void PrintFromString(string textToPrint) {
        }

		/// <summary>
		/// clear the txt
		/// </summary>
		private void UploadTxtClear() {
        }

		/// <summary>
		/// upload txt - send and check
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TxtSendAndCheckMultiple() {
		}

		/// <summary>
		/// refresh GUI - send or check
		/// </summary>
		private void SendOrCheckRefresh(tArrowOperation operation) {
		}

		/// <summary>
		/// upload txt - send or check do work
		/// </summary>
		private void SendOrCheck_DoWork(object sender, DoWorkEventArgs e) {
		}

		/// <summary>
		/// upload txt - send or check garbage collection to free the memory
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void SendOrCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
		}

		/// <summary>
		/// upload txt - send
		/// </summary>
		private void TxtSend() {
		}

		/// <summary>
		/// upload txt - check
		/// </summary>
		private void TxtCheck() {
		}

		/// <summary>
		/// upload txt - get tables list
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TxtGetTables() {
		}

		/// <summary>
		/// set dump path
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void SetDumpPathDialog() {
		}

		/// <summary>
		/// set folder for log
		/// </summary>
		private void SetLogFolderDialog() {
		}

		/// <summary>
		/// set language GUI
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void SetLingua(string lingua) {
		}

		/// <summary>
		/// save desired language to BELBERIASettings.xml
		/// </summary>
		private void SaveLingua(string lingua) {
		}

		/// <summary>
		/// init language dropdown menu
		/// </summary>
		private void InitLanguageDropDown() {
		}

		/// <summary>
		/// language menu select
		/// </summary>
		private void LanguageMenuCheck(string lang)
		{
           }

		/// <summary>
		/// init language selection
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
		private void LanguageInit() {
		}

		/// <summary>
		/// disable language menu
		/// </summary>
		private void LanguageMenuDisable()
		{
           }

		/// <summary>
		/// enable language selection menu
		/// </summary>
		private void LanguageMenuEnable(int sel)
		{
           }

		/// <summary>
		/// localize all strings in code
		/// </summary>
		private void LocalizeStrings() {
		}

		/// <summary>
		/// temporary inizializations for 1001 production
		/// </summary>
		private void provvisorioInitProduzione_parte1() {
		}

		/// <summary>
		/// start readFromBoardTree thread
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public void LoadBoardTree(string folder, [MarshalAs(UnmanagedType.U1)] bool isBPE) {
        }

		/// <summary>
		/// start readFromBoardInterfaceTree thread
		/// </summary>
		public void LoadBoardInterfaceTree() {
        }

		/// <summary>
		/// serialize interfaceTree to plain list
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public void InterfaceTreeToPlainList(string filepath) {
		}

		/// <summary>
		/// load board tree from xml file
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "childNonBPEtreeNodeObject")]
		[ResourceExposure(ResourceScope.Machine)]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "childBPEtreeNodeObject")]
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "tempTypeLevel")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "valueLevelAreaArray")]
		[ResourceConsumption(ResourceScope.Machine)]
		[SuppressMessage("MS.Security", "CA2100:Review SQL queries for security vulnerabilities")]
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "mylines")]
		public TreeNodeObject LoadTree(string filepath) {
			return null;
		}

		/// <summary>
		/// main menu - init icons
		/// </summary>
		private void InitMainMenuIcons() {
		}

		/// <summary>
		/// init serial port dropdown menu
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void InitSerialPortDropDown() {
		}

		/// <summary>
		/// select active port in serial port smenu
		/// </summary>
		private void SelectActivePort() {
		}

		/// <summary>
		/// select active port open in serial port smenu
		/// </summary>
		private void SelectActivePortOpen() {
		}

		/// <summary>
		/// init device dropdown menu
		/// </summary>
		private void InitDeviceDropDown() {
		}

		/// <summary>
		/// init interface tree dropdown menu
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void InitInterfaceTreeDropDown() {
		}

		/// <summary>
		/// add a subTree Device under Main Menu
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private ToolStripMenuItem AddDeviceTreeMenuItem(BoardInterfaceTree bit) {
			return null;
		}

		/// <summary>
		/// init board family dropdown menu
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void InitBoardFamilyDropDown() {
		}

		/// <summary>
		/// add a subTree Board under Main Menu
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[ResourceExposure(ResourceScope.None)]
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "valueLevelAreaArray")]
		[ResourceConsumption(ResourceScope.None)]
		private ToolStripMenuItem AddBoardTreeMenuItem(BoardPropertiesTree bpt) {
			return null;
		}

		/// <summary>
		/// retrieve phone numbers from BELBERIASettings.xml>phongroup/phonedescr
		/// </summary>
		private void RetrievePhoneList() {
			phoneList = PhoneBook.ReadPhoneList(System.IO.Path.Combine(Application.StartupPath, PhoneBook.fileName));
		}

		/// <summary>
		/// init phone book dropdown menu
		/// </summary>
		private void InitPhoneBookDropDown() {
			myPhoneBookDropDown = new ToolStripDropDown();
			gsmCallStartToolStripDropDownButton.DropDown = myPhoneBookDropDown;
			RefreshPhoneBookDropDown();
		}

		/// <summary>
		/// set number input
		/// </summary>
		private void SetCurrentPhoneNumber(string strNum, string strDescr) {
			phoneNum = strNum;
			phoneDescription = strDescr;
			myNC.SetGSMconnection(strNum, strDescr);
			gsmToolStripLabel.Text = strNum + " " + strDescr;
		}

		/// <summary>
		/// temporary modifica phone book
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void PhoneBookModify() {
			myPhoneBook = new PhoneBook(phoneList, phoneNum, System.IO.Path.Combine(Application.StartupPath, PhoneBook.fileName));
			try
			{
				if (myPhoneBook.ShowDialog(this) == DialogResult.OK)
				{
					phoneList = myPhoneBook.GetPhoneList();
					RefreshPhoneBookDropDown();
				}
			}
			catch (Exception ex)
			{
				statusMessage.Text = ex.Message;
			}
			myPhoneBook.Dispose();
		}

		/// <summary>
		/// refresh phone book items
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void RefreshPhoneBookDropDown() {
			// One item a number; the first becomes the current number while there is none.
			myPhoneBookDropDown.Items.Clear();
			foreach (string record in phoneList.Split(separatorRecord, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] fields = record.Split(separatorFields);
				ToolStripMenuItem item = new ToolStripMenuItem(fields[0] + "  " + (fields.Length > 1 ? fields[1] : ""));
				item.Tag = fields;
				item.Click += new EventHandler(phoneBookItem_Click);
				myPhoneBookDropDown.Items.Add(item);
				if (phoneNum == null)
					SetCurrentPhoneNumber(fields[0], fields.Length > 1 ? fields[1] : "");
			}
		}

		/// <summary>
		/// terminal GUI initialization
		/// </summary>
		private void TerminalInitGUI() {
		}

		/// <summary>
		/// init the rest part of the GUI
		/// </summary>
		private void InitRestGUI() {
		}

		/// <summary>
		/// hide bpeStatus panels, groupBox messages, device messages, cell parameters, cliente data entry, left pane connection to minimize the flashing
		/// </summary>
		private void HideGroupBoxCliente() {
		}

		/// <summary>
		/// refresh upload/download/connection controls
		/// </summary>
		/// <param name="tab">
		/// tab index starting from 0
		/// the terminal must be a BPE which implements talk thread to send and receive XMODEM blocks on physical serial port
		/// </param>
		/// <param name="enableChangeTab">enable/suppress subsequent tab changes on MainPanel</param>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void RefreshOnTabControl1Selection(int tab, [MarshalAs(UnmanagedType.U1)] bool enableChangeTab) {
		}

		/// <summary>
		/// "Refresh" button methods
		/// </summary>
		private void GenInfoButtonRefresh() {
			// Load once connected and not busy; Modify once loaded; Store while modifying, when the
			// lines and dates can be written.
			bool modify = genInfoStatus == tGenInfoStatus.genInfoStatusWaitingConfirm;
			genInfoLoadButton.Enabled = modify || genInfoStatus == tGenInfoStatus.genInfoStatusConnected || genInfoStatus == tGenInfoStatus.genInfoStatusDone;
			genInfoModifyButton.Enabled = genInfoStatus == tGenInfoStatus.genInfoStatusDone;
			genInfoStoreButton.Enabled = modify;
			foreach (TextBox box in genInfoTextBoxes)
				box.ReadOnly = !modify;
			genInfoDateTimePicker1.Enabled = modify;
			genInfoDateTimePicker2.Enabled = modify;
		}

		/// <summary>
		/// init GenInfo
		/// </summary>
		private void GenInfoInit() {
			LocalizeStringsGenInfo();
			GenInfoMask();
			GenInfoButtonRefresh();
		}

		/// <summary>
		/// help us not to forget to delete the hard coded strings in program
		/// </summary>
		private void LocalizeStringsGenInfo() {
			tabPageMachine.Text = "Machine";
			tabPageDatalogger.Text = Woerter.tabPage_Datalogger;
			genInfoLabel1.Text = Woerter.Connect_SN;
			genInfoLabel2.Text = "Firmware";
			genInfoLabel3.Text = "Machine";
			genInfoLabel4.Text = "Service";
			genInfoLabel5.Text = "Site";
			genInfoLabel6.Text = "Notes";
		}

		/// <summary>
		/// mask a DataLogger machine
		/// </summary>
		private void GenInfoMask() {
			// No machine shown: the lines emptied, the dates back to the epoch.
			arrGenInfo = new string[8];
			foreach (TextBox box in genInfoTextBoxes)
				box.Text = "";
			GenInfoDateTimeInit();
		}

		/// <summary>
		/// init genInfo Date & Time informations
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void GenInfoDateTimeInit() {
			// Lines 7 and 8 are seconds since epochWB1.
			try
			{
				genInfoDateTime1 = uint.Parse(arrGenInfo[6]);
				genInfoDateTime2 = uint.Parse(arrGenInfo[7]);
			}
			catch (Exception)
			{
				genInfoDateTime1 = 0u;
				genInfoDateTime2 = 0u;
			}
			genInfoDateTimePicker1.Value = BlackBoxInitDue.epochWB1.AddSeconds((uint)genInfoDateTime1);
			genInfoDateTimePicker2.Value = BlackBoxInitDue.epochWB1.AddSeconds((uint)genInfoDateTime2);
		}

		/// <summary>
		/// gen info - from connect
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void GenInfoFromConnect() {
			// The lines the login (or Load) read, shown.
			genInfoStatus = tGenInfoStatus.genInfoStatusConnected;
			try
			{
				if (myGenInfoDue.GetLoadCompleted())
				{
					for (int pos = 1; pos <= arrGenInfo.Length; pos++)
						arrGenInfo[pos - 1] = myGenInfoDue.LoadLine(pos);
					for (int i = 0; i < genInfoTextBoxes.Length; i++)
						genInfoTextBoxes[i].Text = arrGenInfo[i];
					GenInfoDateTimeInit();
					genInfoStatus = tGenInfoStatus.genInfoStatusDone;
				}
			}
			catch (Exception ex)
			{
				statusMessage.Text = ex.Message;
			}
			GenInfoButtonRefresh();
		}

		/// <summary>
		/// gen info - Load button start
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void GenInfoLoadStart() {
			genInfoStatus = tGenInfoStatus.genInfoStatusReceiving;
			GenInfoButtonRefresh();
			backgroundWorkerGILoad.RunWorkerAsync();
		}

		/// <summary>
		/// gen info - modify button start
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void GenInfoModifyStart() {
			genInfoStatus = tGenInfoStatus.genInfoStatusWaitingConfirm;
			GenInfoButtonRefresh();
		}

		/// <summary>
		/// gen info - store button start
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void GenInfoStoreStart() {
			for (int i = 0; i < genInfoTextBoxes.Length; i++)
				myGenInfoDue.StoreLine(i + 1, genInfoTextBoxes[i].Text);
			myGenInfoDue.StoreLine(7, ((uint)(genInfoDateTimePicker1.Value - BlackBoxInitDue.epochWB1).TotalSeconds).ToString());
			myGenInfoDue.StoreLine(8, ((uint)(genInfoDateTimePicker2.Value - BlackBoxInitDue.epochWB1).TotalSeconds).ToString());
			genInfoStatus = tGenInfoStatus.genInfoStatusReceiving;
			GenInfoButtonRefresh();
			backgroundWorkerGIStore.RunWorkerAsync();
		}

		/// <summary>
		/// set serial port dialog - dialog to change serial port parameters if allowed
		/// </summary>
		private void SetSerialDialog() {
		}

		/// <summary>
		/// show serial port on status bar
		/// </summary>
		public void ShowSerialPortOnStatusBar() {
		}

		/// <summary>
		/// show com port report
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public void ShowComPortReport() {
		}

		/// <summary>
		/// set text Board Family button
		/// </summary>
		private void BoardFamilyButtonSetText(string str) {
		}

		/// <summary>
		/// change board family setup
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void ChangeBoardFamily(string boardName) {
		}

		/// <summary>
		/// change serial port setup
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void ChangeSerialPort(string clickedItemText, [MarshalAs(UnmanagedType.U1)] bool gsmFromINI) {
		}

		/// <summary>
		/// change serial port setup
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void ChangeSerialPort(string strPortName) {
		}

		/// <summary>
		/// set serial port for or warn it to be busy
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void SetSerialPort(string portName, tPortStatusGsm portStatus, [MarshalAs(UnmanagedType.U1)] bool gsm_from_ini) {
		}

		/// <summary>
		/// reset connection DL method - after an unsuccessful connection
		/// </summary>
		private void ResetConnectionDL() {
			mySC.SetConnectedPeer(tPeer.Unknown);
			mySC.SetSerialNumber("");
			connectToolStripLabel.Text = "";
			genInfoStatus = tGenInfoStatus.genInfoStatusNotConnected;
			GenInfoMask();
			GenInfoButtonRefresh();
		}

		/// <summary>
		/// show info on console
		/// </summary>
		private void ShowConnectionInfo() {
			connectToolStripLabel.Text = mySC.GetStringConnectedPeer() + " " + Woerter.Connect_SN + mySC.GetSerialNumber();
			statusMessage.Text = Woerter.Connect_Authenticated + " " + connectToolStripLabel.Text;
		}

		/// <summary>
		/// start connecting DL
		/// </summary>
		private void ConnectStart() {
			// The login runs on the port chosen in the serial port menu.
			if (CommonSerial.serialPort == null)
			{
				statusMessage.Text = Woerter.DropDownButton_NoSerial;
				return;
			}
			try
			{
				myCommonSerial.Open();
			}
			catch (Exception ex)
			{
				statusMessage.Text = ex.Message;
				return;
			}
			myConnect = new Connect(myCommonSerial, myIniManager, null, mySC, myVC, myNC, myUser, myAuxFormIcon, myConnectLink, myGenInfoDue, myBFC, mySettings);
			if (myConnect.ShowDialog(this) == DialogResult.OK)
				CheckConnectionDatalogger();
			else
				ResetConnectionDL();
			myConnect.Dispose();
			RefreshTabPageDL();
		}

		/// <summary>
		/// check if fromDL-txtLogData is a valid PSTN connection; if it is and the other connection data match, success
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void CheckConnectionDatalogger() {
			if (mySC.IsRecognisedDL())
			{
				ShowConnectionInfo();
				GenInfoFromConnect();
			}
			else
			{
				ResetConnectionDL();
				statusMessage.Text = Woerter.Connect_UnrecognisedDatalogger;
			}
		}

		/// <summary>
		/// open close console
		/// </summary>
		private void TerminalToggleOpenClose() {
		}
	}
}
