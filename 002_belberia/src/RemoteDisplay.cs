using System;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace belberia
{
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
        /// These fields are static, so all instances share them. The tunnel mode found on one
        /// instance survives Close and a later new instance, and starts out Undefined.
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
          myCommonSerial.CommonSerialDataReceived += new CommonSerialDataEventHandler(myCommonSerial_CommonSerialDataReceived);
          myCommonSerial.BoardFamily_DataReceived += new BoardFamilyEventHandler(BoardFamily_DataReceived);

          SetIdle = NamesContainer.SetStatus_Idle;
          ClearRQ = NamesContainer.SetStatus_ClearReceiveQueue;
          WriteSerial = CommonSerial.Write;
          SetStatusRec = NamesContainer.SetStatus_Receive;
          ResetRxBuffer = CommonSerial.ResetRxBuffer;
          WriteAndGetLine = CommonSerial.WriteAndGetLine;
          SetMode = CommonSerial.SetMode;
          IsGsm = NamesContainer.IsDLGsm;
          GetPath = NamesContainer.GetResultShowPathName;
          GetNameVerDate = VersionContainer.GetNameVerDate;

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
          myCommonSerial.CommonSerialDataReceived -= new CommonSerialDataEventHandler(myCommonSerial_CommonSerialDataReceived);
          myCommonSerial.BoardFamily_DataReceived -= new BoardFamilyEventHandler(BoardFamily_DataReceived);

          CommonSerial.SetMode(tSerialMode.BPE);
          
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
        /// keep the port as it is, but still clear the receive buffer and mark it open.
        /// </summary>
        public void Open(tGsmConnection gsmStatus)
        {
          bool retVal = true;          

          switch (gsmStatus)
          {
            case tGsmConnection.Idle:
              CommonSerial.ActivateDLMode();
              // isOpen is static, so IsOpen reports false on every instance during the 500 ms
              // pause and the reopen.
              isOpen = false;
              Thread.Sleep(500);
              CommonSerial.OpenNoMessage(CommonSerial.sConnectionStatus.currentComPort.name, 9600); //När terminalet öppnas in BM driver skall port öppnas

              isOpen = true;
              break;
            case tGsmConnection.Reset:
              break;
            case tGsmConnection.Busy://Open when calling another board and call is busy
              break;
          }

          if (retVal != false)
              {

                  CommonSerial.ResetRxBuffer();
                  Thread.Sleep(200);

                  isOpen = true;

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
                // The terminator is read on every call, so a changed setting applies to the next
                // command.
                lineTerminatorToSend = NamesContainer.GetLineTerminationToSend();
                string[] strToRemoteSA = { str + lineTerminatorToSend };
                CommonSerial.Write(strToRemoteSA[0]);
            }
        }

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
            belberia.BpeController.WriteTransferLog(this.sbLog.ToString());
        }
        #endregion

        #region Response handling

        #region NeuronCommonSerialDataReceived
        private void myCommonSerial_CommonSerialDataReceived(object sender, CommonSerialDataEventArgs csdea)
    {
        // Packets that arrive while Waiting are discarded, not queued.
        if (statusActivity == tStatusTerminal.Waiting)
          return; 

        // Marker packets carry no display data and are skipped.
        if (csdea.tag == tReceivePackages.Marker)
          return;


        // This if guards only the nested if below it; the lines after it run for every packet
        // whatever the length of sa.
        if (csdea.sa.Length == 1 && csdea.sa[0].Length > 4)         
          if (csdea.s.Contains("11111" + NamesContainer.GetRootNameSerialNbr()[0]))
                  hilfStr = "Terminalloop";
 
          int CSDEALength = csdea.sa.Length;
          int tresholdNbr = 4;
        
          // HasFlag is true when every bit of resultTarget is also set in AndAlsoTerminalResult,
          // so a resultTarget of zero also passes.
          if (
            (displayStyle.Equals(tDisplayLineTag.Terminal) ||
            displayStyle.Equals(tDisplayLineTag.MultiLine))
              && ((NamesContainer.modeDLGSM == true) || (tResultTarget.AndAlsoTerminalResult.HasFlag(NamesContainer.resultTarget))))         
                    
          {
              // Setting None here means that, if a later packet takes the decoding branch, it
              // decodes every element of sa.
              statusTunnel = tStatusTunnel.None;
              if (!tResultTarget.AndAlsoTerminalResult.HasFlag(NamesContainer.resultTarget))
                OnRemoteDisplayData(new RemoteDisplayDataEventArgs(csdea.tag,
                        tCallerLineTag.Terminal, csdea.s, csdea.sa));
          }
          else if ((counterComtype >= tresholdNbr) &&
              NamesContainer.comType.HasFlag(tComType.ComtypeHandled) &&
              ! tResultTarget.OnlyTerminalResult.HasFlag(NamesContainer.resultTarget))
          {

              // The decoding branch needs counterComtype to be at least 4, and this resets it to 0
              // for the next packet.
              counterComtype = 0;
              decodedStr = "";
              switch (statusTunnel)
              {
                  case tStatusTunnel.DL_Tunnel:
                      if (NamesContainer.modeCHST)
                      {
                          decodedStr = "";
                          for (int i = 0; i < CSDEALength; i++)
                          {
                            decodedStr += tRecovery.GetModeDescrStr(decodedStr,"\n\r");
                            helpExcepMessage = CommonSerial.DecodeFilter(csdea.sa[i], out toDisplayStr);
                            decodedStr += toDisplayStr;
                          }
                      }
                      else
                      { // C1 C2 - incoming markers has brought them in to the system and is to be remowed. 
                        helpExcepMessage = CommonSerial.DecodeFilter(csdea.s, out toDisplayStr);
                        decodedStr = toDisplayStr;
                      }
                      // Each loop pass overwrites helpExcepMessage, so only the message from the
                      // last DecodeFilter call is checked. The exception goes back to whoever
                      // raised CommonSerialDataReceived.
                      if (helpExcepMessage != "")
                      {
                          throw new Exception(helpExcepMessage);
                      }
                      else if (decodedStr != "")
                          OnRemoteDisplayData(new RemoteDisplayDataEventArgs(csdea.tag,
                              tCallerLineTag.Terminal, decodedStr, csdea.sa));
                      break;

                  case tStatusTunnel.None:
                      for (int i = 0; i < CSDEALength; i++)
                      {
                          helpExcepMessage = CommonSerial.DecodeFilter(csdea.sa[i], out toDisplayStr);
                          decodedStr = decodedStr + toDisplayStr;
                      }
                      if (helpExcepMessage != "")
                      {
                          throw new Exception(helpExcepMessage);
                      }
                      else if (decodedStr != "")
                          OnRemoteDisplayData(new RemoteDisplayDataEventArgs(csdea.tag,
                              tCallerLineTag.Terminal, decodedStr, csdea.sa));
                      break;
                  // Detection step: this packet is never displayed. At most the first four
                  // elements are decoded and joined, so a 6-element sa uses elements 0 to 3. The
                  // joined text picks the mode, and any other text leaves the tunnel Undefined.
                  case tStatusTunnel.Undefined:
                      for (int i = 0; i < tresholdNbr && i < CSDEALength; i++)
                      {
                          helpExcepMessage = CommonSerial.DecodeFilter(csdea.sa[i], out toDisplayStr);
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
