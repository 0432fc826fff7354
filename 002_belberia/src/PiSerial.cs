namespace belberia {
  using System.IO.Ports;

  public class PiSerial {

    /// <summary>
    /// Static, so every PiSerial instance shares this one port object; assigning it through any
    /// instance replaces it for all of them.
    /// </summary>
    public static SerialPort serialPort;

    byte[] rxBuffer;
    byte[] readBuffer;
    
    bool loopOnReceiveBuffer;

    /// <summary>
    /// Static, so this length is shared by all instances rather than set per port.
    /// </summary>
    static int rxBufferLen = 256;
    int rxIndex;
    int pxIndex;

    int btr;
    int numBytesRead;

    tSerialMode serialMode;
    tPiSerialMode piSerialMode;

    string strReadLine;

    /// <summary>
    /// The default terminator is a carriage return followed by a line feed.
    /// </summary>
    string lineTermination = "\r\n";

    /// <summary>
    /// The @ prefix is needed because byte is a C# keyword. This is a one-element array, initially
    /// holding zero.
    /// </summary>
    byte[] @byte = new byte[] { 0 };

    byte[] bytes = new byte[256];

    int waitTimeBetweenCommands = 0;

    public PiSerialDataEventArgs piSerialDataEventArgs;

    public event PiSerialDataTerminalEventHandler PiSerialDataTerminal;
    public event PiSerialDataDeviceEventHandler PiSerialDataDevice;

    protected virtual void OnPiSerialDataTerminal(PiSerialDataEventArgs psdEA) {
    }

    protected virtual void OnPiSerialDataDevice(PiSerialDataEventArgs psdEA) {
    }

    /* delayer, using AutoResetEvents */
    System.Threading.Timer delayTimer;
    System.Threading.TimerCallback timerDelegate;
    System.Threading.AutoResetEvent autoEvent;
    TimerChecker delayChecker;

    public PiSerial(string portName) {
    }

    public void WaitDelay(int val) {
    }

    public string GetModeName() {
      return null;
    }
    
    public string GetLineTermination() {
      return null;
    }

    public int GetWaitBetweenCmd() {
      return 0;
    }

    public bool IsTestMAV(){
        return true;
    }

    public bool IsActive() {
      return true;
    }

    public void Open() {
    }

    public void Close() {
    }

    public string GetConnectionTitle() {
      return null;
    }

    public void Write(string str) {
    }

    public void WriteDelay(string str, int delay) {
    }

    public void WriteCmdDelay(string str) {
    }

    public void WriteBytes(byte[] arrUC) {
    }

    public void WriteByteDecimal(byte val) {
    }

    public void WriteByteChannelDueDecimal(byte val) {
    }

    void ReadLineOnSerial() {
    }

    void ReadOnSerial() {
    }

    void ProcessaByte() {
    }

    void ProcessaByteGeneric() {
    }

    void ProcessaByteTerminal() {
    }

    void PiSerial_OnReceive(object sender, SerialDataReceivedEventArgs e) {
    }

    void PiSerial_PinChanged(object sender, SerialPinChangedEventArgs e) {
    }

    void PiSerial_ErrorReceived(object sender, SerialErrorReceivedEventArgs e) {
    }

  }

}
