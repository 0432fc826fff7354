using System;
using System.IO.Ports;
using System.Net.Sockets;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Management;
using System.Threading;
using VelleMex;


#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0612
#pragma warning disable 1591

namespace belberia
{
	public class DoPanel:ActivePanel
	{
		public Button goButton;
		public Button ackButton;
		public Button repeatBtn;
		public Button endButton;
		
		Label label;
		Label label2;
		
		/// <summary>
		/// These colours are static. Reassigning one changes it for every DoPanel created
		/// afterwards, and for any panel that reads it again.
		/// </summary>
		static Color textColorOK=	Color.DarkGreen;
		static Color textColorNotOK=	Color.Crimson;
		static Color textColorEndOK=	Color.DarkGreen;
		static Color endOKBackColor=	Color.PaleGreen;
		static Color endNotOKBackColor=	Color.LightPink;
		
		/// <summary>
		/// Every member has an explicit number, so adding a member never shifts the others. The
		/// values run from 0 to 91 with no gaps. A new state needs an unused number. Reusing one
		/// makes two names equal, and a switch that lists both as case labels will not compile.
		/// Unknown is 0, the default of an enum field, so state and toBeRepeatedState read Unknown
		/// until first assigned.
		/// </summary>
		private enum tState {Unknown=0, 
			             start=1, 
			             turn1=2, 
			             send1=3, 
			             turn2=4, 
			             send2=5, 
			             turn3=6, 
			             send3=7, 
			             turn4=8, 
			             send4=9, 
			             turnSx=10, 
			             sendSx=11, 
			             turnDx=12, 
				     sendDx = 13,
			             turn5=14, 
			             send5=15, 
			             turn6=16, 
			             send6=17, 
			             turn7=18, 
			             send7=19, 
			             turn8=20, 
			             send8=21, 
			             initCAN=22, 
			             wait_BootUp=23, 
			             sendNMT=24, 
			             sendSynch=25, 
			             wait_PDO=26, 
			             store=27, 
			             endOK=28, 
			             endNotOK=29, 
			             endAborted=30, 			             
			             idle=31,
			             check1=32,
			             check2=33,
			             check3=34,
			             check4=35,
			             check5=36,
			             check6=37,
			             check7=38,
			             check8=39,
			             resetSP1=40,
			             resetSP2=41,
			             resetSP3=42,
			             resetSP4=43,
			             repeatCheck=44,
						 send_zero_SDO=45,
						 wait_zero_SDO=46,
						 initJ1939=47,
						 waitAddressClaim=48,
						 waitPGN=49,
						 checkPGN=50,
						 piInitStart=51,
						 piInitWT100=52,
						 piInitWT85=53,
						 piInitEnd=54,
						 piNoCommunication=55,
						 wait1=56,
						 wait2=57,
						 wait3=58,
						 wait4=59,
						 wait5=60,
						 wait6=61,
						 wait7=62,
						 wait8=63,
						 initIDXY=64,
						 zeroIDXY=65,
						 waitZeroCable=66,
						 sendZero=67,
						 sendZeroDue=68,
						 prepareEndNotOK=69,
						 check1a=70,
						 check1b=71,
						 waitBeforeZero=72,
						 txtUploadStart=73,
						 txtUploadRunning=74,
						 txtUploadEnded=75,
						 txtUploadWaitReset=76,
						 txtUploadCheckStart=77,
						 txtUploadCheckRunning=78,
						 txtUploadCheckCompleted=79,
						 currentCheck=80,
						 currentCheckOk=81,
						 currentCheckNotOk=82,
						 fwCheck=83,
						 fwCheckOk=84,
						 fwCheckNotOk=85,
						 SNCheck=86,
						 SNGet=87,
						 SNinDB=88,
						 SNnotInDB=89,
						 SNinDBulterioreInserimento=90,
						 SNinDBaggiornareEsistente=91					       
					   }

		/// <summary>
		/// The numbers are explicit for the same reason as in tState, running from 0 to 20. Unknown
		/// is 0, so doOperation reads Unknown until an operation is chosen.
		/// </summary>
		private enum tDoType {Unknown=0, 
				      Linearize=1, 
				      LinearizationCheck=2,
				      LinCheckMidPoint=3,
				      LinCheckMidPointTwo=4,
				      CANcheck=5,
				      LinearizeSP=6,
				      LinearizeAckSP=7,
		      		          CANcheckSP=8,
				      CANzeroSP=9,
				      J1939check=10,
				      LinearizeAckSPpi=11,
				      MoveLinearizeSP=12,
				      MoveLinearizeIDXY=13,
				      LinearizePinco=14,
				      LinearizePincoFast=15,
				      MoveCheckInterventionIDXY=16,
				      MoveCheckInterventionShort=17,
				      SenseReset=18,
				      TxtUpload=19,
				      FirmwareCheck=20
				     }
		
		tState state;
		tState toBeRepeatedState;
		
		EventArgs eA;
		
		/// <summary>
		/// A Windows Forms timer raises Tick through the message loop on the UI thread. Its handler
		/// can update controls without Invoke, and ticks never overlap. A handler that runs long
		/// freezes the panel and delays the next tick. No ticks arrive while the message loop is
		/// not pumping.
		/// </summary>
		System.Windows.Forms.Timer myTimer;
		
		string[] arrLegende;
		int[] arrAttese;
		string[] arrComandi;
		string[] arrMoves;
		
		tDoType doOperation;
		
		BPEhLink link;
		
		/// <summary>
		/// The angle, tolerance, linearization-point and CAN arrays are null until assigned. Each
		/// is a separate reference, so their lengths are not tied to each other by anything
		/// declared here.
		/// </summary>
		int[] arrAngles;
		int[] arrTolerances;
		int[] arrLinearizationPoints;
		int[] arrCAN;
		
		string ans;
		string ans2;
		
		bool isOK;
		bool endedOK;
		int indiceRipetere;
		int indiceCompletato;
		
		PCANLink pcanlink;
		private MessageStatus msg1;
		private MessageStatus msg2;
		
		PiSerial piSerial;
		string piAnswer;
		string piVelX;
		string piVelY;
		
		int ansLoops;
		int waitLoop;
		
		int movAvgLen;
		int checkPeriod;
		float deltaCheckIntervention;
		
		bool isDouble;
		bool isCrossed;
		bool isClockwise;
		
		/// <summary>
		/// idNodeUno and idNodeDue default to 0 until assigned.
		/// </summary>
		int  idNodeUno;
		int  idNodeDue;
		int canTol;
		int canTolNoResina;
		int canTolResina;
		
		bool isResina;
		
		// parametri base
		int canBaudrate;
		/// <summary>
		/// These flags default to false until set, so an unset configuration reads as every option
		/// turned off.
		/// </summary>
		bool isOldFwVer;
		bool isHeartbeat;
		bool isHeartbeatPeriodic;
		bool isAutoWakeUp;
		bool isSync;
	    	
		// interpolazione
		int KX1;
		int KY1;
		int TOL1;
		int TOL2;
		
		bool isZeroCable;
		
		float testAngleX;
		float testAngleY;
		
		string fwVersion;
		
		string numSerialeStr;
		
		tRegistrazioneType tipoRegistrazione;
		/// <summary>
		/// FeedEvent has the same null-when-unsubscribed rule as the other public events.
		/// </summary>
		public event FeedEventHandler FeedEvent;
		
		string[] arrValoriRegistrazione;
		
		#region CAN parameters
		
		/// <summary>
		/// canData is null until assigned. Code that indexes it before then throws.
		/// </summary>
		byte[] canData;
		
		/// <summary>
		/// These angle fields are 16-bit, from -32768 to 32767. Arithmetic on shorts is done in
		/// int, so storing the result back needs a cast. In an unchecked context that cast wraps
		/// silently: 40000 becomes -25536. Any value written here must stay inside the range.
		/// </summary>
		short angCheckCANGradi;
		
		short scalaturaAngolo;
		
		/// <summary>
		/// The plain, counter-clockwise and clockwise groups each hold a combined value plus
		/// separate X and Y values. All of them share the same 16-bit limit.
		/// </summary>
		short angoloCheckCANscalato;
		short angoloCheckCANscalatoX;
		short angoloCheckCANscalatoY;
		
		short angoloCheckCANcrossCounterClockwisescalato;
		short angoloCheckCANcrossCounterClockwisescalatoX;
		short angoloCheckCANcrossCounterClockwisescalatoY;

		short angoloCheckCANcrossClockwisescalato;
		short angoloCheckCANcrossClockwisescalatoX;
		short angoloCheckCANcrossClockwisescalatoY;
		
		#endregion		

		#region private instance variables

		Color initBackColor;
		Color moveBackColor;
		Color doNotMoveBackColor;
		
		/// <summary>
		/// Each array is eight bytes, the full data field of a classic CAN frame. zero_sdo_25 and
		/// zero_sdo_27 share their first four bytes and differ only in the last four. ans_zero_sdo
		/// repeats their second to fourth bytes. The arrays are static and their elements can be
		/// written, so a change to any byte is seen by every DoPanel in the process. Treat them as
		/// constants.
		/// </summary>
		static byte[] zero_sdo_25 = new byte[8] {0x22,0x11,0x61,0x01,0x0,0x0,0x0,0x0};
		static byte[] zero_sdo_27 = new byte[8] {0x22,0x11,0x61,0x01,0x63,0x61,0x6C,0x69};
		static byte[] ans_zero_sdo = new byte[8] {0x60,0x11,0x61,0x01,0x0,0x0,0x0,0x0};
		/// <summary>
		/// snd_sdo is static and null until something assigns it. There is one slot for all DoPanel
		/// instances, so whichever panel assigns last decides what every other panel reads.
		/// </summary>
		static byte[] snd_sdo;
		
		string j1939SN;
		
		/// <summary>
		/// An event with no subscribers is null. Raising any of these events directly without a
		/// null check throws NullReferenceException when nothing is attached. Copy the event to a
		/// local before testing and invoking it, so a handler removed in between cannot null it
		/// mid-call.
		/// </summary>
		public event System.EventHandler CompletedEvent;
		ControlSetTextDelegate myControlSetTextCallback;
		public event MessageEnWlEventHandler StatusMessageEvent;
		public event System.EventHandler ChainEvent;
		public event System.EventHandler SendTxtEvent;
		public event System.EventHandler CheckTxtEvent;
			
		bool sendRunning;
		bool checkRunning;
		
		string bootString;
		#endregion

#pragma warning disable
        /// <summary>
        /// NoInlining keeps each method as its own stack frame. Stack traces and profilers then
        /// name it even when it is tiny.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ControlSetText(Control control, string str)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnCompletedEvent()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnFeedEvent(object obj, tRegistrazioneType rt)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnStatusMessageEvent(string msg, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool en, tStatusMessageWarningLevel level)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnChainEvent()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnSendTxtEvent()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnCheckTxtEvent()
        {
        }

#pragma warning restore

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ConfigStatus_DataReceived(object sender, BPEhStatusEventArgs sea)
		{
		}

		/// <summary>
		/// MarshalAs(U1) on a bool matters only when the method is called across an interop
		/// boundary, where the bool is passed as a single byte. Managed callers pass an ordinary
		/// bool and see no difference.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DoPanel([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bck, string dpName, string bootStr, CommonSerial refCS, BoardFamilyContainer refBFC, PCANLink refPCAN, PiSerial refPiSerial, string orientation, int row, int col, int w, int h, int x, int y, string intSettings, string[] arrStrSettings, string[] arrLeg, System.Drawing.ContentAlignment align, int[] arrInt, string[] arrCmd, System.Collections.ArrayList angleList, System.Collections.ArrayList toleranceList, string[] moveArgs, System.Collections.ArrayList piList)
		{
			return;
		}

		#region event, statemachine and routines
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int EndedOK()
		{
			int i;
			i = 0;
			return i;
		}
		
		/// <summary>
		/// DoEvent is private, so only this class can attach handlers to it or raise it.
		/// </summary>
		private event System.EventHandler DoEvent;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnEvent(EventArgs ea)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void TimerEventProcessor(Object sender, EventArgs ea)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void StartTimer(int waitTime, tState nextState)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearizeTurn(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearizeTurnAck(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearizePincoAck(int i, tState next)
		{
			return;
		}
	
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void MovePi(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void MovePiIDXY(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckIntervention(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void MoveIntervention(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void MovePiZero(tState next)
		{
			return;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearizeSend(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void WaitSettlement(int i, tState next)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void WaitSettlementPI(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearizeSendSinglePI(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearizeSendDoublePI(int i, tState next)
		{
			return;
		}
		
				
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearizeSendDouble(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ResetSP(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitIDXY(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearize(Object sender, EventArgs ea)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearCheckTurn(int i, tState next)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int AngleExtractor(String str, int pos)
		{
			int x;
			x = 0;
			return x;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearCheckSend(int i, tState next, int delay)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool CheckAngleTAC(int doppio, int soll, int channelTolerance, int crossTolerance, int val1, int val2)
		{
			bool b;
			b = true;
			return b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearizationCheck(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void LinCheckMidPointTwo(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void LinCheckMidPoint(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CANwait(int i, int j, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CANCheckWait(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CANCheckWaitAck(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CANCheckReceive(int i, tState next, int delay)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool BootUpCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDb, MessageStatus[] arrMSraw, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isHBperiodic, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSy)
		{
			bool b;
			b = true;
			return b;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool PDOCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDb, MessageStatus[] arrMSraw, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isHBperiodic, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSy, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isCross, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isCW)
		{
			bool b;
			b = true;
			return b;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool PDOCheckSP([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDb, MessageStatus[] arrMSraw, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isHBperiodic, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSy, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isCross)
		{
			bool b;
			b = true;
			return b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool SDOCheckZeroSP(MessageStatus[] arrMSraw)
		{
			bool b;
			b = true;
			return b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private String PDOprintValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDb, MessageStatus[] arrMS, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSP)
		{
			String str;
			str = null;
			return str;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CANReceiveBootUp(int i, tState next)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CANReceivePDO(int i, tState next)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CANReceiveSDO(int i, tState next)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMCANcheck(Object sender, EventArgs ea)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void J1939ReceiveAddressClaim(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool J1939AddressClaimCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDb, MessageStatus[] arrMSraw)
		{
			bool b;
			b = true;
			return b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void J1939ReceivePGN(int i, tState next)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool CheckAngles(short angoloUnoRaw, short angoloDueRaw, short maxD)
		{
			bool b;
			b = true;
			return b;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool J1939PGNcheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDb, MessageStatus[] arrMSraw)
		{
			bool b;
			b = true;
			return b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMJ1939check(Object sender, EventArgs ea)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMCANzeroSP(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearizeSP(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckSP(int i, tState next, int delay, string cmd, int angVal, int angTol, tState repeatState)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearizeAckSP(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearizeAckSPpi(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMMoveLinearizeSP(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool InitWT(string modelWT)
		{
			bool b;
			b = true;
			return b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckSPma(int i, tState next, int delay, string cmd, int angVal, int angTol, tState repeatState)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckIDXY(int i, tState next, string cmd, int angVal, int angTol, tState repeatState)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckIntValue(int i, tState next, string cmd, int value)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMFirmwareCheck(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMMoveLinearizeIDXY(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMMoveCheckInterventionIDXY(Object sender, EventArgs ea)
		{
			return;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMMoveCheckInterventionShort(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMTxtUpload(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMSenseReset(Object sender, EventArgs ea)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearizePinco(Object sender, EventArgs ea)
		{
			return;
		}		

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearizePincoFast(Object sender, EventArgs ea)
		{
			return;
		}
		#endregion
		
		// metodo per inizializzare elementi esterni alla scheda di gestione del pannello
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void FeedVariables(string[] arrStr)
		{
			return;
		}
		
		#region button event processors
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void goButton_Click(object sender, EventArgs e)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void ackButton_Click(object sender, EventArgs e)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void endButton_Click(object sender, EventArgs e)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void repeatButton_Click(object sender, EventArgs e)
		{
			return;
		}
		#endregion
		
		#region serial event processor for PI
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void PiSerial_DataReceived(object sender, PiSerialDataEventArgs psdea)
		{
			return;
		}
		#endregion
		
		
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void FromChainedObject_Received(object sender, EventArgs ea)
		{
			return;
		}
	}
}
