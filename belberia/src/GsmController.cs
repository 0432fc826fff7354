/*
 * Drives a GSM modem through a CommonSerial port as a state machine and reports its progress to
 * GsmControllerData subscribers and to a PinManager. A pending transition, held in a static field,
 * is acted on by ProcessTransitions, which writes AT commands and sets the state. ProcessStates
 * does one pass of per-state work, such as resending a query or waiting out a pause.
 * GsmController_DataReceived and GsmController_InternalDataReceived read replies and decoded data
 * for the current state and choose the next transition or state. FromPinManager_DataReceived takes
 * PIN manager data according to the pending transition and then runs ProcessTransitions itself.
 * State, transition, PIN, phone number and the last answers are static, so every instance shares
 * them.
 */
using System;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using System.Text;

namespace belberia
{
    public partial class GsmController
    {
        /// <summary>
        /// The port that every command and reply goes through. The constructor binds the delegates
        /// below to its methods and subscribes to its CommonSerialDataGsmController event.
        /// </summary>
        private CommonSerial myCommonSerial;
        /// <summary>
        /// The PIN manager is wired both ways in the constructor: its PinManagerData feeds
        /// FromPinManager_DataReceived, and this class's PinManagerData feeds its
        /// FromGsmController_DataReceived. The stop and status branches also call its Select
        /// methods directly.
        /// </summary>
        private PinManager myPinManager;
        private tPinManagerActivation activationType;
        /// <summary>
        /// Static, so every instance shares one state. ProcessStates and both data handlers switch
        /// on it, and NextCycle resets it to ChkPin.
        /// </summary>
        private static tStatesGsmController state;
        /// <summary>
        /// Public and static: any code may set it. ProcessTransitions always resets it to Null
        /// before acting.
        /// </summary>
        public static tTransitionsGsmController transition;

        /// <summary>
        /// Delegate types bound in the constructor to CommonSerial's SetIdle, WriteBinary and
        /// SetMode. GetModeDelegate and its GetMode field are public, so outside code can read the
        /// port's mode through them.
        /// </summary>
        private delegate void SetIdleDelegate();
        private delegate void WriteSerialDelegate(byte[] arr, int num);
        private delegate void SetModeDelegate(tSerialMode mode);
        public delegate tSerialMode GetModeDelegate();
        /// <summary>
        /// Used as the ATD dial target, as the text of the call events, as both ends of the at+cpbr
        /// index range and as the service centre address in SmsAtCmd. It is set from field 0 of a
        /// MessageGsmResetStart message.
        /// </summary>
        private static string phoneNumber = "";
        private static string phoneDescription = "";
        /// <summary>
        /// Sent by InsertPIN, InsertEnablePIN, InsertDisablePIN and by the ProcessPin pass.
        /// FromPinManager_DataReceived sets it while an Insert transition is pending, or from field
        /// 2 of a MessageGsmResetStart message.
        /// </summary>
        private static string pincode;
        /// <summary>
        /// Holds the last reply line kept by the handlers. FromPinManager_DataReceived also
        /// overwrites it with field 0 of every PIN manager message, and the WaitForAckConfirm data
        /// branch tests it instead of its own event.
        /// </summary>
        private static string ans;
        /// <summary>
        /// Holds the result of the latest synchronous AT write or of AT_CommandCompleted. Each such
        /// call overwrites it.
        /// </summary>
        private static string answer;
        private bool answerIsDa = false;
        /// <summary>
        /// Holds either the service name caught in CatchServName or seven characters taken from a
        /// MessageGsmAlarmStart text.
        /// </summary>
        private static string strService;
        private static string strServiceDue;
        private SetIdleDelegate SetIdle;
        private WriteSerialDelegate WriteSerial;
        private SetModeDelegate SetMode;
        public GetModeDelegate GetMode;
        /// <summary>
        /// Bound to the timer variants of CommonSerial's AT and ATD writes. CallNumber passes the
        /// result of the ATD variant straight to ReceiveAnswer.
        /// </summary>
        private AT_CommandAndGetAnsDelegate WriteAT_CommandAndGetAns;
        private AT_CommandAndGetAnsDelegate WriteATD_CommandAndGetAns;
        /// <summary>
        /// Seconds counter for both one-second sleep loops: the one in CyclePause and the one in
        /// the intStat 0 branch of CatchControlResponse. Because it is static, two loops running at
        /// once would count on the same value.
        /// </summary>
        private static int thID3;
        /// <summary>
        /// Number of one-second turns CyclePause waits before NextCycle. CatchServName sets it to
        /// 5, 60 or 30 according to the service name.
        /// </summary>
        private static int cycleCount;

        static IAsyncResult ar;
        /// <summary>
        /// Status record that is rebuilt from each NewTestDb data event and sent out through
        /// InternalTransitionGsmController. The ReadDb pass switches on its name.
        /// </summary>
        private tStatusRecord dbStatusRec = new tStatusRecord();

        private static string msg;
        /// <summary>
        /// When true at the end of FromPinManager_DataReceived, it makes NextCycle run there, and
        /// NextCycle clears it again. Several branches set it just before that point.
        /// </summary>
        private static bool goCycle = false;
        /// <summary>
        /// Cleared by NextCycle and MessageGsmResetStop. It is set only on the ReadDb path of
        /// CatchSignalRead.
        /// </summary>
        private static bool dbCycle;
        /// <summary>
        /// Text and bytes of the last CatchControlResponse data event. The intStat 1 and 0 branches
        /// read dbArr.
        /// </summary>
        private string dbStr;
        private byte[] dbArr;

        private static char[] arrSeparatoriPhoneBookLine = new char[1] { ';' };
        private string[] arrStrPhone;
        private static string remainingTries;
        /// <summary>
        /// Takes field 0 of a NewTestDb data event when intStat is 1, 2 or 5.
        /// </summary>
        private static string registrationStat;
        /// <summary>
        /// Parsed from field 0 of a MessageGsmConnectStart message. It selects the branch in
        /// CatchControlResponse and in NewTestDb.
        /// </summary>
        private int intStat;

        public event GsmControllerDataEventHandler GsmControllerData;
        private GsmControllerDataEventHandler gsmControllerDataHandler;
        public GsmConnectDataEventArgs gsmControllerDataEventArgs;
        private System.Exception e;

        private CommonSerialDataGsmConnectEventHandler internalMessageHandler;
        public CommonSerialDataEventArgs InternalMessageDataEventArgs;

        private GsmControllerTransitionEventHandler internalTransitionHandler;

        public GsmControllerDataEventArgs InternalTransitionDataEventArgs;

        /// <summary>
        /// The constructor adds this handler to this class's own PinManagerData event, so every
        /// OnPinManagerData call reaches the PIN manager.
        /// </summary>
        private PinManagerDataEventHandler pinManagerDataHandler;
        public PinManagerDataEventArgs pinManagerDataEventArgs;

        /// <summary>
        /// Raised through OnInternalMessageGsmController and OnInternalTransitionGsmController. The
        /// transition event carries the status record built in NewTestDb.
        /// </summary>
        public event CommonSerialDataGsmConnectEventHandler InternalMessageGsmController;
        public event GsmControllerTransitionEventHandler InternalTransitionGsmController;

        public event PinManagerDataEventHandler PinManagerData;

        /// <summary>
        /// Ties the controller to one serial port and one PIN manager and subscribes to both.
        /// Nothing is sent until a transition is set and processed.
        /// </summary>
        public GsmController(CommonSerial refSerial, PinManager refPinManager)
        {
            myCommonSerial = refSerial;
            myPinManager = refPinManager;


            // state is static, so building another controller resets the state that any existing
            // instance was in.
            state = tStatesGsmController.NotActive;


            // These delegates must be bound before any transition runs, because the transition
            // branches call SetMode and the writes through them.
            SetIdle = new SetIdleDelegate(myCommonSerial.SetIdle);
            WriteSerial = new WriteSerialDelegate(myCommonSerial.WriteBinary);
            SetMode = new SetModeDelegate(myCommonSerial.SetMode);
            GetMode = new GetModeDelegate(myCommonSerial.GetMode);
            WriteAT_CommandAndGetAns = new AT_CommandAndGetAnsDelegate(myCommonSerial.WriteAT_CommandAndGetAnsTimer);
            WriteATD_CommandAndGetAns = new AT_CommandAndGetAnsDelegate(myCommonSerial.WriteATD_CommandAndGetAnsTimer);
            // Port replies and Form1 orders arrive in GsmController_DataReceived, and PIN manager
            // data arrives in FromPinManager_DataReceived.
            myCommonSerial.CommonSerialDataGsmController += GsmController_DataReceived;
            myPinManager.PinManagerData += FromPinManager_DataReceived;
            // Event invocation is synchronous, so the PIN manager's handler has finished before
            // OnPinManagerData returns.
            pinManagerDataHandler = new PinManagerDataEventHandler(myPinManager.FromGsmController_DataReceived);
            PinManagerData += pinManagerDataHandler;
        }

        /// <summary>
        /// Shows a modal debug box when the port's current mode equals modeToCheck, naming the
        /// given number. It blocks the calling thread until OK is pressed and does nothing when the
        /// modes differ.
        /// </summary>
        private void SerialModeDebugWarning(tSerialMode modeToCheck, int lineNumber)
        {
            if (GetMode() == modeToCheck)
                MessageBox.Show("WARNING! GsmController.cs - "+ 

                    "Line: "

                    + lineNumber.ToString() +

                    " - " +

                    " SERIAl MODE = " 

                    + modeToCheck +

                    " while it shouldnt" 

                    , "DEBUG"
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Asterisk);

        }


        public void SetActivation(tPinManagerActivation val)
        {
            activationType = val;
        }

        #region Process Status and Processing of Transitions
        /// <summary>
        /// Acts on the pending static transition, then on each one that acting sets: a modem
        /// answer handled on the way sets the next. Most branches also set the next state or
        /// queue modem commands for ProcessStates and the reply handlers.
        /// </summary>
        public void ProcessTransitions()
        {
            // The loop stops only after a pass leaves transition Null. OkPIN, RegistrationOK,
            // BeginCall, BeginCloseCall and others set a follow-up, so one call can run a chain.
            // For example, OkPIN leads to GoRegistration, which writes AT+CREG? and ends the loop
            // unless that reply's handler sets another transition before the write returns.
            while (transition != tTransitionsGsmController.Null)
            {
            // The reset makes each transition act only once. A transition that has to repeat must
            // be set again. It comes before acting, so the one an answer sets is kept.
            tTransitionsGsmController acting = transition;
            transition = tTransitionsGsmController.Null;
            switch (acting)
        {
    // Wake up: echo off, then the SIM's PIN state, then the network registration.
    case tTransitionsGsmController.WakeUp:
        {
            // AT command mode is set first and ATE0, which turns echo off, is written.
            // WaitAnsStartATE then maps a reply holding OK to VerifyCPIN and any other reply to
            // GoExit.
            SetMode(tSerialMode.ModeATCmd);
            // Here and in the other branches the waiting state is set before the write, so a reply
            // handled while the write runs already finds the right state.
            state = tStatesGsmController.WaitAnsStartATE;
            WriteToDevice("ATE0", 2000);
            break;
        }
    // Sleep and GoExit send the same IsNotActive event and differ only in the state left behind,
    // NotActive or Exit.
    case tTransitionsGsmController.Sleep:
        {
            state = tStatesGsmController.NotActive;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.IsNotActive, ""));
            break;
        }
    case tTransitionsGsmController.GoExit:
        {
            state = tStatesGsmController.Exit;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.IsNotActive, ""));
            break;
        }
    // Moves to CableSerialPort and reports a cable connection without writing anything to the
    // modem.
    case tTransitionsGsmController.JumpToCable:
        {
            state = tStatesGsmController.CableSerialPort;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.CableConnection, ""));
            break;
        }
    case tTransitionsGsmController.VerifyCPIN:
        {
            // AT+CPIN? asks the SIM's PIN state. WaitAnsCPIN maps READY to GoRegistration, SIM PIN
            // to AskSPICPreceding, and anything else, including SIM PUK, to JumpToPINError.
            state = tStatesGsmController.WaitAnsCPIN;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.CheckingPIN, ""));
            WriteToDevice("AT+CPIN?", 2000);
            break;
        }
    // The PIN tries left: before the PIN is asked, and after a bad one.
    case tTransitionsGsmController.AskSPICPreceding:
        {
            // AskSPICPreceding and AskSPIC both send AT^SPIC and differ only in the waiting state.
            // The first hands the count over as PinEnabledNotReady and moves to InitCheckPIN; the
            // second sends it as CounterSPIC and moves to FailurePIN.
            state = tStatesGsmController.WaitAnsSPICPreceding;
            WriteToDevice("AT^SPIC", 2000);
            break;
        }
    case tTransitionsGsmController.AskSPIC:
        {
            state = tStatesGsmController.WaitAnsSPIC;
            WriteToDevice("AT^SPIC", 2000);
            break;
        }
    case tTransitionsGsmController.InsertPIN:
        {
            // The PIN is quoted inside AT+CPIN=. pincode must already hold it, since
            // FromPinManager_DataReceived stores it while this transition is pending and only then
            // runs ProcessTransitions. An OK reply leads to OkPIN and any other reply to
            // InsertedBadPIN.
            state = tStatesGsmController.WaitAnsInsertPIN;
            WriteToDevice("AT+CPIN=\"" + pincode + "\"", 2000);
            break;
        }
    case tTransitionsGsmController.OkPIN:
        {
            // Keeps the state and chains to GoRegistration, so the network query follows a good
            // PIN within the same call.
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.PinInsertedOk, ""));
            OnPinManagerData(new PinManagerDataEventArgs(tPinManagerMessage.PinInsertedOK, ""));
            transition = tTransitionsGsmController.GoRegistration;
            break;
        }
    case tTransitionsGsmController.InsertedBadPIN:
        {
            // Sets FailurePIN, then chains to AskSPIC within the same call, so the PIN manager is
            // sent the tries left after a bad PIN.
            state = tStatesGsmController.FailurePIN;
            OnPinManagerData(new PinManagerDataEventArgs(tPinManagerMessage.BadPinInserted, ""));
            transition = tTransitionsGsmController.AskSPIC;
            break;
        }
    case tTransitionsGsmController.JumpToPINError:
        {
            // Terminal error. No follow-up transition is set, so the loop stops here.
            state = tStatesGsmController.PINError;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.PIN_Error, ""));
            OnPinManagerData(new PinManagerDataEventArgs(tPinManagerMessage.JumpToError, ""));
            break;
        }
    // PIN manager: the SIM lock's state, and the lock set on or off with the PIN.
    case tTransitionsGsmController.verifyCLCK:
        {
            // Mode 2 queries the SIM lock without changing it. The +CLCK value in the reply
            // decides between PinEnabled and PinDisabled.
            state = tStatesGsmController.WaitAnsCLCK;
            WriteToDevice("AT+CLCK=\"SC\",2", 2000);
            break;
        }
    case tTransitionsGsmController.InsertEnablePIN:
        {
            // Mode 1 sets the lock and mode 0 clears it, each with the current pincode. OK leads
            // to OkPinEnabled or OkPinDisabled, and any other reply to InsertedBadDisEnablePIN.
            state = tStatesGsmController.WaitAnsEnablePIN;
            WriteToDevice("AT+CLCK=\"SC\",1,\"" + pincode + "\"", 2000);
            break;
        }
    case tTransitionsGsmController.InsertDisablePIN:
        {
            state = tStatesGsmController.WaitAnsDisablePIN;
            WriteToDevice("AT+CLCK=\"SC\",0,\"" + pincode + "\"", 2000);
            break;
        }
    case tTransitionsGsmController.OkPinEnabled:
        {
            // Both outcomes report to the subscribers and to the PIN manager and end the chain.
            state = tStatesGsmController.PinEnabled;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.PinEnabled, ""));
            OnPinManagerData(new PinManagerDataEventArgs(tPinManagerMessage.PinCorrectlyEnabled, ""));
            break;
        }
    case tTransitionsGsmController.OkPinDisabled:
        {
            state = tStatesGsmController.PinDisabled;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.PinDisabled, ""));
            OnPinManagerData(new PinManagerDataEventArgs(tPinManagerMessage.PinCorrectlyDisabled, ""));
            break;
        }
    case tTransitionsGsmController.InsertedBadDisEnablePIN:
        {
            state = tStatesGsmController.DisEnablePINError;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.FailedPinDisEnable, ""));
            OnPinManagerData(new PinManagerDataEventArgs(tPinManagerMessage.BadPinDisEnableInserted, ""));
            break;
        }
    case tTransitionsGsmController.GoRegistration:
        {
            // The reply is parsed in the WaitAnsCREG branch, which chooses RegistrationOK,
            // JumpToNetSearching or JumpToNetRegistrationError.
            state = tStatesGsmController.WaitAnsCREG;
            WriteToDevice("AT+CREG?", 2000);
            break;
        }
    case tTransitionsGsmController.RegistrationOK:
        {
            // Passes through NetRegistered to IsReady in the same call, raising the NetRegistered
            // and IsReady events in that order.
            state = tStatesGsmController.NetRegistered;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.NetRegistered, ""));
            transition = tTransitionsGsmController.JumpToReady;
            break;
        }
    case tTransitionsGsmController.JumpToNetSearching:
        {
            // NetSearching is not final: each ProcessStates pass in this state sets GoRegistration
            // and queries the network again.
            state = tStatesGsmController.NetSearching;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.NetSearching, ""));
            break;
        }
    case tTransitionsGsmController.JumpToNetRegistrationError:
        {
            state = tStatesGsmController.NetRegistrationError;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.NetRegistrationError, ""));
            break;
        }
    case tTransitionsGsmController.JumpToReady:
        {
            state = tStatesGsmController.IsReady;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.IsReady, ""));
            break;
        }
    // Call: the modem alive (AT), then ATD to phoneNumber; CONNECT leaves the line to the peer.
    case tTransitionsGsmController.BeginCall:
        {
            // Reports the number before any command is written, then chains to VerifyAlive, which
            // checks the modem with a plain AT before dialling.
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.StartingConnection, phoneNumber));
            transition = tTransitionsGsmController.VerifyAlive;
            break;
        }
    case tTransitionsGsmController.VerifyAlive:
        {
            // WaitAnsStartAT maps an OK reply to CallNumber and any other reply to
            // JumpToStartCallError.
            SetMode(tSerialMode.ModeATCmd);
            state = tStatesGsmController.WaitAnsStartAT;
            WriteToDevice("AT", 2000);
            break;
        }
    case tTransitionsGsmController.CallNumber:
        {
            // The ATD write goes through the timer variant bound in the constructor, and its
            // result is handed directly to ReceiveAnswer. With phoneNumber empty the command is a
            // bare ATD.
            state = tStatesGsmController.WaitAnsCallNumber;
            ReceiveAnswer(WriteATD_CommandAndGetAns("ATD" + phoneNumber));
            break;
        }
    case tTransitionsGsmController.RecConnect:
        {
            // Ends the chain in Connected. No follow-up is set, so the line stays with the peer
            // until BeginCloseCall is processed.
            state = tStatesGsmController.Connected;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.PeerIsConnected, phoneNumber));
            break;
        }
    case tTransitionsGsmController.RecNoCarrier:
        {
            // NO CARRIER, BUSY and NO ANSWER all arrive here. This branch and RecNoDialtone pass
            // through NoCarrier and chain to JumpToReady, so the final state is IsReady.
            state = tStatesGsmController.NoCarrier;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.NoCarrierFromPC, phoneNumber));
            transition = tTransitionsGsmController.JumpToReady;
            break;
        }
    case tTransitionsGsmController.RecNoDialtone:
        {
            state = tStatesGsmController.NoCarrier;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.NoDialtoneFromPC, phoneNumber));
            transition = tTransitionsGsmController.JumpToReady;
            break;
        }
    case tTransitionsGsmController.JumpToStartCallError:
        {
            state = tStatesGsmController.StartCallError;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.AbortingConnection, phoneNumber));
            break;
        }
    // Stop: the escape (+++ between 1 s of silence) back to command mode, then ATH.
    case tTransitionsGsmController.BeginCloseCall:
        {
            // Raises ClosingConnection, then chains to SendEscape within the same call.
            state = tStatesGsmController.StopCall;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.ClosingConnection, phoneNumber));
            transition = tTransitionsGsmController.SendEscape;
            break;
        }
    case tTransitionsGsmController.SendEscape:
        {
            // The state is set before the one-second sleep, which blocks the calling thread. Then
            // three bytes from offset 0 of the escape are written, the read waits with WaitAnsAT
            // and 3000, and the line read goes to ReceiveAnswer.
            SetMode(tSerialMode.ModeATCmd);
            state = tStatesGsmController.WaitAnsEscape;
            Thread.Sleep(1000);
            ReceiveAnswer(myCommonSerial.WriteBinaryAndGetLineTimerTimeout(Encoding.ASCII.GetBytes("+++"), 0, 3, tStatusReceive.WaitAnsAT, 3000));
            break;
        }
    case tTransitionsGsmController.DropCall:
        {
            // ATH hangs up. An OK reply leads to CallEnd and any other reply to
            // JumpToCloseCallError.
            state = tStatesGsmController.WaitAnsATH;
            WriteToDevice("ATH", 2000);
            break;
        }
    case tTransitionsGsmController.CallEnd:
        {
            // Leaves the state as it was; the JumpToReady that follows in the same call sets
            // IsReady.
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.CorrectlyClosedConnection, phoneNumber));
            transition = tTransitionsGsmController.JumpToReady;
            break;
        }
    case tTransitionsGsmController.JumpToCloseCallError:
        {
            state = tStatesGsmController.CloseCallError;
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.AbortedCloseConnection, phoneNumber));
            break;
        }
    case tTransitionsGsmController.MessageArrivedFromPin:
        {
            // Only switches the port to AT command mode. State and transition stay as they were.
            SetMode(tSerialMode.ModeATCmd);        
            break;
        }
    case tTransitionsGsmController.MessagePinServiceProblem:
        {
            // Reports progress, switches to AT command mode, then calls SetPIN.
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.InCourse, ""));
            SetMode(tSerialMode.ModeATCmd);
            SetPIN(); break;
        }
    case tTransitionsGsmController.SetDisable:
        {
            state = tStatesGsmController.NotActive;
            break;
        }
    // Stop handling: both cycle flags are cleared and the state set to NotActive before the port
    // is put into AT command mode and idle. Only then is the PIN manager answered with AT_Go.
    case tTransitionsGsmController.MessageGsmResetStop:
        {
            state = tStatesGsmController.NotActive;
            goCycle = false;
            dbCycle = false;
            SetMode(tSerialMode.ModeATCmd);
            myCommonSerial.SetIdle();
            myPinManager.SelectGsmAtCmdConnectAns(tGsmAtCmdConnectAns.AT_Go);
            break;
        }
    case tTransitionsGsmController.RestartCycle:
        {
             // NextCycle leaves state ChkPin, so the next ProcessStates pass writes at+cpin? and
             // the PIN check starts over.
             NextCycle();
         break;
        }
    case tTransitionsGsmController.GsmReady:
        {
            // SetIpr receives 115200 here and 57600 in SetSyncIdle. ChkCregInNet then waits for
            // the at+creg? reply, which the data handler passes to RegResult when it contains OK.
            SetIpr(115200);
            goCycle = true;
            SetSerialTextMode();
            state = tStatesGsmController.ChkCregInNet; 
            SetMode(tSerialMode.ModeATCmd);
            SelectReceiveMessage(1);
            WriteToDevice("at+creg?\r", 2000);         // verifica comando at+creg?
         break;
        }
    case tTransitionsGsmController.SetSms:
        {
            // at+cmgf=0 selects PDU message format, while AT+CMGF=1 selects text. SetPin2 follows
            // at once, without waiting on a state change.
            WriteToDevice("at+cmgf=0\r", 2000);
            SetPin2();
         break;
        }
    case tTransitionsGsmController.MessageGsmResetRestart:
        {
            // Only reports progress. FromPinManager_DataReceived is the place that sets
            // WaitForNextCycle for this transition.
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.InCourse, ""));
            break;
        }
    case tTransitionsGsmController.MessagePlmnStart:
        {
            // The byte 0x1A (Ctrl-Z), which ends SMS text input, is written first and its reply
            // line is not used. Then receive mode 1 is selected and registration is queried.
            myCommonSerial.WriteBinaryAndGetLineTimerTimeout(new byte[] { 0x1A }, 0, 1, tStatusReceive.WaitAnsAT, 3000);
            SelectReceiveMessage(1);
            WriteToDevice("at+creg?\r", 2000);         // verifica comando at+creg?
        break;
        }
    case tTransitionsGsmController.SetSyncIdle:
        {
            // Calls SetIpr with 57600 and leaves the controller NotActive.
            SetIpr(57600);
            state = tStatesGsmController.NotActive;
        break;
        }
    case tTransitionsGsmController.SetSendGollo:
        {
            // SmsAtCmd makes each ProcessStates pass write at+csca with phoneNumber. AT_Go is sent
            // to the PIN manager at once.
            state = tStatesGsmController.SmsAtCmd;
            myPinManager.SelectGsmAtCmdConnectAns(tGsmAtCmdConnectAns.AT_Go);

        break;
        }
    case tTransitionsGsmController.CnmiOn:
        {
            // at+cnmi=2,2,0,0,0 asks the modem to route new SMS messages straight to the serial
            // line as they arrive.
            WriteToDevice("at+cnmi=2,2,0,0,0\r", 2000);
        break;
        }
    case tTransitionsGsmController.TestDbStatus:
        {
            // Sets TestDb, which has no pass or reply work of its own here, and asks the PIN
            // manager for a DB_StatusRq.
            state = tStatesGsmController.TestDb;
            myPinManager.SelectGsmStatusConnectAns(tGsmStatusConnectAns.DB_StatusRq);
        break;
        }
    case tTransitionsGsmController.RestartTestDb:
        {
            NextCycle();
        break;
        }

    case tTransitionsGsmController.StopTestDbFromAtCmd:
        {
            // The two stop branches raise the same text under different data kinds: PlmnSimpleSms
            // for the AT command side and PlmnGR_SXNetwReg for the SMS side.
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnSimpleSms, tGsmConnectProgress.Stop, "Sensore inattivo"));
        break;
        }
    case tTransitionsGsmController.StopTestDbFromSms:
        {
            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.Stop, "Sensore inattivo"));
        break;
        }
    case tTransitionsGsmController.SetLanlaria_Stat_UndPwr:
        {
            SetPIN();
        break;
        }
    case tTransitionsGsmController.InitSms:
        {
            // Both commands run synchronously through the timeout write. answer ends up holding
            // the reply to at+creg=2, which turns on unsolicited registration reports with
            // location data.
            goCycle = true;
            state = tStatesGsmController.TestSet;
            SetMode(tSerialMode.ModeATCmd);
            answer = myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout("ate0q0", 2000);
            answer = myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout("at+creg=2", 2000);
        break;
        }
    case tTransitionsGsmController.SetInsertReq:
        {
            SetPin2();
        break;
        }
    case tTransitionsGsmController.MessageGsmAtCmdStop:
        {
            // Does the same as MessageGsmResetStop except that dbCycle is left as it was.
            goCycle = false;
            state = tStatesGsmController.NotActive;
            SetMode(tSerialMode.ModeATCmd);
            myCommonSerial.SetIdle();
            myPinManager.SelectGsmAtCmdConnectAns(tGsmAtCmdConnectAns.AT_Go);
        break;
        }
    case tTransitionsGsmController.StopSupportSensEmul:
        {
            // Clears goCycle and sets NotActive without touching the port.
            goCycle = false;
            state = tStatesGsmController.NotActive;
        break;
        }
    case tTransitionsGsmController.SetAlarmDIS:
        {
            // at+crc=1 turns the extended ring report on and at+crc=0 turns it off. DIS waits in
            // WaitForTestReq for a TESTDB answer, and ENA waits in WaitForTestAck.
            state = tStatesGsmController.WaitForTestReq;
            UpdateLogStatus(LogDictionary.Find(DictKeys.LOG_ANTIFURTO_INATTIVO));
            WriteToDevice("at+crc=1\r", 2000);
        break;
        }
    case tTransitionsGsmController.SetAlarmENA:
        {
            state = tStatesGsmController.WaitForTestAck;
            UpdateLogStatus(LogDictionary.Find(DictKeys.LOG_ANTIFURTO_ATTIVO));
            WriteToDevice("at+crc=0\r", 2000);
        break;
        }
    }  
            }
        }


        /// <summary>
        /// Does one pass of work for the current state and returns without looping. Most sending
        /// states write their command on every call and keep their state, so repeated calls resend
        /// until a reply handler moves on. Waiting states do nothing, and CyclePause blocks for
        /// cycleCount seconds.
        /// </summary>
        public void ProcessStates()
        {
            switch (state)
            {
                // Still searching the network: ask the registration again.
                case tStatesGsmController.NetSearching:
                    {
                        transition = tTransitionsGsmController.GoRegistration;
                        ProcessTransitions();
                        break;
                    }

                case tStatesGsmController.NotActive:
                    {
                        state = tStatesGsmController.NotActive;
                        break;
                    }

                case tStatesGsmController.StartHangUp:
                    {
                        break;
                    }

                case tStatesGsmController.CyclePause:
                    {
                        // Blocks the calling thread for one second per turn. The do-while runs at
                        // least once, so a cycleCount of 5 gives about 5 s and a cycleCount of 0
                        // still gives 1 s. NextCycle then sets ChkPin.
                        thID3 = 0;

                        do
                        {
                            System.Threading.Thread.Sleep(1000);
                            thID3 += 1;

                        } while (thID3 < cycleCount);
                        NextCycle();

                        break;
                    }

                case tStatesGsmController.WaitForNextCycle:
                    {
                        break;
                    }

                case tStatesGsmController.GrSenSetup:
                    {
                        break;
                    }

                case tStatesGsmController.SmsInMidSetup:
                    {
                        // Resends ate0q0 synchronously on every pass while in this state, storing
                        // the reply in answer.
                        msg = "ate0q0";
                        answer = myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout(msg, 2000);

                        break;
                    }

                case tStatesGsmController.ReadBattStato:  // stato di lettura del comando at#battadc
                    {
                        WriteToDevice("at#battadc\r", 2000);
                        break;
                    }

                case tStatesGsmController.HandlingServCenter:
                    {
                        // Sets the SMS service centre address to a fixed number, with 145 as the
                        // international type-of-address. The state is not changed here.
                        WriteToDevice("at+csca=\"+390000000000\",145\r\n", 2000);

                        break;
                    }

                case tStatesGsmController.ChkPin:
                    {

                        // Writes at+cpin? on every pass. The ChkPin reply branch either calls
                        // ChkResult or restarts the cycle.
                        WriteToDevice("at+cpin?\r", 2000);
                        break;
                    }

                case tStatesGsmController.ProcessPin:
                    {
                        // Writes pincode in quotes. The ProcessPin reply branch calls ProPinResult
                        // on OK, or reports the error and restarts with NextCycle.
                        WriteToDevice("at+cpin=\"" + pincode + "\"\r", 2000);
                        break;
                    }

                case tStatesGsmController.IsPinResult:
                    {
                        break;
                    }

                case tStatesGsmController.ChkCpasInNet:
                    {
                        // at+cpas asks the modem's activity status.
                        WriteToDevice("at+cpas\r", 2000);
                        break;
                    }

                case tStatesGsmController.Registering:
                    {
                        break;
                    }

                case tStatesGsmController.ChkCregInNet:
                    {

                        // Writes at+cpbs?, which asks the selected phonebook storage. An OK reply
                        // sends the ChkCregInNet reply branch to RegResult.
                        WriteToDevice("at+cpbs?\r", 2000);
                        break;
                    }
                case tStatesGsmController.SendTestSms:

                    SendTestSms();
                    break;


                case tStatesGsmController.DecodingService:
                    {
                        // The command is written, then a new progress counter starts at 0 and is
                        // logged, receive mode 2 is chosen, and the state moves to CatchServName.
                        // The decoded service data is therefore handled by that branch of
                        // GsmController_InternalDataReceived.
                        WriteToDevice("at*pskil\r", 5000);

                        ProgressCheck = new tProgressPercent(tProgressPercent.ss, 0, 100);
                        UpdateLogStatusWithProgress(LogDictionary.Find(DictKeys.SERVICE_NAME), ProgressCheck);
                        btwait1init = true;
                        SelectReceiveMessage(2);
                        state = tStatesGsmController.CatchServName;

                        break;
                    }

                case tStatesGsmController.SignalLevel:
                    {
                        WriteToDevice("AT*PSRXLEV\r", 2000);

                        break;
                    }

                case tStatesGsmController.SignalNumber:
                    {

                        // phoneNumber is used as both the start and the end of the at+cpbr index
                        // range, so one phonebook entry is requested.
                        WriteToDevice("at+cpbr=" + phoneNumber + "," + phoneNumber + "\r", 2000);
                        break;
                    }
                case tStatesGsmController.CatchSignalRead:
                    {
                        break;
                    }

                case tStatesGsmController.CatchNumberRead:
                    {
                        break;
                    }

                case tStatesGsmController.SendingGollo:
                    {
                        // Writes at+cmgf=0 on every pass. An ATCmd data event then moves the state
                        // to SendingTM and writes Ctrl-Z.
                        WriteToDevice("at+cmgf=0\r", 5000);

                        break;
                    }

                case tStatesGsmController.SendingCmt:
                    {
                        // Ctrl-Z is written first, then at+cmss=1 sends the message stored at
                        // index 1. The two ifs are complementary: model 12 goes on to
                        // SendingTextMode, which resends at+cmss=1, and any other model goes to
                        // SendingLiveTest.
                        WriteSerial(new byte[] { 0x1A }, 1);   
                        WriteToDevice("at+cmss=1\r", 5000);
                        
                        if (modelloDispositivo != 12)
                                        
                        state = tStatesGsmController.SendingLiveTest;
                        if (modelloDispositivo == 12)
                        state = tStatesGsmController.SendingTextMode;
                 
                        break;
                    }

                case tStatesGsmController.SendingTM:
                    {
                        // Raises an in-course event on every pass and sends nothing. The data
                        // handler moves the state on.
                        OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.InCourse, ""));

                        break;
                    }

                case tStatesGsmController.Split:
                    {
                        break;
                    }

                case tStatesGsmController.SplitDecode:
                    {
                        break;
                    }
                case tStatesGsmController.SendingTextMode:
                {
                    WriteToDevice("at+cmss=1\r", 5000);  
                    break;
                }
                case tStatesGsmController.CatchControlResponse:
                    {
                        break;
                    }
                case tStatesGsmController.CatchDatabaseReceived:
                    {
                        break;
                    }
                case tStatesGsmController.ReadDb:
                    {
                        // Only GsmNetLevel writes a command; GsmSignalLevel and any other name do
                        // nothing.
                        switch (dbStatusRec.name)
                        {
                            case tStatusEntry.GsmSignalLevel:
                                break;

                            case tStatusEntry.GsmNetLevel:
                                {
                                    WriteToDevice("AT*CREATT", 2000);
                                    break;
                               }
                        }

                        break;
                    }

                case tStatesGsmController.CatchReadDb:
                    {

                        break;
                    }

                case tStatesGsmController.TestDb:
                    {
                        break;
                    }
                case tStatesGsmController.TestSms:
                    {
                        break;
                    }

                case tStatesGsmController.WaitForAlarm:
                    {
                        break;
                    }

                case tStatesGsmController.ReadAlarmBattStat:
                    {
                        break;
                    }

                case tStatesGsmController.InitAlarm:
                    {

                        // InitAlarm and ProcessAlarm send the same commands as SetAlarmENA and
                        // SetAlarmDIS, resent on every pass and without the state change.
                        WriteToDevice("at+crc=0\r", 2000);
                        break;
                    }

                case tStatesGsmController.ProcessAlarm:
                    {

                        WriteToDevice("at+crc=1\r", 2000);
                        break;
                    }

                case tStatesGsmController.SetAlarmSms:
                    {
                        break;
                    }

                case tStatesGsmController.WaitForTestReq:
                    {
                        break;
                    }

                case tStatesGsmController.TestingPresence:
                    {
                        break;
                    }

                case tStatesGsmController.NewTestDb:
                    {
                        break;
                    }

                case tStatesGsmController.CatchTestDb:
                    {
                        break;
                    }

                case tStatesGsmController.DecodingRemainingTries:
                    {
                        WriteToDevice("AT+CPINC?", 5000);
                        break;
                    }

                case tStatesGsmController.SmsAtCmd:
                    {

                        // Sets the service centre to phoneNumber. The SmsAtCmd reply branch calls
                        // SmsResult when the reply contains OK, and otherwise restarts.
                        WriteToDevice("at+csca=\"" + phoneNumber + "\",145\r\n", 2000);

                        break;
                    }
                case tStatesGsmController.AtCmdWait:
                    {

                        WriteToDevice("at+cenl?\r", 2000);
                        break;
                    }

                case tStatesGsmController.TestSet:
                    {
                        WriteToDevice("ATE0\r", 2000);

                        break;
                    }

                case tStatesGsmController.WaitForCnmi:
                    {
                        // Logs the waiting message on every pass and sends nothing.
                        UpdateLogStatus(LogDictionary.Find(DictKeys.MESSAGGIO_IN_ATTESA));
                        break;
                    }
                case tStatesGsmController.MessageTestReceived:
                {
                    // Builds the text to show from the phone book's last read-and-scratched
                    // question set. The default text stays when there is no set or it has no read
                    // message; otherwise the set's denominator is logged and its message is shown.
                    MySingleChoice ConfirmMsgReceived = new MySingleChoice();
                    String MessageRead = "Sto leggendo!";
                    
                    QuestionSetReadAndScratchedMessage SelSMS = PhoneBook.GetQuestionSetReadAndScratchedMessage();       // qui si va a verificare il tipo di evento.
                    if (SelSMS != null)                                                                                  // ed estrarre il suo significato.
                    {
                    QuestionSection Messaggio = SelSMS.MyReadMessage;
                    if (Messaggio != null)
                    {
                     String Descrizione = Messaggio.Denominator; // la descrizione dell'evento.
                     MessageRead = Messaggio.Message;
                     UpdateLogStatus("Ultimo SMS ricevuto -->  " + Descrizione);
                    }
                    }

                    // Two beeps 50 ms apart, then a modal dialog that blocks this pass until it is
                    // closed.
                    SystemSounds.Beep.Play();
                    System.Threading.Thread.Sleep(50);
                    SystemSounds.Beep.Play();
                    
                    DialogResult Conferma = ConfirmMsgReceived.PrimaryUserInformationConfirm("Terminal_Msg", MessageRead);
                    // Whatever the dialog returns, the next state is ReadingMessage.
                    if (Conferma == DialogResult.OK)
                    state = tStatesGsmController.ReadingMessage;
                    else
                    state = tStatesGsmController.ReadingMessage;
                    break;
                }

               
                case tStatesGsmController.ReadingMessage:
                    {

                        // at+cmgr=3 reads the message stored at index 3. Its data goes to the
                        // ReadingMessage data branch, which shows a dialog and sets
                        // MessageTestReceived, so the two states alternate.
                        WriteToDevice("at+cmgr=3\r", 90);
                        break;
                    }
                case tStatesGsmController.WaitForAckConfirm:
                    {
                        break;
                    }
                case tStatesGsmController.WaitForExternalEvent:
                    {
                        break;
                    }

            }
        }
        #endregion

        /// <summary>
        /// Clears both cycle flags and sets ChkPin, so the next ProcessStates pass starts again
        /// with at+cpin?. Callers that set goCycle or dbCycle just before calling it see both
        /// cleared.
        /// </summary>
        public static void NextCycle()
        {
            goCycle = false;
            dbCycle = false; 
            state = tStatesGsmController.ChkPin;
        }



        /// <summary>
        /// Callback for a BeginInvoke of an AT_CommandAndGetAnsDelegate. AsyncState must be that
        /// delegate, or the cast throws InvalidCastException. EndInvoke returns the answer and
        /// rethrows any exception from the call, and the result goes into the static answer. A null
        /// result returns at once.
        /// </summary>
        public static void AT_CommandCompleted(IAsyncResult ar)
        {
            if (ar == null)
                return;
            AT_CommandAndGetAnsDelegate del = (AT_CommandAndGetAnsDelegate)ar.AsyncState;
            answer = del.EndInvoke(ar);

        }




        /// <summary>
        /// Raises GsmControllerData synchronously when it has subscribers. Several callers wrap
        /// this in an empty try/catch, so a failing subscriber does not stop their later status
        /// updates.
        /// </summary>
        protected virtual void OnGsmControllerData(GsmConnectDataEventArgs gcdEA)
        {
            if (GsmControllerData != null) GsmControllerData(this, gcdEA);
        }

        protected virtual void OnInternalMessageGsmController(CommonSerialDataEventArgs csdea)
        {
            if (InternalMessageGsmController != null) InternalMessageGsmController(this, csdea);
        }

        protected virtual void OnInternalTransitionGsmController(GsmControllerDataEventArgs gcdea)
        {
            if (InternalTransitionGsmController != null) InternalTransitionGsmController(this, gcdea);
        }

        /// <summary>
        /// The constructor adds the PIN manager's handler, so unless that handler is removed, every
        /// call reaches the PIN manager before returning.
        /// </summary>
        protected virtual void OnPinManagerData(PinManagerDataEventArgs pmdEA)
        {
            if (PinManagerData != null) PinManagerData(this, pmdEA);
        }

        /// <summary>
        /// Handles the modem's replies (display mode GsmModemService) and Form1's orders (the
        /// GsmController display modes).
        /// </summary>
        public void GsmController_DataReceived(object sender, CommonSerialDataEventArgs csdea)
        {
            // Form1 orders are filtered first; when OrderFromForm1 returns true, the line is not
            // treated as a modem reply.
            if (OrderFromForm1(csdea))
                return;

            // Most branches only set transition or state and return without running
            // ProcessTransitions. A transition set here is acted on by a loop already running, or
            // by the next call.
            switch (state)
            {
                // The answers of the wake-up, PIN, call and stop steps set the next transition.
                case tStatesGsmController.WaitAnsStartATE:
                    {
                        // Contains is a substring test, so any line holding OK anywhere counts as
                        // success.
                        transition = csdea.GetLine().Contains("OK") ? tTransitionsGsmController.VerifyCPIN : tTransitionsGsmController.GoExit;
                        break;
                    }

                case tStatesGsmController.WaitAnsCPIN:
                    {
                        // READY is tested before SIM PIN. A SIM PUK answer, ERROR or an empty line
                        // goes to JumpToPINError.
                        ans = csdea.GetLine();
                        if (ans.Contains("READY"))
                        {
                            OnPinManagerData(new PinManagerDataEventArgs(tPinManagerMessage.VerifyReady, ""));
                            transition = tTransitionsGsmController.GoRegistration;
                        }
                        else if (ans.Contains("SIM PIN"))
                        {
                            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.PinManagerStart, ""));
                            transition = tTransitionsGsmController.AskSPICPreceding;
                        }
                        else
                            transition = tTransitionsGsmController.JumpToPINError;
                        break;
                    }

                // The tries left go to the PIN manager, which then sends the PIN.
                case tStatesGsmController.WaitAnsSPICPreceding:
                    {
                        state = tStatesGsmController.InitCheckPIN;
                        OnPinManagerData(new PinManagerDataEventArgs(tPinManagerMessage.PinEnabledNotReady, AnswerValue(csdea.GetLine(), "^SPIC:")));
                        break;
                    }

                case tStatesGsmController.WaitAnsSPIC:
                    {
                        state = tStatesGsmController.FailurePIN;
                        OnPinManagerData(new PinManagerDataEventArgs(tPinManagerMessage.CounterSPIC, AnswerValue(csdea.GetLine(), "^SPIC:")));
                        break;
                    }

                case tStatesGsmController.WaitAnsInsertPIN:
                    {
                        transition = csdea.GetLine().Contains("OK") ? tTransitionsGsmController.OkPIN : tTransitionsGsmController.InsertedBadPIN;
                        break;
                    }

                case tStatesGsmController.WaitAnsCLCK:
                    {
                        // +CLCK: 1 the SIM asks its PIN, 0 it does not.
                        ans = AnswerValue(csdea.GetLine(), "+CLCK:");
                        // Any value other than exactly 1 or 0, including an empty one, goes to
                        // JumpToPINError.
                        if (ans == "1")
                        {
                            state = tStatesGsmController.PinEnabled;
                            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.PinEnabled, ""));
                            OnPinManagerData(new PinManagerDataEventArgs(tPinManagerMessage.PinEnabledReady, ""));
                        }
                        else if (ans == "0")
                        {
                            state = tStatesGsmController.PinDisabled;
                            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectionMessage.PinDisabled, ""));
                            OnPinManagerData(new PinManagerDataEventArgs(tPinManagerMessage.PinDisabledReady, ""));
                        }
                        else
                            transition = tTransitionsGsmController.JumpToPINError;
                        break;
                    }

                case tStatesGsmController.WaitAnsEnablePIN:
                    {
                        transition = csdea.GetLine().Contains("OK") ? tTransitionsGsmController.OkPinEnabled : tTransitionsGsmController.InsertedBadDisEnablePIN;
                        break;
                    }

                case tStatesGsmController.WaitAnsDisablePIN:
                    {
                        transition = csdea.GetLine().Contains("OK") ? tTransitionsGsmController.OkPinDisabled : tTransitionsGsmController.InsertedBadDisEnablePIN;
                        break;
                    }

                case tStatesGsmController.WaitAnsCREG:
                    {
                        // +CREG: <n>,<stat>: 1 home and 5 roaming are registered, 0 and 2 still
                        // searching, 3 denied.
                        string[] arrCreg = AnswerValue(csdea.GetLine(), "+CREG:").Split(',');
                        // For example, a field list of "2, 1" splits into "2" and " 1", and the
                        // trimmed "1" gives RegistrationOK. A value without a comma is compared
                        // whole, and anything other than 1, 5, 0 or 2 counts as a registration
                        // error.
                        string stat = arrCreg.Length > 1 ? arrCreg[1].Trim() : arrCreg[0];
                        if (stat == "1" || stat == "5")
                            transition = tTransitionsGsmController.RegistrationOK;
                        else if (stat == "0" || stat == "2")
                            transition = tTransitionsGsmController.JumpToNetSearching;
                        else
                            transition = tTransitionsGsmController.JumpToNetRegistrationError;
                        break;
                    }

                case tStatesGsmController.WaitAnsStartAT:
                    {
                        transition = csdea.GetLine().Contains("OK") ? tTransitionsGsmController.CallNumber : tTransitionsGsmController.JumpToStartCallError;
                        break;
                    }

                case tStatesGsmController.WaitAnsCallNumber:
                    {
                        ans = csdea.GetLine();
                        // CONNECT is tested first and NO DIALTONE before NO CARRIER. BUSY and NO
                        // ANSWER count as no carrier, and any other text, such as ERROR, aborts
                        // the call start.
                        if (ans.Contains("CONNECT"))
                            transition = tTransitionsGsmController.RecConnect;
                        else if (ans.Contains("NO DIALTONE"))
                            transition = tTransitionsGsmController.RecNoDialtone;
                        else if (ans.Contains("NO CARRIER") || ans.Contains("BUSY") || ans.Contains("NO ANSWER"))
                            transition = tTransitionsGsmController.RecNoCarrier;
                        else
                            transition = tTransitionsGsmController.JumpToStartCallError;
                        break;
                    }

                // A call already dropped answers the escape with NO CARRIER: nothing to hang up.
                case tStatesGsmController.WaitAnsEscape:
                    {
                        ans = csdea.GetLine();
                        if (ans.Contains("OK"))
                            transition = tTransitionsGsmController.DropCall;
                        else if (ans.Contains("NO CARRIER"))
                            transition = tTransitionsGsmController.CallEnd;
                        else
                            transition = tTransitionsGsmController.JumpToCloseCallError;
                        break;
                    }

                case tStatesGsmController.WaitAnsATH:
                    {
                        transition = csdea.GetLine().Contains("OK") ? tTransitionsGsmController.CallEnd : tTransitionsGsmController.JumpToCloseCallError;
                        break;
                    }

                case tStatesGsmController.NotActive:
                    {
                        break;
                    }

                case tStatesGsmController.CyclePause:
                    {
                        break;
                    }
                    
                    case tStatesGsmController.WaitForNextCycle:
                    {
                        break;
                    }
                    
                    
                case tStatesGsmController.StartHangUp:
                    {
                        break;
                    }

                // A line containing OK, SIM PUK, SIM PIN or PIN OK goes to ChkResult and logs the
                // PIN as good. A line with ERROR restarts through NextCycle, which clears the
                // goCycle just set and leaves ChkPin, so the next pass asks again. Any other line
                // is ignored.
                case tStatesGsmController.ChkPin:
                    {
                        if (csdea.GetLine().Contains("OK") || csdea.GetLine().Contains("SIM PUK") || csdea.GetLine().Contains("SIM PIN") || csdea.GetLine().Contains("PIN OK"))
                        {
                            ans = csdea.GetLine();
                            ChkResult();
                            UpdateLogStatus(LogDictionary.Find(DictKeys.PIN_CODE_OK));
                        }
                        else
                        {
                            ans = csdea.GetLine();
                            if (ans.Contains("ERROR"))
                            {
                                goCycle = true;
                                dbCycle = false;
                                NextCycle();
                                UpdateLogStatus(LogDictionary.Find(DictKeys.PIN_CODE_KO));
                            }
                        }
                        break;
                    }

                case tStatesGsmController.ProcessPin:
                    {
                        if (csdea.GetLine().Contains("OK"))
                        {
                            ProPinResult();
                        }
                        else
                        {
                            ans = csdea.GetLine();
                            if (ans.Contains("ERROR"))
                            {
                                // An exception from a GsmControllerData subscriber is caught and
                                // dropped, so the status updates and the NextCycle below still
                                // run.
                                try
                                {
                                    OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.Error, "Pin command error"));

                                }
                                catch (System.Exception e)
                                {
                                }
                                // The first loop marks only the items named GSM. The second loop
                                // sets Entry and Status on every item returned.
                                foreach (var item in CNetworkHelper.GetNetworkItems())
                                {
                                    if (item.Name == "GSM")
                                    {
                                        item.Status = gsmLogs.ErrorPin;
                                    }
                                }

                                UpdateLogStatusWithProgress(LogDictionary.Find(DictKeys.NETWORK_GRPRS), new tProgressPercent(tProgressPercent.yy, 0, 99));
                                foreach (var item in CNetworkHelper.GetNetworkItems())
                                {
                                item.Entry = "GSM";
                                item.Status = gsmLogs.networkNotOk;
                                }
                                NextCycle();
                            }
                        }
                        break;
                    }

                case tStatesGsmController.ChkCpasInNet:
                    {
                        break;
                    }

                case tStatesGsmController.Registering:
                    {
                        break;
                    }

                case tStatesGsmController.ChkCregInNet:
                    {
                        // Without OK, the whole reply becomes the stop event's text and
                        // NetworkOrSim is set to 1. The state is not changed here.
                        if (csdea.GetLine().Contains("OK"))
                            RegResult();
                        else
                        {
                            ans = csdea.GetLine();
                            NetworkOrSim = 1;
                            try
                            {
                                OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.Stop, string.Concat(ans)));
                            }
                            catch (System.Exception e)
                            {
                            }

                            foreach (var item in CNetworkHelper.GetNetworkItems())
                            {
                                if (item.Name == "GSM")
                                {
                                    item.Status = gsmLogs.SimInReadding;
                                }
                            }
                            UpdateLogStatusWithProgress(LogDictionary.Find(DictKeys.NETWORK_GRPRS), new tProgressPercent(tProgressPercent.yy, 0, 99));
                            foreach (var item in CNetworkHelper.GetNetworkItems())
                            {
                                item.Entry = "GSM";
                                item.Status = gsmLogs.networkNotOk;
                            }
                        }

                        break;
                    }




                case tStatesGsmController.SendingGollo:
                    {
                        break;
                    }


                case tStatesGsmController.SendTestSms:
                    {
                        

                        break;
                    }

                case tStatesGsmController.DecodingService:
                    {
                        try
                        {
                            // If ProgressCheck is null, the assignment throws and the empty catch
                            // skips the log update.
                            ProgressCheck.Value = 40;
                            UpdateLogStatusWithProgress(LogDictionary.Find(DictKeys.SERVICE_NAME), ProgressCheck);
                        }
                        catch (System.Exception e)
                        { 
                        }
                        break;
                    }

                case tStatesGsmController.SignalLevel:
                    {
                        break;
                    }

                case tStatesGsmController.SignalNumber:
                    {

                        break;
                    }

                case tStatesGsmController.SendingCmt:
                    {
                        break;
                    }

                case tStatesGsmController.SendingTM:
                    {
                        break;
                    }

                case tStatesGsmController.Split:
                    {
                        break;
                    }

                case tStatesGsmController.SplitDecode:
                    {
                        break;
                    }

                case tStatesGsmController.ReadDb:
                    {
                        
                        break;
                    }

                case tStatesGsmController.ReadBattStato:  // stato di lettura del livello di carica della batteria. 
                    {
                        break;
                    }

                case tStatesGsmController.PutNumberLikeSms:
                    {
                        break;
                    }

                case tStatesGsmController.DecodingRemainingTries:
                    {
                        break;
                    }

                case tStatesGsmController.ReadAlarmBattStat:
                    {
                        break;
                    }

                case tStatesGsmController.WaitForAlarm:
                    {
                        break;
                    }

                case tStatesGsmController.SmsAtCmd:
                    {
                        // Any line without OK counts as a failed send: goCycle is set, the
                        // no-network message is logged, an error event is raised, and NextCycle
                        // restarts at ChkPin.
                        if (csdea.GetLine().Contains("OK"))
                        {
                            SmsResult();
                        }
                        else
                        {
                            ans = csdea.GetLine();
                            if (ans != "OK")
                            {

                                goCycle = true;
                                UpdateLogStatus(LogDictionary.Find(DictKeys.NO_NETWORK));

                                try
                                {
                                    OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnSimpleSms, tGsmConnectProgress.Error, "Errore gsm - sms non inviato"));
                                }
                                catch (System.Exception e)
                                {
                                }

                                NextCycle();
                            }
                        }
                        break;
                    }

                case tStatesGsmController.AtCmdWait:
                    {
                                                             
                        break;
                    }

                case tStatesGsmController.TestSet:
                    {
                        break;
                    }


                case tStatesGsmController.MessageTestReceived:
                {

                    break;
                }

                case tStatesGsmController.WaitForCnmi:
                {
                    break;
                }
                

                case tStatesGsmController.ReadingMessage:
                {
                    break;
                }

                case tStatesGsmController.WaitForAckConfirm:
                {
                    // An OK reply goes to AckResult, and any other reply restarts the cycle
                    // through NextCycle.
                    if (csdea.GetLine().Contains("OK"))
                    {
                        AckResult();
                    }
                    else
                    {
                        NextCycle();
                    }   
                    break;
                }

                 case tStatesGsmController.WaitForExternalEvent:
                    {
                        break;
                    }

            }


        }

        /// <summary>
        /// Handles decoded data events for the states that wait on them. Each branch checks
        /// ModeSelected first, then reads DataAlfanum, DataByteG2S or DataSplitG2S. Branches move
        /// the state, raise progress and error events, and sometimes write follow-up commands
        /// directly to the port.
        /// </summary>
        public void GsmController_InternalDataReceived(object sender, GsmControllerDataEventArgs gcdea)
        {
            switch (state)
            {
                case tStatesGsmController.CatchServName:
                    {
                        // Only text-mode events count, and GOLD is tested before STORIA FAMIGLIA.
                        // GOLD pauses 5 s and STORIA FAMIGLIA 60 s through CyclePause. Any other
                        // name goes to WaitForNextCycle with cycleCount 30, which applies only if
                        // CyclePause is entered later. Each branch turns echo back on with ATE1.
                        if (gcdea.ModeSelected == tModeSelected.ModeText)
                        {
                            strService = gcdea.DataAlfanum;
                            if (strService.Contains("GOLD"))
                            {

                                OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.Stop, "\r\n*GOLD CARD*\r\nserv:" + gcdea.DataAlfanum));
                                UpdateLogStatus(LogDictionary.Find(DictKeys.CARTA_SERVIZIO_ATTIVATA));
                                state = tStatesGsmController.CyclePause;
                                answer = myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout("ATE1", 1000);
                                cycleCount = 5;
                            }
                            else if (strService.Contains("STORIA FAMIGLIA"))
                            {
                                // Up to 15 characters from the third; a 17-character string yields
                                // its characters 2 to 16.
                                OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.Stop, "\r\n*STORIA FAMIGLIA*\r\n serv:\r\n" + gcdea.DataAlfanum.Substring(2, Math.Min(15, gcdea.DataAlfanum.Length - 2))));
                                UpdateLogStatus(LogDictionary.Find(DictKeys.SERVIZIO_STORIA_FAMIGLIA));
                                // The lookup key is DictKeys.ABONATO followed by characters 2 and
                                // 3 of the data, so the data must be at least four characters long
                                // or Substring throws.
                                UpdateLogStatus(LogDictionary.Find(DictKeys.ABONATO + gcdea.DataAlfanum.Substring(2, 2)));
                                state = tStatesGsmController.CyclePause;
                                answer = myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout("ATE1", 1000);
                                cycleCount = 60;
                            }
                            else
                            {
                                strService = gcdea.DataAlfanum;
                                state = tStatesGsmController.WaitForNextCycle;

                                try
                                {
                                    OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.Stop, "nomeserv"));
                                }
                                catch (System.Exception e)
                                {
                                }

                                UpdateLogStatus(LogDictionary.Find(DictKeys.SERVICE_NAME));
                                UpdateLogStatus(LogDictionary.Find(DictKeys.SERVIZIO_ATTIVATO));
                                answer = myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout("ATE1", 1000);

                                cycleCount = 30;

                            }

                        }
                        break;
                    }

                case tStatesGsmController.CatchSignalRead:
                    {
                        // An error-format event reports a weak signal, idles the port, returns to
                        // receive mode 1 and restarts the cycle. A data event logs the signal
                        // strength and continues only when the first byte is above 0; an empty
                        // DataByteG2S throws.
                        if (gcdea.ModeSelected == tModeSelected.ModeErrorFormat)
                        {
                            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnSimpleSms, tGsmConnectProgress.Error, "Errore gsm - Segnale debole"));
                            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.TestDbRefused, tGsmConnectProgress.Stop, "Errore gsm - Segnale debole"));
                            SetIdle();
                            SelectReceiveMessage(1);
                            NextCycle();
                        }
                        else if (gcdea.ModeSelected == tModeSelected.ModeData)
                        {
                            UpdateLogStatus(LogDictionary.Find(DictKeys.FORZA_SEGNALE));
                            if (gcdea.DataByteG2S[0] > 0)
                            {
                                OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.InCourse, ("signal:" + gcdea.DataByteG2S[0])));

                                string strValue = gcdea.DataAlfanum;

                                UpdateLogStatusWithProgress(LogDictionary.Find(DictKeys.SEGNALE_RICEVUTO), new tProgressPercent(tProgressPercent.ss, 0, 100));
                                // The else branch runs only when the state is ReadDb at this
                                // point. It sets both cycle flags and queries at+creg?
                                // synchronously instead of through WriteToDevice.
                                if (state != tStatesGsmController.ReadDb)
                                {
                                    SetMode(tSerialMode.ModeATCmd);
                                    SelectReceiveMessage(1);
                                    WriteToDevice("at+creg?\r", 2000);
                                }
                                else
                                {
                                    goCycle = true;
                                    dbCycle = true;
                                    state = tStatesGsmController.ChkCregInNet;
                                    SetIdle();
                                    answer = myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout("at+creg?", 2000);
                                }

                            }
                        }
                        break;
                    }


                case tStatesGsmController.CatchControlResponse:
                    {
                        // Only data events count. The progress counter is set to 40 before intStat
                        // picks the branch, and intStat values other than 1500, 1510, 1, 3 and 0
                        // do nothing more.
                        if (gcdea.ModeSelected == tModeSelected.ModeData)
                        {
                            dbStr = gcdea.DataAlfanum;
                            dbArr = gcdea.DataByteG2S;
                            byte[] tempArr;
                            byte[] tempArr1;

                            ProgressCheck.Value = 40;  // segnala fase avanzamento
                            UpdateLogStatusWithProgress(LogDictionary.Find(DictKeys.SERVICE_NAME), ProgressCheck);
                            switch (intStat)
                            {
                                case 1500:
                                    {

                                        SelectReceiveMessage(1);
                                        // A first byte of 0 keeps the state, and any other value
                                        // moves to ReadDb.
                                        switch (gcdea.DataByteG2S[0])
                                        {
                                            case 0:
                                                {
                                                    break;
                                                }

                                            default:
                                                {
                                                    state = tStatesGsmController.ReadDb;
                                                    break;
                                                }
                                        }
                                        break;
                                    }

                                case 1510:
                                    {
                                        // A first byte of 0 goes to CatchServName. Any other value
                                        // goes to DecodingService, leaves the port idle in AT
                                        // command mode after a Ctrl-Z, and lets the next
                                        // ProcessStates pass write at*pskil.
                                        switch (gcdea.DataByteG2S[0])
                                        {
                                            case 0:
                                                {
                                                    state = tStatesGsmController.CatchServName;

                                                    break;
                                                }

                                            default:
                                                {
                                                    state = tStatesGsmController.DecodingService;
                                                    SelectReceiveMessage(1);
                                                    SetMode(tSerialMode.ModeATCmd);
                                                    SetIdle();
                                                    WriteSerial(new byte[] { 0x1A }, 1);
                                                    break;
                                                }
                                        }
                                        break;
                                    }

                                case 1:
                                    {
                                        // A first byte of 0 restarts the cycle, and any other
                                        // value sends the test SMS at once.
                                        switch (dbArr[0])
                                        {
                                            case 0:
                                                {
                                                    NextCycle();
                                                    break;
                                                }

                                            default:
                                                {

                                                    // ************* prosegue  sendtestsms
                                                    state = tStatesGsmController.SendTestSms;
                                                    SendTestSms();
                                                    break;
                                                }
                                        }
                                        break;
                                    }

                                case 3:
                                    {
                                        // Only the exact text OK leaves the state as it is.
                                        // Anything else moves to HandlingServCenter, whose pass
                                        // sets the service centre.
                                        switch (dbStr)
                                        {
                                            case "OK":
                                                {
                                                    break;
                                                }

                                            default:
                                                {
                                                    state = tStatesGsmController.HandlingServCenter;

                                                    break;
                                                }
                                        }
                                        break;
                                    }

                                case 0:
                                    {
                                        // Two bytes are picked from dbArr: bytes 2 and 3 when the
                                        // first byte is 60, otherwise bytes 0 and 1. dbArr must
                                        // hold four bytes in the first case and two in the second,
                                        // or the indexing throws.
                                        tempArr = new byte[2];
                                        if (dbArr[0] == 60)
                                        {
                                            tempArr[0] = dbArr[2];
                                            tempArr[1] = dbArr[3];
                                        }
                                        else
                                        {
                                            tempArr[0] = dbArr[0];
                                            tempArr[1] = dbArr[1];
                                        }
                                        os.os.SetKernelMemory(tempArr, 16128, 2);

                                        UpdateLogStatusWithProgress("Grprs Network", new tProgressPercent(tProgressPercent.pp, 0, 90));

                                        TrapMsgFunctionG2Pc(new byte[] { 0xB6, 0x08, 0x39 });
                                        Thread.Sleep(10);
                                        // The two ifs test the same four model numbers with
                                        // opposite results, so exactly one runs. The listed models
                                        // move straight to SignalNumber. Others go through
                                        // SetSyncIdle, wait 20 one-second turns, call
                                        // SetIpr(115200), wait another 5.5 s, and reach
                                        // SignalNumber after a Ctrl-Z, blocking the calling thread
                                        // for about 25.5 s.
                                        if (modelloDispositivo == 100 || modelloDispositivo == 133 || modelloDispositivo == 160 || modelloDispositivo == 200)
                                        {

                                            SelectReceiveMessage(2);
                                            state = tStatesGsmController.SignalNumber;
                                            UpdateLogStatusWithProgress("Cerco numero", new tProgressPercent(tProgressPercent.yy, 0, 98));

                                        }
                                        if (modelloDispositivo != 100 && modelloDispositivo != 133 && modelloDispositivo != 160 && modelloDispositivo != 200)
                                        {

                                            CallFuncIfState(SetSyncIdle, tStatesGsmController.SetSyncIdle);
                                            thID3 = 0;

                                            do
                                            {
                                                System.Threading.Thread.Sleep(1000);
                                                thID3 += 1;

                                            } while (thID3 < 20);
                                            UpdateLogStatusWithProgress("Cerco numero", new tProgressPercent(tProgressPercent.yy, 0, 98));

                                            SetIpr(115200);
                                            System.Threading.Thread.Sleep(5500);

                                            state = tStatesGsmController.SignalNumber;
                                            SelectReceiveMessage(2);
                                            SetMode(tSerialMode.ModeATCmd);
                                            SetIdle();
                                            WriteSerial(new byte[] { 0x1A }, 1);
                                         
                                            UpdateLogStatusWithProgress("Cerco numero", new tProgressPercent(tProgressPercent.yy, 0, 98));
                                        }
                                        break;
                                    }
                            }
                        }
                        break;
                    }

                case tStatesGsmController.SendingGollo:
                    {
                        // An ATCmd event moves to SendingTM and writes Ctrl-Z. Other modes are
                        // ignored.
                        if (gcdea.ModeSelected == tModeSelected.ModeATCmd)
                        {
                            state = tStatesGsmController.SendingTM;
                            WriteSerial(new byte[] { 0x1A }, 1);

                        }
                        break;
                    }

                case tStatesGsmController.SendingTM:
                        {
                    

                             // In text mode, AT+CMGF=1 is written first, and a reply holding ERROR
                             // then replaces SendingCmt with atCmdClear. In AT command mode, only
                             // the > prompt moves on to SendingCmt, and any other reply goes to
                             // atCmdClear.
                             if (gcdea.ModeSelected == tModeSelected.ModeText)
                             {
                              WriteToDevice("AT+CMGF=1\r\n", 2000);
                              state = tStatesGsmController.SendingCmt;
                              if (gcdea.DataAlfanum.Contains("ERROR"))
                              {
                              SelectReceiveMessage(1);
                              state = tStatesGsmController.atCmdClear;
                              }
                             }
                        else if (gcdea.ModeSelected == tModeSelected.ModeATCmd)
                             {
                             if (gcdea.DataAlfanum.Contains(">"))
                             {
                             WriteToDevice("AT+CMGF=1\r\n", 2000);
                             state = tStatesGsmController.SendingCmt;
                             }
                             else
                             {
                             state = tStatesGsmController.atCmdClear;
                             }
                             }
                     
                        break;
                        }
                case tStatesGsmController.SendingTextMode:
                {

                 
                 // Ctrl-Z is written only for ATCmd events, but the ERROR test runs for every mode
                 // and sends the state to atCmdClear.
                 if (gcdea.ModeSelected == tModeSelected.ModeATCmd)
                     {
                     
                     WriteSerial(new byte[] { 0x1A }, 1);
                     SelectReceiveMessage(1);
                     }
                      
                     
                 
                      if (gcdea.DataAlfanum.Contains("ERROR"))
                    {
                    SelectReceiveMessage(1);
                   state = tStatesGsmController.atCmdClear;
                   }
                  break;
                }


                case tStatesGsmController.TestDb:
                    {
                        break;
                    }
                case tStatesGsmController.TestSms:
                    {
                       
                        // Only ModeAlarmDistrModem events count. The exact text TESTDB marks GSM
                        // items with the high alarm and raises TestDbRefused and SetIdle at once;
                        // any other text marks the medium alarm. Both paths then raise the alert
                        // text, TestDbRefused again, idle the port and restart, so TESTDB raises
                        // TestDbRefused twice.
                        if (gcdea.ModeSelected == tModeSelected.ModeAlarmDistrModem)
                        {
                        if (gcdea.DataAlfanum == "TESTDB")
                        {

                        foreach (var item in CNetworkHelper.GetNetworkItems())
                        {
                            if (item.Name == "GSM")
                            {
                                item.Status = gsmLogs.Allarme1Picc;
                            }
                        }

                        UpdateLogStatus(LogDictionary.Find(DictKeys.ALLARME_PICC));
                        UpdateLogStatus(LogDictionary.Find(DictKeys.EMISSIONE_ALLARME));
                        OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.TestDbRefused, tGsmConnectProgress.Stop, ""));
                        SetIdle();
                        }
                        else
                        {
                        foreach (var item in CNetworkHelper.GetNetworkItems())
                        {
                            if (item.Name == "GSM")
                            {
                                item.Status = gsmLogs.Allarme1Medio;
                            }
                        }

                        UpdateLogStatus(LogDictionary.Find(DictKeys.ALLARME_MEDIO));
                        UpdateLogStatus(LogDictionary.Find(DictKeys.EMISSIONE_ALLARME));
                        }
                        
                        OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnSimpleSms, tGsmConnectProgress.Stop, "Bambino in pericolo"));
                        OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.TestDbRefused, tGsmConnectProgress.Stop, ""));
                        SetIdle();
               
                        NextCycle();
                      }

                    break;
                }
                case tStatesGsmController.NewTestDb:
                    {
                        // A data event whose content is not recognised idles the port and switches
                        // the modem to text message format. A data event carries the status
                        // entries.
                        if (gcdea.ModeSelected == tModeSelected.ModeDataReceivedNoReco)
                        {
                            SetIdle();
                            SelectReceiveMessage(1);
                            answer = myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout("AT+CMGF=1", 2000);
                        }
                        else if (gcdea.ModeSelected == tModeSelected.ModeData)
                        {
                            dbStatusRec.ResetAll();
                            // Fields from index 1 on are status entries, and field 0 is kept as
                            // registrationStat below. In each entry, character 1 picks the name (A
                            // or B; other letters are ignored), and characters 2 and 3 become the
                            // state and data bytes. An entry shorter than four characters throws.
                            if (gcdea.DataSplitG2S.Count > 1)
                            {
                                int x;
                                for (x = 1; x < gcdea.DataSplitG2S.Count; ++x)
                                {
                                    string buffStr = (string)gcdea.DataSplitG2S[x];
                                    byte[] buffByteStat = new byte[1];
                                    byte[] buffByteData = new byte[1];
                                    // The characters are cast, not parsed: an entry "xA12" gives
                                    // SignalSource with state (tStatusState)49 and data 50. The
                                    // record is overwritten for each entry, so only the last A or
                                    // B entry survives.
                                    buffByteStat[0] = (byte)buffStr[2];
                                    buffByteData[0] = (byte)buffStr[3];
                                    switch (buffStr[1])
                                    {
                                        case 'A':
                                            {
                                                dbStatusRec.name = tStatusEntry.SignalSource;
                                                dbStatusRec.state = (tStatusState)buffByteStat[0];
                                                dbStatusRec.data = buffByteData[0];
                                                break;
                                            }

                                        case 'B':
                                            {
                                                dbStatusRec.name = tStatusEntry.CarrierTrack;
                                                dbStatusRec.state = (tStatusState)buffByteStat[0];
                                                dbStatusRec.data = buffByteData[0];
                                                break;
                                            }
                                    }
                                    // This call runs once per entry, inside the loop.
                                    SelectReceiveMessage(2);
                                }

                            }
                            try
                            {
                            foreach (var item in CNetworkHelper.GetNetworkItems())
                            {
                                if (item.Name == "GSM")
                                {
                                    item.Status = gsmLogs.ChkCregInNet;
                                }
                            }
                                UpdateLogStatusWithProgress(LogDictionary.Find(DictKeys.NETWORK_GRPRS), new tProgressPercent(tProgressPercent.yy, 0, 99));
                                foreach (var item in CNetworkHelper.GetNetworkItems())
                                {
                                    item.Entry = "GSM";
                                    item.Status = gsmLogs.networkNotOk;
                                }
                            }
                            catch (System.Exception e)
                            { 
                            }

                            // The record is sent out even when no entry matched, in which case it
                            // holds what ResetAll left.
                            OnInternalTransitionGsmController(new GsmControllerDataEventArgs(dbStatusRec));

                            SetIdle();
                            SelectReceiveMessage(1);

                            // intStat, from the last MessageGsmConnectStart, chooses the ending. 0
                            // stops on an error status. 1 and 5 enable registration reports and
                            // wait in StopTestDbFromSms. 2 does the same only for model 12 with id
                            // 35, and otherwise goes to SmsAtCmd with at+cenl?. Any other value
                            // reports the SIM error and waits in AtCmdWait.
                            switch (intStat)
                            {
                                case 0:
                                    {
                                        StopTestDbForErrorStatus();
                                        break;
                                    }

                                case 1:
                                    {
                                        registrationStat = (string)gcdea.DataSplitG2S[0];

                                        OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.InCourse, ""));
                                        WriteToDevice("at+creg=2\r", 2000);
                                        state = tStatesGsmController.StopTestDbFromSms;
                                        break;
                                    }

                                case 2:
                                    {
                                        registrationStat = (string)gcdea.DataSplitG2S[0];

                                        OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.InCourse, ""));

                                        if (modelloDispositivo == 12 && idDispositivo == 35)
                                        {

                                            WriteToDevice("at+creg=2\r", 2000);
                                            state = tStatesGsmController.StopTestDbFromSms;
                                        }

                                        else
                                        {
                                            state = tStatesGsmController.SmsAtCmd;
                                            WriteToDevice("at+cenl?\r", 2000);
                                        }
                                        break;

                                    }
                                case 5:
                                    {
                                        registrationStat = (string)gcdea.DataSplitG2S[0];

                                        OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.InCourse, ""));
                                        WriteToDevice("at+creg=2\r", 2000);
                                        state = tStatesGsmController.StopTestDbFromSms;
                                        break;
                                    }

                                default:
                                    {
                                        try
                                        {
                                            
                                            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnSimpleSms, tGsmConnectProgress.Error, "Errore sim! Codice lot non abilitato"));
                                            OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.TestDbRefused, tGsmConnectProgress.Error, "Errore sim! Codice lot non abilitato"));
                                        }
                                        catch (System.Exception e)
                                        { 
                                        }
                                        state = tStatesGsmController.AtCmdWait; 
                                        break; 
                                    }
                            }
                        }

                        break;
                    }

                case tStatesGsmController.WaitForTestReq:
                    {
                        // TESTDB=NO and TESTDB=OK are matched exactly and TESTDB=CODE as a
                        // substring. Every data event, matched or not, moves to TestingPresence;
                        // only the log line differs.
                        if (gcdea.ModeSelected == tModeSelected.ModeDataReceivedNoReco) { }
                        else if (gcdea.ModeSelected == tModeSelected.ModeData)
                        {

                            if (gcdea.DataAlfanum == "TESTDB=NO")
                            {
                                state = tStatesGsmController.TestingPresence;
                                UpdateLogStatus(LogDictionary.Find(DictKeys.ALLARME_SPENTO));
                            }
                            else if (gcdea.DataAlfanum == "TESTDB=OK")
                            {
                                state = tStatesGsmController.TestingPresence;
                                UpdateLogStatus(LogDictionary.Find(DictKeys.ALLARME_ATTIVATO));
                            }
                            else if (gcdea.DataAlfanum.Contains("TESTDB=CODE"))
                            {
                                state = tStatesGsmController.TestingPresence;
                                UpdateLogStatus(LogDictionary.Find(DictKeys.CODICE_ALARME_ERRATO));
                            }
                            else
                            {
                                state = tStatesGsmController.TestingPresence;
                            }
                        }
                        break;
                    }

                case tStatesGsmController.ReadingMessage:
                    {
                        // Data, alarm and pending-alarm events all show the message, and the
                        // default text is shown when the phone book has no read message. ans takes
                        // the raw data. Whatever the dialog returns, the state becomes
                        // MessageTestReceived, whose next pass shows a dialog again.
                        if (gcdea.ModeSelected == tModeSelected.ModeData || gcdea.ModeSelected == tModeSelected.ModeAlarm || gcdea.ModeSelected == tModeSelected.ModeAlarmPending)
                        {
                            String MessageRead = " Niente";

                            QuestionSetReadAndScratchedMessage SelSMS = PhoneBook.GetQuestionSetReadAndScratchedMessage();       // qui si va a verificare il tipo di evento
                            if (SelSMS != null)                                                                                  // ed estrarre il suo significato.
                            {
                                QuestionSection Messaggio = SelSMS.MyReadMessage;
                                if (Messaggio != null)
                                {
                                    String Descrizione = Messaggio.Denominator; // la descrizione dell'evento.
                                    MessageRead = Messaggio.Message;
                                    UpdateLogStatus("Ultimo SMS ricevuto -->  " + Descrizione);
                                }
                            }
                             
                                OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnSimpleSms, tGsmConnectProgress.InCourse, "Read message"));
                                ans = gcdea.DataAlfanum;

                                SystemSounds.Beep.Play();
                                 System.Threading.Thread.Sleep(50);
                                 SystemSounds.Beep.Play();
                                MySingleChoice ConfirmMsgReceived = new MySingleChoice();
                                DialogResult Conferma = ConfirmMsgReceived.PrimaryUserInformationConfirm("Terminal_Msg", MessageRead);
                                if (Conferma == DialogResult.OK)
                                state = tStatesGsmController.MessageTestReceived;
                                else
                                state = tStatesGsmController.MessageTestReceived;

                            }                       
                        
                        break;
                    }

                case tStatesGsmController.WaitForAckConfirm:
                    {
                        // Tests ans, the last stored reply, rather than this event's data, and
                        // looks only at data events. Any ans other than OK stops with state
                        // NotActive and an alarm error.
                        if (gcdea.ModeSelected == tModeSelected.ModeData)
                        {

                            if (ans == "OK")
                            {

                                AckResult();

                            }
                            else if (ans != "OK")
                            {

                                state = tStatesGsmController.NotActive;
                                OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.TestDbRefused, tGsmConnectProgress.Stop, ""));
                                UpdateLogStatus(LogDictionary.Find(DictKeys.ERRORE_ALLARME));

                            }

                        }
                        break;
                    }

            }


        }
        


        /// <summary>
        /// Which fields are read depends on the transition pending when the data arrives, and this
        /// method reads that transition without resetting it. After the switch, NextCycle runs if
        /// goCycle is true, and then ProcessTransitions acts on the pending transition.
        /// </summary>
        public void FromPinManager_DataReceived(object sender, FromPinManagerDataEventArgs fpmdea)
        {
            // Every message overwrites ans with its field 0. An empty field list makes this index
            // throw before the switch is reached.
            ans = fpmdea.DataSplitP2S[0];


            switch (transition)
            {
                // The PIN the manager sends, for the SIM or to set its lock on or off.
                case tTransitionsGsmController.InsertPIN:
                case tTransitionsGsmController.InsertEnablePIN:
                case tTransitionsGsmController.InsertDisablePIN:
                    {
                        pincode = fpmdea.DataSplitP2S[0];
                        break;
                    }

                // ate0q0 and at+creg? both run synchronously here. Because goCycle is set, the
                // NextCycle after the switch replaces the SmsAtCmd state with ChkPin.
                case tTransitionsGsmController.MessageGsmAtCmdStart:
                    {
                        state = tStatesGsmController.SmsAtCmd;
                        goCycle = true;
                        SetMode(tSerialMode.ModeATCmd);
                        answer = myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout("ate0q0", 2000);
                        answer = myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout("at+creg?", 2000);

                        break;
                    }


                case tTransitionsGsmController.MessageGsmResetStart:
                    {
                        // Reads twelve fields by position, 0 to 11. Fewer fields make an index
                        // throw partway through, after the earlier values have already been
                        // stored.
                        phoneNumber = fpmdea.DataSplitP2S[0];
                        phoneDescription = fpmdea.DataSplitP2S[1];
                        pincode = fpmdea.DataSplitP2S[2];
                        string strsca = fpmdea.DataSplitP2S[3];
                        string strqq = fpmdea.DataSplitP2S[4];
                        string strNumPhone = fpmdea.DataSplitP2S[5];
                        string strSms = fpmdea.DataSplitP2S[6];
                        string strTm = fpmdea.DataSplitP2S[7];
                        string strSendTest = fpmdea.DataSplitP2S[8];
                        // TrueJ sets the flag, FalseJ or an empty field clears it, and any other
                        // text leaves it unchanged. The same rule applies to depotCode below.
                        if (strSendTest == "TrueJ")
                        {
                            sendTestOk = true;
                        }
                        else if (strSendTest == "FalseJ" || strSendTest == "")
                        {
                            sendTestOk = false;
                        }
                        string strDepot = fpmdea.DataSplitP2S[9];
                        if (strDepot == "TrueJ")
                        {
                            depotCode = true;
                        }
                        else if (strDepot == "FalseJ" || strDepot == "")
                        {
                            depotCode = false;
                        }
                        string idHandlingOn = fpmdea.DataSplitP2S[10];
                        string handlDisatt = fpmdea.DataSplitP2S[11];
                        // Both ids are converted only when field 10 is not empty. Field 11 is
                        // converted in that case too, so an empty or non-numeric field 11
                        // alongside a non-empty field 10 throws FormatException.
                        if (idHandlingOn != "")
                        {
                            idDispositivo = Convert.ToInt32(idHandlingOn);
                            modelloDispositivo = Convert.ToInt32(handlDisatt);
                        }
                        foreach (var item in CNetworkHelper.GetNetworkItems())
                        {
                            if (item.Name == "GSM")
                            {
                                item.Status = gsmLogs.passButton;
                            }
                        }
                        UpdateLogStatusWithProgress(LogDictionary.Find(DictKeys.NETWORK_GRPRS), new tProgressPercent(tProgressPercent.yy, 0, 99));
                        foreach (var item in CNetworkHelper.GetNetworkItems())
                        {
                            item.Entry = "GSM";
                            item.Status = gsmLogs.networkNotOk;
                        }
                            // goCycle makes the NextCycle after the switch run; it keeps ChkPin
                            // and clears goCycle again. ate0q0 is sent synchronously before that
                            // happens.
                            goCycle = true;
                            SelectReceiveMessage(1);
                            state = tStatesGsmController.ChkPin;
                           answer = myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout("ate0q0", 2000);
                        break;
                    }

                case tTransitionsGsmController.MessageGsmResetRestart:
                    {
                        // Only sets the state here. ProcessTransitions, run at the end of this
                        // method, raises the progress event for the same transition.
                        state = tStatesGsmController.WaitForNextCycle;
                        break;
                    }
                case tTransitionsGsmController.MessageGsmConnectStart:
                    {
                        goCycle = true;
                        // goCycle is set before the parse, so it stays true if Convert.ToInt32
                        // throws on a non-numeric field.
                        intStat = Convert.ToInt32(fpmdea.DataSplitP2S[0]);
                        UpdateLogStatus(LogDictionary.Find(DictKeys.ELABORAZIONE_RICHIESTA));
                        OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGU, tGsmConnectProgress.InCourse, ""));

                        state = tStatesGsmController.ChkCpasInNet;

                        SetMode(tSerialMode.ModeATCmd);


                        break;
                    }

                case tTransitionsGsmController.MessageGsmAlarmStart:
                    {
                        // Takes characters 7 through 13 of the message text, so text shorter than
                        // 14 characters throws ArgumentOutOfRangeException. goCycle is not set
                        // here, so ChkCpasInNet stays unless goCycle was already true.
                        strService = fpmdea.DataAlfanum.Substring(7, 7);
                        state = tStatesGsmController.ChkCpasInNet;
                        SetMode(tSerialMode.ModeATCmd);

                        break;
                    }
                
            }
            // If goCycle is true at this point, whether set by a branch above or left over from
            // earlier, NextCycle clears it and sets ChkPin, replacing whatever state a branch set.
            if (goCycle) NextCycle();
        
            // The transition that selected a branch above is processed again by
            // ProcessTransitions, which resets it to Null. A transition handled in both
            // switches, such as MessageGsmResetRestart, therefore acts twice: once here and once
            // there.
            ProcessTransitions();
        }
    }
}
