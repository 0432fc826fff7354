/*
 * Drives a dump download from a remote board over a serial line as a state machine.
 * DownloadRequest resets the buffers, sets state to Idle with goWAD raised and calls RequestDump.
 * Cycle must then be called repeatedly: each call runs one step for the current state and sends
 * single-byte control codes through the bound serial delegates. CommonSerialDataReceived is
 * subscribed to the serial object in the constructor. It collects incoming text into ansStr and
 * dbStr and moves state, transition and the answer fields, which Cycle reads on its next pass.
 * Progress, errors and completion are reported through FlowProgressDataDumpCable, and a completed
 * session can be written out as text and csv files in the dump folder.
 */
using System;
using System.Data.Sql;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.IO.Ports;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;

namespace belberia
{
	public partial class BlackBoxDumpMachineDue
	{
		/// <summary>
		/// Serial object that supplies every bound delegate below; its CommonSerialDataDumpMachine
		/// event feeds CommonSerialDataReceived.
		/// </summary>
		CommonSerial myCommonSerial;

		/// <summary>
		/// These delegates are static and each constructor call rebinds them, so every instance
		/// calls through the serial object of the instance constructed last.
		/// </summary>
		public static InitStreamReTransDelegate InitStreamReTrans;
		public static InitStreamDelegate InitStream;
		public static ClearRQDelegate ClearRQ;
		public static WriteDelegate WriteSerial;
		public static SetStatusReceiveDelegate SetStatusRec;
		public static GetBoolDelegate TimedOut;
		public static SetIntDelegate TimeOutReset;
		public static DoSomethingDelegate TimeOutStop;
		public static ResetRxBufferDelegate ResetRxBuffer;
		public static WriteBinaryResultDelegate WriteAndGetLine;
		/// <summary>
		/// Unlike most delegates here, WriteAndGetLineTimeout and IsGsm are per instance; IsGsm is
		/// consulted only in the IRIDIUM DumpEEprom branch of ProcessedPacket.
		/// </summary>
		WriteAndGetLineTimeoutDelegate WriteAndGetLineTimeout;
		GetBoolDelegate IsGsm;
		public static SetModeDelegate SetMode;
		public static WriteAndGetBytesPacketDelegate WriteAndGetBytesPacket;
		public static WriteAndGetBytesFlowDelegate WriteAndGetBytesFlow;
		public static WriteAndGetPacketsResultDelegate WriteAndGetResult;
		private static tStatusSerialResult resultStatus;

		private static IsFlexDelegate IsFlex;
		private static SetBodyDelegate SetBody;
		private static SetBodyDownloadedDelegate SetBodyDownloaded;
		private static GetNamesTableDelegate GetFileName;

		/// <summary>
		/// Raised only through OnFlowProgressDataDumpCable; each raise carries the choice, a status
		/// code, a message and the current state and transition cast to int.
		/// </summary>
		public event FlowProgressDataEventHandler FlowProgressDataDumpCable;	// evento pubblico.

		private FlowProgressDataEventHandler no;
		public FlowProgressDataEventArgs flowProgressDataEventArgs;

		public enum tDMChoice
		{
			/// <summary>
			/// SaveChoice rewrites DMchoice from the name index of the requested choice, so None
			/// and DumpM92 never survive a request; unmatched indexes become DumpAll.
			/// </summary>
			None = 0,
			DumpStato = 1,
			DumpLoadCycle = 2,
			DumpAll = 3,
			DumpCnt = 4,
			DumpMotors = 5,
			DumpEvents = 6,
			DumpEEprom = 7,
			DumpEEpromBuffer65 = 8,
			DumpEEpromGSM = 9,
			DumpEEpromGSM_Retransmission = 10,
			DumpM92 = 11
		}

		// incrementare il numero delle transizioni
		// ad ogni modifica
		private enum tTransitions
		{
			/// <summary>
			/// Stored in the static field transition, which Cycle and CommonSerialDataReceived both
			/// write; the handler checks it to decide whether an incoming line is parsed or sends
			/// the machine to TimeOutState.
			/// </summary>
			Null = 0,
			DownloadRequest = 1,
			DownloadDenied = 2,
			DownloadAllowed = 3,
			StartSessionReady = 4,
			PacketReceived = 5,
			PacketRepeatRequest = 6,
			PacketReceiveOk = 7,
			LastPacketProcessed = 8,
			SessionCompleted = 9,
			ItemOnSerial1 = 10,
			ItemOnSerial2 = 11,
			JumpToTimeOutState = 12,
			JumpToErrorState = 13,
			BadSessionCompleted = 14,
			FlowStartSessionReady = 15,
			FlowSynchCompleted = 16,
			FlowCompleted = 17,
			RetransmissionRequired = 18,
			RetransmitRequest = 19,
			RetransmittedReceived = 20,
			FlowDownloadAllowed = 21
		}
		private static tTransitions transition;

		// incrementare il numero degli stati
		// ad ogni modifica
		private enum tStates
		{
			/// <summary>
			/// Stop is not final: the next Cycle pass turns it into Idle.
			/// </summary>
			Stop = 0,
			Idle = 1,
			WaitAllowDeny = 2,
			SessionStart = 3,
			WaitForPacket = 4,
			ProcessedPacket = 5,
			WaitEndOfSession = 6,
			AnswerArrived1 = 7,
			AnswerArrived2 = 8,
			TimeOutState = 9,		// Stato dedicato per la gestione time out.
			ErrorState = 10,		// Gli errori tornano direttamente in Idle, nell'ultima transizione
			FlowSessionStart = 11,
			FlowWaitForSession = 12,
			FlowIntegrityCheck = 13,
			FlowSessionEnd = 14,
			PrepareRetransmission = 15,
			WaitForRetransmittedPacket = 16
		}
		/// <summary>
		/// Shared by Cycle, CommonSerialDataReceived and the static FlowResultCompleted, so a state
		/// set by one takes effect at the next pass of the others.
		/// </summary>
		private static tStates state;

		private enum tAnswer1
		{
			/// <summary>
			/// Set by ProcessAnswer1 and consumed by the WaitAllowDeny case of Cycle, which resets
			/// it to Unknown once acted on; Unknown means keep waiting.
			/// </summary>
			Unknown = 0,
			Denied = 1, 
			Ready = 2,
			ReadyGSM = 3,
			ReadyGSM_RT = 4,
			BadReception = 5
		}
		private static tAnswer1 answer1;
		
		private enum tAnswer2
		{
			/// <summary>
			/// Completed is set either by ProcessAnswer2 or by the FlowWaitForSession handler
			/// branch; every consumer puts it back to Unknown.
			/// </summary>
			Unknown = 0,
			Completed = 1
		}
		private static tAnswer2 answer2;

		private enum tCkTest
		{
			Unknown = 0,
			Passed = 1,
			Failed = 2
		}
		private static tCkTest ckTestPacket;

		private enum tPacketState
		{
			/// <summary>
			/// ProcessPacket sets Rejected for a packet whose text is not hex; ProcessedPacket then
			/// answers DOWNLOAD_DENIED in the GSM and ISUP paths so the board repeats it.
			/// </summary>
			Unknown = 0,
			SafelyArrived = 1,
			Rejected = 2
		}
		private static tPacketState lastPacket;
	
		public	tDMChoice					DMchoice;
			
		/// <summary>
		/// goWAD gates AnswerArrived1/AnswerArrived2: only with goWAD true do they move to
		/// WaitAllowDeny.
		/// </summary>
		private static bool goWAD;
		private static bool goWFP;
		private static bool goWES;
		/// <summary>
		/// Checked in the GSM branch of FlowSessionStart: false makes that branch send
		/// DOWNLOAD_DENIED and go to TimeOutState.
		/// </summary>
		private static bool flowIsAvailable = false;
		private static bool retransPacketIsAvailable = false;
		private static bool serialReceiving = false;

		/// <summary>
		/// Busy-wait counter: the loops in Cycle decrement it to zero with Thread.Sleep(0), so a
		/// value left by WaitForPacket is spent by the next loop that runs.
		/// </summary>
		private int timeConsumer;


		DumpDataContainer myDDC;
		private BinaryWriter			bw;
        /// <summary>
        /// Sized to sizeEEpromExt (262144 bytes); ProcessPacket copies each packet into it at
        /// physicalPointer, clipped to the space left.
        /// </summary>
        private byte[]	workBuffer;
        private byte[]	nullBuffer;
        /// <summary>
        /// Holds the raw bytes of the current session; ProcessPacket appends to it, FillMemStream
        /// and the request paths replace it, and the two Save methods read it.
        /// </summary>
        private static MemoryStream		memStream;
		private static int	sizeEEpromExt = 262144;

		private static int					size_byteRxBuffer = 256;
		private int							numBytesReceived;
		/// <summary>
		/// Besides counting, packetCount carries the receive status as a tStatusReceive value, or
		/// -1 after a null chunk or a handler exception.
		/// </summary>
		private int							packetCount;
		private int							packetNumToBeSent;
		private int							packetLenght;
		private int							packetParityBytes;
		private int							packetIndexLen;
		private static float				progressCount;
		private int							logicalPointer;			// tiene il conto della dimensione del pack appena ricevuto
		private int							physicalPointer;		// tiene il conto della dimensione di tutti i pack caricati in main

		/// <summary>
		/// Length passed with the 11-byte parameter block written in FlowSessionStart; it matches
		/// that array's length.
		/// </summary>
		private static int					TxParameterLen = 11;

		private int	byteFlowCount;
		private int bytesToBeSent;

		/// <summary>
		/// Single control bytes written one at a time through WriteAndGetLine; the constructor
		/// assigns them again with the same values.
		/// </summary>
		private static byte DOWNLOAD_DENIED = 68;
		private static byte DOWNLOAD_READY = 82;
		private static byte DOWNLOAD_COMPLETED = 67;
		private static byte DOWNLOAD_BEGIN = 49;
		private static byte DOWNLOAD_READY_GSM = 71;
		private static byte DOWNLOAD_READY_GSM_RETRANSMISSION = 84;

		private static string pathDump;
		private static string pathTable;
		
		/// <summary>
		/// Set true when WaitEndOfSession sees Completed; the GSM and ISUP end-of-dump checks in
		/// ProcessedPacket also require it to be false.
		/// </summary>
		private bool dumpWellDone;
		
		private string ansStr;
		private string dbStr;

		/// <summary>
		/// Per instance, while realLastDROK is static; WellDone copies a true realLastDROK into it.
		/// </summary>
		private bool gsmVirtualDROK;
		private static bool realLastDROK = false;
		private static bool flowSessionExitOk = false;

		private static int recPackCount = 0;
		private static int recTotalCount = 0;
		private static int cycleCount = 0;
		/// <summary>
		/// Counts Cycle passes through SessionStart and FlowSessionEnd; once past 60 the state
		/// becomes TimeOutState and it returns to zero.
		/// </summary>
		private static int WaitFlowCount = 0;

		/// <summary>
		/// Taken from myNamesContainer.myArrArr; null means there is no session data, which
		/// FlowSessionStart and FlowIntegrityCheck handle as an error.
		/// </summary>
		private static byte[][] myArrArr;
		private byte[] tmpArr;
		/// <summary>
		/// Filled by CheckCorrupted; its length becomes retrievedCorrupted, the number of
		/// retransmission requests still to send.
		/// </summary>
		private int[] corruptArr;
		private static int retrievedCorrupted;
		private byte[][] debugArrArr;

		/// <summary>
		/// Because most fields are static, construction also resets the shared state, flags and
		/// counters seen by any other instance.
		/// </summary>
		public BlackBoxDumpMachineDue(	CommonSerial refSerial, 
										SessionContainer refSessionContainer,
										NamesContainer refNC)
		{
			myDDC = new DumpDataContainer();

			myCommonSerial		= refSerial;
			myEventSessionContainer = refSessionContainer;
            myNamesContainer	= refNC;

			WriteSerial =				myCommonSerial.Write;
			ResetRxBuffer =				myCommonSerial.ResetRxBuffer;

			InitStreamReTrans =			myCommonSerial.InitStreamReTrans;
			InitStream =				myCommonSerial.InitStream;
			ClearRQ =					myCommonSerial.ClearRQ;
			SetStatusRec =				myCommonSerial.SetStatusReceive;
			WriteAndGetLine =			myCommonSerial.WriteBinaryResult;
			WriteAndGetLineTimeout =	myCommonSerial.WriteAndGetLineTimer;

			SetMode = refSerial.SetMode;
			WriteAndGetBytesPacket = myCommonSerial.WriteAndGetBytesPacketTimer;
			WriteAndGetResult = myCommonSerial.WriteAndGetPacketsResultTimer;
			WriteAndGetBytesFlow = myCommonSerial.WriteAndGetBytesFlowTimer;
			// From here on, data arriving on the serial object reaches this instance through
			// CommonSerialDataReceived.
			myCommonSerial.CommonSerialDataDumpMachine += 
				new CommonSerialDataDumpMachineEventHandler(this.CommonSerialDataReceived);

			IsGsm = myCommonSerial.IsGSM;

			TimedOut = myCommonSerial.TimedOutTimer;
			TimeOutReset = myCommonSerial.TimeOutResetTimer;
			TimeOutStop = myCommonSerial.TimeOutResetTimerStop;

			transition		= tTransitions.Null;
			resultStatus	= tStatusSerialResult.Unknown;

			DOWNLOAD_DENIED	= 68;	// DOWNLOAD DENIED
			DOWNLOAD_READY	= 82;	// DOWNLOAD READY
			DOWNLOAD_COMPLETED	= 67;	// DOWNLOAD COMPLETED
			DOWNLOAD_BEGIN		= 49;	// DOWNLOAD BEGIN
			DOWNLOAD_READY_GSM	= 71;	// DOWNLOAD READY_GSM
			DOWNLOAD_READY_GSM_RETRANSMISSION	= 84;	// DOWNLOAD READY_GSM_RETRANSMISSION

			lastPacket	= tPacketState.Unknown;
			ckTestPacket	= tCkTest.Unknown;

			sizeEEpromExt		= 262144;
			size_byteRxBuffer	= 256;
			TxParameterLen		= 11;

			goWAD	= false;
			goWFP	= false;
			goWES	= false;
	
			flowIsAvailable	= false;
			retransPacketIsAvailable = false;

			recPackCount = 0;
			recTotalCount = 0;
			cycleCount = 0;
			WaitFlowCount = 0;
			flowSessionExitOk = false;
			realLastDROK	= false;

			// Built from the startup folder, so it ends with a separator and file names can be
			// appended directly.
			pathTable = Application.StartupPath + "\\Resources\\";

			workBuffer = new byte[sizeEEpromExt];
			nullBuffer = new byte[256];

			packetCount			= 0;
			physicalPointer		= 0;
			bw					= null;
			// A fresh empty stream, so the first session starts from zero bytes.
			memStream			= new MemoryStream();
		}

		/// <summary>
		/// Unlike Cancel, Stop sends nothing to the board; the next Cycle pass moves to Idle and
		/// clears goWAD and goWFP.
		/// </summary>
		public void Stop()
		{
			state = tStates.Stop;
		}

		/// <summary>
		/// With no subscriber the null check skips the raise and the notification is dropped.
		/// </summary>
		protected virtual void OnFlowProgressDataDumpCable(FlowProgressDataEventArgs fpdEA)
		{
			if(FlowProgressDataDumpCable != null) 
				FlowProgressDataDumpCable(this, fpdEA);		// define the FlowProgressDataEventArgs fields in the calling functions.
		}

		/// <summary>
		/// Returns true on every call, whatever the state.
		/// </summary>
		public bool IsActiveBool()
		{
			return true;
		}

		/// <summary>
		/// Classifies ansStr by prefix; the checks run in order and the first match wins. Text
		/// matching none becomes BadReception, which WaitAllowDeny reports before returning to
		/// Idle. A null ansStr throws, and the caller's catch only logs it.
		/// </summary>
		public void ProcessAnswer1()
		{
			if(ansStr.ToString().StartsWith(DEUE_REC_PARAMS))
				answer1 = tAnswer1.Ready;
			else if(ansStr.ToString().StartsWith(DEUE_REC_PARAMS_GSM)) 
				answer1 = tAnswer1.ReadyGSM;
			else if(ansStr.ToString().StartsWith(DEUE_REC_PARAMS_GSM_RETRANSMISSION)) 
				answer1 = tAnswer1.ReadyGSM_RT;
			else if((ansStr.ToString().StartsWith(DEUE_DENY))|| 
					(ansStr.ToString().StartsWith(DEUE_DENY_LOGICAL))) 
				answer1 = tAnswer1.Denied;
			else
				answer1	= tAnswer1.BadReception;
			return;
		}

		/// <summary>
		/// Only a DEUE_REC_PARAMS prefix changes answer2; any other line leaves it as it was, so
		/// WaitEndOfSession keeps waiting.
		/// </summary>
		public void ProcessAnswer2()
		{
			if(ansStr.ToString().StartsWith(DEUE_REC_PARAMS))
				answer2 = tAnswer2.Completed;

			return;
		}

		/// <summary>
		/// The packet gathered in dbStr (hex pairs ended by a zero character) goes to memStream
		/// and workBuffer, and physicalPointer moves past it. A packet that is no hex is Rejected
		/// and kept out.
		/// </summary>
		public void ProcessPacket()
		{
			// The trailing zero characters that end a packet are trimmed before hex conversion,
			// and a null dbStr counts as empty.
			byte[] packet = HexPacket((dbStr ?? "").TrimEnd('\0'));
			// dbStr is cleared before the check, so a rejected packet's text is not prefixed to
			// the next one.
			dbStr = "";
			if(packet == null)
			{
				lastPacket = tPacketState.Rejected;
				return;
			}
			memStream.Write(packet, 0, packet.Length);
			csvText.AppendLine(string.Join(",", Array.ConvertAll(packet, b => b.ToString("x2"))));
			// The copy is clipped to what remains, but the pointers still advance by the full
			// length: at physicalPointer 262000 a 256-byte packet copies 144 bytes and
			// physicalPointer becomes 262256.
			Array.Copy(packet, 0, workBuffer, physicalPointer, Math.Min(packet.Length, workBuffer.Length - physicalPointer));
			// Length of this packet only, while physicalPointer and numBytesReceived accumulate
			// over the session.
			logicalPointer = packet.Length;
			physicalPointer += packet.Length;
			numBytesReceived += packet.Length;
			lastPacket = tPacketState.SafelyArrived;
			// WaitForPacket uses LastPacketProcessed to send the GSM and ISUP EEprom-GSM choices
			// back to SessionStart.
			transition = tTransitions.LastPacketProcessed;
			return;
		}

		/// <summary>
		/// Writes each byte as two hex digits and a space, breaking the line after every 16th byte;
		/// 20 bytes give one line of 16 and a second of 4 with no final line break.
		/// </summary>
		public void SaveRawStream(string filename)
		{
			int lenfile = (int)memStream.Length;
			StreamWriter SW;
			SW=File.CreateText(filename);
			for(int j=0;j<lenfile;j++)
			{
				SW.Write(memStream.ToArray()[j].ToString("x2") + " ");
				if(j%16 == 15)
					SW.WriteLine("");
			}
			SW.Close();
		}

		/// <summary>
		/// Writes full 16-byte rows, each prefixed with its address text written twice, then a
		/// shorter last row: 40 bytes give rows at 0 and 16 and an 8-byte row at 32. That last row
		/// gets no line break, because j never reaches 15 there.
		/// </summary>
		public void SaveRawEEpromStream(string filename)
		{
			StreamWriter			SW;
			int						block, index, j, lenfile;
			string					rowStr, addrStr;
			
			SW = File.CreateText(filename);

			lenfile = (int)memStream.Length;

			for(block = 0; block < lenfile/16; block++)
			{
				// Address index
				index	= block * 16;
				addrStr = EventUtils.string16BitAddress(index);
				SW.Write(addrStr + ": " + addrStr + "  ");

				rowStr = "";
				for(j=0;j<16;j++)
				{
					rowStr += memStream.ToArray()[index + j].ToString("x2") + " ";

					// Inside a 16-step loop this is true only at j == 15, so each row is written
					// once, when complete.
					if(j%16 == 15)
						SW.WriteLine(rowStr);
				}
			}
			if(lenfile%16 > 0)
			{
				index = (lenfile/16) * 16;
				addrStr = EventUtils.string16BitAddress(index);
				SW.Write(addrStr + ": " + addrStr + "  ");

				for(j = 0; j < lenfile%16; j++)
				{
					SW.Write(memStream.ToArray()[index + j].ToString("x2") + " ");
					
					if(j%16 == 15)
						SW.WriteLine("");
				}
			}
			SW.Close();
		}

		// fill memStream with rawData part of the dump Requested.
		// ---------------------------------------------
		private void FillMemStream()
		{
			int	index;

			index = (int)GetNameIndex(retrieveName(DMchoice));

			if(index == -1)
				return;
			if(myNamesContainer.myArr[index] == null)
				return;
			if(myNamesContainer.myArr[index].Length == 0)
				return;

			// MemoryStream(byte[]) wraps the array without copying, so bytes written through
			// memStream go into that slot.
			memStream = new MemoryStream(myNamesContainer.myArr[index]);
		
			return;
		}
		// ---------------------------------------------

		public void DownloadRequest(tDMChoice choice)
		{
			// Counters and a fresh memStream are set before state becomes Idle, so the next
			// session starts from zero.
			DMchoice = choice;
			// SaveChoice clears the success flags and may replace DMchoice, so the choice used
			// from here on can differ from the argument.
			SaveChoice();

			packetCount			= 0;
			physicalPointer		= 0;
			bw					= null;
			memStream			= new MemoryStream();
			csvText				= new System.Text.StringBuilder();

			// The dump folder is read at each request, so a folder chosen meanwhile is used at
			// once. Dump file names are appended straight onto pathDump, so a configured PathDump
			// must end with a directory separator.
			if(IoSettings.PathDump == null)
				pathDump = Application.StartupPath + "\\Dump\\";
			else
				pathDump = IoSettings.PathDump;
			if(!Directory.Exists(pathDump))
				Directory.CreateDirectory(pathDump);

			// State and goWAD are set before RequestDump runs.
			state			= tStates.Idle;
			goWAD			= true;
			RequestDump();
			return;
		}

		/// <summary>
		/// One step per call: each case acts on the current state and picks the next, while
		/// CommonSerialDataReceived can change state between calls. err holds WriteAndGetLine's
		/// return; where it is checked, non-zero goes to WarnErrorSend.
		/// </summary>
		public void Cycle()
		{
			int err = 0;
			// Local one-byte buffer for single control codes; it hides the tmpArr field.
			byte[] tmpArr = {0};
			ulong tempLong;

			switch(state)
			{
				case tStates.Stop:
					state = tStates.Idle;
					goWAD = false;
					goWFP = false;
					break;

				case tStates.Idle:
					break;

				// Most failures route here; it reports the error, then returns to Idle with the
				// wait flags cleared.
				case tStates.TimeOutState:
					fprintfMainEvents("TimeOutState");
					OnFlowProgressDataDumpCable
							(new FlowProgressDataEventArgs
							(DMchoice, tStatusDumpCable.GenericErrorMsgToBeLogged, myNamesContainer.myArr,
								"Communication error with Plus", 0, 0, 0, (int)state, (int)transition));
					state = tStates.Idle;
					goWAD = false;
					goWFP = false;
					break;

				case tStates.ErrorState:
					fprintfMainEvents("ErrorState");
					OnFlowProgressDataDumpCable
							(new FlowProgressDataEventArgs
							(DMchoice, tStatusDumpCable.GenericErrorMsgToBeLogged, myNamesContainer.myArr,
								"Generic error with Plus communication", 0, 0, 0, (int)state, (int)transition));
					state = tStates.Idle;
					goWAD = false;
					goWFP = false;
					break;

				case tStates.WaitAllowDeny:
					switch(answer1)
					{
						case tAnswer1.Unknown:
							break;

						case tAnswer1.ReadyGSM:
						case tAnswer1.ReadyGSM_RT:
						case tAnswer1.Ready:								
							transition = tTransitions.DownloadAllowed;					
							state = tStates.SessionStart;	
							// The answer is kept before answer1 is reset, because the GSM branch
							// chooses the byte to send from it.
							tAnswer1 arrivedAnswer = answer1;
							answer1	= tAnswer1.Unknown;
							// IRIDIUM always replies DOWNLOAD_READY. GSM replies
							// DOWNLOAD_READY_GSM only to ReadyGSM and DOWNLOAD_READY to Ready and
							// ReadyGSM_RT. Other types send nothing but still move to
							// SessionStart.
							switch(DumpType)
							{
								case tDumpCablePlusType.IRIDIUM:
									fprintfMainEvents("Sending Ready to indirect download (SessionStart)");
									tmpArr[0] = DOWNLOAD_READY;
									err = WriteAndGetLine(tmpArr, 1);
									break;

								case tDumpCablePlusType.GSM:
									if(arrivedAnswer == tAnswer1.ReadyGSM)
									{
										fprintfMainEvents("Sending GSM Ready to indirect download (SessionStart)");
										tmpArr[0] = DOWNLOAD_READY_GSM;
										ClearRQ();
										err = WriteAndGetLine(tmpArr, 1);
									}
									else
									{
										fprintfMainEvents("Sending Ready to indirect download (SessionStart)");
										tmpArr[0] = DOWNLOAD_READY;
										ClearRQ();
										err = WriteAndGetLine(tmpArr, 1);
									}
									break;

								default:
									break;

							}
							break;

						case tAnswer1.Denied:
							transition = tTransitions.DownloadDenied;
							state = tStates.Idle;
							answer1	= tAnswer1.Unknown;
							fprintfMainEvents("Download denied for: " + DMchoice.ToString());
							OnFlowProgressDataDumpCable
							(new FlowProgressDataEventArgs
							(DMchoice, tStatusDumpCable.DeniedMsgToBeLogged, myNamesContainer.myArr,
								"Dump denied for: " + DMchoice.ToString() + "   ...on rowParms:   " + ansStr, 0, 0, 0, (int)state, (int)transition));
							break;

						case tAnswer1.BadReception:
							transition = tTransitions.DownloadDenied;
							state = tStates.Idle;
							answer1 = tAnswer1.Unknown;
							fprintfMainEvents("Bad reception of the row parameters for rquested dump: " + DMchoice.ToString());
							OnFlowProgressDataDumpCable
							(new FlowProgressDataEventArgs
							(DMchoice, tStatusDumpCable.GenericBadReceptionMsgToBeLogged, myNamesContainer.myArr,
								"Bad Reception of the row parameters for rquested dump: " + DMchoice.ToString() + "   ...on rowParms:   " + ansStr, 0, 0, 0, (int)state, (int)transition));
							break;

						default:
							transition = tTransitions.DownloadDenied;
							fprintfMainEvents("WaitAllowDeny Default: " + answer1.ToString());
							state	= tStates.TimeOutState;
							break;
					}
					break;

				// Clears the wait flags on every pass, then waits for answer2 to become Completed.
				case tStates.WaitEndOfSession:
					goWAD	= false;
					goWFP	= false;
					switch(answer2)
					{
						case tAnswer2.Unknown:
							break;

						case tAnswer2.Completed:
							transition = tTransitions.SessionCompleted;
							state = tStates.Idle;

							answer2 = tAnswer2.Unknown;

							// The file name is Dump_ followed by the name of the choice, for
							// example Dump_<name>.txt in the dump folder; the .csv beside it.
							if(saveTxt)
							{
								// A null pathDump falls back to the Dump folder under the startup
								// path.
								if(pathDump == null)
									SaveRawStream(Application.StartupPath 
										+ "\\Dump\\Dump_" + retrieveName(DMchoice) + ".txt");
								else
									SaveRawStream(pathDump	+ "Dump_" 
										+ retrieveName(DMchoice) + ".txt");
							}
							if(saveCsv)
								File.WriteAllText(pathDump + "Dump_" + retrieveName(DMchoice) + ".csv", csvText.ToString());
							// Both flags mark success; WellDone reports it until the next request
							// clears them.
							dumpWellDone = true;
							realLastDROK = true;

							OnFlowProgressDataDumpCable
							(new FlowProgressDataEventArgs
							(DMchoice, tStatusDumpCable.SetUploadOperationIdle, null,
							"SSM Dump: " + DMchoice.ToString() + "  completed with success", 0, 0, 0, (int)state, (int)transition));
							break;

						default:
							fprintfMainEvents("Unknown error while closing session.");
							state = tStates.TimeOutState;
							dumpWellDone = false;
							break;
					}
					break;

				// Each pass counts toward the limit; a type that neither branch handles stays
				// here, and on the 61st counted pass it times out.
				case tStates.SessionStart:
					WaitFlowCount++;
					if(WaitFlowCount > 60)
					{
						state = tStates.TimeOutState;
						WaitFlowCount = 0;		
						break;
					}
					// Counters restart on every pass, so the session begins from byte zero
					// whatever the earlier state.
					packetCount = 0;
					physicalPointer	= 0;
					numBytesReceived = 0;
					switch(DumpType)
					{
						case tDumpCablePlusType.IRIDIUM:
							state	= tStates.WaitForPacket;
							// The board sends the first packet on DOWNLOAD_BEGIN.
							tmpArr[0] = DOWNLOAD_BEGIN;
							ClearRQ();
							err = WriteAndGetLine(tmpArr, 1);
							OnFlowProgressDataDumpCable
							(new FlowProgressDataEventArgs
							(DMchoice, tStatusDumpCable.ProgressUploadOperationData, myNamesContainer.myArr,
							"SS2000 data upload begins", (int)tmotorSetBodyType.NumServoMp + 2, 
							0, 0, (int)state, (int)transition));
							break;

						case tDumpCablePlusType.GSM:
							// For GSM the handler later moves FlowWaitForSession back to
							// SessionStart when the board answers with DEUE_REC_PARAMS.
							state	= tStates.FlowWaitForSession;
							goWAD = false;
							fprintfMainEvents("GSM flow session started");
							transition = tTransitions.FlowStartSessionReady;
							tmpArr[0] = DOWNLOAD_READY;
							ClearRQ();
							int Ret = WriteAndGetLine(tmpArr, 1);
							OnFlowProgressDataDumpCable
							(new FlowProgressDataEventArgs
							(DMchoice, tStatusDumpCable.ProgressUploadOperationData, myNamesContainer.myArr,
							"SS2000 flow data upload begins", (int)tmotorSetBodyType.NumServoMp+2, 
							0, 0, (int)state, (int)transition));
							break;

						default:
							break;
					}
					break;

				// A packet counts as corrupted only by CheckCorrupted's result; an empty
				// corruptArr ends here with a message and Idle.
				case tStates.FlowIntegrityCheck:
					// Lo stato e' usato temporaneamente come blocco esecutivo.
					// ha solo scopi di collaudo.
					corruptArr = new int[0];
					myArrArr = myNamesContainer.myArrArr;
					if(myArrArr == null)
					{
						MessageBox.Show("Unable to test file." 
										+ "\nThe source has no valid elements.");
						state	= tStates.Idle;
						break;
					}
					
					CheckCorrupted(myArrArr);

					if(corruptArr.Length == 0)
					{
						MessageBox.Show("File seems to be ok.");
						state	= tStates.Idle;
						goWAD = false;
						goWFP = false;
						break;
					}
					debugArrArr = new byte[myArrArr.Length][];

					for(int i = 0; i < debugArrArr.Length; i++)
					{
						debugArrArr[i] = new byte[myArrArr[i].Length];
						// Each entry ends up as the same array object as in myArrArr, not a copy.
						debugArrArr[i] = myArrArr[i];
					}
					retrievedCorrupted = corruptArr.Length;
					state	= tStates.PrepareRetransmission;
					goWAD = true;
					break;

				// Opens a flow session: null session data answers DOWNLOAD_DENIED and times out;
				// otherwise the parameter block is sent and the dump type picks the next state.
				case tStates.FlowSessionStart:
					fprintfMainEvents("Estabilished Flow Session\t" + DMchoice.ToString());
					goWFP	= false;
					goWAD	= false;
					myArrArr = myNamesContainer.myArrArr;
					if(myArrArr == null)
					{
						fprintfMainEvents("Session void...It cannot be estabilished");
						state = tStates.TimeOutState;
						goWFP = false;
						goWAD = false;
						transition = tTransitions.BadSessionCompleted;
						fprintfMainEvents("Stop and wait message sended cause data not available");
						tmpArr[0] = DOWNLOAD_DENIED;
						// Spends any count left in timeConsumer before writing, leaving it at
						// zero.
						while(timeConsumer > 0)
						{
							timeConsumer--;
							Thread.Sleep(0);
						}
						ClearRQ();
						err = WriteAndGetLine(tmpArr, 1);
						if(err != 0)
						{
							myCommonSerial.WarnErrorSend(err);
						}
						OnFlowProgressDataDumpCable
						(new FlowProgressDataEventArgs
						(DMchoice, tStatusDumpCable.StopAndWaitForFlowDumpCableMsgToBeLogged, null,
						"Session void...It cannot be estabilished", 
						(int)tmotorSetBodyType.NumServoMp + 2, progressCount, 0, (int)state, (int)transition));
						packetCount = 0;
						physicalPointer = 0;
						serialReceiving = false;
						break;
					}                    
					OnFlowProgressDataDumpCable
					(new FlowProgressDataEventArgs
					(DMchoice, tStatusDumpCable.GenericMessaggeToBeLogged, myNamesContainer.myArr,
					"Session estabilished", (int)tmotorSetBodyType.NumServoMp + 2, progressCount, 0, (int)state, (int)transition));

					// GSM overwrites the first four bytes with the total data length, most
					// significant first: 70000 (0x00011170) becomes 0x00, 0x01, 0x11, 0x70.
					byte[] arr = {11,3,0,0,0,3,0,0,0,254,0}; //"11 3 0 0 0 3 0 0 0 254 0"
					while(timeConsumer > 0)
					{
						timeConsumer--;
						Thread.Sleep(0);
					}
					ClearRQ();
					err = WriteAndGetLine(arr, TxParameterLen);
					if(err != 0)
					{
						myCommonSerial.WarnErrorSend(err);
					}
					// Packet number 0 and a length of size_byteRxBuffer (256) are passed to
					// FillArraysForFlow.
					packetNumToBeSent	= 0;
					packetLenght		= size_byteRxBuffer;

					switch(DumpType)
					{
						case tDumpCablePlusType.IRIDIUM:
							goWFP				= false;
							goWAD				= true;
							transition			= tTransitions.FlowStartSessionReady;
							break;

						case tDumpCablePlusType.GSM:
							{
								goWFP				= false;
								goWAD				= false;
								state				= tStates.FlowWaitForSession;
								transition			= tTransitions.FlowSynchCompleted;
								myDDC.FillArraysForFlow(packetNumToBeSent, packetLenght);
								// A length above 0xffffffff does not fit the four bytes; the
								// method then shows a message and returns, with state already
								// FlowWaitForSession.
								tempLong = (ulong)myDDC.TotalDataLen;
								if((ulong)(tempLong) > 0xffffffff)
								{
									MessageBox.Show("The data source file is too large", "Error", MessageBoxButtons.OK);
									return;

								}
								arr[0] = (byte)((tempLong & 0xff000000) >> 24);
								arr[1] = (byte)((tempLong & 0x00ff0000) >> 16);
								arr[2] = (byte)((tempLong & 0x0000ff00) >> 8);
								arr[3] = (byte)((tempLong & 0x000000ff) >> 0);
								if(flowIsAvailable == false)
								{
									fprintfMainEvents("GSM flow session Not available");
									state = tStates.TimeOutState;
									goWFP = false;
									goWAD = false;
									tmpArr[0] = DOWNLOAD_DENIED;
									ClearRQ();
									err = WriteAndGetLine(tmpArr, 1);
									if(err != 0)
									{
										myCommonSerial.WarnErrorSend(err);
									}
									OnFlowProgressDataDumpCable
									(new FlowProgressDataEventArgs
									(DMchoice, tStatusDumpCable.WarningNoInfoOnTestMsgToBeLogged, myNamesContainer.myArr, 
									"Generic error with File Integrity Check of the Data Source file", 
									(int)tmotorSetBodyType.NumServoMp + 2, progressCount, 0, (int)state, (int)transition));
									packetCount = 0;
									physicalPointer = 0;
									serialReceiving = false;
								}
								else
								{
									fprintfMainEvents("GSM flow session available");
									tmpArr[0] = DOWNLOAD_READY;
									ClearRQ();
									err = WriteAndGetLine(tmpArr, 1);
									if(err != 0)
									{
										myCommonSerial.WarnErrorSend(err);
									}
								}
							}
							break;

						// ISUP changes nothing, so state stays FlowSessionStart and the next pass
						// repeats the parameter write.
						case tDumpCablePlusType.ISUP:
							break;

						default:
							break;
					}
					break;

				// IRIDIUM has no use for this state and times out. GSM does nothing here and
				// relies on the handler. ISUP acts only after FlowStartSessionReady, checking
				// answer2.
				case tStates.FlowWaitForSession:
					switch(DumpType)
					{
						case tDumpCablePlusType.IRIDIUM:
							// stato inutile
							state = tStates.TimeOutState;
							break;

						case tDumpCablePlusType.ISUP:
							{
								if(transition == tTransitions.FlowStartSessionReady)
								{
									if(answer2 == tAnswer2.Completed)
									{
										fprintfMainEvents("The ISUP remote terminal is ready for accepting "
															+ "a GSM flow download session");
										state	= tStates.WaitForPacket;
										goWFP = true;
										transition		= tTransitions.ItemOnSerial2;
										answer2	= tAnswer2.Unknown;
									}
									else
									{
										fprintfMainEvents("Communication error with the ISUP remote terminal. " 
											+ "Flow upload session request is denied");
										state = tStates.TimeOutState;
										switch(transition)
										{
											case tTransitions.FlowStartSessionReady:
												transition		= tTransitions.FlowSynchCompleted;
												OnFlowProgressDataDumpCable
												(new FlowProgressDataEventArgs
												(DMchoice, tStatusDumpCable.StopAndWaitForFlowDumpCableMsgToBeLogged, null,
												"Communication error with the ISUP remote terminal. " 
												+ "Flow upload session request is denied", 
												(int)tmotorSetBodyType.NumServoMp + 2, progressCount, 0, (int)state, (int)transition));
												break;
										}
									}
									answer2 = tAnswer2.Unknown;
								}
							}
							break;

						default:
							break;
					}
					// Cleared on every pass, whatever the branch.
					serialReceiving = false;
					break;

				// For GSM and ISUP, an EEprom-GSM dump whose last packet was processed returns to
				// SessionStart. That break leaves only the inner switch, so the packetCount checks
				// below still run in the same pass.
				case tStates.WaitForPacket:
					switch(DumpType)
					{
						case tDumpCablePlusType.GSM:
							if((transition == tTransitions.LastPacketProcessed) && (DMchoice == tDMChoice.DumpEEpromGSM || DMchoice == tDMChoice.DumpEEpromGSM_Retransmission))
							{
								state = tStates.SessionStart;
								transition = tTransitions.SessionCompleted;
								break;
							}
							break;

						case tDumpCablePlusType.ISUP:
							if((transition == tTransitions.LastPacketProcessed) && (DMchoice == tDMChoice.DumpEEpromGSM || DMchoice == tDMChoice.DumpEEpromGSM_Retransmission))
							{
								state = tStates.SessionStart;
								transition = tTransitions.SessionCompleted;
								break;
							}
							break;

						default:
							break;
					}
					// -1 comes from a null chunk or a handler exception. Empty dbStr is reported
					// as an interface error; otherwise the text gathered so far is shown and
					// reported before timing out.
					if(packetCount == -1)
					{
						if((dbStr == null) || (dbStr.Length == 0))
						{
							state = tStates.TimeOutState;
							fprintfMainEvents("ErrorState state");
							OnFlowProgressDataDumpCable
							(new FlowProgressDataEventArgs
							(DMchoice, tStatusDumpCable.ErrorMsgDumpCable, null,
							"Interface Error", 
							(int)tmotorSetBodyType.NumServoMp + 2, progressCount, 0, (int)state, (int)transition));
							packetCount = 0;
							physicalPointer = 0;
							serialReceiving = false;
							break;
						}
						++recTotalCount;
						++recPackCount;

						msg = dbStr;
						MessageBox.Show(msg + "  is from E2prom", "Test flux", MessageBoxButtons.OK);
						OnFlowProgressDataDumpCable
						(new FlowProgressDataEventArgs
						(DMchoice, tStatusDumpCable.ErrorMsgDumpCable, null,
						msg, 
						(int)tmotorSetBodyType.NumServoMp + 2, progressCount, 0, (int)state, (int)transition));
						lastPacket = tPacketState.Unknown;
						packetCount = 0;
						physicalPointer = 0;
						serialReceiving = false;
						state = tStates.TimeOutState;
						fprintfMainEvents("ErrorState state");
						break;
					}
					// A packet is partly gathered; wait for the chunk ending with a zero
					// character.
					if(packetCount == (int)tStatusReceive.Receiving)
					{
						fprintfMainEvents("Receiving State");
						break;
					}
					// The handler sets Received together with ProcessedPacket, and packetCount
					// keeps that value when ProcessedPacket returns here, so this spin runs on the
					// passes that follow.
					if(packetCount == (int)tStatusReceive.Received)
					{
						lastPacket = tPacketState.Unknown;
						// 0x100 * 3.8 is 972.8, truncated to 972 iterations of Thread.Sleep(0).
						timeConsumer			= (int)(0x100 * 3.8);
						while(timeConsumer > 0)
						{
							timeConsumer--;
							Thread.Sleep(0);
						}
						cycleCount = 0;
						break;
					}
					if(packetCount == (int)tStatusReceive.Pass)
					{
						fprintfMainEvents("Pass State");
						lastPacket = tPacketState.SafelyArrived;
						break;
					}
					if(packetCount == (int)tStatusReceive.Fail)
					{
						fprintfMainEvents("Fail State");
						lastPacket = tPacketState.Rejected;
					}
					break;

				// ProcessPacket runs first; WaitForPacket is the default next state, which the
				// type and choice below may override.
				case tStates.ProcessedPacket:
					ProcessPacket();
					state = tStates.WaitForPacket;
					switch(DumpType)
					{
						case tDumpCablePlusType.IRIDIUM:
							switch(DMchoice)
							{
								case tDMChoice.DumpEEprom:
									if(IsGsm() && (lastPacket == tPacketState.Rejected))
										break;
									// Equality only: with 256-byte packets the 32nd brings
									// physicalPointer to 8192, but a total that steps past 8192
									// without landing on it never ends the session here.
									if(physicalPointer == 8192)
									{
										goWFP	= false;
										goWAD	= true;
										state	= tStates.WaitEndOfSession;
									}
									fprintfMainEvents("Last state:\t" + lastPacket.ToString());
									break;

								// Any other IRIDIUM choice ends after one packet.
								default:
									goWFP = false;
									goWAD = true;
									state = tStates.WaitEndOfSession;
									break;
							}
							// Reached for every IRIDIUM choice, including after moving to
							// WaitEndOfSession, because the breaks above leave only the inner
							// switch.
							AskNextPacket();
							break;

						case tDumpCablePlusType.GSM:
							switch(DMchoice)
							{
								case tDMChoice.DumpEEprom:
								case tDMChoice.DumpEEpromGSM:
									// Only DumpEEprom answers a rejected packet with
									// DOWNLOAD_DENIED here; a rejected DumpEEpromGSM packet falls
									// through to the size check.
									if((DMchoice == tDMChoice.DumpEEprom) && (lastPacket == tPacketState.Rejected))
									{
										goWFP	=
										goWAD	= false;
										fprintfMainEvents("The data packet number " + packetCount.ToString()
																		+ " is repeated");
										tmpArr[0] = DOWNLOAD_DENIED;
										ClearRQ();
										err = WriteAndGetLine(tmpArr, 1);
										if(err != 0)
										{
											myCommonSerial.WarnErrorSend(err);
										}
										state = tStates.WaitForPacket;
										break;

									}
									// Exactly 65536 bytes ends the dump, for example 256 packets
									// of 256 bytes; otherwise DOWNLOAD_COMPLETED acknowledges the
									// packet and the next is awaited.
									if((physicalPointer == 65536) && !dumpWellDone)
									{
										goWFP	= false;
										goWAD	= true;
										state	= tStates.WaitEndOfSession;
									}
									else
									{
										tmpArr[0] = DOWNLOAD_COMPLETED;
										ClearRQ();
										err = WriteAndGetLine(tmpArr, 1);
										if(err != 0)
										{
											myCommonSerial.WarnErrorSend(err);
										}
										state = tStates.WaitForPacket;
									}
									fprintfMainEvents("Last state:\t" + lastPacket.ToString());
									break;

								default:
									// Other GSM choices deny a rejected packet, and otherwise end
									// after one accepted packet.
									if(lastPacket == tPacketState.Rejected)
									{
										goWFP	=
										goWAD	= false;
										fprintfMainEvents("The data packet number " + packetCount.ToString()
																		+ " is repeated");
										tmpArr[0] = DOWNLOAD_DENIED;
										ClearRQ();
										err = WriteAndGetLine(tmpArr, 1);
										if(err != 0)
										{
											myCommonSerial.WarnErrorSend(err);
										}
										state = tStates.WaitForPacket;
										break;

									}
									goWFP	= false;
									goWAD	= true;
									state	= tStates.WaitEndOfSession;
									break;
							}
							break;

						case tDumpCablePlusType.ISUP:
							switch(DMchoice)
							{
								case tDMChoice.DumpEEpromGSM:
								{
									// ISUP ends once physicalPointer reaches or passes
									// TotalDataLen; before that, a rejected packet is denied and
									// an accepted one acknowledged. Other ISUP choices send
									// nothing and stay in WaitForPacket.
									int dim = (int)myDDC.TotalDataLen;
									if((physicalPointer >= dim) && !dumpWellDone)
									{
										goWFP = false;
										goWAD = true;
										state =	tStates.WaitEndOfSession;
									}
									else
									{
										if(lastPacket == tPacketState.Rejected)
										{
											fprintfMainEvents("The data packet number " + packetCount.ToString()
																			+ " is repeated");
											tmpArr[0] = DOWNLOAD_DENIED;
											ClearRQ();
											err = WriteAndGetLine(tmpArr, 1);
											if(err != 0)
											{
												myCommonSerial.WarnErrorSend(err);
											}
											state = tStates.WaitForPacket;
											break;
										}
										tmpArr[0] = DOWNLOAD_COMPLETED;
										ClearRQ();
										err = WriteAndGetLine(tmpArr, 1);
										if(err != 0)
										{
											myCommonSerial.WarnErrorSend(err);
										}
										state = tStates.WaitForPacket;
									}
									fprintfMainEvents("Last state:\t" + lastPacket.ToString());
								}
								break;

								default:
									break;
							}
							break;

						default:
							break;
					}
					break;

				case tStates.FlowSessionEnd:
					// The limit is tested before the increment. The switch below runs in the same
					// pass and can overwrite the TimeOutState set here, for example with Idle on
					// FlowCompleted.
					if(WaitFlowCount > 60)
					{
						state = tStates.TimeOutState;
						flowSessionExitOk = false;
						WaitFlowCount = 0;
					}
					WaitFlowCount++;
					switch(transition)
					{
						case tTransitions.FlowCompleted:
							state = tStates.Idle;
							string reason;
							// Appends packetCount's low byte and then its high byte as characters;
							// 258 (0x0102) adds U+0002 and then U+0001, and zero characters become
							// spaces in the reason.
							ansStr += Convert.ToChar(packetCount	& 0xff);
							ansStr += Convert.ToChar((packetCount & 0xff00) >> 8);

							reason = ansStr.Replace('\0', ' ');
							flowSessionExitOk = false;
							fprintfMainEvents("Flow Transaction Rejected");
							msg = "Resource error: " + reason;
							MessageBox.Show(msg, "Test flux", MessageBoxButtons.OK);
							OnFlowProgressDataDumpCable
							(new FlowProgressDataEventArgs
							(DMchoice, tStatusDumpCable.ErrorMsgDumpCable, null,
							msg, 
							(int)tmotorSetBodyType.NumServoMp + 2, progressCount, 0, (int)state, (int)transition));

							break;

						case tTransitions.FlowSynchCompleted:
							state = tStates.Idle;
							flowSessionExitOk = false;
							fprintfMainEvents("Flow Transaction completed with sucess");
							 OnFlowProgressDataDumpCable
							(new FlowProgressDataEventArgs
							(DMchoice, tStatusDumpCable.SetUploadOperationIdle, null,
							"Flow Transaction completed with sucess", 
							(int)tmotorSetBodyType.NumServoMp + 2, progressCount, 0, (int)state, (int)transition));
							break;

						default:
							 state = tStates.TimeOutState;
							flowSessionExitOk = false;
							fprintfMainEvents("Time Out while Flow Transaction");
							OnFlowProgressDataDumpCable
							(new FlowProgressDataEventArgs
							(DMchoice, tStatusDumpCable.WarningNoIndicationToBeLogged, null,
							"Flow Transaction completed with error: " + (int)(transition), 
							(int)tmotorSetBodyType.NumServoMp + 2, progressCount, 0, (int)state, (int)transition));
							break;
					}
					serialReceiving = false;
					break;
				
				// With no corrupted entries left, only the flags and cycleCount are cleared and
				// the state stays here, so later passes do the same.
				case tStates.PrepareRetransmission:
					retransPacketIsAvailable = false;
					byte[] cc = new byte[1];
					cc[0] = DOWNLOAD_READY_GSM_RETRANSMISSION;
					if(retrievedCorrupted == 0)
					{
						goWAD	= false;
						goWFP	= false;
						cycleCount = 0;
						break;
					}
					ClearRQ();
					err = WriteAndGetLine(cc, 1); 
					if(err != 0)
					{
						myCommonSerial.WarnErrorSend(err);
					}
					// One request for each corrupted entry.
					retrievedCorrupted--;
					state = tStates.WaitForRetransmittedPacket;
					break;

				// The handler moves to PrepareRetransmission on every chunk it receives here, so
				// this case acts on the packetCount value present when Cycle runs.
				case tStates.WaitForRetransmittedPacket:
					if(packetCount == (int)tStatusReceive.Receiving)
					{
						fprintfMainEvents("Receiving State");
						break;
					}
					if(packetCount == (int)tStatusReceive.Received)
					{
						switch(DumpType)
						{
							case tDumpCablePlusType.IRIDIUM:
								break;

							case tDumpCablePlusType.GSM:
								{
									lastPacket = tPacketState.Unknown;
									byte[] packetNumData = new byte[2];
									// Splits packetCount into two bytes, high byte first.
									packetNumData[0] = (byte)((packetCount & 0xff00) >> 8);
									packetNumData[1] = (byte)((packetCount & 0x00ff) >> 0);
								}
								break;

							default:
								break;
						}
						retransPacketIsAvailable = true;
					}
					goWFP	= true;
					goWAD	= false;
					serialReceiving = false;
					break;

				// Both answer states lead to WaitAllowDeny only while goWAD is set; otherwise they
				// stay put.
				case tStates.AnswerArrived1:
				case tStates.AnswerArrived2:
					serialReceiving = true;
					switch(goWAD)
					{
						case true:
							state = tStates.WaitAllowDeny;
							break;

						default:
							break;
					}
					break;
			}
			return;
		}

		/// <summary>
		/// Unlike Stop, this sends DOWNLOAD_DENIED to the board at once and goes straight to Idle.
		/// </summary>
		public void Cancel()
		{
			fprintfMainEvents("FMD cancel via button");
			state = tStates.Idle;
			goWAD = false;
			goWFP = false;
			serialReceiving	= false;
			byte[] tmpArr = {DOWNLOAD_DENIED};
			ClearRQ();
			int err = WriteAndGetLine(tmpArr, 1);	// Close the session: fast
			if(err != 0)
			{
				myCommonSerial.WarnErrorSend(err);
			}
		}

		public bool WellDone()
		{
			if(realLastDROK == true)
				gsmVirtualDROK = true;
			// gsmVirtualDROK latches until SaveChoice clears it at the next request.
			return gsmVirtualDROK;
		}

		/// <summary>
		/// Normalises DMchoice through the name index: indexes 5 and 8 and any unlisted value give
		/// DumpAll, so index 8 yields DumpAll.
		/// </summary>
		private void SaveChoice()
		{
			dumpWellDone	= false;
			realLastDROK	= false;
			gsmVirtualDROK	= false;

			switch(GetNameIndex(retrieveName(DMchoice)))
			{
				case 0:		DMchoice = tDMChoice.DumpStato;			return;
				case 1:		DMchoice = tDMChoice.DumpLoadCycle;		return;
				case 2:		DMchoice = tDMChoice.DumpAll;			return;
				case 3:		DMchoice = tDMChoice.DumpCnt;			return;
				case 4:		DMchoice = tDMChoice.DumpMotors;		return;
				case 6:		DMchoice = tDMChoice.DumpEvents;		return;
				case 7:		DMchoice = tDMChoice.DumpEEprom;		return;
				case 9:		DMchoice = tDMChoice.DumpEEpromBuffer65;return;
				case 10:	DMchoice = tDMChoice.DumpEEpromGSM;		return;
				case 11:	DMchoice = tDMChoice.DumpEEpromGSM_Retransmission;	return;
				default:	DMchoice = tDMChoice.DumpAll;			return;
			}
		}

#region Serial Data Management

		// si blocca la flow se il pacchetto e' inconsistente...
		private static IAsyncResult ar;
		/// <summary>
		/// Shared message text used by WaitForPacket and FlowSessionEnd for the box and the
		/// progress event.
		/// </summary>
		private static string msg;
		/// <summary>
		/// Sorts each incoming chunk by the current state. Any exception in it sends the machine to
		/// TimeOutState and sets packetCount to -1, which WaitForPacket reports as an error.
		/// </summary>
		private void CommonSerialDataReceived(Object sender, CommonSerialDataEventArgs csdea)
		{
			try
			{
				if(csdea.GetLine() == null) 
				{
					// A null chunk ends a transfer. Flow packets and streams mark the flow as
					// synchronised. Anything else sets packetCount to -1, which WaitForPacket
					// treats as an interface error.
					switch(csdea.GetDisplayMode())
					{
						case tDisplayMode.DumpArrArrDataPassing: case tDisplayMode.DumpByteStream:
									transition = tTransitions.FlowSynchCompleted;
									break;

						default:
									packetCount = -1;
									break;
					}
					return;
				}
				switch(state)
				{
					case tStates.Idle:
						break;

					// Parses the closing answer only after a SessionCompleted or
					// BadSessionCompleted transition; any other transition times out instead.
					case tStates.WaitEndOfSession:
						switch(transition)
						{
							case tTransitions.BadSessionCompleted:
							case tTransitions.SessionCompleted:
								ansStr = csdea.GetLine();
								try
								{
									ProcessAnswer2();
								}
								catch(Exception exc)
								{
									fprintfMainEvents(exc.Message + "	// ECCEZIONE: ErrorState + ");
								}
								break;

							default:
								state = tStates.TimeOutState;
								break;
						}
						break;

					// Parses the allow/deny answer only while transition is Null or
					// DownloadRequest; any other value sends the machine to TimeOutState.
					case tStates.WaitAllowDeny:
						switch(transition)
						{
							case tTransitions.Null:
							case tTransitions.DownloadRequest:
								ansStr = csdea.GetLine();
								try
								{
									ProcessAnswer1();
								}
								catch(Exception exc)
								{
									fprintfMainEvents(exc.Message + "	// ECCEZIONE: ErrorState + ");
								}
								break;

							default:
								state = tStates.TimeOutState;
								break;
						}
						break;

					// Only DEUE_REC_PARAMS after FlowStartSessionReady opens the session.
					// Otherwise IRIDIUM times out, while GSM only clears flowSessionExitOk and
					// keeps waiting.
					case tStates.FlowWaitForSession:
						ansStr = csdea.GetLine();
						switch(transition)
						{
							case tTransitions.FlowStartSessionReady:
								if(ansStr.StartsWith(DEUE_REC_PARAMS))
								{
									answer2 = tAnswer2.Completed;
									switch(DumpType)
									{
										case tDumpCablePlusType.IRIDIUM:
											memStream	= new MemoryStream();
											memStream.SetLength(0);
											csvText		= new System.Text.StringBuilder();
											packetCount = 0;
											physicalPointer = 0;
											state		= tStates.SessionStart;
											answer2		= tAnswer2.Unknown;
											break;

										case tDumpCablePlusType.GSM:
											state	= tStates.SessionStart;
											answer2	= tAnswer2.Unknown;
											break;

										default:
											break;
									}
								}
								else
								{
									switch(DumpType)
									{
										case tDumpCablePlusType.IRIDIUM:
											goWFP = false;
											goWAD = false;
											state = tStates.TimeOutState;
											break;

										case tDumpCablePlusType.GSM:
											flowSessionExitOk = false;
											break;

										default:
											break;
									}
								}
								break;

							default:
								switch(DumpType)
								{
									case tDumpCablePlusType.IRIDIUM:
										state	= tStates.TimeOutState;
										break;

									case tDumpCablePlusType.GSM:
										flowSessionExitOk = false;
										break;

									default:
										break;
								}
							break;
						}
						break;

					// ***** FLOW sessions gestite in WaitForPacket ************
					case tStates.WaitForPacket:
						// Chunks accumulate in dbStr until one ends with a zero character: "0a1b"
						// then "2c\0" give "0a1b2c\0" and move to ProcessedPacket.
						if(csdea.GetLine().EndsWith("\0", StringComparison.Ordinal) == true)		// indica la fine del packet in arrivo
						{
							dbStr += csdea.GetLine();
							packetCount = (int)tStatusReceive.Received;
							state = tStates.ProcessedPacket;
							serialReceiving = false;
						}
						else
						{
							dbStr += csdea.GetLine();
							packetCount = (int)tStatusReceive.Receiving;
							serialReceiving = true;
						}
						break;
						
					// ***** FLOW sessions gestite in WaitForRetransmittedPacket ********
					case tStates.WaitForRetransmittedPacket:
						// Every chunk here marks the packet Received and moves to
						// PrepareRetransmission; the end marker only decides serialReceiving.
						bool endOfTransmission = false;
						if(csdea.GetLine().EndsWith("\0", StringComparison.Ordinal) == true)		// indica la fine del packet in arrivo
						{
							endOfTransmission = true;
						}

						dbStr += csdea.GetLine();
						packetCount = (int)tStatusReceive.Received;
						state = tStates.PrepareRetransmission;
						serialReceiving = (endOfTransmission)? false:true;
						break;
				}
			}
			catch(Exception exc)
			{
				fprintfMainEvents(exc.Message + "// EXCEPTION OCCURRD: DIRECT ERROR WORKFLOW + ");
				state = tStates.TimeOutState;
				packetCount = -1;
				return;
			}
			return;
		}

#endregion	// Serial Data Management

		/// <summary>
		/// Completion callback for an asynchronous call whose AsyncState must be the
		/// WriteAndGetPacketsResultDelegate itself, since it is cast back to finish the call. A
		/// FlowResult sets flowSessionExitOk; any other result times out only a session in
		/// FlowSessionEnd; NullResult is not logged.
		/// </summary>
		public static void FlowResultCompleted(IAsyncResult ar)
		{
			if(ar != null)
			{
				WriteAndGetPacketsResultDelegate deleg			= (WriteAndGetPacketsResultDelegate)(ar.AsyncState);
				tStatusSerialResult tRes = deleg.EndInvoke(ar).GetStatus();

				if(tRes == tStatusSerialResult.FlowResult)
				{
					flowSessionExitOk = true;
				}
				else
				{
					if(state == tStates.FlowSessionEnd)
					{
						state	= tStates.TimeOutState;
						fprintfMainEvents("Time Out");
					}
				}
				if(tRes != tStatusSerialResult.NullResult)
				{
					fprintfMainEvents("ObjAsyncFlowResCompletede --> " +  tRes.ToString());
				}
			}
		}
	}
}
