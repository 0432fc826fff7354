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
			// The controls are created in the saved language (LanguageInit reports one this system lacks).
			mySettings = SettingsManager.Load();
			try
			{
				SetCulture(mySettings.language ?? "");
			}
			catch (System.Globalization.CultureNotFoundException)
			{
			}
			this.InitializeComponent();
			Application.AddMessageFilter(this);

			myVC = new VersionContainer();
			myVC.CheckGlobalizationNumberDecimalSeparator();
			myIniManager = new IniManager();
			TerminalMain.AppSettings = mySettings;
			myNC = new NamesContainer(mySettings.savePath, mySettings.savePath, mySettings.lastUsername, mySettings.savePath, mySettings.logFolder, myVC);
			// The user and log folders are made when missing; one that cannot be made is reported when used.
			try
			{
				System.IO.Directory.CreateDirectory(mySettings.savePath);
				System.IO.Directory.CreateDirectory(mySettings.logFolder);
			}
			catch (Exception)
			{
			}
			myNC.SetDefaultDir(mySettings.savePath);
			myNC.AddComputerToLogFilename(Environment.MachineName);
			SetProgramEnvironment();
			LicenseInit();

			myUser = new User(myVC);
			mySC = new SessionContainer();
			myBFC = new BoardFamilyContainer();
			myFontC = new FontContainer(mySettings.fontString);
			myLP = new LineParser(";");
			myTextEditor = new TextEditor();
			myLogM = new LogManager();
			statusMessageLog = new LogManager();
			myConnectLog = new LogManager();
			mySPMG = new SerialPortMgmt(myIniManager.GetValue(tIniKeys.piReservedSerialPort));
			myCommonSerial = new CommonSerial(myIniManager);
			myNC.SetCompositeName(tNames.cfSavePathDLdump, mySettings.savePathDLdump);
			if (myIniManager.GetValue(tIniKeys.rtfBufferDim) != null)
				mySettings.RtfDisplayBufferMaxLength = Convert.ToInt32(myIniManager.GetValue(tIniKeys.rtfBufferDim));
			myTerminal = new Terminal(myCommonSerial, myLP);
			rtDisplay = new TerminalDisplay();
			terminalComm = new ProducerConsumer();
			terminalComm.DisplayAddAndProcess = TerminalDisplayAddAndProcess;
			terminalComm.DisplayReduceBuffer = TerminalDisplayReduceBuffer;
			terminalComm.StartThreads();
			byteScan = new ByteScan();
			IoSettings.PathDump = mySettings.savePathDLdump + System.IO.Path.DirectorySeparatorChar;
			myBlackBoxDumpMachineDue = new BlackBoxDumpMachineDue(myCommonSerial, mySC, myNC);
			myRemoteMonitor = new RemoteMonitor(myCommonSerial, mySC, myNC, myVC);
			myCloneEE = new CloneEE(myCommonSerial, myBFC);
			myBootloader = new Bootloader(myCommonSerial, myBFC, myVC, myNC);
			DataloggerToolsInitGUI();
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
			LoadBoardInterfaceTree();
			InitDeviceDropDown();
			RetrievePhoneList();
			InitPhoneBookDropDown();
			TerminalInitGUI();
			GenInfoInit();
			RefreshTabPageDL();
			RefreshGsmButtons();
			InitRestGUI();
			RefreshOnTabControl1Selection(0, true);
			LocalizeStrings();
			InitializeProduction();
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
			myCommonSerial.CommonSerialDataTerminal -= CommonSerial_DataTerminal;
			terminalComm.StopThreads();
			myCommonSerial.ReleaseSerialPort();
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
			bpehDeviceStatus = ds;
			if (bpehStatusEventArgs == null)
				bpehStatusEventArgs = new BPEhStatusEventArgs();
			bpehStatusEventArgs.deviceStatus = ds;
			raise_DeviceStatusData(this, bpehStatusEventArgs);
}

		/// <summary>
		/// ------------------- on config change, needed by communication -----------------
		/// </summary>
		protected virtual void OnConfigStatusChange(tBPEhConfigStatus cs) {
			bpehConfigStatus = cs;
			if (bpehStatusEventArgs == null)
				bpehStatusEventArgs = new BPEhStatusEventArgs();
			bpehStatusEventArgs.configStatus = cs;
			raise_ConfigStatusData(this, bpehStatusEventArgs);
}

		/// <summary>
		/// ------------------- on tables change, needed by communication -----------------
		/// </summary>
		protected virtual void OnTablesStatusChange(tBPEhTablesStatus ts) {
			bpehTablesStatus = ts;
			if (bpehStatusEventArgs == null)
				bpehStatusEventArgs = new BPEhStatusEventArgs();
			bpehStatusEventArgs.tablesStatus = ts;
			raise_TablesStatusData(this, bpehStatusEventArgs);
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
			groupBoxDump.Visible = myVis.groupBoxDump;
			groupBoxMonitor.Visible = myVis.groupBoxMonitor;
			remoteDisplayToolStripButton.Visible = remoteDisplayToolStripMenuItem.Visible = myVis.remoteDisplay;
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
			groupBoxDump.Enabled = myEn.groupBoxDump;
			groupBoxMonitor.Enabled = myEn.groupBoxMonitor;
			remoteDisplayToolStripButton.Enabled = remoteDisplayToolStripMenuItem.Enabled = myEn.remoteDisplay;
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
			// ToolStripProgressBar.Value throws outside 0..100, so the value is clamped first.
			if (val > 100)
				val = 100;
			if (val < 0)
				val = 0;
			// The bar has no Invoke of its own, so its hosted control supplies the UI thread.
			if (StatusProgressBar.Control.InvokeRequired)
				StatusProgressBar.Control.Invoke(myStatusProgressBarSetValueCallback, new object[] { val });
			else
				StatusProgressBar.Value = val;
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
			// Windows' explorer; here the desktop's opener, xdg-open. Where there is none, the status bar says so.
			try
			{
				bool unix = Environment.OSVersion.Platform == PlatformID.Unix;
				ProcessStartInfo psi = new ProcessStartInfo(unix ? "xdg-open" : "explorer.exe", "\"" + (unix ? path.Replace('\\', '/') : path) + "\"");
				psi.UseShellExecute = false;
				Process.Start(psi);
			}
			catch (Exception ex)
			{
				statusMessage.Text = path + ": " + ex.Message;
			}
		}

		/// <summary>
		/// helper method - execute batch on path
		/// </summary>
		private void Execute(string batchPath) {
			try
			{
				ProcessStartInfo psi = new ProcessStartInfo(batchPath);
				psi.UseShellExecute = false;
				psi.WorkingDirectory = System.IO.Directory.Exists(CostantData.HomePath) ? CostantData.HomePath : Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
				Process.Start(psi);
			}
			catch (Exception ex)
			{
				statusMessage.Text = batchPath + ": " + ex.Message;
			}
		}

		/// <summary>
		/// command console start
		/// </summary>
		private void ConsoleStart() {
			// cmd.exe on Windows; here the desktop's terminal.
			Execute(Environment.OSVersion.Platform == PlatformID.Unix ? "x-terminal-emulator" : "cmd.exe");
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
			if (rdTextBox1.InvokeRequired)
			{
				rdTextBox1.BeginInvoke(new Action<string, tDisplayMode>(AddTextRemoteDisplay), testo, dmode);
				return;
			}
			try
			{
				// The board's display has two lines: each line received pushes the older one up.
				// The close marker carries no line.
				if (testo == null)
					return;
				string[] lines = rdTextBox1.Lines;
				rdTextBox1.Lines = new string[] { lines.Length > 0 ? lines[lines.Length - 1] : "", testo };
			}
			catch (Exception ex)
			{
				SetStatusMessage(ex.Message, tStatusMessageWarningLevel.Alarm);
			}
		}

		/// <summary>
		/// enable/disable standard Form1 disabled controls
		/// </summary>
		private void RemoteDisplayDisEnableDiag([MarshalAs(UnmanagedType.U1)] bool en) {
			if (InvokeRequired)
			{
				Invoke(myRemoteDisplayDisEnableDiagCallback, new object[] { en });
				return;
			}
			// The display's keys work while it is open; the terminal, which shares its port, does not.
			rdSelButton.Enabled = rdPlusButton.Enabled = rdMinusButton.Enabled = rdEnterButton.Enabled = rdDiagButton.Enabled = en;
			terminalOpenToolStripButton.Enabled = terminalOpenToolStripMenuItem.Enabled = !en;
		}

		/// <summary>
		/// remote display initializations
		/// </summary>
		private void RichTextDisplayInit() {
			richTextBoxTerminalDisplay.Rtf = rtDisplay.InitRTF() + "}";
			rtDisplay.HistoryReset();
			terminalComm.InitDisplayBuffer("");
			terminalAtLineStart = true;
			terminalParPending = 0;
        }

		/// <summary>
		/// set label console connection color
		/// </summary>
		private void SetConnectionColor(Color color)
		{
			if (toolStripSerialTerm.InvokeRequired)
				toolStripSerialTerm.Invoke(mySetConnectionColorCallback, new object[] { color });
			else
				connectToolStripLabel.BackColor = color;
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
			myTextEditor.SetStatusTE(statusTE);
			bool on = statusTE != tStatusTerminalEdit.Off && statusTE != tStatusTerminalEdit.Disabled;
			richTextBoxTerminalEdit.Enabled = on;
			newToolStripButton.Enabled = newToolStripMenuItem.Enabled = statusTE != tStatusTerminalEdit.Disabled;
			openToolStripButton.Enabled = openToolStripMenuItem.Enabled = statusTE != tStatusTerminalEdit.Disabled;
			saveToolStripButton.Enabled = saveToolStripMenuItem.Enabled = statusTE == tStatusTerminalEdit.Modified;
			saveAsToolStripButton.Enabled = saveAsToolStripMenuItem.Enabled = on;
			printToolStripButton.Enabled = printToolStripMenuItem.Enabled = on;
			closeToolStripButton.Enabled = closeToolStripMenuItem.Enabled = on;
			cancelToolStripButton.Enabled = statusTE == tStatusTerminalEdit.Modified;
			RefreshCutCopyPasteUndo();
		}

		/// <summary>
		/// terminal edit - open dialog
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditOpenDialog() {
			openFileDialogEdit.InitialDirectory = mySettings.lastTxtDialogFolder;
			if (openFileDialogEdit.ShowDialog(this) == DialogResult.OK)
				TerminalEditOpen(openFileDialogEdit.FileName);
        }

		/// <summary>
		/// terminal edit - show working file
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditShowWorkingFile() {
			textBoxWorkFile.Text = ShortenFilepath(myTextEditor.GetLastWorkingFile());
		}

		/// <summary>
		/// terminal edit - shorten filepath
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private string ShortenFilepath(string path) {
			// Long paths keep their root and their end: "C:\\...\\dir\\file.txt".
			const int maxLen = 60;
			if (path == null || path.Length <= maxLen)
				return path ?? "";
			string root = System.IO.Path.GetPathRoot(path);
			return root + "..." + path.Substring(path.Length - (maxLen - root.Length - 3));
		}

		/// <summary>
		/// save the terminal edit 
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditSave() {
			string file = myTextEditor.GetLastWorkingFile();
			if (file == null)
			{
				TerminalEditSaveAsDialog();
				return;
			}
			try
			{
				System.IO.File.WriteAllText(file, string.Join(Environment.NewLine, richTextBoxTerminalEdit.Lines), System.Text.Encoding.Default);
			}
			catch (Exception ex)
			{
				SetStatusMessage(ex.Message, tStatusMessageWarningLevel.Alarm);
				return;
			}
			myTextEditor.SetLastSavedFile(file);
			TE_RefreshTerminalEdit(tStatusTerminalEdit.Saved);
		}

		/// <summary>
		/// save as
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditSaveAsDialog() {
			saveFileDialogEdit.InitialDirectory = mySettings.lastTxtDialogFolder;
			saveFileDialogEdit.FileName = System.IO.Path.GetFileName(myTextEditor.GetLastWorkingFile() ?? "");
			if (saveFileDialogEdit.ShowDialog(this) != DialogResult.OK)
				return;
			myTextEditor.SetLastWorkingFile(saveFileDialogEdit.FileName);
			mySettings.lastTxtDialogFolder = System.IO.Path.GetDirectoryName(saveFileDialogEdit.FileName);
			TerminalEditShowWorkingFile();
			TerminalEditSave();
		}

		/// <summary>
		/// terminal edit - cancel terminal edit file
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditCancel() {
			// The changes go: the working file is read again, a new text is emptied.
			if (myTextEditor.GetLastWorkingFile() != null)
				TerminalEditOpen(myTextEditor.GetLastWorkingFile());
			else
				TerminalEditNew();
		}

		/// <summary>
		/// terminal edit - new terminal edit file
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditNew() {
			richTextBoxTerminalEdit.Clear();
			myTextEditor.SetLastWorkingFile(null);
			TerminalEditShowWorkingFile();
			TE_RefreshTerminalEdit(tStatusTerminalEdit.Blank);
		}

		/// <summary>
		/// terminal edit - close terminal edit file
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditClose() {
			myTextEditor.SetStatusTE(tStatusTerminalEdit.Off);
			richTextBoxTerminalEdit.Clear();
			myTextEditor.SetLastWorkingFile(null);
			TerminalEditShowWorkingFile();
			TE_RefreshTerminalEdit(tStatusTerminalEdit.Off);
		}

		/// <summary>
		/// terminal edit - cut
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditCut() {
			richTextBoxTerminalEdit.Cut();
			RefreshCutCopyPasteUndo();
		}

		/// <summary>
		/// terminal edit - copy
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditCopy() {
			// From the terminal display when text is selected there, else from the editor.
			if (richTextBoxTerminalDisplay.SelectionLength > 0 && !richTextBoxTerminalEdit.Focused)
				richTextBoxTerminalDisplay.Copy();
			else
				richTextBoxTerminalEdit.Copy();
			RefreshCutCopyPasteUndo();
		}

		/// <summary>
		/// terminal edit - paste
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditPaste() {
			richTextBoxTerminalEdit.Paste(DataFormats.GetFormat(DataFormats.Text));
			RefreshCutCopyPasteUndo();
		}

		/// <summary>
		/// terminal edit - undo
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditUndo(object sender, EventArgs e) {
			richTextBoxTerminalEdit.Undo();
			RefreshCutCopyPasteUndo();
		}

		/// <summary>
		/// terminal edit - select all
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TerminalEditSelectAll() {
			richTextBoxTerminalEdit.SelectAll();
			RefreshCutCopyPasteUndo();
		}

		/// <summary>
		/// enable/disable cut/copy/paste/undo on TerminalEdit GUI
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void RefreshCutCopyPasteUndo() {
			bool on = richTextBoxTerminalEdit.Enabled;
			bool selected = richTextBoxTerminalEdit.SelectionLength > 0;
			cutToolStripButton.Enabled = cutToolStripMenuItem.Enabled = on && selected;
			undoToolStripMenuItem.Enabled = on && richTextBoxTerminalEdit.CanUndo;
			selectAllToolStripMenuItem.Enabled = on;
			bool text = false;
			try
			{
				text = Clipboard.ContainsText();
			}
			catch (Exception)
			{
			}
			pasteToolStripButton.Enabled = pasteToolStripMenuItem.Enabled = on && text;
			RefreshCopyPasteFromTerminalDisplay();
		}

		/// <summary>
		/// enable/disable copy and paste on terminal display
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void RefreshCopyPasteFromTerminalDisplay() {
			copyToolStripButton.Enabled = copyToolStripMenuItem.Enabled =
				richTextBoxTerminalDisplay.SelectionLength > 0 || (richTextBoxTerminalEdit.Enabled && richTextBoxTerminalEdit.SelectionLength > 0);
		}

		/// <summary>
		/// generic print character string
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void PrintFromString(string textToPrint) {
			streamToPrint = new System.IO.StringReader(textToPrint);
			printFont = richTextBoxTerminalEdit.Font;
			printDialog1.Document = printDocument1;
			try
			{
				if (printDialog1.ShowDialog(this) == DialogResult.OK)
					printDocument1.Print();
			}
			catch (Exception ex)
			{
				SetStatusMessage(ex.Message, tStatusMessageWarningLevel.Alarm);
			}
			finally
			{
				streamToPrint.Close();
			}
        }

		/// <summary>
		/// clear the txt
		/// </summary>
		private void UploadTxtClear() {
			cancelTArrowMultiple = false;
			myBkgwArgs = null;
			termArrowEventArgs = null;
			StatusProgressBarSetValue(0);
			SendOrCheckRefresh(tArrowOperation.Idle);
        }

		/// <summary>
		/// upload txt - send and check
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TxtSendAndCheckMultiple() {
			SendOrCheckStart(tArrowOperation.SendAndVerify, richTextBoxTerminalEdit.Text);
		}

		/// <summary>
		/// refresh GUI - send or check
		/// </summary>
		private void SendOrCheckRefresh(tArrowOperation operation) {
			bool running = operation == tArrowOperation.Send || operation == tArrowOperation.Verify
				|| operation == tArrowOperation.SendAndVerify || operation == tArrowOperation.ReadTables;
			bool ready = !running && operation != tArrowOperation.Disabled && terminalOpenToolStripButton.Checked;
			buttonTEsend.Enabled = toolStripMenuItemTxtSend.Enabled = ready;
			buttonTEcheck.Enabled = toolStripMenuItemTxtCheck.Enabled = ready;
			buttonTEgetTables.Enabled = toolStripMenuItemTxtGetTables.Enabled = ready;
			buttonTEcancel.Enabled = toolStripMenuCancelTxtOp.Enabled = running;
			checkBoxTEcheck.Enabled = !running;
			terminalOpenToolStripButton.Enabled = terminalOpenToolStripMenuItem.Enabled = !running;
		}

		/// <summary>
		/// upload txt - send or check do work
		/// </summary>
		private void SendOrCheck_DoWork(object sender, DoWorkEventArgs e) {
			BkgwArgs args = (BkgwArgs)e.Argument;
			string readParTermination = myBFC.currentBoard != null ? myBFC.currentBoard.readParTermination : "=";
			tArrowOperation operation = termArrowEventArgs.operation;
			// Send and verify: the check follows a send without errors, unless cancelled meanwhile.
			TArrowEventArgs res = myTerminal.Run(operation == tArrowOperation.SendAndVerify ? tArrowOperation.Send : operation, args, readParTermination);
			if (operation == tArrowOperation.SendAndVerify && res.operation == tArrowOperation.Send && res.errors == 0 && !cancelTArrowMultiple)
				res = myTerminal.Run(tArrowOperation.Verify, args, readParTermination);
			e.Result = res;
		}

		/// <summary>
		/// upload txt - send or check garbage collection to free the memory
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void SendOrCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			TArrowEventArgs res = e.Error == null ? (TArrowEventArgs)e.Result : null;
			if (res == null)
				SetStatusMessage(e.Error.Message, tStatusMessageWarningLevel.Alarm);
			else if (res.operation >= tArrowOperation.AbortedSend || res.errors > 0)
				SetStatusMessage(res.message, tStatusMessageWarningLevel.Alarm);
			else if (res.operation == tArrowOperation.ReadTables)
			{
				TerminalEditNew();
				richTextBoxTerminalEdit.Text = res.text;
				SetStatusMessage(res.message + " (" + res.count + ")", tStatusMessageWarningLevel.CompletedOK);
			}
			else
				SetStatusMessage(res.count + " " + Woerter.VerifyMessage_Assignements + textBoxWorkFile.Text, tStatusMessageWarningLevel.CompletedOK);
			UploadTxtClear();
			GC.Collect();
		}

		/// <summary>
		/// upload txt - send
		/// </summary>
		private void TxtSend() {
			SendOrCheckStart(tArrowOperation.Send, richTextBoxTerminalEdit.Text);
		}

		/// <summary>
		/// upload txt - check
		/// </summary>
		private void TxtCheck() {
			SendOrCheckStart(tArrowOperation.Verify, richTextBoxTerminalEdit.Text);
		}

		/// <summary>
		/// upload txt - get tables list
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void TxtGetTables() {
			SendOrCheckStart(tArrowOperation.ReadTables, myTerminal.GetTablesCommand());
		}

		/// <summary>
		/// set dump path
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void SetDumpPathDialog() {
			try
			{
				myfolderBrowserDialog.Description = Woerter.TS_Menu_SetFolderDLDump;
				myfolderBrowserDialog.SelectedPath = mySettings.savePathDLdump;
				if (myfolderBrowserDialog.ShowDialog(this) != DialogResult.OK)
					return;
				mySettings.savePathDLdump = myfolderBrowserDialog.SelectedPath;
				myNC.SetCompositeName(tNames.cfSavePathDLdump, mySettings.savePathDLdump);
				IoSettings.PathDump = mySettings.savePathDLdump + System.IO.Path.DirectorySeparatorChar;
			}
			catch (Exception ex)
			{
				statusMessage.Text = ex.Message;
			}
		}

		/// <summary>
		/// set folder for log
		/// </summary>
		private void SetLogFolderDialog() {
			myfolderBrowserDialog.Description = Woerter.TS_Menu_SetLogFolder;
			myfolderBrowserDialog.SelectedPath = mySettings.logFolder;
			if (myfolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
				mySettings.logFolder = myfolderBrowserDialog.SelectedPath;
		}

		/// <summary>
		/// set language GUI
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void SetLingua(string lingua) {
			// "" is the neutral culture; a culture without resources of its own gets the neutral texts.
			try
			{
				SetCulture(lingua);
			}
			catch (Exception ex)
			{
				statusMessage.Text = lingua + ": " + ex.Message;
				return;
			}
			LocalizeStrings();
			LanguageMenuCheck(lingua);
		}

		/// <summary>
		/// set the culture of the texts
		/// </summary>
		private void SetCulture(string lingua) {
			System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(lingua);
			System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
			Woerter.Culture = ci;
			myCI = ci;
		}

		/// <summary>
		/// save desired language to BELBERIASettings.xml
		/// </summary>
		private void SaveLingua(string lingua) {
			mySettings.language = lingua;
			SettingsManager.Save(mySettings);
		}

		/// <summary>
		/// init language dropdown menu
		/// </summary>
		private void InitLanguageDropDown() {
			myLangDropDown = new ToolStripDropDownMenu();
			arrLangtems = new ToolStripItem[numActiveLang];
			int k = 0;
			for (int i = 0; i < availableCultures.Length; i++)
			{
				if (!enabledCultures[i])
					continue;
				arrLangtems[k] = new ToolStripMenuItem(availableCultures[i] == "" ? Woerter.TS_Menu_English : new System.Globalization.CultureInfo(availableCultures[i]).NativeName);
				arrLangtems[k].Tag = availableCultures[i];
				arrLangtems[k].Click += languageToolStripMenuItem_Click;
				k++;
			}
			myLangDropDown.Items.AddRange(arrLangtems);
			toolStripDropDownButtonLang.DropDown = myLangDropDown;
		}

		/// <summary>
		/// language menu select
		/// </summary>
		private void LanguageMenuCheck(string lang)
		{
			foreach (ToolStripMenuItem item in setLanguageToolStripMenuItem.DropDownItems)
				item.Checked = (string)item.Tag == lang;
			foreach (ToolStripMenuItem item in arrLangtems)
				item.Checked = (string)item.Tag == lang;
			toolStripDropDownButtonLang.Text = lang == "" ? "en" : lang;
		}

		/// <summary>
		/// init language selection
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
		private void LanguageInit() {
			// A culture is offered when this system knows it.
			numActiveLang = 0;
			for (int i = 0; i < availableCultures.Length; i++)
			{
				try
				{
					new System.Globalization.CultureInfo(availableCultures[i]);
					enabledCultures[i] = true;
					numActiveLang++;
				}
				catch (Exception)
				{
					enabledCultures[i] = false;
				}
			}
			InitLanguageDropDown();
			SetLingua(mySettings.language ?? "");
			LanguageMenuEnable(numActiveLang);
		}

		/// <summary>
		/// disable language menu
		/// </summary>
		private void LanguageMenuDisable()
		{
			setLanguageToolStripMenuItem.Enabled = false;
			toolStripDropDownButtonLang.Enabled = false;
		}

		/// <summary>
		/// enable language selection menu
		/// </summary>
		private void LanguageMenuEnable(int sel)
		{
			// Only a choice of more than one language is offered.
			setLanguageToolStripMenuItem.Enabled = sel > 1;
			toolStripDropDownButtonLang.Enabled = sel > 1;
		}

		/// <summary>
		/// localize all strings in code
		/// </summary>
		private void LocalizeStrings() {
			this.Text = Woerter.Program_Name.Trim();
			fileToolStripMenuItem.Text = Woerter.TS_Menu_File;
			exitToolStripMenuItem.Text = Woerter.TS_Menu_Exit;
			editToolStripMenuItem.Text = Woerter.TS_Menu_Edit;
			toolsToolStripMenuItem.Text = Woerter.TS_Menu_Tools;
			optionsToolStripMenuItem.Text = Woerter.TS_Menu_Options;
			tabPage1.Text = Woerter.tabPage_Terminal;
			tabPage3.Text = Woerter.tabPage_Datalogger;
			toolStripDropDownButtonSerialPort.ToolTipText = mySPMG.NoSerialPort() ? Woerter.TT_262_NoSerialPort : Woerter.TT_26_SerialPort;
			toolStripDropDownButtonBoard.ToolTipText = Woerter.TT_27_Board;
			toolStripDropDownButtonLang.ToolTipText = Woerter.TS_Menu_SetLanguage;
			toolStripStatusLabelBaudRate.ToolTipText = Woerter.TT_28_BaudRate;
			setLanguageToolStripMenuItem.Text = Woerter.TS_Menu_SetLanguage;
			englishToolStripMenuItem.Text = Woerter.TS_Menu_English;
			italianToolStripMenuItem.Text = Woerter.TS_Menu_Italian;
			spanishToolStripMenuItem.Text = Woerter.TS_Menu_Spanish;
			russianToolStripMenuItem.Text = Woerter.TS_Menu_Russian;
			frenchToolStripMenuItem.Text = Woerter.TS_Menu_French;
			germanToolStripMenuItem.Text = Woerter.TS_Menu_German;
			forceComPortToolStripMenuItem.Text = Woerter.TS_Menu_ForceComPort;
			showComPortScopeToolStripMenuItem.Text = Woerter.TS_Menu_ComPortsScope;
			setFoldertoolStripMenuItem.Text = Woerter.TS_Menu_SetFolderDLDump;
			setLogFolderToolStripMenuItem.Text = Woerter.TS_Menu_SetLogFolder;
			folderHomeToolStripMenuItem.Text = Woerter.TS_Menu_FolderHome;
			folderUserToolStripMenuItem.Text = Woerter.TS_Menu_FolderUser;
			folderLogToolStripMenuItem.Text = Woerter.TS_Menu_FolderLog;
			zipLogFolderToolStripMenuItem.Text = Woerter.TS_Menu_ZipLogFolder;
			shellToolStripMenuItem.Text = Woerter.TS_Menu_CMD;
		}

		/// <summary>
		/// temporary inizializations for 1001 production
		/// </summary>
		private void provvisorioInitProduzione_parte1() {
			myProd = new Produzione(myNC, myIniManager, mySettings);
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
			// The device list beside the program (Devices/devices.dvj): a BoardInterfaceTree whose
			// leaves are "AliasFile[alias;path" lines, the paths relative to the program's folder.
			string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices", "devices.dvj");
			if (!System.IO.File.Exists(path))
				return;
			try
			{
				DeviceReader reader = new DeviceReader();
				reader.SetRawStr(System.IO.File.ReadAllBytes(path));
				if (myLEparser == null)
					myLEparser = new LogicalExpressionParser();
				JsonExpando listExpando = new JsonExpando(myIniManager, myVC, myNC, myLEparser, mySettings, myCommonSerial, myBFC, myPCANLink, myPiSerial);
				myBFC.boardInterfaceTree = listExpando.Expand(reader.GetRawStr(), reader, false) as BoardInterfaceTree;
			}
			catch (Exception ex)
			{
				statusMessage.Text = System.IO.Path.GetFileName(path) + ": " + ex.Message;
			}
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
			// Built again each time the list opens, so a port plugged in later shows up.
			mySPMG.Analize();
			if (mySPDropDown == null)
			{
				mySPDropDown = new ToolStripDropDownMenu();
				toolStripDropDownButtonSerialPort.DropDown = mySPDropDown;
			}
			mySPDropDown.Items.Clear();
			arrSPItems = new ToolStripItem[mySPMG.NoSerialPort() ? 0 : mySPMG.arrComPort.Length];
			for (int i = 0; i < arrSPItems.Length; i++)
			{
				arrSPItems[i] = new ToolStripMenuItem(mySPMG.arrComPort[i].name);
				arrSPItems[i].ToolTipText = mySPMG.arrComPort[i].description;
				arrSPItems[i].Click += serialPortItem_Click;
			}
			mySPDropDown.Items.AddRange(arrSPItems);
			// At start the port of the last session comes back when it is still there.
			if (mySPMG.GetPortName() == null && Array.Exists(arrSPItems, item => item.Text == mySettings.portName))
				ChangeSerialPort(mySettings.portName, false);
			SelectActivePort();
			ShowSerialPortOnStatusBar();
		}

		/// <summary>
		/// select active port in serial port smenu
		/// </summary>
		private void SelectActivePort() {
			foreach (ToolStripMenuItem item in arrSPItems)
			{
				item.Checked = item.Text == mySPMG.GetPortName();
				item.Enabled = true;
			}
		}

		/// <summary>
		/// select active port open in serial port smenu
		/// </summary>
		private void SelectActivePortOpen() {
			// While the port is open no other can be chosen.
			SelectActivePort();
			bool open = CommonSerial.serialPort != null && CommonSerial.serialPort.IsOpen;
			foreach (ToolStripMenuItem item in arrSPItems)
				item.Enabled = !open || item.Checked;
		}

		/// <summary>
		/// init device dropdown menu
		/// </summary>
		private void InitDeviceDropDown() {
			myDeviceDropDown = new ToolStripDropDownMenu();
			deviceOpenDialogItem = new ToolStripMenuItem(Woerter.TS_Menu_OpenDevice);
			deviceOpenDialogItem.Click += new EventHandler(deviceOpenDialogItem_Click);
			deviceMenuSeparator = new ToolStripSeparator();
			deviceSelectionItem = new ToolStripMenuItem(Woerter.TS_Menu_SelectDevice);
			if (myBFC.boardInterfaceTree != null && myBFC.boardInterfaceTree.GetLength() > 0)
				deviceSelectionItem.DropDown = AddDeviceTreeMenuItem(myBFC.boardInterfaceTree).DropDown;
			else
				deviceSelectionItem.Enabled = false;
			deviceMenuSeparator2 = new ToolStripSeparator();
			deviceCloseItem = new ToolStripMenuItem(Woerter.TS_Menu_CloseDevice);
			deviceCloseItem.Click += new EventHandler(deviceCloseItem_Click);
			myDeviceDropDown.Items.AddRange(new ToolStripItem[] { deviceOpenDialogItem, deviceMenuSeparator, deviceSelectionItem, deviceMenuSeparator2, deviceCloseItem });
			toolStripDropDownButton1.DropDown = myDeviceDropDown;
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
			ToolStripMenuItem node = new ToolStripMenuItem(bit.GetMemo());
			for (int i = 0; i < bit.GetLength(); i++) {
				object item = bit.GetItem(i);
				if (item is BoardInterfaceTree) {
					node.DropDownItems.Add(AddDeviceTreeMenuItem((BoardInterfaceTree)item));
				} else {
					BoardInterfaceObject bio = (BoardInterfaceObject)item;
					ToolStripMenuItem leaf = new ToolStripMenuItem(bio.alias);
					leaf.Tag = bio.filepath;
					leaf.Click += delegate(object sender, EventArgs e) { DeviceOpen((string)((ToolStripMenuItem)sender).Tag); };
					node.DropDownItems.Add(leaf);
				}
			}
			return node;
		}

		/// <summary>
		/// init board family dropdown menu
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void InitBoardFamilyDropDown() {
			ToolStripMenuItem tree = AddBoardTreeMenuItem(myBFC.boardTree);
			arrBFItems = new ToolStripItem[tree.DropDownItems.Count];
			tree.DropDownItems.CopyTo(arrBFItems, 0);
			myBFDropDown = new ToolStripDropDownMenu();
			myBFDropDown.Items.AddRange(arrBFItems);
			toolStripDropDownButtonBoard.DropDown = myBFDropDown;
			// The family of the last session comes back.
			if (arrBFItems.Length > 0 && myBFC.boardTree.ContainsBoard(mySettings.boardFamilyName))
				ChangeBoardFamily(mySettings.boardFamilyName);
			else
				BoardFamilyButtonSetText(mySettings.boardFamilyName);
		}

		/// <summary>
		/// add a subTree Board under Main Menu
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[ResourceExposure(ResourceScope.None)]
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "valueLevelAreaArray")]
		[ResourceConsumption(ResourceScope.None)]
		private ToolStripMenuItem AddBoardTreeMenuItem(BoardPropertiesTree bpt) {
			// A board is an item named after the board and showing its alias; a sub-tree a sub-menu.
			ToolStripMenuItem menuItem = new ToolStripMenuItem(bpt.GetMemo());
			int n = bpt.GetBoardList() == null ? 0 : bpt.GetLength();
			for (int i = 0; i < n; i++)
			{
				object item = bpt.GetItem(i);
				if (item is BoardPropertiesTree)
				{
					menuItem.DropDownItems.Add(AddBoardTreeMenuItem((BoardPropertiesTree)item));
				}
				else
				{
					BoardPropertiesObject bpo = (BoardPropertiesObject)item;
					ToolStripMenuItem boardItem = new ToolStripMenuItem(bpo.alias);
					boardItem.Name = bpo.name;
					boardItem.Visible = bpo.Visible;
					boardItem.Click += boardItem_Click;
					menuItem.DropDownItems.Add(boardItem);
				}
			}
			return menuItem;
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
					// The current number as edited; gone from the book, the first number takes its place.
					string[] current = myPhoneBook.GetCurrentRecord();
					if (current != null)
						SetCurrentPhoneNumber(current[0], current[1]);
					else
						phoneNum = null;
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
			myAddTextTerminalDisplayCallback = AddTextTerminalDisplay;
			mySetConnectionColorCallback = SetConnectionColor;
			myStatusProgressBarSetValueCallback = StatusProgressBarSetValue;
			statusMessageEventArgs = new StatusMessageEventArgs();
			FromForm1ToTerminalEventArgs = EventArgs.Empty;
			TArrowData = new TArrowEventHandler(Terminal_TArrowData);
			myTerminal.TArrowData += TArrowData;
			FromForm1ToTerminal += myTerminal.FromForm1ToTerminal_DataReceived;
			arrowOperationMessage += Form1_ArrowOperationMessage;
			if (myFontC.GetFont() != null)
				richTextBoxTerminalEdit.Font = myFontC.GetFont();
			splitContainer2.SplitterDistance = splitContainer2.Width / 2;
			RichTextDisplayInit();
			TerminalDisplayFontRefresh();
			TerminalMenuChecks();
			TE_RefreshTerminalEdit(tStatusTerminalEdit.Blank);
			SendOrCheckRefresh(tArrowOperation.Idle);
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
			// Allowed on a chosen port that is not open.
			SerialPort sp = CommonSerial.serialPort;
			if (sp == null || sp.IsOpen)
				return;
			string[] captions = { Woerter.SerialPortDialog_BaudRate, Woerter.SerialPortDialog_Parity, Woerter.SerialPortDialog_DataBits, Woerter.SerialPortDialog_StopBits };
			object[][] choices = {
				new object[] { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 },
				new object[] { Parity.None, Parity.Odd, Parity.Even, Parity.Mark, Parity.Space },
				new object[] { 7, 8 },
				new object[] { StopBits.One, StopBits.OnePointFive, StopBits.Two } };
			object[] values = { sp.BaudRate, sp.Parity, sp.DataBits, sp.StopBits };
			ComboBox[] boxes = new ComboBox[captions.Length];
			using (Form dialog = new Form())
			{
				TableLayoutPanel table = new TableLayoutPanel();
				table.Dock = DockStyle.Fill;
				table.ColumnCount = 2;
				for (int i = 0; i < captions.Length; i++)
				{
					boxes[i] = new ComboBox();
					boxes[i].DropDownStyle = ComboBoxStyle.DropDownList;
					boxes[i].Items.AddRange(choices[i]);
					boxes[i].SelectedItem = values[i];
					Label label = new Label();
					label.Text = captions[i];
					label.AutoSize = true;
					table.Controls.Add(label, 0, i);
					table.Controls.Add(boxes[i], 1, i);
				}
				Button ok = new Button();
				ok.Text = Woerter.Button_Ok;
				ok.DialogResult = DialogResult.OK;
				table.Controls.Add(ok, 1, captions.Length);
				dialog.Controls.Add(table);
				dialog.AcceptButton = ok;
				dialog.Text = Woerter.SerialPortDialog_Config + " - " + Woerter.SerialPortDialog_PortName + " " + sp.PortName;
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.StartPosition = FormStartPosition.CenterParent;
				if (dialog.ShowDialog(this) == DialogResult.OK && boxes[0].SelectedItem != null && boxes[1].SelectedItem != null && boxes[2].SelectedItem != null && boxes[3].SelectedItem != null)
					myCommonSerial.UpdatePort(selectedPortnameStatusGsm, sp.PortName, (int)boxes[0].SelectedItem, (Parity)boxes[1].SelectedItem, (int)boxes[2].SelectedItem, (StopBits)boxes[3].SelectedItem);
			}
			ShowSerialPortOnStatusBar();
		}

		/// <summary>
		/// show serial port on status bar
		/// </summary>
		public void ShowSerialPortOnStatusBar() {
			// The port on its drop-down button, the baud rate in the status bar.
			string port = mySPMG.GetPortName();
			toolStripDropDownButtonSerialPort.Text = port ?? (mySPMG.NoSerialPort() ? Woerter.DropDownButton_NoSerial : Woerter.TT_26_SerialPort);
			toolStripDropDownButtonSerialPort.ToolTipText = mySPMG.NoSerialPort() ? Woerter.TT_262_NoSerialPort : Woerter.TT_26_SerialPort;
			toolStripStatusLabelBaudRate.Text = port == null ? "" : myCommonSerial.GetBaudRate() + " bps";
		}

		/// <summary>
		/// show com port report
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public void ShowComPortReport() {
			try
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder(mySPMG.ShowReport());
				ComPortDescriptor[] scope = mySPMG.GetComPortScope();
				if (scope != null)
					foreach (ComPortDescriptor cpd in scope)
						sb.AppendLine(cpd.name + "  " + cpd.type + "  " + cpd.description);
				MessageBox.Show(this, sb.ToString(), Woerter.TS_Menu_ComPortsScope);
			}
			catch (Exception ex)
			{
				statusMessage.Text = Woerter.TS_Menu_ComPortsScope + ": " + ex.Message;
			}
		}

		/// <summary>
		/// set text Board Family button
		/// </summary>
		private void BoardFamilyButtonSetText(string str) {
			toolStripDropDownButtonBoard.Text = str;
		}

		/// <summary>
		/// change board family setup
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void ChangeBoardFamily(string boardName) {
			BoardPropertiesObject bpo = myBFC.boardTree.GetBoard(boardName);
			if (bpo == null)
				return;
			// The port takes the family's line settings, so no change while it is open.
			if (CommonSerial.serialPort != null && CommonSerial.serialPort.IsOpen)
			{
				statusMessage.Text = Woerter.TT_27_Board + ": " + CommonSerial.serialPort.PortName + " is open";
				return;
			}
			myBFC.SetCurrentBoardPropertiesInit(boardName);
			myBFC.SetCurrentBF(boardName);
			mySettings.boardFamilyName = boardName;
			BoardFamilyButtonSetText(bpo.alias);
			foreach (ToolStripItem item in arrBFItems)
				if (item is ToolStripMenuItem)
					((ToolStripMenuItem)item).Checked = item.Name == boardName;
			if (mySPMG.GetPortName() != null)
				SetSerialPort(mySPMG.GetPortName(), selectedPortnameStatusGsm, false);
			OnFromForm1BoardFamily(new BoardFamilyEventArgs(myBFC.currentBoard));
		}

		/// <summary>
		/// change serial port setup
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void ChangeSerialPort(string clickedItemText, [MarshalAs(UnmanagedType.U1)] bool gsmFromINI) {
			// A port of the list.
			SetSerialPort(clickedItemText, mySPMG.GetGsmStatus(clickedItemText), gsmFromINI);
		}

		/// <summary>
		/// change serial port setup
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void ChangeSerialPort(string strPortName) {
			// A port named by hand (forced), taken even if the list does not hold it.
			if (string.IsNullOrEmpty(strPortName))
				return;
			SetSerialPort(strPortName, tPortStatusGsm.standard, false);
			// A refused name is not kept: the old port stays.
			if (mySPMG.GetPortName() != strPortName)
				return;
			mySPMG.SetForcedPortName(strPortName);
			mySettings.forcedPortName = strPortName;
		}

		/// <summary>
		/// set serial port for or warn it to be busy or missing
		/// </summary>
		[SuppressMessage("MS.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void SetSerialPort(string portName, tPortStatusGsm portStatus, [MarshalAs(UnmanagedType.U1)] bool gsm_from_ini) {
			// An open port of this program stays as it is; a port another program holds, or one the system lacks, is refused.
			if (CommonSerial.serialPort != null && CommonSerial.serialPort.IsOpen)
			{
				statusMessage.Text = Woerter.TT_26_SerialPort + " " + CommonSerial.serialPort.PortName + " is open";
				return;
			}
			if (!myCommonSerial.CheckPortIsStillFree(portStatus, portName))
			{
				statusMessage.Text = Woerter.TT_26_SerialPort + " " + portName + (Array.IndexOf(SerialPort.GetPortNames(), portName) < 0 ? ": missing" : ": busy");
				return;
			}
			// The line settings are the board family's.
			BoardPropertiesObject bpo = myBFC.currentBoard ?? new BoardPropertiesObject();
			myCommonSerial.UpdatePort(portStatus, portName, bpo.baudRate, bpo.parity, bpo.dataBits, bpo.stopBits);
			mySPMG.SetPortNameRetrieved(portName);
			selectedPortname = portName;
			selectedPortnameStatusGsm = portStatus;
			mySettings.portName = portName;
			SelectActivePort();
			ShowSerialPortOnStatusBar();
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
		/// Opens the port chosen in the serial port menu with the current board's line settings and
		/// terminator; with no board, the port's own (19200 8E1 for a port not set yet). False, and
		/// the status bar says why, when none is chosen or it does not open.
		/// </summary>
		private bool SelectedPortOpen() {
			if (string.IsNullOrEmpty(mySettings.portName) || mySettings.portName == "NONE")
			{
				SetStatusMessage(Woerter.Term_StopComType, tStatusMessageWarningLevel.Warning);
				return false;
			}
			BoardPropertiesObject bpo = myBFC.currentBoard;
			try
			{
				if (bpo != null)
				{
					myCommonSerial.UpdatePort(selectedPortnameStatusGsm, mySettings.portName, bpo.baudRate, bpo.parity, bpo.dataBits, bpo.stopBits);
					myCommonSerial.SetTerminatorSend(bpo.terminatorSend);
				}
				else if (CommonSerial.serialPort == null || CommonSerial.serialPort.PortName != mySettings.portName)
					myCommonSerial.UpdatePort(selectedPortnameStatusGsm, mySettings.portName, 19200, Parity.Even, 8, StopBits.One);
				myCommonSerial.Open();
			}
			catch (Exception ex)
			{
				SetStatusMessage(ex.Message, tStatusMessageWarningLevel.Alarm);
				return false;
			}
			return true;
		}

		/// <summary>
		/// open close console
		/// </summary>
		private void TerminalToggleOpenClose() {
			if (!terminalOpenToolStripButton.Checked)
			{
				if (!SelectedPortOpen())
				{
					if (statusMessage.Text != Woerter.Term_StopComType)
						SetConnectionColor(Color.Red);
					return;
				}
				if (statusMessage.Text == Woerter.Term_StopComType)
					SetStatusMessage("", tStatusMessageWarningLevel.Standard);
				myCommonSerial.SetMode(tSerialMode.Terminal);
				myCommonSerial.CommonSerialDataTerminal += CommonSerial_DataTerminal;
				terminalComm.SendToDisplay(Woerter.Term_InitTerminalSession + "\r\n", tDisplayMode.Message, tDirectionOnSerial.Receive, DateTime.Now.Ticks);
				SetConnectionColor(Color.LightGreen);
				terminalOpenToolStripButton.Checked = terminalOpenToolStripMenuItem.Checked = true;
				terminalOpenToolStripButton.Text = Woerter.TS_Button_terminalClose;
				terminalOpenToolStripButton.ToolTipText = Woerter.TT_05_CloseTerminal;
				terminalOpenToolStripMenuItem.Text = Woerter.TS_Menu_CloseTerm;
				richTextBoxTerminalDisplay.Focus();
			}
			else
			{
				myCommonSerial.CommonSerialDataTerminal -= CommonSerial_DataTerminal;
				myCommonSerial.SetMode(tSerialMode.Generic);
				myCommonSerial.ReleaseSerialPort();
				terminalComm.SendToDisplay("\r\n" + Woerter.Term_EndTerminalSession + "\r\n", tDisplayMode.Message, tDirectionOnSerial.Receive, DateTime.Now.Ticks);
				SetConnectionColor(SystemColors.Control);
				terminalOpenToolStripButton.Checked = terminalOpenToolStripMenuItem.Checked = false;
				terminalOpenToolStripButton.Text = Woerter.TS_Button_terminalOpen;
				terminalOpenToolStripButton.ToolTipText = Woerter.TT_04_OpenTerminal;
				terminalOpenToolStripMenuItem.Text = Woerter.TS_Menu_OpenTerm;
			}
			SendOrCheckRefresh(tArrowOperation.Idle);
		}
	}
}
