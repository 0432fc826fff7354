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
		int piTarget;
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
		TArrowEventArgs txtResult;
		
		string bootString;

		/// <summary>
		/// The settings: tag/value pairs.
		/// </summary>
		string[] settings;
		static tState[] arrTurn = { tState.turn1, tState.turn2, tState.turn3, tState.turn4, tState.turn5, tState.turn6, tState.turn7, tState.turn8 };
		static tState[] arrSend = { tState.send1, tState.send2, tState.send3, tState.send4, tState.send5, tState.send6, tState.send7, tState.send8 };
		static tState[] arrWait = { tState.wait1, tState.wait2, tState.wait3, tState.wait4, tState.wait5, tState.wait6, tState.wait7, tState.wait8 };
		static tState[] arrCheck = { tState.check1, tState.check2, tState.check3, tState.check4, tState.check5, tState.check6, tState.check7, tState.check8 };
		#endregion

#pragma warning disable
        /// <summary>
        /// NoInlining keeps each method as its own stack frame. Stack traces and profilers then
        /// name it even when it is tiny.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ControlSetText(Control control, string str)
        {
        	if (control.InvokeRequired)
        		control.Invoke(myControlSetTextCallback, new object[] { control, str });
        	else
        		control.Text = str;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnCompletedEvent()
        {
        	System.EventHandler handler = CompletedEvent;
        	if (handler != null)
        		handler(this, EventArgs.Empty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnFeedEvent(object obj, tRegistrazioneType rt)
        {
        	FeedEventHandler handler = FeedEvent;
        	if (handler != null)
        		handler(this, new FeedEventArgs(obj, rt));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnStatusMessageEvent(string msg, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool en, tStatusMessageWarningLevel level)
        {
        	MessageEnWlEventHandler handler = StatusMessageEvent;
        	if (handler != null)
        		handler(this, new MessageEnWlEventArgs(msg, en, level));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnChainEvent()
        {
        	System.EventHandler handler = ChainEvent;
        	if (handler != null)
        		handler(this, EventArgs.Empty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnSendTxtEvent()
        {
        	System.EventHandler handler = SendTxtEvent;
        	if (handler != null)
        		handler(this, EventArgs.Empty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnCheckTxtEvent()
        {
        	System.EventHandler handler = CheckTxtEvent;
        	if (handler != null)
        		handler(this, EventArgs.Empty);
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
		public DoPanel([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bck, string dpName, string bootStr, CommonSerial refCS, BoardFamilyContainer refBFC, PCANLink refPCAN, PiSerial refPiSerial, string orientation, int row, int col, int w, int h, int x, int y, string intSettings, string[] arrStrSettings, string[] arrLeg, System.Drawing.ContentAlignment align, int[] arrInt, string[] arrCmd, System.Collections.ArrayList angleList, System.Collections.ArrayList toleranceList, string[] moveArgs, System.Collections.ArrayList piList) : base(bck, orientation, row, col, w, h, x, y)
		{
			this.Name = dpName;
			this.bootString = bootStr;
			this.link = new BPEhLink(bck, refCS, refBFC);
			this.pcanlink = new PCANLink(bck, refPCAN, refBFC);
			// no PI link is a PI without port
			this.piSerial = refPiSerial ?? new PiSerial(null);
			this.arrLegende = arrLeg ?? new string[0];
			this.arrAttese = arrInt ?? new int[0];
			this.arrComandi = arrCmd ?? new string[0];
			this.arrMoves = moveArgs;
			this.arrAngles = angleList == null ? new int[0] : (int[])angleList.ToArray(typeof(int));
			this.arrTolerances = toleranceList == null ? new int[0] : (int[])toleranceList.ToArray(typeof(int));
			// intSettings names the operation; the settings hold the CAN ones as tag/value pairs
			this.doOperation = (tDoType)Enum.Parse(typeof(tDoType), intSettings, true);
			this.settings = arrStrSettings ?? new string[0];
			this.canBaudrate = Setting("<CANBAUD>", 250);
			this.idNodeUno = Setting("<NODE1>", 1);
			this.idNodeDue = Setting("<NODE2>", 0);
			this.isDouble = idNodeDue != 0;
			this.canTol = Setting("<CANTOL>", 50);
			this.isSync = Setting("<SYNC>", 1) != 0;
			this.scalaturaAngolo = (short)Setting("<SCALE>", 100);
			this.angCheckCANGradi = (short)Setting("<ANGLE>", 0);
			this.angoloCheckCANscalato = (short)(angCheckCANGradi * scalaturaAngolo);
			this.angoloCheckCANscalatoX = angoloCheckCANscalato;
			this.angoloCheckCANscalatoY = (short)(Setting("<ANGLEY>", angCheckCANGradi) * scalaturaAngolo);
			// the PI table's speeds (its two models), and its answers
			this.piVelX = Setting("<PIVELX>", 5000).ToString();
			this.piVelY = Setting("<PIVELY>", 5000).ToString();
			// the checks' angles: the points, or the midpoints between them (one, or two)
			int mids = doOperation == tDoType.LinCheckMidPoint ? 1 : doOperation == tDoType.LinCheckMidPointTwo ? 2 : 0;
			this.arrLinearizationPoints = mids == 0 ? arrAngles : new int[mids];
			for (int k = 0; k < mids; k++)
				arrLinearizationPoints[k] = (arrAngles[k] + arrAngles[k + 1]) / 2;
			// readings averaged, the intervention's step (PI unit), the SDO zero of the old firmware
			this.movAvgLen = Setting("<MOVAVG>", 1);
			this.deltaCheckIntervention = Setting("<STEP>", 1000);
			this.isOldFwVer = Setting("<OLDFW>", 0) != 0;
			piSerial.PiSerialDataDevice += PiSerial_DataReceived;

			this.myTimer = new System.Windows.Forms.Timer();
			this.myTimer.Tick += this.TimerEventProcessor;
			this.eA = EventArgs.Empty;
			this.myControlSetTextCallback = new ControlSetTextDelegate(ControlSetText);
			switch (doOperation)
			{
				case tDoType.Linearize: this.DoEvent += FSMLinearize; break;
				case tDoType.LinearizationCheck: this.DoEvent += FSMLinearizationCheck; break;
				case tDoType.LinCheckMidPoint: this.DoEvent += LinCheckMidPoint; break;
				case tDoType.LinCheckMidPointTwo: this.DoEvent += LinCheckMidPointTwo; break;
				case tDoType.CANcheck: this.DoEvent += FSMCANcheck; break;
				case tDoType.LinearizeSP: this.DoEvent += FSMLinearizeSP; break;
				case tDoType.LinearizeAckSP: this.DoEvent += FSMLinearizeAckSP; break;
				case tDoType.CANcheckSP: this.DoEvent += FSMCANcheck; break;
				case tDoType.CANzeroSP: this.DoEvent += FSMCANzeroSP; break;
				case tDoType.J1939check: this.DoEvent += FSMJ1939check; break;
				case tDoType.LinearizeAckSPpi: this.DoEvent += FSMLinearizeAckSPpi; break;
				case tDoType.MoveLinearizeSP: this.DoEvent += FSMMoveLinearizeSP; break;
				case tDoType.MoveLinearizeIDXY: this.DoEvent += FSMMoveLinearizeIDXY; break;
				case tDoType.LinearizePinco: this.DoEvent += FSMLinearizePinco; break;
				case tDoType.LinearizePincoFast: this.DoEvent += FSMLinearizePincoFast; break;
				case tDoType.MoveCheckInterventionIDXY: this.DoEvent += FSMMoveCheckInterventionIDXY; break;
				case tDoType.MoveCheckInterventionShort: this.DoEvent += FSMMoveCheckInterventionShort; break;
				case tDoType.SenseReset: this.DoEvent += FSMSenseReset; break;
				case tDoType.TxtUpload: this.DoEvent += FSMTxtUpload; break;
				case tDoType.FirmwareCheck: this.DoEvent += FSMFirmwareCheck; break;
				default: throw new NotSupportedException("DoPanel " + dpName + ": " + doOperation);
			}

			// the step's text, its answer, and the buttons: start, go on (the operator's ack), repeat the
			// failed step, end
			label = new Label();
			label2 = new Label();
			goButton = new Button();
			ackButton = new Button();
			repeatBtn = new Button();
			endButton = new Button();
			label.TextAlign = align;
			label.SetBounds(4, 4, w - 8, 40);
			label2.SetBounds(4, 46, w - 8, 36);
			goButton.Text = "Avvio";
			ackButton.Text = "Avanti";
			repeatBtn.Text = "Ripeti";
			endButton.Text = "Fine";
			Button[] buttons = new Button[] { goButton, ackButton, repeatBtn, endButton };
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].SetBounds(4 + i * ((w - 8) / 4), h - 34, (w - 8) / 4 - 4, 28);
				buttons[i].Enabled = i == 0;
				this.panel.Controls.Add(buttons[i]);
			}
			this.panel.Controls.Add(label);
			this.panel.Controls.Add(label2);
			goButton.Click += goButton_Click;
			ackButton.Click += ackButton_Click;
			repeatBtn.Click += repeatButton_Click;
			endButton.Click += endButton_Click;
			label.Text = arrLegende.Length > 0 ? arrLegende[0] : dpName;
			initBackColor = this.BackColor;
			state = tState.idle;
		}

		#region event, statemachine and routines
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int EndedOK()
		{
			int i;
			// 1 passed, -1 failed or aborted, 0 not ended
			i = endedOK ? 1 : (state == tState.endNotOK || state == tState.endAborted) ? -1 : 0;
			return i;
		}
		
		/// <summary>
		/// DoEvent is private, so only this class can attach handlers to it or raise it.
		/// </summary>
		private event System.EventHandler DoEvent;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnEvent(EventArgs ea)
		{
			// the end of a sequence is the same for every operation
			if (state == tState.prepareEndNotOK)
			{
				label.ForeColor = textColorNotOK;
				ControlSetText(label, "NON OK: " + label.Text + " (ripetere o finire)");
				repeatBtn.Enabled = true;
				endButton.Enabled = true;
				return;
			}
			if (state == tState.endOK || state == tState.endNotOK || state == tState.endAborted)
			{
				EndSequence(state == tState.endOK);
				return;
			}
			System.EventHandler handler = DoEvent;
			// a step whose port fails (the board gone) fails with the reason, as a wrong answer does;
			// the port is closed, so that Avvio opens it again
			try
			{
				if (handler != null)
					handler(this, ea);
			}
			catch (Exception ex)
			{
				link.Close();
				ControlSetText(label2, ex.Message);
				StartTimer(1, tState.prepareEndNotOK);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void TimerEventProcessor(Object sender, EventArgs ea)
		{
			myTimer.Stop();
			OnEvent(eA);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void StartTimer(int waitTime, tState nextState)
		{
			// the next step runs after waitTime ms, from the message loop
			state = nextState;
			myTimer.Interval = Math.Max(1, waitTime);
			myTimer.Start();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearizeTurn(int i, tState next)
		{
			// the legend tells where the sensor goes; the step goes on after its wait
			ShowLegend(i);
			StartTimer(i < arrAttese.Length ? arrAttese[i] : 0, next);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearizeTurnAck(int i, tState next)
		{
			// the legend tells where the sensor goes; the step goes on at the operator's ack
			ShowLegend(i);
			state = next;
			ackButton.Enabled = true;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearizePincoAck(int i, tState next)
		{
			LinearizeTurnAck(i, next);
		}
	
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void MovePi(int i, tState next)
		{
			// the table moves the sensor to the point's position; the legend tells which
			ShowLegend(i);
			PiMoveTo(int.Parse(arrMoves[i]), next);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void MovePiIDXY(int i, tState next)
		{
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckIntervention(int i, tState next)
		{
			// the sensor's switch, on the PI's input: not tripped, the sweep goes on to its end; tripped
			// past the sweep's start, the table's position must be the intervention's angle, and the
			// table goes level
			piAnswer = null;
			piSerial.WriteDelay("TI", 50);
			ans = piAnswer;
			bool on = ans == "I:1";
			if (!on && piTarget != SweepEnd(i))
				MoveIntervention(i, arrWait[i]);
			else if (on && piTarget != SweepStart(i) && Math.Abs(piTarget - arrAngles[i]) <= arrTolerances[i])
			{
				ControlSetText(label2, "TI -> " + ans + " a " + piTarget);
				MovePiZero(next);
			}
			else
			{
				toBeRepeatedState = arrTurn[i];
				CheckDone(false, "TI a " + piTarget, arrAngles[i] + " ± " + arrTolerances[i], 1, next);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void MoveIntervention(int i, tState next)
		{
			// from the sweep's turn, the table to the sweep's start; then one step further towards its end
			int end = SweepEnd(i);
			int step = Math.Sign(end - piTarget) * (int)deltaCheckIntervention;
			if (state == arrTurn[i])
			{
				ShowLegend(i);
				PiMoveTo(SweepStart(i), next);
			}
			else
				PiMoveTo(Math.Abs(end - piTarget) <= Math.Abs(step) ? end : piTarget + step, next);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void MovePiZero(tState next)
		{
			// the table level again
			PiMoveTo(0, next);
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearizeSend(int i, tState next)
		{
			// the point's command, taken when the board answers its prompt; a failed point is repeated
			// from its turn, a failed store by itself
			if (state == tState.store)
				toBeRepeatedState = tState.store;
			if (SendPrompt(arrComandi[i], 1, next))
				indiceCompletato = i + 1;
			else
				indiceRipetere = i;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void WaitSettlement(int i, tState next)
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void WaitSettlementPI(int i, tState next)
		{
			// the table's position until it is the point's, then the point's wait
			piAnswer = null;
			piSerial.WriteDelay("TP", 50);
			if (piAnswer != null && PiPosition(piAnswer) == piTarget)
				StartTimer(i < arrAttese.Length ? arrAttese[i] : 0, next);
			else if (++ansLoops < 100)
				StartTimer(50, state);
			else
			{
				ControlSetText(label2, "PI: " + piAnswer);
				toBeRepeatedState = arrTurn[i];
				StartTimer(1, tState.prepareEndNotOK);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearizeSendSinglePI(int i, tState next)
		{
			LinearizeSend(i, next);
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
			// the board's points cleared (<RESET>)
			toBeRepeatedState = state;
			SendPrompt(SettingText("<RESET>", ""), 1, next);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitIDXY(int i, tState next)
		{
			// axis i (X, Y) zeroed with the table level (<ZEROX>, <ZEROY>)
			toBeRepeatedState = tState.sendZero;
			SendPrompt(SettingText(i == 0 ? "<ZEROX>" : "<ZEROY>", ""), 1, next);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearize(Object sender, EventArgs ea)
		{
			// a turn and a send for each point; the last command stores the points
			int n = arrComandi.Length - 1;
			int t = Array.IndexOf(arrTurn, state);
			int i = Array.IndexOf(arrSend, state);
			if (state == tState.start)
				LinearizeTurn(0, arrSend[0]);
			else if (t >= 0)
				LinearizeTurn(t, arrSend[t]);
			else if (i >= 0)
				LinearizeSend(i, i + 1 < n ? arrTurn[i + 1] : tState.store);
			else if (state == tState.store)
				LinearizeSend(n, tState.endOK);
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearCheckTurn(int i, tState next)
		{
			LinearizeTurn(i, next);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int AngleExtractor(String str, int pos)
		{
			int x;
			// the answer's whole number at pos (0 the first), int.MinValue when it has none
			System.Text.RegularExpressions.MatchCollection m = System.Text.RegularExpressions.Regex.Matches(str ?? "", @"-?\d+");
			if (pos >= m.Count || !int.TryParse(m[pos].Value, out x))
				x = int.MinValue;
			return x;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinearCheckSend(int i, tState next, int delay)
		{
			// the point's command answers the board's angle, which must be the point's
			CheckSP(i, next, delay, arrComandi[i], arrLinearizationPoints[i], arrTolerances[i], arrTurn[i]);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool CheckAngleTAC(int doppio, int soll, int channelTolerance, int crossTolerance, int val1, int val2)
		{
			bool b;
			// each channel within its tolerance of soll; the two channels of a double sensor also
			// within crossTolerance of each other
			b = Math.Abs((long)val1 - soll) <= channelTolerance
				&& (doppio == 0 || (Math.Abs((long)val2 - soll) <= channelTolerance && Math.Abs((long)val1 - val2) <= crossTolerance));
			return b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearizationCheck(Object sender, EventArgs ea)
		{
			// a turn and a check for each point
			int n = arrLinearizationPoints.Length;
			int t = Array.IndexOf(arrTurn, state);
			int c = Array.IndexOf(arrCheck, state);
			if (state == tState.start)
				LinearCheckTurn(0, arrCheck[0]);
			else if (t >= 0)
				LinearCheckTurn(t, arrCheck[t]);
			else if (c >= 0)
				LinearCheckSend(c, c + 1 < n ? arrTurn[c + 1] : tState.endOK, 1);
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void LinCheckMidPointTwo(Object sender, EventArgs ea)
		{
			FSMLinearizationCheck(sender, ea);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void LinCheckMidPoint(Object sender, EventArgs ea)
		{
			FSMLinearizationCheck(sender, ea);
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
			LinearizeTurnAck(i, next);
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
			// each node greets with its boot-up (0x700 + node, state 0); the heartbeats that may follow
			// and the sync play no part
			b = Greeted(arrMSraw, idNodeUno) && (!isDb || Greeted(arrMSraw, idNodeDue));
			return b;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool PDOCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDb, MessageStatus[] arrMSraw, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isHBperiodic, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSy, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isCross, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isCW)
		{
			bool b;
			// each node's first PDO (0x180 + node) gives X and Y (16 bits, little endian, in the scaled
			// unit), within canTol of the angles expected; the crossed layouts are not told apart here
			b = arrMSraw != null;
			for (int n = 0; b && n < (isDb ? 2 : 1); n++)
			{
				MessageStatus m = Array.Find(arrMSraw, x => x.id == 0x180 + (n == 0 ? idNodeUno : idNodeDue));
				b = m != null && Math.Abs(BitConverter.ToInt16(m.data, 0) - angoloCheckCANscalatoX) <= canTol
					&& Math.Abs(BitConverter.ToInt16(m.data, 2) - angoloCheckCANscalatoY) <= canTol;
			}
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
			// the node's answer (0x580 + node) confirms the zero's write (0x6111, 1)
			b = arrMSraw != null && Array.Exists(arrMSraw, m => m.id == 0x580 + idNodeUno && m.len >= 4
				&& m.data[0] == ans_zero_sdo[0] && m.data[1] == ans_zero_sdo[1] && m.data[2] == ans_zero_sdo[2] && m.data[3] == ans_zero_sdo[3]);
			return b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private String PDOprintValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDb, MessageStatus[] arrMS, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSP)
		{
			String str;
			str = "";
			// the first PDO of each node
			for (int n = 0; arrMS != null && n < (isDb ? 2 : 1); n++)
			{
				int node = n == 0 ? idNodeUno : idNodeDue;
				MessageStatus m = Array.Find(arrMS, x => x.id == 0x180 + node);
				if (m != null)
					str += "nodo " + node + ": X " + BitConverter.ToInt16(m.data, 0) + " Y " + BitConverter.ToInt16(m.data, 2) + "  ";
			}
			return str;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CANReceiveBootUp(int i, tState next)
		{
			MessageStatus[] arr = pcanlink.ReadMessagesTimeout(500);
			if (BootUpCheck(isDouble, arr, isHeartbeatPeriodic, isSync))
				StartTimer(1, next);
			else
			{
				ControlSetText(label2, "boot-up?");
				toBeRepeatedState = tState.initCAN;
				StartTimer(1, tState.prepareEndNotOK);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CANReceivePDO(int i, tState next)
		{
			MessageStatus[] arr = pcanlink.ReadMessagesTimeout(500);
			ControlSetText(label2, PDOprintValue(isDouble, arr, false));
			if (PDOCheck(isDouble, arr, isHeartbeatPeriodic, isSync, isCrossed, isClockwise))
				StartTimer(1, next);
			else
			{
				toBeRepeatedState = tState.initCAN;
				StartTimer(1, tState.prepareEndNotOK);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CANReceiveSDO(int i, tState next)
		{
			if (SDOCheckZeroSP(pcanlink.ReadMessagesTimeout(500)))
				StartTimer(1, next);
			else
			{
				ControlSetText(label2, "SDO?");
				toBeRepeatedState = tState.initCAN;
				StartTimer(1, tState.prepareEndNotOK);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMCANcheck(Object sender, EventArgs ea)
		{
			// CANopen: the nodes restart and greet, start (NMT), and their PDO (after a sync) holds the
			// angles; CANcheckSP waits first for the operator's ack, CANzeroSP zeroes the node (SDO) once
			// started
			switch (state)
			{
				case tState.start:
					if (doOperation == tDoType.CANcheckSP)
						CANCheckWaitAck(0, tState.initCAN);
					else
						StartTimer(1, tState.initCAN);
					break;
				case tState.initCAN:
					ControlSetText(label, arrLegende.Length > 0 ? arrLegende[0] : Name);
					pcanlink.Init(canBaudrate);
					pcanlink.Write(0x000, 2, new byte[] { 0x81, 0 });
					StartTimer(10, tState.wait_BootUp);
					break;
				case tState.wait_BootUp:
					CANReceiveBootUp(0, tState.sendNMT);
					break;
				case tState.sendNMT:
					pcanlink.Write(0x000, 2, new byte[] { 0x01, 0 });
					StartTimer(10, doOperation == tDoType.CANzeroSP ? tState.send_zero_SDO : isSync ? tState.sendSynch : tState.wait_PDO);
					break;
				case tState.sendSynch:
					pcanlink.Write(0x080, 0, new byte[0]);
					StartTimer(10, tState.wait_PDO);
					break;
				case tState.wait_PDO:
					CANReceivePDO(0, tState.endOK);
					break;
			}
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void J1939ReceiveAddressClaim(int i, tState next)
		{
			MessageStatus[] arr = pcanlink.ReadMessagesTimeout(500);
			if (J1939AddressClaimCheck(isDouble, arr))
			{
				// then the node is asked for the group of the angles
				J1939id id = new J1939id();
				int pgn = Setting("<PGN>", 0xF029);
				id.SetId(0x18, 0xEA, (byte)idNodeUno, 0xF9);
				pcanlink.Write((uint)id.CANid, 3, new byte[] { (byte)pgn, (byte)(pgn >> 8), (byte)(pgn >> 16) });
				StartTimer(10, next);
			}
			else
			{
				ControlSetText(label2, "address claim?");
				toBeRepeatedState = tState.initJ1939;
				StartTimer(1, tState.prepareEndNotOK);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool J1939AddressClaimCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDb, MessageStatus[] arrMSraw)
		{
			bool b;
			// an address claim (PF 0xEE) gives the node's address, and its NAME the identity number
			b = false;
			foreach (MessageStatus m in arrMSraw ?? new MessageStatus[0])
			{
				J1939id id = new J1939id();
				id.CANid = (int)m.id;
				if (id.GetPF() != 0xEE)
					continue;
				idNodeUno = id.GetSA();
				j1939SN = (m.data[0] | m.data[1] << 8 | (m.data[2] & 0x1F) << 16).ToString();
				b = true;
			}
			return b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void J1939ReceivePGN(int i, tState next)
		{
			MessageStatus[] arr = pcanlink.ReadMessagesTimeout(500);
			if (J1939PGNcheck(isDouble, arr))
				StartTimer(1, next);
			else
			{
				toBeRepeatedState = tState.initJ1939;
				StartTimer(1, tState.prepareEndNotOK);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool CheckAngles(short angoloUnoRaw, short angoloDueRaw, short maxD)
		{
			bool b;
			b = Math.Abs(angoloUnoRaw - angoloCheckCANscalatoX) <= maxD && Math.Abs(angoloDueRaw - angoloCheckCANscalatoY) <= maxD;
			return b;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool J1939PGNcheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDb, MessageStatus[] arrMSraw)
		{
			bool b;
			// the group from the node holds the two angles (16 bits, little endian, in the scaled unit)
			b = false;
			foreach (MessageStatus m in arrMSraw ?? new MessageStatus[0])
			{
				J1939id id = new J1939id();
				id.CANid = (int)m.id;
				if (id.GetPGN() != Setting("<PGN>", 0xF029) || id.GetSA() != idNodeUno)
					continue;
				short x = BitConverter.ToInt16(m.data, 0);
				short y = BitConverter.ToInt16(m.data, 2);
				ControlSetText(label2, "SN " + j1939SN + ": X " + x + " Y " + y);
				b = CheckAngles(x, y, (short)canTol);
			}
			return b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMJ1939check(Object sender, EventArgs ea)
		{
			// J1939: the node claims its address when asked, then sends the group of its angles
			switch (state)
			{
				case tState.start:
					StartTimer(1, tState.initJ1939);
					break;
				case tState.initJ1939:
					ControlSetText(label, arrLegende.Length > 0 ? arrLegende[0] : Name);
					pcanlink.Init(canBaudrate);
					J1939id id = new J1939id();
					id.SetId(0x18, 0xEA, 0xFF, 0xF9);
					pcanlink.Write((uint)id.CANid, 3, new byte[] { 0x00, 0xEE, 0x00 });
					StartTimer(10, tState.waitAddressClaim);
					break;
				case tState.waitAddressClaim:
					J1939ReceiveAddressClaim(0, tState.waitPGN);
					break;
				case tState.waitPGN:
					J1939ReceivePGN(0, tState.endOK);
					break;
			}
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMCANzeroSP(Object sender, EventArgs ea)
		{
			// CANcheck with the node's zero between its start and its angles, which then read 0
			if (state == tState.send_zero_SDO)
			{
				pcanlink.Write((uint)(0x600 + idNodeUno), 8, isOldFwVer ? zero_sdo_25 : zero_sdo_27);
				StartTimer(10, tState.wait_zero_SDO);
			}
			else if (state == tState.wait_zero_SDO)
				CANReceiveSDO(0, isSync ? tState.sendSynch : tState.wait_PDO);
			else
				FSMCANcheck(sender, ea);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearizeSP(Object sender, EventArgs ea)
		{
			// the board's points reset, a turn and a send for each point, the store, then the board's
			// angle checked where the last point left the sensor (<CHECK>, <ANGLE>, <TOL>). Ack: the
			// operator's ack ends each turn; pi: the PI table turns the sensor, then the operator's ack
			bool ack = doOperation != tDoType.LinearizeSP;
			bool pi = doOperation == tDoType.LinearizeAckSPpi;
			int n = arrComandi.Length - 1;
			int t = Array.IndexOf(arrTurn, state);
			int w = Array.IndexOf(arrWait, state);
			int c = Array.IndexOf(arrCheck, state);
			int i = Array.IndexOf(arrSend, state);
			if (pi && PiInitStep(tState.resetSP1))
				return;
			if (state == tState.start)
				StartTimer(1, tState.resetSP1);
			else if (state == tState.resetSP1)
				ResetSP(0, arrTurn[0]);
			else if (t >= 0 && pi)
				MovePi(t, arrWait[t]);
			else if (t >= 0 && ack)
				LinearizeTurnAck(t, arrSend[t]);
			else if (t >= 0)
				LinearizeTurn(t, arrSend[t]);
			else if (w >= 0)
				WaitSettlementPI(w, arrCheck[w]);
			else if (c >= 0)
				LinearizeTurnAck(c, arrSend[c]);
			else if (i >= 0)
				LinearizeSend(i, i + 1 < n ? arrTurn[i + 1] : tState.store);
			else if (state == tState.store)
				LinearizeSend(n, tState.repeatCheck);
			else if (state == tState.repeatCheck && pi)
				CheckSPma(n, tState.endOK, 1, SettingText("<CHECK>", ""), Setting("<ANGLE>", 0), Setting("<TOL>", 50), tState.repeatCheck);
			else if (state == tState.repeatCheck)
				CheckSP(n, tState.endOK, 1, SettingText("<CHECK>", ""), Setting("<ANGLE>", 0), Setting("<TOL>", 50), tState.repeatCheck);
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckSP(int i, tState next, int delay, string cmd, int angVal, int angTol, tState repeatState)
		{
			// the board's angle within angTol of angVal
			ans = link.SendAndWaitAnsBPE(cmd, 1000);
			toBeRepeatedState = repeatState;
			CheckDone(CheckAngleTAC(0, angVal, angTol, angTol, AngleExtractor(ans, 0), 0), cmd, angVal + " ± " + angTol, delay, next);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearizeAckSP(Object sender, EventArgs ea)
		{
			FSMLinearizeSP(sender, ea);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearizeAckSPpi(Object sender, EventArgs ea)
		{
			FSMLinearizeSP(sender, ea);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMMoveLinearizeSP(Object sender, EventArgs ea)
		{
			// the PI table moves the sensor to each point, and the point is sent when the table is there
			int n = arrComandi.Length - 1;
			int t = Array.IndexOf(arrTurn, state);
			int w = Array.IndexOf(arrWait, state);
			int i = Array.IndexOf(arrSend, state);
			if (PiInitStep(arrTurn[0]))
				return;
			if (t >= 0)
				MovePi(t, arrWait[t]);
			else if (w >= 0)
				WaitSettlementPI(w, arrSend[w]);
			else if (i >= 0)
				LinearizeSendSinglePI(i, i + 1 < n ? arrTurn[i + 1] : tState.store);
			else if (state == tState.store)
				LinearizeSend(n, tState.endOK);
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool PiInitStep(tState next)
		{
			// the PI table's start (no port fails it), then its model's init; false for the other states
			if (state == tState.start)
				StartTimer(1, piSerial.GetModeName() == tPiSerialMode.NoPort.ToString() ? tState.piNoCommunication : tState.piInitStart);
			else if (state == tState.piNoCommunication)
			{
				ControlSetText(label2, "PI: " + piSerial.GetModeName());
				StartTimer(1, tState.prepareEndNotOK);
			}
			else if (state == tState.piInitStart)
				StartTimer(1, Setting("<WT>", 100) == 85 ? tState.piInitWT85 : tState.piInitWT100);
			else if (state == tState.piInitWT100 || state == tState.piInitWT85)
			{
				toBeRepeatedState = tState.piInitStart;
				StartTimer(1, InitWT(state == tState.piInitWT85 ? "WT85" : "WT100") ? tState.piInitEnd : tState.prepareEndNotOK);
			}
			else if (state == tState.piInitEnd)
				StartTimer(1, next);
			else
				return false;
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool InitWT(string modelWT)
		{
			bool b;
			// the table's motor on, its position here the home, its speed; it must then tell position 0
			// (a port that does not open fails the step, with its reason)
			try
			{
				piSerial.Open();
			}
			catch (Exception ex)
			{
				ControlSetText(label2, "PI: " + ex.Message);
				return false;
			}
			piAnswer = null;
			piSerial.WriteCmdDelay("MN");
			piSerial.WriteCmdDelay("DH");
			piSerial.WriteCmdDelay("SV" + (modelWT == "WT85" ? piVelY : piVelX));
			piSerial.WriteDelay("TP", 100);
			b = piAnswer != null && PiPosition(piAnswer) == 0;
			if (!b)
				ControlSetText(label2, "PI: " + (piAnswer ?? "no answer"));
			return b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckSPma(int i, tState next, int delay, string cmd, int angVal, int angTol, tState repeatState)
		{
			// the mean of the board's last movAvgLen angles within angTol of angVal
			long sum = 0;
			for (int k = 0; k < movAvgLen; k++)
			{
				ans = link.SendAndWaitAnsBPE(cmd, 1000);
				sum += AngleExtractor(ans, 0);
			}
			toBeRepeatedState = repeatState;
			CheckDone(CheckAngleTAC(0, angVal, angTol, angTol, (int)(sum / movAvgLen), 0), cmd, angVal + " ± " + angTol, delay, next);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckIDXY(int i, tState next, string cmd, int angVal, int angTol, tState repeatState)
		{
			// the board's X and Y angles within angTol of angVal and of each other
			ans = link.SendAndWaitAnsBPE(cmd, 1000);
			toBeRepeatedState = repeatState;
			CheckDone(CheckAngleTAC(1, angVal, angTol, angTol, AngleExtractor(ans, 0), AngleExtractor(ans, 1)), cmd, angVal + " ± " + angTol, 1, next);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckIntValue(int i, tState next, string cmd, int value)
		{
			// the board's answer must be value; a failure repeats the step before
			ans = link.SendAndWaitAnsBPE(cmd, 1000);
			CheckDone(AngleExtractor(ans, 0) == value, cmd, value.ToString(), 1, next);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMFirmwareCheck(Object sender, EventArgs ea)
		{
			// the firmware (first command) must answer the boot string; the serial number (second
			// command) then goes with it to the registration
			switch (state)
			{
				case tState.start:
					StartTimer(1, tState.fwCheck);
					break;
				case tState.fwCheck:
					ControlSetText(label, arrLegende.Length > 0 ? arrLegende[0] : Name);
					toBeRepeatedState = tState.fwCheck;
					fwVersion = link.SendAndWaitAnsBPE(arrComandi[0], 1000);
					ControlSetText(label2, fwVersion);
					StartTimer(1, fwVersion == bootString ? tState.fwCheckOk : tState.fwCheckNotOk);
					break;
				case tState.fwCheckOk:
					StartTimer(1, tState.SNCheck);
					break;
				case tState.fwCheckNotOk:
					ControlSetText(label2, fwVersion + " (" + bootString + "?)");
					StartTimer(1, tState.prepareEndNotOK);
					break;
				case tState.SNCheck:
					ControlSetText(label, arrLegende.Length > 1 ? arrLegende[1] : Name);
					numSerialeStr = link.SendAndWaitAnsBPE(arrComandi[1], 1000);
					StartTimer(1, tState.SNGet);
					break;
				case tState.SNGet:
					ControlSetText(label2, fwVersion + ", SN " + numSerialeStr);
					toBeRepeatedState = tState.SNCheck;
					if (string.IsNullOrEmpty(numSerialeStr) || numSerialeStr.IndexOf('$') >= 0)
					{
						StartTimer(1, tState.prepareEndNotOK);
						break;
					}
					// whether the unit is new to the register is the registration's to tell
					arrValoriRegistrazione = new string[] { numSerialeStr, fwVersion };
					tipoRegistrazione = tRegistrazioneType.Unknown;
					StartTimer(1, tState.endOK);
					break;
			}
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMMoveLinearizeIDXY(Object sender, EventArgs ea)
		{
			// the two axes zeroed with the table level and checked (<CHECK>, <TOL>), then the points as
			// in MoveLinearizeSP
			if (state == tState.piInitEnd)
				StartTimer(1, tState.sendZero);
			else if (state == tState.sendZero)
				InitIDXY(0, tState.sendZeroDue);
			else if (state == tState.sendZeroDue)
				InitIDXY(1, tState.zeroIDXY);
			else if (state == tState.zeroIDXY)
				CheckIDXY(0, arrTurn[0], SettingText("<CHECK>", ""), 0, Setting("<TOL>", 50), tState.sendZero);
			else
				FSMMoveLinearizeSP(sender, ea);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMMoveCheckInterventionIDXY(Object sender, EventArgs ea)
		{
			// for each intervention, the table in steps along its sweep until the sensor's switch trips
			int t = Array.IndexOf(arrTurn, state);
			int w = Array.IndexOf(arrWait, state);
			int c = Array.IndexOf(arrCheck, state);
			if (PiInitStep(arrTurn[0]))
				return;
			if (t >= 0)
				MoveIntervention(t, arrWait[t]);
			else if (w >= 0)
				WaitSettlementPI(w, arrCheck[w]);
			else if (c >= 0)
				CheckIntervention(c, c + 1 < arrAngles.Length ? arrTurn[c + 1] : tState.endOK);
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMMoveCheckInterventionShort(Object sender, EventArgs ea)
		{
			FSMMoveCheckInterventionIDXY(sender, ea);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMTxtUpload(Object sender, EventArgs ea)
		{
			// the .txt (first command) sent through the program's Terminal, the board restarted (second
			// command, then the wait) to take it, and the .txt checked against the board
			switch (state)
			{
				case tState.start:
					ControlSetText(label, arrLegende.Length > 0 ? arrLegende[0] : Name);
					StartTimer(1, tState.txtUploadStart);
					break;
				case tState.txtUploadStart:
					OnSendTxtEvent();
					TxtRun(tArrowOperation.Send, tState.txtUploadRunning);
					break;
				case tState.txtUploadRunning:
					StartTimer(sendRunning ? 50 : 1, sendRunning ? state : tState.txtUploadEnded);
					break;
				case tState.txtUploadEnded:
					TxtDone(tState.txtUploadStart, tState.txtUploadWaitReset);
					break;
				case tState.txtUploadWaitReset:
					toBeRepeatedState = tState.txtUploadWaitReset;
					SendPrompt(arrComandi[1], arrAttese.Length > 0 ? arrAttese[0] : 0, tState.txtUploadCheckStart);
					break;
				case tState.txtUploadCheckStart:
					OnCheckTxtEvent();
					TxtRun(tArrowOperation.Verify, tState.txtUploadCheckRunning);
					break;
				case tState.txtUploadCheckRunning:
					StartTimer(checkRunning ? 50 : 1, checkRunning ? state : tState.txtUploadCheckCompleted);
					break;
				case tState.txtUploadCheckCompleted:
					TxtDone(tState.txtUploadCheckStart, tState.endOK);
					break;
			}
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMSenseReset(Object sender, EventArgs ea)
		{
			// the sensor's points reset, then its value (first command) must be a reset sensor's (<VALUE>)
			if (state == tState.start)
			{
				ControlSetText(label, arrLegende.Length > 0 ? arrLegende[0] : Name);
				StartTimer(1, tState.resetSP1);
			}
			else if (state == tState.resetSP1)
				ResetSP(0, tState.resetSP2);
			else if (state == tState.resetSP2)
				CheckIntValue(0, tState.endOK, arrComandi[0], Setting("<VALUE>", 0));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearizePinco(Object sender, EventArgs ea)
		{
			// the sensor turned left (Sx) and right (Dx), each point sent, then stored; each turn ends at
			// the operator's ack, or (Fast) after its wait
			int i = state == tState.turnDx ? 1 : 0;
			tState next = i == 0 ? tState.sendSx : tState.sendDx;
			if (state == tState.start || state == tState.turnSx || state == tState.turnDx)
			{
				if (doOperation == tDoType.LinearizePincoFast)
					LinearizeTurn(i, next);
				else
					LinearizePincoAck(i, next);
			}
			else if (state == tState.sendSx)
				LinearizeSend(0, tState.turnDx);
			else if (state == tState.sendDx)
				LinearizeSend(1, tState.store);
			else if (state == tState.store)
				LinearizeSend(2, tState.endOK);
		}		

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void FSMLinearizePincoFast(Object sender, EventArgs ea)
		{
			FSMLinearizePinco(sender, ea);
		}
		#endregion
		
		// metodo per inizializzare elementi esterni alla scheda di gestione del pannello
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void FeedVariables(string[] arrStr)
		{
			return;
		}
		
		/// <summary>
		/// The number after tag in the settings, def when they have none.
		/// </summary>
		private int Setting(string tag, int def)
		{
			string str = SettingText(tag, null);
			return str == null ? def : Convert.ToInt32(str, str.StartsWith("0x") ? 16 : 10);
		}

		/// <summary>
		/// The text after tag in the settings, def when they have none.
		/// </summary>
		private string SettingText(string tag, string def)
		{
			for (int i = 0; i + 1 < settings.Length; i += 2)
				if (settings[i] == tag)
					return settings[i + 1];
			return def;
		}

		/// <summary>
		/// The legend of step i in the panel; a failed step is repeated from the state showing it.
		/// </summary>
		private void ShowLegend(int i)
		{
			label.ForeColor = textColorOK;
			ControlSetText(label, i < arrLegende.Length ? arrLegende[i] : "");
			toBeRepeatedState = state;
		}

		/// <summary>
		/// Sends cmd: an answer whose first '$' is its last character (the board's prompt) goes on to
		/// next after delay ms, any other fails the step.
		/// </summary>
		private bool SendPrompt(string cmd, int delay, tState next)
		{
			ans = link.SendAndWaitAnsBPE(cmd, 1000);
			ControlSetText(label2, cmd + " -> " + ans);
			bool ok = !string.IsNullOrEmpty(ans) && ans.IndexOf('$') == ans.Length - 1;
			StartTimer(ok ? delay : 1, ok ? next : tState.prepareEndNotOK);
			return ok;
		}

		/// <summary>
		/// The end of a check of cmd's answer: passed, next after delay ms; failed, the answer and
		/// what was expected stay on the panel.
		/// </summary>
		private void CheckDone(bool ok, string cmd, string expected, int delay, tState next)
		{
			ControlSetText(label2, cmd + " -> " + ans + (ok ? "" : " (" + expected + "?)"));
			StartTimer(ok ? delay : 1, ok ? next : tState.prepareEndNotOK);
		}

		/// <summary>
		/// The table to pos (PI unit); its settlement is waited for against it.
		/// </summary>
		private void PiMoveTo(int pos, tState next)
		{
			piTarget = pos;
			piSerial.WriteCmdDelay("MA" + pos);
			ansLoops = 0;
			StartTimer(50, next);
		}

		/// <summary>
		/// Where the sweep of intervention i starts and ends: from level to its PI position, or
		/// (Short) across the intervention's angle by its tolerance only.
		/// </summary>
		private int SweepStart(int i)
		{
			return doOperation == tDoType.MoveCheckInterventionShort ? arrAngles[i] - Math.Sign(arrAngles[i]) * arrTolerances[i] : 0;
		}

		private int SweepEnd(int i)
		{
			return doOperation == tDoType.MoveCheckInterventionShort ? arrAngles[i] + Math.Sign(arrAngles[i]) * arrTolerances[i] : int.Parse(arrMoves[i]);
		}

		/// <summary>
		/// The program's Terminal sends or checks the .txt the first command names (beside the
		/// program) on a thread of its own; sendRunning / checkRunning tell while it runs.
		/// </summary>
		private void TxtRun(tArrowOperation operation, tState next)
		{
			BkgwArgs args = new BkgwArgs();
			try
			{
				args.commandStr = System.IO.File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, arrComandi[0]));
			}
			catch (Exception ex)
			{
				ControlSetText(label2, ex.Message);
				toBeRepeatedState = state;
				StartTimer(1, tState.prepareEndNotOK);
				return;
			}
			args.timeout = 2000;
			if (operation == tArrowOperation.Send)
				sendRunning = true;
			else
				checkRunning = true;
			txtResult = null;
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					txtResult = Form1.myTerminal.Run(operation, args, "=");
				}
				catch (Exception ex)
				{
					txtResult = new TArrowEventArgs(operation + 4);
					txtResult.message = ex.Message;
				}
				sendRunning = checkRunning = false;
			});
			StartTimer(50, next);
		}

		/// <summary>
		/// The Terminal's send or check ended: with errors (its message on the panel) it is repeated
		/// from its start, else next.
		/// </summary>
		private void TxtDone(tState start, tState next)
		{
			bool ok = txtResult != null && txtResult.operation < tArrowOperation.AbortedSend && txtResult.errors == 0;
			ControlSetText(label2, txtResult == null ? "" : txtResult.count + ": " + txtResult.message);
			toBeRepeatedState = start;
			StartTimer(1, ok ? next : tState.prepareEndNotOK);
		}

		/// <summary>
		/// The position a PI answer tells ("P:+0000001000"), -1 when it tells none.
		/// </summary>
		private static int PiPosition(string answer)
		{
			int pos;
			return answer.StartsWith("P:") && int.TryParse(answer.Substring(2), out pos) ? pos : -1;
		}

		/// <summary>
		/// Whether node sent its boot-up among the frames.
		/// </summary>
		private bool Greeted(MessageStatus[] arrMS, int node)
		{
			return arrMS != null && Array.Exists(arrMS, m => m.id == 0x700 + node && m.len >= 1 && m.data[0] == 0);
		}

		/// <summary>
		/// The sequence passed or failed: the panel shows it, and tells (a pass also feeds the
		/// registration and starts the next panel of the chain).
		/// </summary>
		private void EndSequence(bool ok)
		{
			myTimer.Stop();
			state = ok ? tState.endOK : (state == tState.endAborted ? tState.endAborted : tState.endNotOK);
			endedOK = ok;
			this.BackColor = ok ? endOKBackColor : endNotOKBackColor;
			label.ForeColor = ok ? textColorEndOK : textColorNotOK;
			ControlSetText(label, ok ? "OK" : "NON OK");
			ackButton.Enabled = false;
			repeatBtn.Enabled = false;
			endButton.Enabled = false;
			goButton.Enabled = true;
			OnStatusMessageEvent(Name + (ok ? ": OK" : ": NON OK"), true, ok ? tStatusMessageWarningLevel.CompletedOK : tStatusMessageWarningLevel.Alarm);
			OnCompletedEvent();
			if (!ok)
				return;
			if (arrValoriRegistrazione != null)
				OnFeedEvent(arrValoriRegistrazione, tipoRegistrazione);
			OnChainEvent();
		}

		#region button event processors
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void goButton_Click(object sender, EventArgs e)
		{
			endedOK = false;
			indiceCompletato = 0;
			arrValoriRegistrazione = null;
			this.BackColor = initBackColor;
			label.ForeColor = textColorOK;
			ControlSetText(label2, "");
			// the board's commands go on the serial port (opened if it is not)
			try
			{
				if (arrComandi.Length > 0)
					link.Open();
			}
			catch (Exception ex)
			{
				ControlSetText(label2, ex.Message);
				return;
			}
			goButton.Enabled = false;
			repeatBtn.Enabled = false;
			endButton.Enabled = true;
			state = tState.start;
			OnEvent(eA);
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void ackButton_Click(object sender, EventArgs e)
		{
			ackButton.Enabled = false;
			OnEvent(eA);
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void endButton_Click(object sender, EventArgs e)
		{
			// ends a failed sequence, or aborts a running one
			myTimer.Stop();
			state = state == tState.prepareEndNotOK ? tState.endNotOK : tState.endAborted;
			OnEvent(eA);
			return;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void repeatButton_Click(object sender, EventArgs e)
		{
			// the failed step again
			repeatBtn.Enabled = false;
			label.ForeColor = textColorOK;
			state = toBeRepeatedState;
			OnEvent(eA);
			return;
		}
		#endregion
		
		#region serial event processor for PI
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void PiSerial_DataReceived(object sender, PiSerialDataEventArgs psdea)
		{
			piAnswer = psdea.GetLine();
			return;
		}
		#endregion
		
		
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void FromChainedObject_Received(object sender, EventArgs ea)
		{
			// the panel before this one in the chain ended: this one starts when it passed
			if (((DoPanel)sender).EndedOK() == 1)
				goButton_Click(this, EventArgs.Empty);
			return;
		}
	}
}
