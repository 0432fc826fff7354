using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows.Forms;


namespace belberia
{
	/// <summary>
	/// Null is 0 and so the default transition. WakeUp is 1 here, not the 10 of
	/// tPinManagerMessage.WakeUp.
	/// </summary>
	public enum tTransitionsGsmController
	{
		Null,
		WakeUp,
		Sleep,
		VerifyCPIN,
		GoRegistration,
		InsertPIN,
		AskSPICPreceding,
		AskSPIC,
		OkPIN,
		verifyCLCK,
		InsertEnablePIN,
		InsertDisablePIN,
		BeginCall,
		VerifyAlive,
		CallNumber,
		RecConnect,
		RecNoCarrier,
		RecNoDialtone,
		BeginCloseCall,
		SendEscape,
		DropCall,
		CallEnd,
		JumpToStartCallError,
		JumpToCloseCallError,
		JumpToPINError,
		InsertedBadPIN,
		OkPinEnabled,
		OkPinDisabled,
		InsertedBadDisEnablePIN,
		GoExit,
		JumpToCable,
		RegistrationOK,
		JumpToNetSearching,
		JumpToNetRegistrationError,
		JumpToReady,
		// Transitions of the modem cycle (SMS, alarm and test messages).
		CnmiOn, GsmReady, InitSms, MessageArrivedFromPin, MessageGsmAlarmStart, MessageGsmAtCmdStart,
		MessageGsmAtCmdStop, MessageGsmConnectStart, MessageGsmResetRestart, MessageGsmResetStart,
		MessageGsmResetStop, MessagePinServiceProblem, MessagePlmnStart, RestartCycle, RestartTestDb,
		SetAlarmDIS, SetAlarmENA, SetDisable, SetInsertReq, SetLanlaria_Stat_UndPwr, SetSendGollo,
		SetSms, SetSyncIdle, StopSupportSensEmul, StopTestDbFromAtCmd, StopTestDbFromSms, TestDbStatus,
	}

	/// <summary>
	/// NotActive is 0, so a default-initialised state reads as NotActive. Inserting a state shifts
	/// every later value.
	/// </summary>
	public enum tStatesGsmController
	{
		NotActive,
		IsReady,
		InitCheckPIN,
		WaitAnsCPIN,
		WaitAnsInsertPIN,
		WaitAnsSPICPreceding,
		WaitAnsSPIC,
		WaitAnsCLCK,
		WaitAnsEnablePIN,
		WaitAnsDisablePIN,
		WaitAnsStartATE,
		WaitAnsStartAT,
		WaitAnsCallNumber,
		Connected,
		StopCall,
		WaitAnsEscape,
		WaitAnsATH,
		NoCarrier,
		StartCallError,
		CloseCallError,
		PINError,
		FailurePIN,
		PinEnabled,
		PinDisabled,
		DisEnablePINError,
		Exit,
		CableSerialPort,
		WaitAnsCREG,
		NetRegistered,
		NetSearching,
		NetRegistrationError,
		// States of the modem cycle (SMS, alarm and test messages).
		AtCmdWait, CatchControlResponse, CatchDatabaseReceived, CatchNumberRead, CatchReadDb,
		CatchServName, CatchSignalRead, CatchTestDb, ChkCpasInNet, ChkCregInNet, ChkPin, CyclePause,
		DecodingRemainingTries, DecodingService, GrSenSetup, HandlingServCenter, InitAlarm, IsPinResult,
		MessageTestReceived, NewTestDb, ProcessAlarm, ProcessPin, PutNumberLikeSms, ReadAlarmBattStat,
		ReadBattStato, ReadDb, ReadingMessage, Registering, SendTestSms, SendingCmt, SendingGollo,
		SendingLiveTest, SendingTM, SendingTextMode, SetAlarmSms, SetSyncIdle, SignalLevel, SignalNumber,
		SmsAtCmd, SmsInMidSetup, Split, SplitDecode, StartHangUp, StopTestDbFromSms, TestDb, TestSet,
		TestSms, TestingPresence, WaitForAckConfirm, WaitForAlarm, WaitForCnmi, WaitForExternalEvent,
		WaitForNextCycle, WaitForTestAck, WaitForTestReq, atCmdClear,
	};

	/// <summary>
	/// The controller's other half: the members its cycle calls, the serial helpers that join it
	/// to CommonSerial, and Form1's orders.
	/// </summary>
	public partial class GsmController
	{
		private tProgressPercent ProgressCheck;
		private bool btwait1init;
		private int NetworkOrSim;
		private bool sendTestOk;
		private bool depotCode;
		private int idDispositivo;
		private int modelloDispositivo;
		/// <summary>
		/// Where WriteToDevice hands the modem's answer: 1 to GsmController_DataReceived, 2 as text
		/// to GsmController_InternalDataReceived.
		/// </summary>
		private int receiveMessage = 1;

		private void SelectReceiveMessage(int val)
		{
			receiveMessage = val;
		}

		/// <summary>
		/// Sends cmd (the line end is CommonSerial's) and hands the modem's answer, up to its
		/// result code, to the handler chosen by SelectReceiveMessage; no answer within
		/// valTimeOut ms hands on an empty one.
		/// </summary>
		private void WriteToDevice(string cmd, int valTimeOut)
		{
			ReceiveAnswer(myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout(cmd.TrimEnd('\r', '\n'), valTimeOut));
		}

		private void ReceiveAnswer(string modemAnswer)
		{
			if (modemAnswer == null)
				modemAnswer = "";
			if (receiveMessage == 2)
				GsmController_InternalDataReceived(this, new GsmControllerDataEventArgs(tModeSelected.ModeText, modemAnswer));
			else
				GsmController_DataReceived(this, new CommonSerialDataEventArgs(modemAnswer, tDisplayMode.GsmModemService));
		}

		/// <summary>
		/// The text after prefix on the answer's line that starts with it ("+CREG: 0,1" gives
		/// "0,1"), or "".
		/// </summary>
		private static string AnswerValue(string modemAnswer, string prefix)
		{
			foreach (string line in modemAnswer.Split('\r', '\n'))
				if (line.StartsWith(prefix))
					return line.Substring(prefix.Length).Trim();
			return "";
		}

		/// <summary>
		/// Sets the modem's port rate (AT+IPR) and follows it on the port.
		/// </summary>
		private void SetIpr(int baud)
		{
			myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout("AT+IPR=" + baud, 2000);
			CommonSerial.serialPort.BaudRate = baud;
		}

		private void SetSerialTextMode()
		{
			myCommonSerial.WriteAT_CommandAndGetAnsTimerTimeout("AT+CMGF=1", 2000);
		}

		private void SetPIN()
		{
			state = tStatesGsmController.ProcessPin;
		}

		private void SetPin2()
		{
			state = tStatesGsmController.ChkPin;
		}

		/// <summary>
		/// The PIN query's answer (in ans): SIM PIN sends the PIN, any other goes on to the
		/// network.
		/// </summary>
		private void ChkResult()
		{
			if (ans.Contains("SIM PIN"))
				SetPIN();
			else
				state = tStatesGsmController.ChkCregInNet;
		}

		private void ProPinResult()
		{
			OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.InCourse, ""));
			state = tStatesGsmController.ChkCregInNet;
		}

		private void RegResult()
		{
			OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGR_SXNetwReg, tGsmConnectProgress.Stop, ""));
			state = tStatesGsmController.WaitForNextCycle;
		}

		private void SmsResult()
		{
			OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnSimpleSms, tGsmConnectProgress.Stop, ""));
			state = tStatesGsmController.WaitForCnmi;
		}

		private void AckResult()
		{
			OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnSimpleSms, tGsmConnectProgress.Stop, ans));
			state = tStatesGsmController.WaitForExternalEvent;
		}

		/// <summary>
		/// Starts the test message to phoneNumber; the modem's prompt is awaited in SendingGollo.
		/// </summary>
		private void SendTestSms()
		{
			state = tStatesGsmController.SendingGollo;
			WriteToDevice("AT+CMGS=\"" + phoneNumber + "\"", 5000);
		}

		private void StopTestDbForErrorStatus()
		{
			OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.TestDbRefused, tGsmConnectProgress.Stop, ""));
			state = tStatesGsmController.WaitForNextCycle;
		}

		/// <summary>
		/// Hands a message of the modem to the PC side.
		/// </summary>
		private void TrapMsgFunctionG2Pc(byte[] msg)
		{
			OnGsmControllerData(new GsmConnectDataEventArgs(tGsmConnectData.PlmnGU, tGsmConnectProgress.InCourse, BitConverter.ToString(msg)));
		}

		private void SetSyncIdle()
		{
			transition = tTransitionsGsmController.SetSyncIdle;
			ProcessTransitions();
		}

		/// <summary>
		/// Calls func unless the controller already is in st.
		/// </summary>
		private void CallFuncIfState(Action func, tStatesGsmController st)
		{
			if (state != st)
				func();
		}

		private void UpdateLogStatus(string str)
		{
			Trace.WriteLine("GSM: " + str);
		}

		private void UpdateLogStatusWithProgress(string str, tProgressPercent progress)
		{
			Trace.WriteLine("GSM: " + str + " " + progress.Value + "%");
		}

		/// <summary>
		/// Form1's orders (FromForm1DataGsmController, by display mode) become transitions, acted
		/// on at once. A call's line is its phone book record: number;description.
		/// </summary>
		private bool OrderFromForm1(CommonSerialDataEventArgs csdea)
		{
			switch (csdea.GetDisplayMode())
			{
				case tDisplayMode.GsmControllerWakeUp:
					transition = tTransitionsGsmController.WakeUp;
					break;
				case tDisplayMode.GsmControllerSleep:
					transition = tTransitionsGsmController.Sleep;
					break;
				case tDisplayMode.GsmControllerBeginCall:
					arrStrPhone = csdea.GetLine().Split(arrSeparatoriPhoneBookLine);
					phoneNumber = arrStrPhone[0].Trim();
					phoneDescription = arrStrPhone.Length > 1 ? arrStrPhone[1] : "";
					transition = tTransitionsGsmController.BeginCall;
					break;
				case tDisplayMode.GsmControllerBeginStopCall:
					transition = tTransitionsGsmController.BeginCloseCall;
					break;
				case tDisplayMode.GsmControllerPinManagerRequest:
					SetActivation(tPinManagerActivation.Requested);
					transition = tTransitionsGsmController.VerifyCPIN;
					break;
				case tDisplayMode.GsmControllerJumpToCable:
					transition = tTransitionsGsmController.JumpToCable;
					break;
				default:
					return false;
			}
			ProcessTransitions();
			return true;
		}
	}

	/// <summary>
	/// GsmController to Form1: Message (the call and PIN steps) or, from the modem cycle, Data and
	/// Progress; Text is the number or the modem's text.
	/// </summary>
	public class GsmConnectDataEventArgs : EventArgs
	{
		public tGsmConnectionMessage Message;
		public tGsmConnectData Data;
		public tGsmConnectProgress Progress;
		public string Text;

		public GsmConnectDataEventArgs(tGsmConnectionMessage msg, string str)
		{
			Message = msg;
			Text = str;
		}

		public GsmConnectDataEventArgs(tGsmConnectData data, tGsmConnectProgress progress, string str)
		{
			Data = data;
			Progress = progress;
			Text = str;
		}
	}

	/// <summary>
	/// A modem answer as the cycle reads it: its text, bytes and lines, or a status record.
	/// </summary>
	public class GsmControllerDataEventArgs : EventArgs
	{
		public tModeSelected ModeSelected;
		public string DataAlfanum;
		public byte[] DataByteG2S;
		public ArrayList DataSplitG2S = new ArrayList();
		public tStatusRecord StatusRecord;

		public GsmControllerDataEventArgs(tModeSelected mode, string str)
		{
			ModeSelected = mode;
			DataAlfanum = str;
			DataByteG2S = Encoding.ASCII.GetBytes(str);
			DataSplitG2S.AddRange(str.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
		}

		public GsmControllerDataEventArgs(tStatusRecord rec)
		{
			ModeSelected = tModeSelected.ModeData;
			StatusRecord = rec;
		}
	}

	/// <summary>
	/// GsmController to the PIN manager: what the SIM said; Text holds the tries left.
	/// </summary>
	public class PinManagerDataEventArgs : EventArgs
	{
		public tPinManagerMessage Message;
		public string Text;

		public PinManagerDataEventArgs(tPinManagerMessage msg, string str)
		{
			Message = msg;
			Text = str;
		}
	}

	/// <summary>
	/// The PIN manager to GsmController: its text and the text's ';' fields. The transition to
	/// act on is set in GsmController.transition.
	/// </summary>
	public class FromPinManagerDataEventArgs : EventArgs
	{
		public string DataAlfanum;
		public string[] DataSplitP2S;

		public FromPinManagerDataEventArgs(string str)
		{
			DataAlfanum = str;
			DataSplitP2S = str.Split(';');
		}
	}

	public enum tGsmConnectData
	{
		Unknown,
		PlmnGR_SXNetwReg,
		PlmnSimpleSms,
		TestDbRefused,
		PlmnGU,
	}

	public enum tGsmConnectProgress
	{
		Unknown,
		InCourse,
		Stop,
		Error,
	}

	public enum tGsmAtCmdConnectAns
	{
		Unknown,
		AT_Go,
	}

	public enum tGsmStatusConnectAns
	{
		Unknown,
		DB_StatusRq,
	}

	public enum tModeSelected
	{
		Unknown,
		ModeText,
		ModeErrorFormat,
		ModeData,
		ModeATCmd,
		ModeAlarmDistrModem,
		ModeDataReceivedNoReco,
		ModeAlarm,
		ModeAlarmPending,
	}

	public enum tStatusEntry
	{
		Unknown,
		GsmSignalLevel,
		GsmNetLevel,
		SignalSource,
		CarrierTrack,
	}

	public enum tStatusState
	{
		Unknown,
	}

	/// <summary>
	/// One status entry read from the device: its name, state and data byte.
	/// </summary>
	public class tStatusRecord
	{
		public tStatusEntry name;
		public tStatusState state;
		public byte data;

		public void ResetAll()
		{
			name = tStatusEntry.Unknown;
			state = tStatusState.Unknown;
			data = 0;
		}
	}

	public enum gsmLogs
	{
		Unknown,
		ErrorPin,
		networkNotOk,
		SimInReadding,
		Allarme1Picc,
		Allarme1Medio,
		ChkCregInNet,
		passButton,
	}

	/// <summary>
	/// The program's network links and their last status; GSM is the only one.
	/// </summary>
	public class CNetworkHelper
	{
		public string Name;
		public string Entry;
		public gsmLogs Status;

		private static List<CNetworkHelper> networkItems = new List<CNetworkHelper> { new CNetworkHelper { Name = "GSM", Entry = "GSM" } };

		public static List<CNetworkHelper> GetNetworkItems()
		{
			return networkItems;
		}
	}

	/// <summary>
	/// The log texts: each key is its own text, and Find gives it back.
	/// </summary>
	public static class LogDictionary
	{
		public static string Find(string key)
		{
			return key;
		}
	}

	public static class DictKeys
	{
		public const string PIN_CODE_OK = "PIN code OK";
		public const string PIN_CODE_KO = "PIN code refused";
		public const string NETWORK_GRPRS = "GPRS network";
		public const string SERVICE_NAME = "Service name";
		public const string NO_NETWORK = "No network";
		public const string CARTA_SERVIZIO_ATTIVATA = "Service card activated";
		public const string SERVIZIO_STORIA_FAMIGLIA = "Family history service";
		public const string ABONATO = "Subscriber ";
		public const string SERVIZIO_ATTIVATO = "Service activated";
		public const string FORZA_SEGNALE = "Signal strength";
		public const string SEGNALE_RICEVUTO = "Signal received";
		public const string ALLARME_PICC = "Alarm: small";
		public const string ALLARME_MEDIO = "Alarm: medium";
		public const string EMISSIONE_ALLARME = "Alarm sent";
		public const string ALLARME_SPENTO = "Alarm off";
		public const string ALLARME_ATTIVATO = "Alarm on";
		public const string CODICE_ALARME_ERRATO = "Wrong alarm code";
		public const string ERRORE_ALLARME = "Alarm error";
		public const string ELABORAZIONE_RICHIESTA = "Processing the request";
		public const string LOG_ANTIFURTO_INATTIVO = "Anti-theft off";
		public const string LOG_ANTIFURTO_ATTIVO = "Anti-theft on";
		public const string MESSAGGIO_IN_ATTESA = "Message waiting";
	}

	/// <summary>
	/// A message the user confirms.
	/// </summary>
	public class MySingleChoice
	{
		public DialogResult PrimaryUserInformationConfirm(string title, string text)
		{
			return MessageBox.Show(text, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
		}
	}

	/// <summary>
	/// A progress step: its kind (ss, yy, pp), its start and its value in percent.
	/// </summary>
	public class tProgressPercent
	{
		public const int ss = 0;
		public const int yy = 1;
		public const int pp = 2;
		public int Kind;
		public int Min;
		public int Value;

		public tProgressPercent(int kind, int min, int val)
		{
			Kind = kind;
			Min = min;
			Value = val;
		}
	}
}

namespace os
{
	/// <summary>
	/// The device memory the modem cycle writes its values to.
	/// </summary>
	public static class os
	{
		private static byte[] kernelMemory = new byte[65536];

		public static void SetKernelMemory(byte[] arr, int address, int len)
		{
			Array.Copy(arr, 0, kernelMemory, address, len);
		}
	}
}
