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
		public bool IsGsmRunning()
		{
			return true;
		}
		#endregion

		#region Event handlers
		#endregion		

		#region Log Manager Part
		protected virtual void OnLogManagerData(LogMessageEventArgs lmEA) {}
		private void LogWrite(string str) {}

		private void Log(string str) {}
		#endregion

		private void LogProcessaByte()	{}
		
		private void WaitLocalTimer(int val) {
		}

		public void Wait(int delay)	{
		}
		public bool CheckPortIsStillFree(tPortStatusGsm gsmStatus, string name) {
			return true;
		}
		public bool ReleaseSerialPort() {
			return true;
		}
		public void UpdatePort(tPortStatusGsm gsmStatus, string name, int bd, Parity pr, int db, StopBits sb) {

		}
		public int GetBaudRate() {
			return 0;
		}
		public string CheckAvailablePorts() {
			return null;
		}
		
		private bool AvailablePortsContains(string name) {
			return true;
		}
		
		/// <summary>
		/// Method checking validity of input port number of available ports
		/// </summary>
		/// <param name="j"></param>
		/// <returns></returns>
		public tPortStatusGsm CheckGSM(string portName, int j) {
			return default(tPortStatusGsm);
		}
		/// <summary>
		/// Inits stream array reTrans for incremental arrival from serial. Used to
		/// Assemble packets readBuffers and notify flow rates
		/// </summary>
		/// <param name="numPackets">number of packets to store</param>
		/// <param name="lenPacket">size of each packet</param>
		public void InitStreamReTrans(int numPackets, int lenPacket) {
		}

		public void InitHeaderFlow(int totalLen, int numPackets, int lenPacket) {
		}

		public void InitStream(int expectedLen) {
		}
		public void SetIdle() {
		}

		public void Open() {
		}

		public void Write(string str) {
		}

		public void WriteDelay(string str, int delay) {
		}

		public void WriteCharDelay(string strToSerial, int chardelay) {

		}
		
		public int BytesToRead() {
			return 0;
		}
		
		public void ClearRQ() {
		}
		
		public void ClearTQ() {
		}

		public void ClearQueues() {
		}

		public bool IsGSM() {
			return true;
		}
		
		public int Read(byte[] buffer, int offset, int count) {
			return 0;
		}
		public byte[] ReadBinary(int len) {
			return null;
		}
		private string ReadStr(int len) {
			return null;
		}
		public string ReadStrExisting() {
			return null;
		}
		
		public string ReadStrTimer(int valTimeOut) {
			return null;
		}
		public string ReadBootMavTimer(int valTimeOut) {
			return null;
		}
			
		public string ReadLineTimer(int valTimeOut) {
			return null;
		}

		public string ReadLineTimerDue(int valTimeOut)	{
			return null;
		}
			

		public string ReadLineTimerTre(int valTimeOut) {
			return null;
		}
		public string ReadLineTimerQuattro(int valTimeOut) {
			return null;
		}
		public void WaitLines() {
		}
		
		public string FlowPeeker(int valTimeOut) {
			return null;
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
		}

		public string GetPortName()
		{
			return null;
		}

		public string GetRxStr()
		{
			return null;
		}

		public byte[] GetRxBuffer()
		{
			return null;
		}
		public void WriteDelayTimer(string strToSerial, int delay) {

		}
		public string WriteAndGetLineTimer(string strToSerial, tStatusReceive waitStatus, int valTimeOut) {
			return null;
		}
		/// <summary>
		/// Same as the overload above but without an explicit timeout argument.
		/// </summary>
		public string WriteAndGetLineTimer(string str, tStatusReceive waitStatus) {
			return null;
		}

		public string[] WriteAndGetLinesTimer(string strToSerial, tStatusReceive waitStatus, int valTimeOut, int lines) {
			return null;
		}
		public string WriteAndGetLineTimeoutCharDelay(string strToSerial, tStatusReceive waitStatus, int valTimeOut, 
			int chardelay) {
				return null;
		}

		public string WriteAndGetLineTimerCharDelay(string strToSerial, tStatusReceive waitStatus, 
			int chardelay) {
				return null;
		}		

		// **************************************
		public byte[] WriteAndGetBytesPacketTimer(string strToSerial, tStatusReceive waitStatus, int len) {
			return null;
		}
		private void ReturnBufferInit(int len) {
		}
		public byte[] WriteAndGetBytesPacketTimerDue(string strToSerial, tStatusReceive waitStatus, int len) {
			return null;
		}
		public byte[] WriteAndGetBytesPacketTimerTre(string strToSerial, tStatusReceive waitStatus, int len,
			int wtime) {
			return null;
		}

		public void WriteAndGetBytesFlowTimer(string str, tStatusReceive waitStatus, int pLen) {
		}

		public SerialResult WriteAndGetPacketsResultTimer(string strToSerial, int packetNum, int packetTotalLen) {
			return null;
		}
		public SerialResult WriteAndGetLineResultTimer(string strToSerial) {
			return null;
		}
		public string WriteAT_CommandAndGetAnsTimer(string strToSerial) {
			return null;
		}

		public string WriteATD_CommandAndGetAnsTimer(string strToSerial) {
			return null;
		}

		public string WriteAT_CommandAndGetAnsTimerTimeout(string strToSerial, int valTimeOut) {
			return null;
		}

		#region RemoteMonitor part

		public string WriteBinaryAndGetLineTimerTimeout(byte[] arr, int offset, int num, tStatusReceive
			waitStatus, int tout) {
				return null;
		}
		public string WriteBinaryAndGetLineTimer(byte[] arr, int offset, int num, tStatusReceive
			waitStatus) {
				return null;
		}
		#endregion

		public byte[] WriteAndGetBytesTimer(string strToSerial, tStatusReceive waitStatus) {
			return null;
		}
		
		public void WriteBinary(byte[] arr, int num) {
		}

		public void WriteBinaryOffset(byte[] arr, int offset, int num) {
		}
		
		public byte[] WriteBinAndGetPacketTimeout(byte[] arr, int offset, int sndLen, 
			int recLen, int wtime) {
				return null;
		}

		private void SerialResultSafeExceptionExit() {
		}

		/// <summary>
		/// Method to start autodetect mode. writes strToSerial to serial
		/// </summary>
		public string AutodetectWriteGetAns(string strToSerial, int valTimeOut, int chardelay) {
			return null;
		}
		public void SetMode(tSerialMode mode) {
		}
		/// <summary>
		/// Returns the stored mode; before assignment it is the default of tSerialMode.
		/// </summary>
		public tSerialMode GetMode() {
			return serialMode;
		}

		public bool IsFree() {
			return true;
		}

		#region serial callbacks
		private void CommonSerial_SciComPortOnReceive(object sender, EventArgs e) {
		}

		/// <summary>
		/// Callback for ReceivedBytesThreshold
		/// </summary>
		private void CommonSerial_OnReceive(object sender, SerialDataReceivedEventArgs e) {
		}
		private void CommonSerial_OnPoll(object sender, EventArgs e) {
		}
		private void OnSerialReceive() {
		}
		private void CommonSerial_PinChanged(object sender, SerialPinChangedEventArgs e) {
		}

		private void CommonSerial_ErrorReceived(object sender, SerialErrorReceivedEventArgs e) {
		}
		#endregion

		public void StateGsm_Received(object sender, GsmStateEventArgs gsea) {
		}

		private void ReadOnSerial() {
		}

		private void ProcessaByte() {
		}

		private void ProcessaByteGeneric() {

			
		}
		private void ProcessaByteTerminal() {
		}
		private void ProcessaByteGPDx() {
		}
		private void ProcessaByteRemoteDisplay() {
		}
		private void ProcessaByteHeaderDL() {
			
		}
		private void ProcessaByteBPEhost() {

		}
		private void ProcessaByteAutodetect() {			
		}
		private void ProcessaByteConnect()	{
		}
		private void ProcessaByteDumpMachine() {
		}
		private void ProcessaBytePortCheck() {
		}
		private void ProcessaByteRemoteMonitor() {
		}
		private void ReactToNoCarrier() {

		}
		public void SetPacketLenRemoteMonitor(int val) {
		}
		/// <summary>
		/// The left-shift helpers below take a position to shift the receive buffer from; pos
		/// counts bytes.
		/// </summary>
		public void ResetRxBuffer() {

		}
		private void LeftShiftRxBuffer(int pos) {

		}
		private void LeftShift(int pos) {
		}
		private void LeftShiftUno() {
		}
		public void TimeOutResetTimerStop()
		{
		}
		/// <summary>
		/// Set timer with val ms timeout
		/// </summary>
		/// <param name="val">ms of timeout</param>
		public void TimeOutResetTimer(int val) {

		}
		public void TimeOutResetTimer() {
		}
		public void ResetBufferAndTimer(bool messageEnabled)
		{
		}
		public bool TimedOutTimer()
		{
			return true;
		}
		public void WaitAnsOrTimeOut()
		{
		}
		public void TimeOutCheck()
		{

		}
		#region Index Of methods
		private int IndexOfByte(byte[] sourceArr, int byteVal)	{
			return 0;
		}

		private int IndexOfDifferentByte(byte[] sourceArr, int startIndex, int byteVal) {
			return 0;
		}
		#endregion

		/// <summary>
		/// Seeks for a CSI  
		/// </summary>
		/// <returns></returns>
		private int IndexOfPreviousCSI() {
			return 0;
		}

		

	}
}
