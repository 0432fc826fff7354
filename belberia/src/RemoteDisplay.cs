using System;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace belberia
{
    /// <summary>
    /// What a remote display packet is: a marker, which carries no display data, or a line.
    /// </summary>
    public enum tReceivePackages { Marker, Line }

    /// <summary>
    /// Where a remote display line is shown.
    /// </summary>
    public enum tCallerLineTag { Terminal }

    public class RemoteDisplay
    {

        #region Application event management

        //Wird benutzt, um von außerhalb der Klasse an den Aufrufer eine Nachricht zu schicken.
        public event RemoteDisplayDataEventHandler RemoteDisplayData;

        //Sorgt dafür daß beim Aufrufen des Events die Entityies "ausserhalb" aktiviert werden.
        //Durch setzen weiterer Parameter kann man weitere Infos an den Aufrufer weiterleiten.
        protected void raise_RemoteDisplayData(object sender, RemoteDisplayDataEventArgs rdEA) {
          RemoteDisplayDataEventHandler rdHandler = RemoteDisplayData;
          if (rdHandler != null) { RemoteDisplayData(sender, rdEA); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// These fields are static, so all instances share them. The tunnel mode starts out
        /// Undefined and is detected again at every Open.
        /// </summary>
        static RemoteDisplay()
        {
            rxStr = "";
            decodedStr = "";
            helpExcepMessage = "";
            helpExcepMessage2 = "";
            debugMessage = "";
            statusTunnel = tStatusTunnel.Undefined;
            toDisplayStr = "";

        }

        public RemoteDisplay(CommonSerial refSerial, NamesContainer refNC, VersionContainer refVC, tDisplayLineTag dStyle)
        {
          // statusActivity is static, so creating an instance sets every instance back to Idle.
          statusActivity = tStatusTerminal.Idle;
          displayStyle = dStyle;
          autoEvent = new AutoResetEvent(false);

          myCommonSerial = refSerial;
         
          // Each instance subscribes here and unsubscribes only in Close, so an instance that is
          // never closed keeps receiving packets.
          myCommonSerial.CommonSerialDataRemoteDisplay += new CommonSerialDataRemoteDisplayEventHandler(myCommonSerial_CommonSerialDataReceived);

          SetIdle = myCommonSerial.SetIdle;
          ClearRQ = myCommonSerial.ClearRQ;
          WriteSerial = myCommonSerial.Write;
          SetStatusRec = myCommonSerial.SetStatusReceive;
          ResetRxBuffer = myCommonSerial.ResetRxBuffer;
          WriteAndGetLine = myCommonSerial.WriteAndGetLineTimer;
          SetMode = myCommonSerial.SetMode;
          IsGsm = myCommonSerial.IsGSM;
          GetPath = refNC.GetCompositeName;
          GetNameVerDate = refVC.GetNameVerDate;

        }
        #endregion


        /// <summary>
        /// Busy-waits val whole seconds while pumping window messages, so UI events, including
        /// calls back into this class, run during the wait.
        /// </summary>
        private void Wait(int val)
        {
            DateTime t = DateTime.Now + new TimeSpan(0, 0, val);
            while (DateTime.Now < t)
            {
                Application.DoEvents();
            }
        }

        public bool IsOpen()
        {
            return isOpen;
        }

        /// <summary>
        /// Display subscribers get the Marker packet while the port is still in terminal mode,
        /// before unsubscribing and switching to BPE.
        /// </summary>
        public void Close()
        {
          timeoutChecker = null;
          OnRemoteDisplayData(new RemoteDisplayDataEventArgs(tReceivePackages.Marker, tCallerLineTag.Terminal));

          RemoteDisplay.isOpen = false;

          // Removing a new delegate works because delegates compare equal when their target and
          // method match.
          myCommonSerial.CommonSerialDataRemoteDisplay -= new CommonSerialDataRemoteDisplayEventHandler(myCommonSerial_CommonSerialDataReceived);

          SetMode(tSerialMode.BPE);
          
          // Releases one thread waiting on autoEvent.
          this.autoEvent.Set();

         
        }

        public void ExternalClose()
        {
          // Clears the public event args so nothing outside keeps the last packet after closing.
          remoteDisplayDataEventArgs = null;
          this.Close();
        }

        protected virtual void OnRemoteDisplayData(RemoteDisplayDataEventArgs rdEA)
        {
          RemoteDisplayDataEventHandler handler = RemoteDisplayData;
          if (handler != null)
          {
            handler(this, rdEA);
          }
        }

        /// <summary>
        /// Only Idle activates DL mode and reopens the current port at 9600 baud. Reset and Busy
        /// keep the port as it is, but still clear the receive buffer and mark it open. The board
        /// is then asked for its display (openCommand): it answers its kind ("PVST", or "DLGSM" /
        /// "CHST" for a tunnel) and the display lines.
        /// </summary>
        public void Open(tGsmConnection gsmStatus)
        {
          bool retVal = true;          

          switch (gsmStatus)
          {
            case tGsmConnection.Idle:
              ActivateDLMode();
              // isOpen is static, so IsOpen reports false on every instance during the 500 ms
              // pause and the reopen.
              isOpen = false;
              Thread.Sleep(500);
              myCommonSerial.UpdatePort(IsGsm() ? tPortStatusGsm.activeGSM : tPortStatusGsm.standard, myCommonSerial.GetPortName(), 9600,
                  CommonSerial.serialPort.Parity, CommonSerial.serialPort.DataBits, CommonSerial.serialPort.StopBits); //När terminalet öppnas in BM driver skall port öppnas
              myCommonSerial.Open();

              isOpen = true;
              break;
            case tGsmConnection.Reset:
              break;
            case tGsmConnection.Busy://Open when calling another board and call is busy
              break;
          }

          if (retVal != false)
              {

                  ResetRxBuffer();
                  Thread.Sleep(200);

                  isOpen = true;
                  // The board answers its kind first at every opening.
                  statusTunnel = tStatusTunnel.Undefined;
                  SendCommand(openCommand);

              }
              else
              {
                  Thread.Sleep(100);
              }
        }

        /// <summary>
        /// Commands typed while not Idle are dropped without notice.
        /// </summary>
        public void SendCommand(string str)
        {
            if (statusActivity == tStatusTerminal.Idle)
            {
                // WriteSerial adds the port's line end.
                lineTerminatorToSend = "";
                string[] strToRemoteSA = { str + lineTerminatorToSend };
                WriteSerial(strToRemoteSA[0]);
            }
        }

        /// <summary>
        /// Remote display mode of the port: each line received goes to the handler below.
        /// </summary>
        private void ActivateDLMode()
        {
            SetMode(tSerialMode.RemoteDisplay);
        }

        /// <summary>
        /// The command asking the board for its display.
        /// </summary>
        private const string openCommand = "display";

        #region Log handling

        /// <summary>
        /// LogWrite appends to sbLog, so LogInit must run first.
        /// </summary>
        private void LogInit()
        {
            this.sbLog = new StringBuilder();
            this.sbLog.Append(
                "$START"
                + "\n"
                + "DesPath;" + fullLogPath
                + "\n");
        }

        private void LogWrite()
        {
            this.sbLog.Append("$TRAILER"
                + "\n"
                + "Board;" + boardFamilyName
                + "\n"
                + "Port;" + portName
                + "\n"
                + "TimeStamp;" + DateTime.Now
                + "\n");
            System.IO.File.AppendAllText(fullLogPath, this.sbLog.ToString());
        }
        #endregion

        #region Response handling

        #region NeuronCommonSerialDataReceived
        private void myCommonSerial_CommonSerialDataReceived(object sender, CommonSerialDataEventArgs csdea)
    {
        // Packets that arrive while Waiting are discarded, not queued.
        if (statusActivity == tStatusTerminal.Waiting)
          return; 

        // Each line the board sends is one packet of one element.
        string[] sa = { csdea.GetLine() };
        int CSDEALength = sa.Length;
        int tresholdNbr = 4;

        decodedStr = "";
        switch (statusTunnel)
        {
            case tStatusTunnel.DL_Tunnel:
            case tStatusTunnel.None:
                for (int i = 0; i < CSDEALength; i++)
                {
                    helpExcepMessage = DecodeFilter(sa[i], out toDisplayStr);
                    decodedStr = decodedStr + toDisplayStr;
                }
                // The exception goes back to whoever raised the serial event.
                if (helpExcepMessage != "")
                {
                    throw new Exception(helpExcepMessage);
                }
                else if (decodedStr != "")
                    OnRemoteDisplayData(new RemoteDisplayDataEventArgs(tReceivePackages.Line,
                        tCallerLineTag.Terminal, decodedStr, sa));
                break;
            // Detection step: this packet is never displayed. At most the first four
            // elements are decoded and joined. The joined text picks the mode, and any other
            // text leaves the tunnel Undefined.
            case tStatusTunnel.Undefined:
                for (int i = 0; i < tresholdNbr && i < CSDEALength; i++)
                {
                    helpExcepMessage = DecodeFilter(sa[i], out toDisplayStr);
                    decodedStr = decodedStr + toDisplayStr;
                }
                if (helpExcepMessage != "")
                {
                    throw new Exception(helpExcepMessage);
                }
                switch (decodedStr)
                {
                    case "DLGSM":
                    case "CHST": statusTunnel = tStatusTunnel.DL_Tunnel; break;
                    case "PVST": statusTunnel = tStatusTunnel.None; break;
                    default: decodedStr = ""; statusTunnel = tStatusTunnel.Undefined; break;
                }
                rxStr = "";
                break;
        }
    }

        /// <summary>
        /// The text of a received element without its control characters (C0 and C1); returns
        /// the error, "" when none.
        /// </summary>
        private static string DecodeFilter(string str, out string decoded)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str ?? "")
                if (!char.IsControl(c))
                    sb.Append(c);
            decoded = sb.ToString();
            return str == null ? "no data" : "";
        }
    #endregion

        #region BoardFamily_DataReceived
        //New display handling
        //From CommonSerial. See CommonSerial.cs
        public void BoardFamily_DataReceived(object sender, BoardFamilyEventArgs bfea)
        {
        }
        #endregion
        #endregion

        static string rxStr;
        string hilfStr;
        string lineTerminatorToSend;
        string portName;
        string boardFamilyName;
        string fullLogPath;
        static tStatusTunnel statusTunnel;
        static string helpExcepMessage;
        static string helpExcepMessage2;
        static string debugMessage;
        static string decodedStr;
        static int counterComtype;
        static string toDisplayStr;

        private enum tStatusTunnel
        {
          Undefined, None, DL_Tunnel
        };
        private static tStatusTerminal statusActivity;
        private string[] keyboardInputRA;
        public static System.IO.Ports.SerialPort serialPort;
        private tDisplayLineTag displayStyle;
        private System.Text.StringBuilder sbLog;
        private tTerminatorSend terminatorSend;
        private RemoteDisplayDataEventHandler ns;
        public RemoteDisplayDataEventArgs remoteDisplayDataEventArgs;
        private CommonSerial myCommonSerial;
        private SetIdleDelegate SetIdle;
        private ClearRQDelegate ClearRQ;
        private WriteDelegate WriteSerial;
        private SetStatusReceiveDelegate SetStatusRec;
        private DoSomethingDelegate ResetRxBuffer;
        private WriteAndGetLineDelegate WriteAndGetLine;
        private SetModeDelegate SetMode;
        private GetBoolDelegate IsGsm;
        private GetNamesDelegate GetPath;
        private GetStringDelegate GetNameVerDate;
        private static bool isOpen;
        private System.Threading.AutoResetEvent autoEvent;
        private TimerChecker timeoutChecker;
        private System.Threading.TimerCallback timerDelegate;
        private System.Threading.Timer timer;
    }


}
