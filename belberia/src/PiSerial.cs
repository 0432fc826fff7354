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

    /* the poll that reads the port, and the receive buffer's lock */
    System.Threading.Timer pollTimer;
    readonly object rxLock = new object();

    /// <summary>
    /// The link to the PI C-863 motor controller on portName (9600 8N1, lines end CR LF); no
    /// port name gives NoPort. The port is opened by Open.
    /// </summary>
    public PiSerial(string portName) {
      rxBuffer = new byte[rxBufferLen];
      readBuffer = new byte[rxBufferLen];
      piSerialDataEventArgs = new PiSerialDataEventArgs();
      serialMode = tSerialMode.Generic;
      if (string.IsNullOrEmpty(portName)) {
        piSerialMode = tPiSerialMode.NoPort;
        return;
      }
      piSerialMode = tPiSerialMode.PI_C863_12;
      serialPort = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
      serialPort.Handshake = Handshake.None;
      serialPort.NewLine = lineTermination;
    }

    /// <summary>
    /// Waits val ms on the delay timer.
    /// </summary>
    public void WaitDelay(int val) {
      if (val <= 0)
        return;
      autoEvent = new System.Threading.AutoResetEvent(false);
      delayChecker = new TimerChecker(autoEvent);
      // The checker starts the event set: take that signal first.
      autoEvent.WaitOne(0);
      timerDelegate = new System.Threading.TimerCallback(delayChecker.FireTimeElapsed);
      delayTimer = new System.Threading.Timer(timerDelegate, null, val, System.Threading.Timeout.Infinite);
      autoEvent.WaitOne();
      delayTimer.Dispose();
    }

    public string GetModeName() {
      return piSerialMode.ToString();
    }
    
    public string GetLineTermination() {
      return lineTermination;
    }

    public int GetWaitBetweenCmd() {
      return waitTimeBetweenCommands;
    }

    public bool IsTestMAV(){
        return piSerialMode == tPiSerialMode.MAVtest;
    }

    public bool IsActive() {
      return serialPort != null && serialPort.IsOpen;
    }

    /// <summary>
    /// Opens the port and starts reading it: DataReceived never fires under Mono, so a poll
    /// reads what arrived every 10 ms.
    /// </summary>
    public void Open() {
      if (serialPort.IsOpen)
        return;
      serialPort.Open();
      serialPort.DataReceived += PiSerial_OnReceive;
      serialPort.PinChanged += PiSerial_PinChanged;
      serialPort.ErrorReceived += PiSerial_ErrorReceived;
      rxIndex = 0;
      pollTimer = new System.Threading.Timer(delegate { ReadOnSerial(); }, null, 10, 10);
    }

    public void Close() {
      if (pollTimer != null) {
        pollTimer.Dispose();
        pollTimer = null;
      }
      if (serialPort == null)
        return;
      serialPort.DataReceived -= PiSerial_OnReceive;
      serialPort.PinChanged -= PiSerial_PinChanged;
      serialPort.ErrorReceived -= PiSerial_ErrorReceived;
      lock (rxLock) {
        if (serialPort.IsOpen)
          serialPort.Close();
      }
    }

    /// <summary>
    /// "PI_C863_12 COM3 9600", or the mode alone without a port.
    /// </summary>
    public string GetConnectionTitle() {
      if (serialPort == null)
        return GetModeName();
      return GetModeName() + " " + serialPort.PortName + " " + serialPort.BaudRate;
    }

    /// <summary>
    /// Sends str and the line end.
    /// </summary>
    public void Write(string str) {
      serialPort.Write(str + lineTermination);
    }

    public void WriteDelay(string str, int delay) {
      Write(str);
      WaitDelay(delay);
    }

    /// <summary>
    /// Sends a command and waits the pause due between commands.
    /// </summary>
    public void WriteCmdDelay(string str) {
      WriteDelay(str, waitTimeBetweenCommands);
    }

    public void WriteBytes(byte[] arrUC) {
      serialPort.Write(arrUC, 0, arrUC.Length);
    }

    /// <summary>
    /// Sends the byte val.
    /// </summary>
    public void WriteByteDecimal(byte val) {
      @byte[0] = val;
      serialPort.Write(@byte, 0, 1);
    }

    /// <summary>
    /// Sends the byte val on channel 2: the channel number, then val.
    /// </summary>
    public void WriteByteChannelDueDecimal(byte val) {
      bytes[0] = 2;
      bytes[1] = val;
      serialPort.Write(bytes, 0, 2);
    }

    /// <summary>
    /// Takes the next complete line out of the receive buffer into strReadLine (null when
    /// there is none); lines end CR LF, CR or LF.
    /// </summary>
    void ReadLineOnSerial() {
      strReadLine = null;
      while (strReadLine == null) {
        pxIndex = 0;
        while (pxIndex < rxIndex && rxBuffer[pxIndex] != '\r' && rxBuffer[pxIndex] != '\n')
          pxIndex++;
        if (pxIndex >= rxIndex)
          return;
        // An empty line ended by LF alone is the rest of a CR LF split between reads: skipped.
        bool loneLF = pxIndex == 0 && rxBuffer[0] == '\n';
        string line = System.Text.Encoding.ASCII.GetString(rxBuffer, 0, pxIndex);
        int end = pxIndex + 1;
        if (rxBuffer[pxIndex] == '\r' && end < rxIndex && rxBuffer[end] == '\n')
          end++;
        System.Array.Copy(rxBuffer, end, rxBuffer, 0, rxIndex - end);
        rxIndex -= end;
        if (!loneLF)
          strReadLine = line;
      }
    }

    /// <summary>
    /// Appends what the port holds to the receive buffer, then hands on the complete lines.
    /// </summary>
    void ReadOnSerial() {
      lock (rxLock) {
        try {
          if (serialPort == null || !serialPort.IsOpen || (btr = serialPort.BytesToRead) == 0)
            return;
          if (rxIndex + btr > rxBuffer.Length)
            System.Array.Resize(ref rxBuffer, System.Math.Max(2 * rxBuffer.Length, rxIndex + btr));
          numBytesRead = serialPort.Read(rxBuffer, rxIndex, btr);
          rxIndex += numBytesRead;
          ProcessaByte();
        }
        catch (System.Exception ex) {
          System.Diagnostics.Debug.WriteLine("PiSerial: " + ex.Message);
        }
      }
    }

    void ProcessaByte() {
      if (serialMode == tSerialMode.Terminal)
        ProcessaByteTerminal();
      else
        ProcessaByteGeneric();
    }

    /// <summary>
    /// Each line goes to the device event.
    /// </summary>
    void ProcessaByteGeneric() {
      for (ReadLineOnSerial(); strReadLine != null; ReadLineOnSerial()) {
        piSerialDataEventArgs.SetLine(strReadLine);
        OnPiSerialDataDevice(piSerialDataEventArgs);
        PiSerialDataDeviceEventHandler handler = PiSerialDataDevice;
        if (handler != null)
          handler(this, piSerialDataEventArgs);
      }
    }

    /// <summary>
    /// Each line goes to the terminal event.
    /// </summary>
    void ProcessaByteTerminal() {
      for (ReadLineOnSerial(); strReadLine != null; ReadLineOnSerial()) {
        piSerialDataEventArgs.SetLine(strReadLine);
        OnPiSerialDataTerminal(piSerialDataEventArgs);
        PiSerialDataTerminalEventHandler handler = PiSerialDataTerminal;
        if (handler != null)
          handler(this, piSerialDataEventArgs);
      }
    }

    void PiSerial_OnReceive(object sender, SerialDataReceivedEventArgs e) {
      ReadOnSerial();
    }

    void PiSerial_PinChanged(object sender, SerialPinChangedEventArgs e) {
      System.Diagnostics.Debug.WriteLine("PiSerial pin changed: " + e.EventType);
    }

    void PiSerial_ErrorReceived(object sender, SerialErrorReceivedEventArgs e) {
      System.Diagnostics.Debug.WriteLine("PiSerial error: " + e.EventType);
    }

  }

}
