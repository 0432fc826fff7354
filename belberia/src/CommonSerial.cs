using System;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;

namespace belberia
{
	/// <summary>
	/// Specialized class to handle a serial connection. Can be commute between gsm and normal mode
	/// </summary>
	public class CommonSerial
	{
		private string portName;

		private tPortStatusGsm provenancePortStatusGsm;
		/// <summary>
		/// Both port objects are static, so every CommonSerial instance shares them. A port
		/// assigned or replaced through one instance is the one all others see.
		/// </summary>
		public static SciCom.PortController sciComPort;
		public static SerialPort serialPort;

		private bool gsm;
		private bool gsmIsRunning;
		/// <summary>
		/// Static like the other string holders below: the text is shared across instances, and one
		/// instance overwrites what another stored.
		/// </summary>
		private static string ans;
		private int byteCount;        
		/// <summary>
		/// Starts at zero; TimeOutValue is the limit it is paired with by name.
		/// </summary>
		private int counterTimeOut    = 0;
		private int TimeOutValue      = 200;
        private IniManager iniManager;
		private byte[] rxBuffer;
		private byte[] returnBuffer;
		private byte[] rxBufferPinChanged;
		private byte[] hilfsBuffer;
		private byte[] readBuffer;
		/// <summary>
		/// Static, so it is one length for all instances: 256 bytes.
		/// </summary>
		private static int rxBufferLen = 256;
		private      int rxIndex = 0;
		private      int pxIndex = 0;
		private      int btr     = 0;
		private      int numBytesRead = 0;

		/// <summary>
		/// Both packet lengths start at 50 bytes; the remote-monitor one has its own setter below.
		/// </summary>
		private int packetLenght = 50;
		private int packetLenghtRM = 50;
		// for char 128 to 255
		private ASCIICustomEncodingWELRAVIA myOurExtendedAscii;


		// per blocking readOnSerial()
		private static bool loopOnReceiveBuffer;

		private static string helpExcepMessage="";
		private static string helpExcepMessage2="";

		private tStatusReceive statusRec;

		private static string rxStr="";
		private static string toDisplayStr;
		
		// debug
		private int dbInt1;
		private int dbInt2;
		private char[] dbArrWChar1;
		private char[] dbArrWChar2;
		private static string dbRxStr="";
		// debug end

		private tSerialMode serialMode;

		private bool isInitGPD = false;
		
		private int bcnt;

		/// <summary>
		/// Static counter, shared by every instance rather than kept per port.
		/// </summary>
		private static int counterComtype = 0;
		
		private tStatusComtypeReaction statusComtypeReaction;

		/// <summary>
		/// CR then LF, the two characters treated as line ends.
		/// </summary>
		private static char[] arrTerminatori = new char[2] { '\r', '\n' };

		// custom event for sending data to terminal
		// costruttore
		// raise
		// handler
		// funzione che chiama lo scatto dell'evento
		// chi riceve lo scatto deve implementare il metodo

		public event CommonSerialDataTerminalEventHandler CommonSerialDataTerminal;
		/// <summary>
		/// NoInlining keeps each raise method as its own frame, so it shows in stack traces and a
		/// debugger can stop in it. The same pattern repeats for every raise method below.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_CommonSerialDataTerminal(object value0, CommonSerialDataEventArgs value1) {
			// The delegate is copied to a local before the null test. A handler removed on another
			// thread between the test and the call then cannot leave a null to invoke. Handlers
			// added after the copy are not called this time.
			CommonSerialDataTerminalEventHandler value2 = CommonSerialDataTerminal;
			if (value2 != null) value2(value0, value1);
		}

		public event CommonSerialDataRemoteDisplayEventHandler CommonSerialDataRemoteDisplay;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_CommonSerialDataRemoteDisplay(object value0, CommonSerialDataEventArgs value1) {
			CommonSerialDataRemoteDisplayEventHandler value2 = CommonSerialDataRemoteDisplay;
			if (value2 != null) value2(value0, value1);
		}

		public event CommonSerialDataHeaderDLEventHandler CommonSerialDataHeaderDL;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_CommonSerialDataHeaderDL(object value0, CommonSerialDataEventArgs value1) {
			CommonSerialDataHeaderDLEventHandler value2 = CommonSerialDataHeaderDL;
			if (value2 != null) value2(value0, value1);
		}

		public event CommonSerialDataDumpMachineEventHandler CommonSerialDataDumpMachine;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_CommonSerialDataDumpMachine(object value0, CommonSerialDataEventArgs value1) {
			CommonSerialDataDumpMachineEventHandler value2 = CommonSerialDataDumpMachine;
			if (value2 != null) value2(value0, value1);
		}

		public event CommonSerialDataGsmConnectEventHandler CommonSerialDataGsmConnect;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_CommonSerialDataGsmConnect(object value0, CommonSerialDataEventArgs value1) {
			CommonSerialDataGsmConnectEventHandler value2 = CommonSerialDataGsmConnect;
			if (value2 != null) value2(value0, value1);
		}

		public event FlowProgressDataEventHandler FlowProgressDataDumpGsm;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_FlowProgressDataDumpGsm(object value0, FlowProgressDataEventArgs value1) {
			FlowProgressDataEventHandler value2 = FlowProgressDataDumpGsm;
			if (value2 != null) value2(value0, value1);
		}

		/// <summary>
		/// This event reuses the GSM-connect delegate type, so one handler method can serve both
		/// GSM events.
		/// </summary>
		public event CommonSerialDataGsmConnectEventHandler CommonSerialDataGsmController;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_CommonSerialDataGsmController(object value0, CommonSerialDataEventArgs value1) {
			CommonSerialDataGsmConnectEventHandler value2 = CommonSerialDataGsmController;
			if (value2 != null) value2(value0, value1);
		}

		public event CommonSerialDataRemoteMonitorEventHandler CommonSerialDataRemoteMonitor;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_CommonSerialDataRemoteMonitor(object value0, CommonSerialDataEventArgs value1) {
			CommonSerialDataRemoteMonitorEventHandler value2 = CommonSerialDataRemoteMonitor;
			if (value2 != null) value2(value0, value1);
		}

		/// <summary>
		/// Autodetect reuses the terminal delegate type, so a terminal handler signature also fits
		/// here.
		/// </summary>
		public event CommonSerialDataTerminalEventHandler CommonSerialDataAutodetect;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_CommonSerialDataAutodetect(object value0, CommonSerialDataEventArgs value1) {
			CommonSerialDataTerminalEventHandler value2 = CommonSerialDataAutodetect;
			if (value2 != null) value2(value0, value1);
		}

		/// <summary>
		/// The only device-data event whose arguments are LedTxRxEventArgs rather than
		/// CommonSerialDataEventArgs.
		/// </summary>
		public event CommonSerialDataLedTxRxEventHandler CommonSerialDataLedTxRx;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_CommonSerialDataLedTxRx(object value0, LedTxRxEventArgs value1) {
			CommonSerialDataLedTxRxEventHandler value2 = CommonSerialDataLedTxRx;
			if (value2 != null) value2(value0, value1);
		}

		public event CommonSerialDataDeviceEventHandler CommonSerialDataDevice;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_CommonSerialDataDevice(object value0, CommonSerialDataEventArgs value1) {
			CommonSerialDataDeviceEventHandler value2 = CommonSerialDataDevice;
			if (value2 != null) value2(value0, value1);
		}

		/// <summary>
		/// Public instances, created once in the constructor so they are never null on first read.
		/// Any caller may replace them, and a handler holding one sees later changes to it.
		/// </summary>
		public CommonSerialDataEventArgs commonSerialDataEventArgs;
		public FlowProgressDataEventArgs flowProgressDataEventArgs;
		public LedTxRxEventArgs ledTxRxEventArgs;
		public EventArgs CharRecToTerminalEventArgs;

		// log manager
		public event LogMessageEventHandler logMessageData;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_logMessageData(object value0, LogMessageEventArgs value1) {
			LogMessageEventHandler value2 = logMessageData;
			if (value2 != null) value2(value0, value1);
		}
		private LogMessageEventArgs logMessageEA;
		private string dbLog;

		// handling counter
		// used to count delays of reading on serial
		private static int aliasCount;
		private static int readOnSerialCount;
		
		// serial callback threads counters
		// Thread debugging
		// thread ID
		private int thID1; // thread stato ccCaracResv, interno
		private int thID2; // thread stato ccCaracResv, esterno

		// used for timing debug
		private static int arrBtrIndex = 0;

		// numero di bytes letti 
		private int numBytesReadSciCom;

		// variabili di stato -------------------------
		// available ports
		private int numAvailablePorts;

		/// <summary>
		/// All three timer groups start null and the constructor creates none of them. Code that
		/// touches a timer, callback, event or checker must not assume it exists.
		/// </summary>
		private System.Threading.Timer stateTimer = null;
		private TimerCallback timerDelegate = null;
		private AutoResetEvent autoEvent = null;
		private TimerChecker timeoutChecker = null;

		/// <summary>
		/// Timer for generating delays on chars for Serial Write to machine
		/// </summary>
		private System.Threading.Timer charDelayTimer = null;
		private TimerCallback charDelayTimerDelegate = null;
		private AutoResetEvent charDelayAutoEvent = null;
		private TimerChecker charDelayTimeoutChecker = null;

		// testing purposes
		private string[] lineArr;
		private static string[] lineSplit = new string[1] { "" };
		

		// local generic timer
		private System.Threading.Timer localTimer = null;
		private TimerCallback localTimerDelegate = null;
		private AutoResetEvent localAutoEvent = null;
		private TimerChecker localTimeoutChecker = null;
		// check available ports
		private string[] arrCheckComPort;

		// test stream ReTrans -----------------
		private MemoryStream csMemStream;

		private int streamExpectedLen;
		private int streamCount;
		private int count;

		/// <summary>
		/// Same CR/LF content as arrTerminatori but a separate array, so changing one leaves the
		/// other intact.
		/// </summary>
		private static char[] arrSeparatoriAT = new char[2] { '\r', '\n' };
		private byte[][] arrFlow;
		private byte[] arrPacket;
		private int packetCount; // used to indicate the number of packets in input
		private int readCount;
		private int readOverflow;

		private int expectedNumPackets;

		//debug
		private int debugOverflowCounter;

		// variabili di stato -----------------
		// used to store bytes from flow as they
		// incrementally arrive
		private byte[] hilfsBufferFlow;
		// used to hold info about packets and their
		// position in arrFlow
		private int idRetrievedPacket;

		// variabili di stato -------------------------
		// flow write read methods
		private StringBuilder flowLog;
		private SerialResult sResult;
		private byte[] resBuffer;
		public StringBuilder sbLogStart;
		private int startIndexNotZero;
		private int waitCounter;

		private EventArgs sdrEA;

		/// <summary>
		/// Private event, so only code inside this class can subscribe to or raise the poll.
		/// </summary>
		private event EventHandler pollOnSerial;

		/// <summary>
		/// The receive buffer's lock, the poll that reads the port every pollPeriod ms, the send
		/// line end, and the 8-bit text encoding of the port.
		/// </summary>
		private readonly object rxLock = new object();
		private System.Threading.Timer pollTimer;
		private const int pollPeriod = 10;
		private tTerminatorSend terminatorSend;
		private static Encoding latin1 = Encoding.GetEncoding(28591);
		/// <summary>
		/// Result codes that end a modem's answer.
		/// </summary>
		private static string[] arrResultAT = new string[] { "OK", "ERROR", "+CME ERROR", "CONNECT", "NO CARRIER", "BUSY", "NO DIALTONE", "NO ANSWER" };
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void raise_pollOnSerial(object value0, EventArgs value1) {
			EventHandler value2 = pollOnSerial;
			if (value2 != null) value2(value0, value1);
		}

		/// <summary>
		/// Only stores the ini manager and builds the event arguments: no port is opened and no
		/// timer is started. iniMng is stored as given, including null.
		/// </summary>
		public CommonSerial(IniManager iniMng)
		{
			iniManager = iniMng;

			// Made before any logging can run, so raise_logMessageData never receives a null
			// argument object from here.
			logMessageEA = new LogMessageEventArgs();
			dbLog = "";

			// event arguments for connection between views, controller and model
			commonSerialDataEventArgs = new CommonSerialDataEventArgs();
			flowProgressDataEventArgs = new FlowProgressDataEventArgs();
			ledTxRxEventArgs          = new LedTxRxEventArgs();
			CharRecToTerminalEventArgs= new EventArgs();
		}

		#region Events Raise-Handler protocol - no need for bodies in these methods
		/// <summary>
		/// The base class does nothing in these hooks; a derived class overrides them to react. The
		/// raise methods do not call them.
		/// </summary>
		protected virtual void OnCommonSerialDataTerminal(CommonSerialDataEventArgs csdEA) {}
		
		protected virtual void OnPollOnSerial(EventArgs ea) {
		}

		protected virtual void OnCommonSerialDataRemoteDisplay(CommonSerialDataEventArgs csdEA) {}

		protected virtual void OnCommonSerialDataDumpMachine(CommonSerialDataEventArgs csdEA) {}
		protected virtual void OnCommonSerialDataGsmConnect(CommonSerialDataEventArgs csdEA) {}
		protected virtual void OnFlowProgressDataDumpGsm(FlowProgressDataEventArgs fpdEA) {}
		protected virtual void OnCommonSerialDataGsmController(CommonSerialDataEventArgs csdEA) {}
		protected virtual void OnCommonSerialDataRemoteMonitor(CommonSerialDataEventArgs csdEA) {}
		protected virtual void OnCommonSerialDataDevice(CommonSerialDataEventArgs csdEA) {}
		protected virtual void OnTxRxLed(tLedAmpel val) {}
		#endregion

		#region public methods
		/// <summary>
		/// True while a GSM call is up: set by CONNECT and by the state Form1 sends, cleared by
		/// NO CARRIER.
		/// </summary>
		public bool IsGsmRunning()
		{
			return gsmIsRunning;
		}

		/// <summary>
		/// The line end Write appends to each string; ReturnAndNewLine (CR LF) until set.
		/// </summary>
		public void SetTerminatorSend(tTerminatorSend val)
		{
			terminatorSend = val;
		}
		#endregion

		#region Event handlers
		#endregion		

		#region Log Manager Part
		protected virtual void OnLogManagerData(LogMessageEventArgs lmEA) {}
		private void LogWrite(string str) {
			logMessageEA.SetLine(str);
			logMessageEA.SetLogChoice(tLogChoice.SerialWriteDebug);
			OnLogManagerData(logMessageEA);
			raise_logMessageData(this, logMessageEA);
		}

		private void Log(string str) {
			dbLog = str;
			if (sbLogStart != null)
				sbLogStart.AppendLine(str);
			LogWrite(str);
		}
		#endregion

		private void LogProcessaByte()	{
			Log(serialMode + " " + statusRec + ": " + rxIndex + " bytes");
		}
		
		/// <summary>
		/// Waits val ms on the local timer.
		/// </summary>
		private void WaitLocalTimer(int val) {
			if (val <= 0)
				return;
			localAutoEvent = new AutoResetEvent(false);
			localTimeoutChecker = new TimerChecker(localAutoEvent);
			// The checker starts the event set: take that signal first.
			localAutoEvent.WaitOne(0);
			localTimerDelegate = new TimerCallback(localTimeoutChecker.FireTimeElapsed);
			localTimer = new System.Threading.Timer(localTimerDelegate, null, val, Timeout.Infinite);
			localAutoEvent.WaitOne();
			localTimer.Dispose();
		}

		public void Wait(int delay)	{
			if (delay > 0)
				Thread.Sleep(delay);
		}
		/// <summary>
		/// True when the port can be opened, or is the one this class has open.
		/// </summary>
		public bool CheckPortIsStillFree(tPortStatusGsm gsmStatus, string name) {
			if (serialPort != null && serialPort.IsOpen && serialPort.PortName == name)
				return true;
			try {
				using (SerialPort probe = new SerialPort(name)) {
					probe.Open();
					probe.Close();
				}
				return true;
			}
			catch (Exception ex) {
				helpExcepMessage = ex.Message;
				return false;
			}
		}
		/// <summary>
		/// Stops the poll and closes the port; true when the port is closed.
		/// </summary>
		public bool ReleaseSerialPort() {
			try {
				lock (rxLock) {
					if (pollTimer != null) {
						pollTimer.Dispose();
						pollTimer = null;
						pollOnSerial -= CommonSerial_OnPoll;
					}
					if (serialPort != null) {
						serialPort.DataReceived -= CommonSerial_OnReceive;
						serialPort.PinChanged -= CommonSerial_PinChanged;
						serialPort.ErrorReceived -= CommonSerial_ErrorReceived;
						if (serialPort.IsOpen)
							serialPort.Close();
					}
				}
				return serialPort == null || !serialPort.IsOpen;
			}
			catch (Exception ex) {
				helpExcepMessage = ex.Message;
				Log(ex.Message);
				return false;
			}
		}
		/// <summary>
		/// Closes the current port and sets up the named one (not opened: see Open).
		/// </summary>
		public void UpdatePort(tPortStatusGsm gsmStatus, string name, int bd, Parity pr, int db, StopBits sb) {
			ReleaseSerialPort();
			portName = name;
			provenancePortStatusGsm = gsmStatus;
			gsm = gsmStatus == tPortStatusGsm.activeGSM;
			serialPort = new SerialPort(name, bd, pr, db, sb);
			serialPort.Handshake = Handshake.None;
			serialPort.Encoding = latin1;
		}
		public int GetBaudRate() {
			return serialPort == null ? 0 : serialPort.BaudRate;
		}
		/// <summary>
		/// Reads the system's serial ports: their sorted names as one ';'-separated record.
		/// </summary>
		public string CheckAvailablePorts() {
			arrCheckComPort = SerialPort.GetPortNames();
			Array.Sort(arrCheckComPort);
			numAvailablePorts = arrCheckComPort.Length;
			return string.Join(";", arrCheckComPort);
		}
		
		private bool AvailablePortsContains(string name) {
			if (arrCheckComPort == null)
				CheckAvailablePorts();
			return Array.IndexOf(arrCheckComPort, name) >= 0;
		}
		
		/// <summary>
		/// Method checking validity of input port number of available ports
		/// </summary>
		/// <param name="j"></param>
		/// <returns></returns>
		public tPortStatusGsm CheckGSM(string portName, int j) {
			CheckAvailablePorts();
			if (j < 0 || j >= numAvailablePorts || !AvailablePortsContains(portName))
				return tPortStatusGsm.Undefined;
			if (!CheckPortIsStillFree(provenancePortStatusGsm, portName))
				return tPortStatusGsm.busy;
			tSerialMode mode = serialMode;
			tPortStatusGsm status;
			try {
				if (serialPort == null || serialPort.PortName != portName || !serialPort.IsOpen) {
					if (serialPort == null)
						UpdatePort(tPortStatusGsm.standard, portName, 19200, Parity.Even, 8, StopBits.One);
					else
						UpdatePort(tPortStatusGsm.standard, portName, serialPort.BaudRate, serialPort.Parity, serialPort.DataBits, serialPort.StopBits);
					Open();
				}
				SetMode(tSerialMode.PortCheck);
				string answer = WriteAT_CommandAndGetAnsTimerTimeout("AT", 500);
				status = (answer != null && answer.IndexOf("OK") >= 0) ? tPortStatusGsm.activeGSM : tPortStatusGsm.NOTmodemGSM;
			}
			catch (Exception ex) {
				helpExcepMessage = ex.Message;
				status = tPortStatusGsm.busy;
			}
			SetMode(mode);
			provenancePortStatusGsm = status;
			gsm = status == tPortStatusGsm.activeGSM;
			return status;
		}
		/// <summary>
		/// Inits stream array reTrans for incremental arrival from serial. Used to
		/// Assemble packets readBuffers and notify flow rates
		/// </summary>
		/// <param name="numPackets">number of packets to store</param>
		/// <param name="lenPacket">size of each packet</param>
		public void InitStreamReTrans(int numPackets, int lenPacket) {
			expectedNumPackets = numPackets;
			packetLenght = lenPacket;
			packetCount = 0;
			arrFlow = new byte[numPackets][];
		}

		public void InitHeaderFlow(int totalLen, int numPackets, int lenPacket) {
			InitStreamReTrans(numPackets, lenPacket);
			InitStream(totalLen);
		}

		public void InitStream(int expectedLen) {
			csMemStream = new MemoryStream();
			streamExpectedLen = expectedLen;
			streamCount = 0;
		}
		/// <summary>
		/// No mode and no wait: received bytes stay for the next read.
		/// </summary>
		public void SetIdle() {
			lock (rxLock) {
				serialMode = tSerialMode.Generic;
				statusRec = tStatusReceive.Undefined;
				ResetRxBuffer();
			}
		}

		/// <summary>
		/// Opens the port set by UpdatePort and starts reading it: DataReceived never fires under
		/// Mono, so a poll every pollPeriod ms reads what arrived and hands it on per mode.
		/// </summary>
		public void Open() {
			if (myOurExtendedAscii == null)
				myOurExtendedAscii = new ASCIICustomEncodingWELRAVIA();
			if (rxBuffer == null)
				rxBuffer = new byte[rxBufferLen];
			lock (rxLock) {
				if (!serialPort.IsOpen) {
					serialPort.Open();
					serialPort.DataReceived += CommonSerial_OnReceive;
					serialPort.PinChanged += CommonSerial_PinChanged;
					serialPort.ErrorReceived += CommonSerial_ErrorReceived;
				}
				ResetRxBuffer();
				if (pollTimer == null) {
					sdrEA = EventArgs.Empty;
					pollOnSerial += CommonSerial_OnPoll;
					pollTimer = new System.Threading.Timer(delegate { raise_pollOnSerial(this, sdrEA); }, null, pollPeriod, pollPeriod);
				}
			}
		}

		/// <summary>
		/// Sends str with the line end of SetTerminatorSend.
		/// </summary>
		public void Write(string str) {
			WriteCharDelay(str, 0);
		}

		public void WriteDelay(string str, int delay) {
			Write(str);
			Wait(delay);
		}

		/// <summary>
		/// Sends strToSerial and its line end one char at a time, chardelay ms apart.
		/// </summary>
		public void WriteCharDelay(string strToSerial, int chardelay) {
			byte[] arr = latin1.GetBytes(strToSerial + Terminator());
			Send(arr, 0, arr.Length, chardelay);
		}
		
		/// <summary>
		/// Bytes received and not yet read.
		/// </summary>
		public int BytesToRead() {
			return rxIndex + (serialPort != null && serialPort.IsOpen ? serialPort.BytesToRead : 0);
		}
		
		public void ClearRQ() {
			lock (rxLock) {
				if (serialPort != null && serialPort.IsOpen)
					serialPort.DiscardInBuffer();
				ResetRxBuffer();
			}
		}
		
		public void ClearTQ() {
			if (serialPort != null && serialPort.IsOpen)
				serialPort.DiscardOutBuffer();
		}

		public void ClearQueues() {
			ClearRQ();
			ClearTQ();
		}

		public bool IsGSM() {
			return gsm;
		}
		
		/// <summary>
		/// Takes up to count received bytes without waiting; returns how many.
		/// </summary>
		public int Read(byte[] buffer, int offset, int count) {
			lock (rxLock) {
				ReadOnSerial();
				int n = Math.Min(count, rxIndex);
				Array.Copy(rxBuffer, 0, buffer, offset, n);
				LeftShiftRxBuffer(n);
				return n;
			}
		}
		/// <summary>
		/// len bytes, or null when they don't come within the default timeout.
		/// </summary>
		public byte[] ReadBinary(int len) {
			ReturnBufferInit(len);
			return GetAnswer(tStatusReceive.WaitBinaryPacketSingle, -1) ? returnBuffer : null;
		}
		/// <summary>
		/// Takes the first len bytes of the receive buffer as text.
		/// </summary>
		private string ReadStr(int len) {
			string str = len <= 0 ? "" : myOurExtendedAscii.Decode88591ToUTF8(rxBuffer, 0, len);
			LeftShiftRxBuffer(len);
			return str;
		}
		/// <summary>
		/// All the text received so far ("" when none).
		/// </summary>
		public string ReadStrExisting() {
			lock (rxLock) {
				ReadOnSerial();
				return ReadStr(rxIndex);
			}
		}
		
		/// <summary>
		/// The text received within valTimeOut ms.
		/// </summary>
		public string ReadStrTimer(int valTimeOut) {
			loopOnReceiveBuffer = true;
			try {
				WaitLocalTimer(valTimeOut);
				return ReadStrExisting();
			}
			finally {
				loopOnReceiveBuffer = false;
			}
		}
		public string ReadBootMavTimer(int valTimeOut) {
			return GetAnswer(tStatusReceive.WaitBootloaderMavReady, valTimeOut) ? ans : null;
		}
			
		/// <summary>
		/// The next line (CR, LF or CR LF ends it), or null after valTimeOut ms.
		/// </summary>
		public string ReadLineTimer(int valTimeOut) {
			return GetAnswer(tStatusReceive.WaitLineCrNl, valTimeOut) ? ans : null;
		}

		/// <summary>
		/// As ReadLineTimer, skipping blank lines.
		/// </summary>
		public string ReadLineTimerDue(int valTimeOut)	{
			return GetAnswer(tStatusReceive.WaitLineCrNlSkipBlank, valTimeOut) ? ans : null;
		}
			

		/// <summary>
		/// As ReadLineTimer, with CR alone ending the line.
		/// </summary>
		public string ReadLineTimerTre(int valTimeOut) {
			return GetAnswer(tStatusReceive.WaitLineCrOnly, valTimeOut) ? ans : null;
		}
		/// <summary>
		/// All the complete lines received, up to the last line end.
		/// </summary>
		public string ReadLineTimerQuattro(int valTimeOut) {
			return GetAnswer(tStatusReceive.WaitBufferCrNl, valTimeOut) ? ans : null;
		}
		/// <summary>
		/// Waits for the lines asked by WriteAndGetLinesTimer (default timeout).
		/// </summary>
		public void WaitLines() {
			GetAnswer(tStatusReceive.WaitLines, -1);
		}
		
		/// <summary>
		/// Reads the flow until it stays quiet for valTimeOut ms (at least one poll): the text read.
		/// </summary>
		public string FlowPeeker(int valTimeOut) {
			loopOnReceiveBuffer = true;
			try {
				string str = ReadStrExisting();
				string more;
				do {
					WaitLocalTimer(Math.Max(valTimeOut, pollPeriod));
					more = ReadStrExisting();
					str += more;
				} while (more.Length > 0);
				return str;
			}
			finally {
				loopOnReceiveBuffer = false;
			}
		}
		/// <summary>
		/// Returns the stored field; until it is assigned it holds the default of tStatusReceive.
		/// </summary>
		public tStatusReceive GetStatusReceive()
		{
			return statusRec;
		}

		public void SetStatusReceive(tStatusReceive val)
		{
			statusRec = val;
		}

		public string GetPortName()
		{
			return portName;
		}

		/// <summary>
		/// The last text handed to the terminal or gathered by the port check.
		/// </summary>
		public string GetRxStr()
		{
			return rxStr;
		}

		/// <summary>
		/// A copy of the bytes received and not yet read.
		/// </summary>
		public byte[] GetRxBuffer()
		{
			lock (rxLock) {
				byte[] arr = new byte[rxIndex];
				if (rxIndex > 0)
					Array.Copy(rxBuffer, arr, rxIndex);
				return arr;
			}
		}
		public void WriteDelayTimer(string strToSerial, int delay) {
			Write(strToSerial);
			WaitLocalTimer(delay);
		}
		/// <summary>
		/// Sends strToSerial and waits valTimeOut ms for the answer line waitStatus asks; null on
		/// timeout.
		/// </summary>
		public string WriteAndGetLineTimer(string strToSerial, tStatusReceive waitStatus, int valTimeOut) {
			return WriteAndGetLineTimeoutCharDelay(strToSerial, waitStatus, valTimeOut, 0);
		}
		/// <summary>
		/// Same as the overload above but without an explicit timeout argument.
		/// </summary>
		public string WriteAndGetLineTimer(string str, tStatusReceive waitStatus) {
			return WriteAndGetLineTimeoutCharDelay(str, waitStatus, -1, 0);
		}

		/// <summary>
		/// The next lines answering strToSerial, or null when fewer came within valTimeOut ms.
		/// </summary>
		public string[] WriteAndGetLinesTimer(string strToSerial, tStatusReceive waitStatus, int valTimeOut, int lines) {
			lineArr = new string[lines];
			count = lines;
			readCount = 0;
			byte[] arr = latin1.GetBytes(strToSerial + Terminator());
			return WriteAndGet(arr, 0, arr.Length, tStatusReceive.WaitLines, valTimeOut, 0) ? lineArr : null;
		}
		public string WriteAndGetLineTimeoutCharDelay(string strToSerial, tStatusReceive waitStatus, int valTimeOut, 
			int chardelay) {
				byte[] arr = latin1.GetBytes(strToSerial + Terminator());
				return WriteAndGet(arr, 0, arr.Length, waitStatus, valTimeOut, chardelay) ? ans : null;
		}

		public string WriteAndGetLineTimerCharDelay(string strToSerial, tStatusReceive waitStatus, 
			int chardelay) {
				return WriteAndGetLineTimeoutCharDelay(strToSerial, waitStatus, -1, chardelay);
		}		

		// **************************************
		/// <summary>
		/// Sends strToSerial; the len bytes of the answer, or null on timeout.
		/// </summary>
		public byte[] WriteAndGetBytesPacketTimer(string strToSerial, tStatusReceive waitStatus, int len) {
			return WriteAndGetBytesPacketTimerTre(strToSerial, waitStatus, len, -1);
		}
		private void ReturnBufferInit(int len) {
			returnBuffer = new byte[len];
			packetLenght = len;
		}
		/// <summary>
		/// As WriteAndGetBytesPacketTimer, but on timeout the bytes that came, zero-padded to len.
		/// </summary>
		public byte[] WriteAndGetBytesPacketTimerDue(string strToSerial, tStatusReceive waitStatus, int len) {
			if (WriteAndGetBytesPacketTimer(strToSerial, waitStatus, len) == null) {
				lock (rxLock) {
					returnBuffer = new byte[len];
					Array.Copy(rxBuffer, returnBuffer, Math.Min(rxIndex, len));
				}
			}
			return returnBuffer;
		}
		public byte[] WriteAndGetBytesPacketTimerTre(string strToSerial, tStatusReceive waitStatus, int len,
			int wtime) {
			ReturnBufferInit(len);
			byte[] arr = latin1.GetBytes(strToSerial + Terminator());
			return WriteAndGet(arr, 0, arr.Length, waitStatus, wtime, 0) ? returnBuffer : null;
		}

		/// <summary>
		/// Sends str and returns: the poll gathers the answer in pLen-byte packets (see
		/// InitStreamReTrans/InitStream) and raises the progress and dump-machine events.
		/// </summary>
		public void WriteAndGetBytesFlowTimer(string str, tStatusReceive waitStatus, int pLen) {
			lock (rxLock) {
				packetLenght = pLen;
				statusRec = waitStatus;
				ResetRxBuffer();
			}
			Write(str);
		}

		/// <summary>
		/// Sends strToSerial and gathers packetNum packets of packetTotalLen bytes each.
		/// </summary>
		public SerialResult WriteAndGetPacketsResultTimer(string strToSerial, int packetNum, int packetTotalLen) {
			sResult = new SerialResult();
			try {
				InitStreamReTrans(packetNum, packetTotalLen);
				byte[] arr = latin1.GetBytes(strToSerial + Terminator());
				if (WriteAndGet(arr, 0, arr.Length, tStatusReceive.WaitBinaryPacketFlow, -1, 0)) {
					sResult.SetPackets(arrFlow);
					sResult.SetStatus(tStatusSerialResult.PacketsAvailable);
				}
				else {
					sResult.TimedOut();
					sResult.SetStatus(tStatusSerialResult.TimedOut);
				}
			}
			catch (Exception ex) {
				helpExcepMessage2 = ex.Message;
				SerialResultSafeExceptionExit();
			}
			return sResult;
		}
		public SerialResult WriteAndGetLineResultTimer(string strToSerial) {
			sResult = new SerialResult();
			string line = WriteAndGetLineTimer(strToSerial, tStatusReceive.WaitLineCrNl);
			sResult.SetString(line);
			sResult.SetStatus(line == null ? tStatusSerialResult.TimedOut : tStatusSerialResult.StrAvailable);
			return sResult;
		}
		public string WriteAT_CommandAndGetAnsTimer(string strToSerial) {
			return WriteAT_CommandAndGetAnsTimerTimeout(strToSerial, -1);
		}

		/// <summary>
		/// Dials: CONNECT marks the call running.
		/// </summary>
		public string WriteATD_CommandAndGetAnsTimer(string strToSerial) {
			string answer = WriteAT_CommandAndGetAnsTimerTimeout(strToSerial, -1);
			if (answer != null && answer.IndexOf("CONNECT") >= 0)
				gsmIsRunning = true;
			return answer;
		}

		/// <summary>
		/// The modem's answer lines up to its result code (OK, ERROR, CONNECT...), CR LF joined.
		/// </summary>
		public string WriteAT_CommandAndGetAnsTimerTimeout(string strToSerial, int valTimeOut) {
			return WriteAndGetLineTimer(strToSerial, tStatusReceive.WaitAnsAT, valTimeOut);
		}

		#region RemoteMonitor part

		public string WriteBinaryAndGetLineTimerTimeout(byte[] arr, int offset, int num, tStatusReceive
			waitStatus, int tout) {
				return WriteAndGet(arr, offset, num, waitStatus, tout, 0) ? ans : null;
		}
		public string WriteBinaryAndGetLineTimer(byte[] arr, int offset, int num, tStatusReceive
			waitStatus) {
				return WriteBinaryAndGetLineTimerTimeout(arr, offset, num, waitStatus, -1);
		}
		#endregion

		/// <summary>
		/// The answer's bytes (a line's without its end), or null on timeout.
		/// </summary>
		public byte[] WriteAndGetBytesTimer(string strToSerial, tStatusReceive waitStatus) {
			byte[] arr = latin1.GetBytes(strToSerial + Terminator());
			return WriteAndGet(arr, 0, arr.Length, waitStatus, -1, 0) ? returnBuffer : null;
		}
		
		public void WriteBinary(byte[] arr, int num) {
			Send(arr, 0, num, 0);
		}

		public void WriteBinaryOffset(byte[] arr, int offset, int num) {
			Send(arr, offset, num, 0);
		}
		
		public byte[] WriteBinAndGetPacketTimeout(byte[] arr, int offset, int sndLen, 
			int recLen, int wtime) {
				ReturnBufferInit(recLen);
				return WriteAndGet(arr, offset, sndLen, tStatusReceive.WaitBinaryPacketSingle, wtime, 0) ? returnBuffer : null;
		}

		private void SerialResultSafeExceptionExit() {
			TimeOutResetTimerStop();
			loopOnReceiveBuffer = false;
			statusRec = tStatusReceive.Undefined;
			sResult.SetStatus(tStatusSerialResult.Aborted);
		}

		/// <summary>
		/// Method to start autodetect mode. writes strToSerial to serial
		/// </summary>
		public string AutodetectWriteGetAns(string strToSerial, int valTimeOut, int chardelay) {
			SetMode(tSerialMode.Autodetect);
			string answer = WriteAndGetLineTimeoutCharDelay(strToSerial, tStatusReceive.WaitLineCrNlSkipBlank, valTimeOut, chardelay);
			if (answer != null) {
				commonSerialDataEventArgs.SetLine(answer);
				raise_CommonSerialDataAutodetect(this, commonSerialDataEventArgs);
			}
			return answer;
		}
		public void SetMode(tSerialMode mode) {
			lock (rxLock)
				serialMode = mode;
		}
		/// <summary>
		/// Returns the stored mode; before assignment it is the default of tSerialMode.
		/// </summary>
		public tSerialMode GetMode() {
			return serialMode;
		}

		/// <summary>
		/// False while a read waits on the port.
		/// </summary>
		public bool IsFree() {
			return !loopOnReceiveBuffer;
		}

		#region serial callbacks
		private void CommonSerial_SciComPortOnReceive(object sender, EventArgs e) {
			OnSerialReceive();
		}

		/// <summary>
		/// Callback for ReceivedBytesThreshold
		/// </summary>
		private void CommonSerial_OnReceive(object sender, SerialDataReceivedEventArgs e) {
			OnSerialReceive();
		}
		private void CommonSerial_OnPoll(object sender, EventArgs e) {
			OnPollOnSerial(e);
			OnSerialReceive();
		}
		/// <summary>
		/// Reads what arrived and hands it on per mode, unless a read waiting on the port owns the
		/// receive buffer.
		/// </summary>
		private void OnSerialReceive() {
			if (loopOnReceiveBuffer || !Monitor.TryEnter(rxLock))
				return;
			try {
				int before = rxIndex;
				if (!loopOnReceiveBuffer)
					ReadOnSerial();
				if (rxIndex > before) {
					ProcessaByte();
					ledTxRxEventArgs.SetState(tLedAmpel.RxOff);
					raise_CommonSerialDataLedTxRx(this, ledTxRxEventArgs);
				}
			}
			catch (Exception ex) {
				helpExcepMessage2 = ex.Message;
				Log(ex.Message);
			}
			finally {
				Monitor.Exit(rxLock);
			}
		}
		private void CommonSerial_PinChanged(object sender, SerialPinChangedEventArgs e) {
			Log("pin changed: " + e.EventType);
		}

		private void CommonSerial_ErrorReceived(object sender, SerialErrorReceivedEventArgs e) {
			Log("serial error: " + e.EventType);
		}
		#endregion

		public void StateGsm_Received(object sender, GsmStateEventArgs gsea) {
			gsmIsRunning = gsea.Value;
		}

		/// <summary>
		/// Appends the bytes waiting in the port to the receive buffer.
		/// </summary>
		private void ReadOnSerial() {
			if (serialPort == null || !serialPort.IsOpen)
				return;
			btr = serialPort.BytesToRead;
			if (btr <= 0)
				return;
			if (rxIndex + btr > rxBuffer.Length)
				Array.Resize(ref rxBuffer, Math.Max(2 * rxBuffer.Length, rxIndex + btr));
			numBytesRead = serialPort.Read(rxBuffer, rxIndex, btr);
			rxIndex += numBytesRead;
			readOnSerialCount++;
			ledTxRxEventArgs.SetState(tLedAmpel.RxOn);
			raise_CommonSerialDataLedTxRx(this, ledTxRxEventArgs);
		}

		private void ProcessaByte() {
			LogProcessaByte();
			switch (serialMode) {
				case tSerialMode.Terminal:
					ProcessaByteTerminal();
					break;
				case tSerialMode.RemoteDisplay:
					ProcessaByteRemoteDisplay();
					break;
				case tSerialMode.HeaderDL:
					ProcessaByteHeaderDL();
					break;
				case tSerialMode.Connect:
				case tSerialMode.GsmConnect:
					ProcessaByteConnect();
					break;
				case tSerialMode.DumpMachine:
				case tSerialMode.ReceivePacketsFlow:
					ProcessaByteDumpMachine();
					break;
				case tSerialMode.PortCheck:
					ProcessaBytePortCheck();
					break;
				case tSerialMode.RemoteMonitor:
					ProcessaByteRemoteMonitor();
					break;
				case tSerialMode.BPEhost:
					ProcessaByteBPEhost();
					break;
				case tSerialMode.Autodetect:
					ProcessaByteAutodetect();
					break;
				case tSerialMode.GPDx:
					ProcessaByteGPDx();
					break;
				default:
					ProcessaByteGeneric();
					break;
			}
		}

		/// <summary>
		/// Completes the wait statusRec names from the receive buffer: the answer goes to ans
		/// (text) and returnBuffer (bytes), lines to lineArr, packets to arrFlow, and statusRec
		/// becomes Undefined. With nothing waited for, the bytes stay for the next read.
		/// </summary>
		private void ProcessaByteGeneric() {
			string line;
			switch (statusRec) {
				case tStatusReceive.Undefined:
					return;
				case tStatusReceive.WaitStream:
				case tStatusReceive.WaitGetTimeByte:
				case tStatusReceive.WaitBinaryPacketGHP:
				case tStatusReceive.WaitBinaryPacketSingle:
				case tStatusReceive.WaitBinaryPacketDump:
				case tStatusReceive.WaitBinaryDumpInfo:
				case tStatusReceive.WaitBinaryPacketBPEH:
				case tStatusReceive.WaitByteSingle:
				case tStatusReceive.WaitAck:
					if (rxIndex < packetLenght)
						return;
					returnBuffer = new byte[packetLenght];
					Array.Copy(rxBuffer, returnBuffer, packetLenght);
					LeftShiftRxBuffer(packetLenght);
					break;
				case tStatusReceive.WaitBinaryPacketFlow:
				case tStatusReceive.WaitBinaryPacketFlowReTrans:
				case tStatusReceive.WaitBinaryFlowShowStato:
					while (rxIndex >= packetLenght && packetCount < expectedNumPackets) {
						arrFlow[packetCount] = new byte[packetLenght];
						Array.Copy(rxBuffer, arrFlow[packetCount], packetLenght);
						LeftShiftRxBuffer(packetLenght);
						packetCount++;
						flowProgressDataEventArgs.SetProgress(100 * packetCount / expectedNumPackets);
						OnFlowProgressDataDumpGsm(flowProgressDataEventArgs);
						raise_FlowProgressDataDumpGsm(this, flowProgressDataEventArgs);
					}
					if (packetCount < expectedNumPackets)
						return;
					break;
				case tStatusReceive.WaitLines:
					while (readCount < count && (line = NextLine(false)) != null)
						lineArr[readCount++] = line;
					if (readCount < count)
						return;
					break;
				case tStatusReceive.WaitAnsAT:
					while ((line = NextLine(false)) != null) {
						if (line.Trim().Length == 0)
							continue;
						ans = ans == null ? line : ans + "\r\n" + line;
						if (line.StartsWith("NO CARRIER"))
							ReactToNoCarrier();
						if (Array.Exists(arrResultAT, r => line.StartsWith(r)))
							break;
					}
					if (line == null)
						return;
					returnBuffer = latin1.GetBytes(ans);
					break;
				case tStatusReceive.WaitBufferCrNl:
				case tStatusReceive.WaitCompletedCrNl:
					int last = rxIndex - 1;
					while (last >= 0 && rxBuffer[last] != '\r' && rxBuffer[last] != '\n')
						last--;
					if (last < 0)
						return;
					ans = ReadStr(last + 1).TrimEnd(arrTerminatori);
					returnBuffer = latin1.GetBytes(ans);
					break;
				default:
					do {
						line = NextLine(statusRec == tStatusReceive.WaitLineCrOnly);
					} while (line != null && line.Length == 0 && statusRec == tStatusReceive.WaitLineCrNlSkipBlank);
					if (line == null)
						return;
					ans = line;
					returnBuffer = latin1.GetBytes(ans);
					break;
			}
			statusRec = tStatusReceive.Undefined;
		}
		/// <summary>
		/// Hands the received text to the terminal, keeping back an escape sequence not yet
		/// complete.
		/// </summary>
		private void ProcessaByteTerminal() {
			int n = IndexOfPreviousCSI();
			if (n < 0)
				n = rxIndex;
			if (n == 0)
				return;
			toDisplayStr = ReadStr(n);
			rxStr = toDisplayStr;
			commonSerialDataEventArgs.SetLine(toDisplayStr);
			OnCommonSerialDataTerminal(commonSerialDataEventArgs);
			raise_CommonSerialDataTerminal(this, commonSerialDataEventArgs);
		}
		/// <summary>
		/// Each line, decoded with the GPD table (32 chars at most), goes to the device event.
		/// </summary>
		private void ProcessaByteGPDx() {
			string line;
			while ((line = NextLine(false)) != null) {
				byte[] arr = latin1.GetBytes(line);
				commonSerialDataEventArgs.SetLine(arr.Length == 0 ? "" : myOurExtendedAscii.GetStringGPD(arr, 0, Math.Min(arr.Length, 32)));
				OnCommonSerialDataDevice(commonSerialDataEventArgs);
				raise_CommonSerialDataDevice(this, commonSerialDataEventArgs);
			}
		}
		private void ProcessaByteRemoteDisplay() {
			string line;
			while ((line = NextLine(false)) != null) {
				commonSerialDataEventArgs.SetLine(line, tDisplayMode.RemoteDisplayService);
				OnCommonSerialDataRemoteDisplay(commonSerialDataEventArgs);
				raise_CommonSerialDataRemoteDisplay(this, commonSerialDataEventArgs);
			}
		}
		/// <summary>
		/// Each packet of packetLenght bytes goes to the header event.
		/// </summary>
		private void ProcessaByteHeaderDL() {
			while (packetLenght > 0 && rxIndex >= packetLenght) {
				byte[] arr = new byte[packetLenght];
				Array.Copy(rxBuffer, arr, packetLenght);
				LeftShiftRxBuffer(packetLenght);
				commonSerialDataEventArgs.SetBuffer(arr, arr.Length);
				commonSerialDataEventArgs.SetLenUseful(arr.Length);
				raise_CommonSerialDataHeaderDL(this, commonSerialDataEventArgs);
			}
		}
		/// <summary>
		/// Each line goes to the device event.
		/// </summary>
		private void ProcessaByteBPEhost() {
			string line;
			while ((line = NextLine(false)) != null) {
				commonSerialDataEventArgs.SetLine(line, tDisplayMode.Standard);
				OnCommonSerialDataDevice(commonSerialDataEventArgs);
				raise_CommonSerialDataDevice(this, commonSerialDataEventArgs);
			}
		}
		private void ProcessaByteAutodetect() {			
			string line;
			while ((line = NextLine(false)) != null) {
				commonSerialDataEventArgs.SetLine(line);
				raise_CommonSerialDataAutodetect(this, commonSerialDataEventArgs);
			}
		}
		/// <summary>
		/// Connect: all the bytes (and their text) go to the GSM-connect event. GsmConnect: each
		/// modem line goes to the GSM controller; NO CARRIER ends the call.
		/// </summary>
		private void ProcessaByteConnect()	{
			if (serialMode == tSerialMode.Connect) {
				byte[] arr = GetRxBuffer();
				commonSerialDataEventArgs.SetBuffer(arr, arr.Length);
				commonSerialDataEventArgs.SetLenUseful(arr.Length);
				commonSerialDataEventArgs.SetLine(ReadStr(arr.Length));
				OnCommonSerialDataGsmConnect(commonSerialDataEventArgs);
				raise_CommonSerialDataGsmConnect(this, commonSerialDataEventArgs);
				return;
			}
			string line;
			while ((line = NextLine(false)) != null) {
				if (line.Trim().Length == 0)
					continue;
				if (line.StartsWith("NO CARRIER"))
					ReactToNoCarrier();
				commonSerialDataEventArgs.SetLine(line, tDisplayMode.GsmModemService);
				OnCommonSerialDataGsmController(commonSerialDataEventArgs);
				raise_CommonSerialDataGsmController(this, commonSerialDataEventArgs);
			}
		}
		/// <summary>
		/// Flow packets (WriteAndGetBytesFlowTimer) go out together once all came; a stream
		/// (InitStream, WaitStream) once streamExpectedLen bytes came, with progress on the way;
		/// anything else goes out as it comes, as bytes and text.
		/// </summary>
		private void ProcessaByteDumpMachine() {
			switch (statusRec) {
				case tStatusReceive.WaitBinaryPacketFlow:
				case tStatusReceive.WaitBinaryPacketFlowReTrans:
				case tStatusReceive.WaitBinaryFlowShowStato:
					ProcessaByteGeneric();
					if (statusRec != tStatusReceive.Undefined)
						return;
					commonSerialDataEventArgs.SetArrArrData(arrFlow);
					commonSerialDataEventArgs.SetCount(packetCount);
					commonSerialDataEventArgs.SetDisplayMode(tDisplayMode.DumpArrArrDataPassing);
					break;
				case tStatusReceive.WaitStream:
					csMemStream.Write(rxBuffer, 0, rxIndex);
					streamCount += rxIndex;
					ResetRxBuffer();
					flowProgressDataEventArgs.SetProgress(streamExpectedLen > 0 ? Math.Min(100, 100 * streamCount / streamExpectedLen) : 100);
					raise_FlowProgressDataDumpGsm(this, flowProgressDataEventArgs);
					if (streamCount < streamExpectedLen)
						return;
					statusRec = tStatusReceive.Undefined;
					commonSerialDataEventArgs.SetStream(csMemStream);
					commonSerialDataEventArgs.SetCount(streamCount);
					commonSerialDataEventArgs.SetDisplayMode(tDisplayMode.DumpByteStream);
					break;
				default:
					byte[] arr = GetRxBuffer();
					commonSerialDataEventArgs.SetBuffer(arr, arr.Length);
					commonSerialDataEventArgs.SetLenUseful(arr.Length);
					commonSerialDataEventArgs.SetCount(arr.Length);
					commonSerialDataEventArgs.SetLine(ReadStr(arr.Length), tDisplayMode.DumpBufferPassing);
					break;
			}
			OnCommonSerialDataDumpMachine(commonSerialDataEventArgs);
			raise_CommonSerialDataDumpMachine(this, commonSerialDataEventArgs);
		}
		/// <summary>
		/// Gathers the port's answer text in rxStr.
		/// </summary>
		private void ProcessaBytePortCheck() {
			rxStr = (rxStr ?? "") + ReadStr(rxIndex);
		}
		/// <summary>
		/// Each packet of packetLenghtRM bytes goes to the remote-monitor event.
		/// </summary>
		private void ProcessaByteRemoteMonitor() {
			while (packetLenghtRM > 0 && rxIndex >= packetLenghtRM) {
				commonSerialDataEventArgs.SetDimMonitorBuffer(packetLenghtRM);
				Array.Copy(rxBuffer, commonSerialDataEventArgs.GetMonitorBuffer(), packetLenghtRM);
				LeftShiftRxBuffer(packetLenghtRM);
				commonSerialDataEventArgs.SetLenUseful(packetLenghtRM);
				commonSerialDataEventArgs.SetDisplayMode(tDisplayMode.RemoteMonitorBufferPassing);
				OnCommonSerialDataRemoteMonitor(commonSerialDataEventArgs);
				raise_CommonSerialDataRemoteMonitor(this, commonSerialDataEventArgs);
			}
		}
		/// <summary>
		/// The modem dropped the call.
		/// </summary>
		private void ReactToNoCarrier() {
			gsmIsRunning = false;
			Log("NO CARRIER");
		}
		public void SetPacketLenRemoteMonitor(int val) {
			packetLenghtRM = val;
		}
		/// <summary>
		/// The left-shift helpers below take a position to shift the receive buffer from; pos
		/// counts bytes.
		/// </summary>
		public void ResetRxBuffer() {
			rxIndex = 0;
			pxIndex = 0;
		}
		private void LeftShiftRxBuffer(int pos) {
			Array.Copy(rxBuffer, pos, rxBuffer, 0, rxIndex - pos);
			rxIndex -= pos;
		}
		private void LeftShift(int pos) {
			LeftShiftRxBuffer(pos);
			pxIndex = Math.Max(0, pxIndex - pos);
		}
		private void LeftShiftUno() {
			LeftShift(1);
		}
		public void TimeOutResetTimerStop()
		{
			if (stateTimer != null) {
				stateTimer.Dispose();
				stateTimer = null;
			}
		}
		/// <summary>
		/// Set timer with val ms timeout
		/// </summary>
		/// <param name="val">ms of timeout</param>
		public void TimeOutResetTimer(int val) {
			TimeOutResetTimerStop();
			counterTimeOut = 0;
			autoEvent = new AutoResetEvent(false);
			timeoutChecker = new TimerChecker(autoEvent);
			timerDelegate = new TimerCallback(timeoutChecker.FireTimeout);
			stateTimer = new System.Threading.Timer(timerDelegate, null, val, Timeout.Infinite);
		}
		/// <summary>
		/// The default timeout: the ini's timeOutValue (timeOutValueGSM on a GSM port) in ms, else
		/// TimeOutValue polls.
		/// </summary>
		public void TimeOutResetTimer() {
			int val;
			string str = iniManager == null ? null : iniManager.GetValue(gsm ? tIniKeys.timeOutValueGSM : tIniKeys.timeOutValue);
			if (!int.TryParse(str, out val))
				val = TimeOutValue * pollPeriod;
			TimeOutResetTimer(val);
		}
		public void ResetBufferAndTimer(bool messageEnabled)
		{
			lock (rxLock)
				ResetRxBuffer();
			TimeOutResetTimer();
			if (messageEnabled)
				Log("receive buffer and timer reset");
		}
		public bool TimedOutTimer()
		{
			return timeoutChecker != null && timeoutChecker.TimedOut();
		}
		/// <summary>
		/// Reads the port until the wait set by SetStatusReceive is complete or the timer
		/// (TimeOutResetTimer) runs out.
		/// </summary>
		public void WaitAnsOrTimeOut()
		{
			loopOnReceiveBuffer = true;
			try {
				while (statusRec != tStatusReceive.Undefined && !TimedOutTimer()) {
					lock (rxLock) {
						ReadOnSerial();
						ProcessaByteGeneric();
					}
					if (statusRec != tStatusReceive.Undefined && autoEvent != null)
						autoEvent.WaitOne(pollPeriod);
				}
			}
			finally {
				TimeOutResetTimerStop();
				loopOnReceiveBuffer = false;
			}
		}
		/// <summary>
		/// Throws CommonSerialTimeoutException when the last wait timed out.
		/// </summary>
		public void TimeOutCheck()
		{
			if (TimedOutTimer())
				throw new CommonSerialTimeoutException("Serial timeout on " + portName);
		}
		#region Index Of methods
		private int IndexOfByte(byte[] sourceArr, int byteVal)	{
			return Array.IndexOf(sourceArr, (byte)byteVal);
		}

		private int IndexOfDifferentByte(byte[] sourceArr, int startIndex, int byteVal) {
			for (int i = startIndex; i < sourceArr.Length; i++)
				if (sourceArr[i] != byteVal)
					return i;
			return -1;
		}
		#endregion

		/// <summary>
		/// Seeks for a CSI  
		/// </summary>
		/// <returns>where an escape sequence not yet complete starts in the last 32 bytes of the
		/// receive buffer, or -1</returns>
		private int IndexOfPreviousCSI() {
			for (int i = rxIndex - 1; i >= 0 && i >= rxIndex - 32; i--) {
				if (rxBuffer[i] != 0x1B)
					continue;
				if (i + 1 == rxIndex)
					return i;
				if (rxBuffer[i + 1] != '[')
					return -1;
				for (int j = i + 2; j < rxIndex; j++)
					if (rxBuffer[j] >= 0x40 && rxBuffer[j] <= 0x7E)
						return -1;
				return i;
			}
			return -1;
		}

		/// <summary>
		/// Sends and waits: the poll leaves the receive buffer to this read from before the send.
		/// True when the answer came (see GetAnswer).
		/// </summary>
		private bool WriteAndGet(byte[] arr, int offset, int num, tStatusReceive waitStatus, int valTimeOut, int chardelay) {
			loopOnReceiveBuffer = true;
			lock (rxLock)
				ResetRxBuffer();
			Send(arr, offset, num, chardelay);
			return GetAnswer(waitStatus, valTimeOut);
		}

		/// <summary>
		/// Waits valTimeOut ms (below 0: the default) for what waitStatus asks; true when it came.
		/// </summary>
		private bool GetAnswer(tStatusReceive waitStatus, int valTimeOut) {
			loopOnReceiveBuffer = true;
			ans = null;
			SetStatusReceive(waitStatus);
			if (valTimeOut < 0)
				TimeOutResetTimer();
			else
				TimeOutResetTimer(valTimeOut);
			WaitAnsOrTimeOut();
			return statusRec == tStatusReceive.Undefined;
		}

		/// <summary>
		/// Writes num bytes of arr from offset; with chardelay above 0 one byte every chardelay ms.
		/// </summary>
		private void Send(byte[] arr, int offset, int num, int chardelay) {
			ledTxRxEventArgs.SetState(tLedAmpel.TxOn);
			raise_CommonSerialDataLedTxRx(this, ledTxRxEventArgs);
			if (chardelay <= 0)
				serialPort.Write(arr, offset, num);
			else {
				charDelayAutoEvent = new AutoResetEvent(false);
				charDelayTimer = new System.Threading.Timer(delegate { charDelayAutoEvent.Set(); }, null, chardelay, chardelay);
				for (int i = 0; i < num; i++) {
					serialPort.Write(arr, offset + i, 1);
					charDelayAutoEvent.WaitOne();
				}
				charDelayTimer.Dispose();
			}
			ledTxRxEventArgs.SetState(tLedAmpel.TxOff);
			raise_CommonSerialDataLedTxRx(this, ledTxRxEventArgs);
		}

		private string Terminator() {
			switch (terminatorSend) {
				case tTerminatorSend.ReturnOnly:
				case tTerminatorSend.CR_0x0D:
					return "\r";
				case tTerminatorSend.LF_0x0A:
					return "\n";
				case tTerminatorSend.None:
					return "";
				default:
					return "\r\n";
			}
		}

		/// <summary>
		/// Takes the next line out of the receive buffer, without its end: CR, LF or CR LF (CR
		/// alone with crOnly, LFs then dropped). Null while no line is complete. An empty line
		/// ended by LF alone is the rest of a CR LF split between reads: skipped.
		/// </summary>
		private string NextLine(bool crOnly) {
			while (true) {
				int i = 0;
				while (i < rxIndex && rxBuffer[i] != '\r' && (crOnly || rxBuffer[i] != '\n'))
					i++;
				if (i >= rxIndex)
					return null;
				bool loneLF = i == 0 && rxBuffer[0] == '\n';
				string line = ReadStr(i);
				LeftShiftRxBuffer(rxIndex > 1 && rxBuffer[0] == '\r' && rxBuffer[1] == '\n' ? 2 : 1);
				if (!loneLF)
					return crOnly ? line.Replace("\n", "") : line;
			}
		}
	

		// The black-box dump's writes
		/// <summary>
		/// Writes num bytes of arr: 0, or -1 when the port refuses them (WarnErrorSend tells why).
		/// </summary>
		public int WriteBinaryResult(byte[] arr, int num) {
			try {
				WriteBinary(arr, num);
				return 0;
			}
			catch (Exception ex) {
				helpExcepMessage = ex.Message;
				return -1;
			}
		}
		public void WarnErrorSend(int err) {
			Log("send error " + err + ": " + helpExcepMessage);
		}

		/// <summary>
		/// The BPEh console's waits, in ms: BPEhLineDelay after each character of a configuration
		/// line (BPEhLink.WriteDelay), BPEhTerminalLineDelay for terminal lines.
		/// </summary>
		public class BPEhDelays {
			public int BPEhLineDelay;
			public int BPEhTerminalLineDelay;
		}
		public BPEhDelays BPEh = new BPEhDelays();

		/// <summary>
		/// The timeout BPEhLink passes on to the reads, in ms; -1 is the default timeout.
		/// </summary>
		public int TimeOut = -1;

		public bool IsOpen() {
			return serialPort != null && serialPort.IsOpen;
		}

		/// <summary>
		/// Sends str as it is, without the line end of SetTerminatorSend.
		/// </summary>
		public void WriteStrLow(string str) {
			byte[] arr = latin1.GetBytes(str);
			Send(arr, 0, arr.Length, 0);
		}

		/// <summary>
		/// Takes the first len bytes received (all of them when fewer came) as text.
		/// </summary>
		public string ReadBuffString(int len) {
			lock (rxLock) {
				ReadOnSerial();
				return ReadStr(Math.Max(0, Math.Min(len, rxIndex)));
			}
		}

		/// <summary>
		/// A copy of the last n bytes received and not yet read (fewer when fewer came).
		/// </summary>
		public byte[] TakeLastNReadBuffer(int n) {
			byte[] arr = GetRxBuffer();
			n = Math.Min(n, arr.Length);
			byte[] last = new byte[n];
			Array.Copy(arr, arr.Length - n, last, 0, n);
			return last;
		}
	}
}
