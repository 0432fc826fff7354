using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace belberia
{
	/// <summary>
	/// The link a dump comes over: IRIDIUM the cable (packets one by one), GSM and ISUP a flow.
	/// </summary>
	public enum tDumpCablePlusType
	{
		IRIDIUM,
		GSM,
		ISUP
	}

	/// <summary>
	/// What a FlowProgressDataDumpCable event tells its handler to do.
	/// </summary>
	public enum tStatusDumpCable
	{
		Unknown,
		ProgressUploadOperationData,
		SetUploadOperationIdle,
		GenericMessaggeToBeLogged,
		GenericErrorMsgToBeLogged,
		GenericBadReceptionMsgToBeLogged,
		DeniedMsgToBeLogged,
		ErrorMsgDumpCable,
		StopAndWaitForFlowDumpCableMsgToBeLogged,
		WarningNoInfoOnTestMsgToBeLogged,
		WarningNoIndicationToBeLogged
	}

	public enum tmotorSetBodyType
	{
		NumServoMp
	}

	/// <summary>
	/// The dump folder (null: the program's Dump folder). Dump file names are appended to it, so
	/// it ends with a directory separator.
	/// </summary>
	public static class IoSettings
	{
		public static string PathDump;
	}

	public static class EventUtils
	{
		/// <summary>
		/// A 16-bit address as 4 lowercase hex digits.
		/// </summary>
		public static string string16BitAddress(int address)
		{
			return (address & 0xFFFF).ToString("x4");
		}
	}

	public partial class BlackBoxDumpMachineDue
	{
		/// <summary>
		/// The board's answer lines. To a dump request: the row parameters (REC_PARAMS: and the
		/// dump's length; _GSM / _GSM_RETRANSMISSION for a GSM flow) or a refusal (DENY:,
		/// DENY_LOGICAL:). REC_PARAMS: also closes a session. None is a prefix of another.
		/// </summary>
		private const string DEUE_REC_PARAMS = "REC_PARAMS:";
		private const string DEUE_REC_PARAMS_GSM = "REC_PARAMS_GSM:";
		private const string DEUE_REC_PARAMS_GSM_RETRANSMISSION = "REC_PARAMS_GSM_RETRANSMISSION:";
		private const string DEUE_DENY = "DENY:";
		private const string DEUE_DENY_LOGICAL = "DENY_LOGICAL:";

		/// <summary>
		/// The dump request line: the command and the dump's name.
		/// </summary>
		private const string DUMP_REQUEST = "dump ";

		/// <summary>
		/// The dumps by index; 5 and 8 are no dump of this machine.
		/// </summary>
		private static string[] dumpNames = { "Stato", "LoadCycle", "All", "Cnt", "Motors", null, "Events", "EEprom", null,
			"EEpromBuffer65", "EEpromGSM", "EEpromGSM_Retransmission" };

		private NamesContainer myNamesContainer;
		private SessionContainer myEventSessionContainer;

		/// <summary>
		/// The files a completed dump writes in the dump folder: Dump_&lt;name&gt;.txt and
		/// Dump_&lt;name&gt;.csv.
		/// </summary>
		public bool saveTxt = true;
		public bool saveCsv;

		/// <summary>
		/// The session's .csv: one line a received packet, its bytes as in the .txt, comma-separated.
		/// </summary>
		private StringBuilder csvText = new StringBuilder();

		/// <summary>
		/// A GSM port dumps in a flow, a cable in single packets.
		/// </summary>
		private tDumpCablePlusType DumpType
		{
			get { return IsGsm() ? tDumpCablePlusType.GSM : tDumpCablePlusType.IRIDIUM; }
		}

		/// <summary>
		/// Asks the board for the dump of DMchoice; its answer is read in WaitAllowDeny.
		/// </summary>
		private void RequestDump()
		{
			dbStr = "";
			answer1 = tAnswer1.Unknown;
			answer2 = tAnswer2.Unknown;
			SetMode(tSerialMode.DumpMachine);
			ClearRQ();
			transition = tTransitions.DownloadRequest;
			state = tStates.WaitAllowDeny;
			WriteSerial(DUMP_REQUEST + retrieveName(DMchoice));
		}

		/// <summary>
		/// After a packet on the cable: a rejected one is asked again (DOWNLOAD_DENIED), else the
		/// next one or, at the end of the session, the board's closing line (DOWNLOAD_COMPLETED).
		/// </summary>
		private void AskNextPacket()
		{
			byte[] arr = { DOWNLOAD_COMPLETED };
			if(lastPacket == tPacketState.Rejected)
			{
				arr[0] = DOWNLOAD_DENIED;
				state = tStates.WaitForPacket;
			}
			else if(state == tStates.WaitEndOfSession)
				transition = tTransitions.SessionCompleted;
			ClearRQ();
			int err = WriteAndGetLine(arr, 1);
			if(err != 0)
				myCommonSerial.WarnErrorSend(err);
		}

		/// <summary>
		/// The bytes of a packet of hex pairs (blanks between them are skipped), or null.
		/// </summary>
		private static byte[] HexPacket(string text)
		{
			string hex = text.Replace(" ", "").Replace("\r", "").Replace("\n", "");
			if(hex.Length == 0 || hex.Length % 2 != 0)
				return null;
			byte[] packet = new byte[hex.Length / 2];
			for(int i = 0; i < packet.Length; i++)
				if(!byte.TryParse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out packet[i]))
					return null;
			return packet;
		}

		private static void fprintfMainEvents(string str)
		{
			Debug.WriteLine("Dump: " + str);
		}

		/// <summary>
		/// The dump's name: DumpStato gives "Stato".
		/// </summary>
		private static string retrieveName(tDMChoice choice)
		{
			return choice.ToString().Replace("Dump", "");
		}

		/// <summary>
		/// The dump's index in dumpNames, -1 when it is none.
		/// </summary>
		private static int GetNameIndex(string name)
		{
			return Array.IndexOf(dumpNames, name);
		}

		/// <summary>
		/// The indices of the flow's packets that did not come (null or empty) go to corruptArr.
		/// </summary>
		private void CheckCorrupted(byte[][] arr)
		{
			for(int i = 0; i < arr.Length; i++)
			{
				if(arr[i] != null && arr[i].Length > 0)
					continue;
				Array.Resize(ref corruptArr, corruptArr.Length + 1);
				corruptArr[corruptArr.Length - 1] = i;
			}
		}
	}
}
