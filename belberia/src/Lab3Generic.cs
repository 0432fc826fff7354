/*
 * Builds a WinForms bench panel that exchanges text commands with a board over a serial link and
 * shows the results. It uses one of three layouts, chosen by calling PrepareManual, PrepareAuto or
 * PrepareLoad after construction, and each of these runs Init first. The constructor keeps
 * captions, images and the raw settings; Init turns the tag/value settings into commands and a
 * polling period, creates the buttons and splits the panel into a 40/60 two-column grid. Every
 * board exchange (parameter read or send, zero step, move/stop toggle, timer poll) waits on one
 * static AutoResetEvent and sets it again in a finally block, so exchanges take turns on the line;
 * SetLink supplies the link and frees the line. In the automatic layouts a thread-pool timer polls
 * the board, AutoWork splits each nine-field reply into LEDs, readouts and a rolling window of
 * samples that RefreshGraph plots, and every outcome reaches the diagnosis panel and the
 * DeviceData event through Report.
 */
#define PROTOCOL_V1b_PRESET

using System;
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using System.Globalization;


using belberia;



namespace belberia
{
    /// <summary>
    /// Bench panel for the tilt controller board: buttons, live readouts, a sample chart and a
    /// diagnosis area. Board commands leave through the DeviceData event.
    /// </summary>
    public class Lab3Generic : System.Windows.Forms.TableLayoutPanel
    {
        /// <summary>
        /// Set once by the constructor: calBck when bck is true, calNone otherwise; nothing else in
        /// this class changes it.
        /// </summary>
        public tLab3Type calType;
        public string scenarioName;

        /// <summary>
        /// All three are null until Init runs: Init creates startButton and moveStopToggleButton,
        /// and makes tiltZeroButton another name for zeroLevelButton, which the constructor already
        /// built.
        /// </summary>
        public Button startButton, tiltZeroButton, moveStopToggleButton;
        public bool firstReadDone;
        /// <summary>
        /// A flag for the owner: when it is true, StopMoveToggle_Refresh redraws the toggle from
        /// isMoving and then clears it.
        /// </summary>
        public bool isRefreshNeededMoveStop;

        /// <summary>
        /// Written only by MoveStopButtonSetState; StopMoveToggle_Click reads it to choose between
        /// the stop and move commands.
        /// </summary>
        private bool isMoving;
        private string startButtonStr, stopButtonStr;
        /// <summary>
        /// These start as captions from arrLegende, but Init overwrites them with the &lt;MOVE&gt;
        /// and &lt;STOPMOVE&gt; settings when those tags are present. StopMoveToggle_Click sends
        /// them to the board as commands, while the toggle's visible caption comes from
        /// moveEnabledStr and moveDisabledStr.
        /// </summary>
        private string moveStr, stopMoveStr;
        private string stateStr, angleStr, addInfoStr, addInfoTilt, addInfoCurr, addInfoJib;

        private Image imgWarning;
        private ImageList moveImgList;
        public Button readButton;
        public Button sendButton;

        private Size fatButtonSize;
        private Color colorStart, colorStop, colorTiltZero, colorMove, colorStopMove, colorRead, colorSend, colorForeReadSend;

        /// <summary>
        /// Built by the constructor from the legends and the six indicator images; AutoWork drives
        /// its arrLed entries from the LED field of each poll reply.
        /// </summary>
        public LedDisplayGeneric ledDisplay;
        public Button[] arrBeginButton;
        public Button[] arrCancelButton;
        public Button zeroLevelButton, zeroAngleButton;
        /// <summary>
        /// VerifyAngleJib shows the first text when zeroAngleButton has a command tag and the
        /// second when it has none.
        /// </summary>
        public string zeroAngleButtonPresentText, zeroAngleButtonNotPresentText;
        public Button exitButton, doneButton;
        /// <summary>
        /// Sent on every timer tick; it stays empty unless the settings hold a &lt;CMDPERIODIC&gt;
        /// pair.
        /// </summary>
        private string cmdPeriodic;
        /// <summary>
        /// msg01 is reported when a zero step gets a null answer without an exception; msg02 heads
        /// the alarm raised when poll replies keep failing to split into nine fields.
        /// </summary>
        private string msg01, msg02;

        /// <summary>
        /// Supplies the parameter names and values that ReadPar_Click and SendPar_Click walk by
        /// index, and PrepareManual adds it as a tab page when it is not null. If it is null, both
        /// handlers fail inside their try block and report the exception as an alarm.
        /// </summary>
        public CfgSectionObject manualCfgSection;
        /// <summary>
        /// Becomes true only after every parameter of the section has been read and stored; a
        /// failed read leaves it as it was.
        /// </summary>
        public bool manualCfgLoaded;
        public bool loadControlEnable;

        /// <summary>
        /// Set by VerifyAngleJib; StartZeroLevelDisenable re-enables zeroAngleButton only while
        /// this is true.
        /// </summary>
        public bool angleJibIsPresent;

        public StepPanel[] stepPanelFase;
        public TabPage[] tabpageFase;

        public System.Windows.Forms.GroupBox gbStart, gbZero, gbLevelling;

        public GroupBox gbConfig, gbShow, gbLed, gbDiag, gbTilt;

        public Label labelAngLegende, labelAngValori, labelCurLegende, labelCurValori;
        public Label labelHPPSLegende, labelHPPSValori;
        public Label labelErroriLegende, labelErroriValori;
        public Label labelWiringFaultLegende;
        public PictureBox pBoxHPPS, pBoxErrori, pBoxWiringFault;

        private Image imgErrorIdle, imgErrorOff, imgErrorOn, imgOilIdle, imgOilOff, imgOilOn;
        private string moveEnabledStr, moveDisabledStr;

        private bool[] bufferCheck = new bool[3];

        public SmartPanel	gbSmart;

        /// <summary>
        /// Private multicast delegate that only PrepareManual subscribes gbSmart to, so in the
        /// automatic layouts OnSmartPanelData finds no handler and does nothing.
        /// </summary>
        private SmartPanelEventHandler smartPanelData;
        private SmartPanelEventArgs smartPanelEA;

        /// <summary>
        /// Init subscribes dgnPanel here when one was passed in; without it, Report still raises
        /// DeviceData.
        /// </summary>
        private DiagEventHandler diagnosisData;
        private DiagEventArgs diagEA;

        /// <summary>
        /// Created by Init as the left (40%) and right (60%) cells of this panel; the Prepare
        /// methods fill them row by row.
        /// </summary>
        private TableLayoutPanel tlpLeft, tlpRight;
        bool debugBackColor = false;

        public TabControl tcSteps;

        /// <summary>
        /// The constructor makes one with no arguments; SetLink replaces it with one bound to the
        /// serial port and board family, and each exchange calls Open on it before sending.
        /// </summary>
        private BPEhLink link;

        /// <summary>
        /// Scratch answers shared by the click handlers; each handler reads ans right after writing
        /// it, while the timer path uses tmpStr instead.
        /// </summary>
        private string ans, ans2, ans3, ans4;
        private int val;

        /// <summary>
        /// Null while not polling; StartAuto_Click starts or stops polling according to whether it
        /// is null, and StopAuto sets it back to null after disposing it.
        /// </summary>
        private System.Threading.Timer mTimer;

        // one for all the pages: they share the board's serial line
        private static System.Threading.AutoResetEvent waitFreeSerialEvent;

        /// <summary>
        /// Milliseconds between polls: 200 after Init unless a &lt;PERIOD&gt; pair overrides it.
        /// StartAuto reads it when it creates the timer.
        /// </summary>
        int timerPeriod;
        int waitBetweenToggleTime;

        private bool isAvailableZeroCommand;
        /// <summary>
        /// elapsedTick is each poll's time in milliseconds since StartAuto and serves as the
        /// sample's time stamp; startTick stays -1 until polling first starts.
        /// </summary>
        private int elapsedTick, lastElapsedTick, startTick, resumeTick;

        public DiagnosisPanel dgnPanel;

        /// <summary>
        /// Null until PrepareAuto creates it; RefreshGraph does nothing while it is null, so the
        /// manual layout never plots.
        /// </summary>
        public GraphLib.PlotterDisplayEx display;

        private float angle;
        private float anglePrevious;

        private bool isDanfoss;
        private float current, currErog;
        private int canale, diag_4, outDanfoss;

        private bool hydraulicPreSelection;
        private bool hydraulicPreSelection_old;

        private bool errorIsPresent;
        private bool errorIsPresent_old;

        private bool wiringFault;
        private bool wiringFault_old;

        /// <summary>
        /// Invariant culture keeps '.' as the decimal mark on every machine. This matters because
        /// ',' already separates the fields, so a locale that uses ',' for decimals would split or
        /// misread the values.
        /// </summary>
        private CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
        protected static char[] arrSepChar;
        protected static char[] arrSepShowIs;

        private float[] minY, maxY;
        private float[] gridDistY;
        private float gridDistX = 100.0f;
        private float offsetSX  = 0.0f;
        private float displayWW = 400.0f;

        private bool refLinesEnabled = false;
        private float refLine1 = 0.0f;
        private float refLine2 = 0.0f;
        private Color refLineColor = Color.LightGray;

        private int movingDataLen;
        private string plotLmode;

        /// <summary>
        /// Static, so all panels share these two palettes. Changing an entry affects every
        /// instance. Each index in colorPlot pairs with the same index in colorPlotBack, and both
        /// hold six entries.
        /// </summary>
        private static Color[] colorPlot;
        private static Color[] colorPlotBack;

        /// <summary>
        /// Runs once per type, before any instance exists, so the shared separators and palettes
        /// are ready when the first constructor reads them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Lab3Generic()
        {
            arrSepChar = new char[1];
            arrSepChar[0] = ',';
            arrSepShowIs = new char[1];
            arrSepShowIs[0] = '_';

            // RefreshGraph draws the angle in colorPlot[0] and the current in colorPlot[3].
            colorPlot = new Color[6];
            colorPlot[0] = Color.Yellow;
            colorPlot[1] = Color.Gray;
            colorPlot[2] = Color.Gray;
            colorPlot[3] = Color.GreenYellow;
            colorPlot[4] = Color.FromKnownColor(KnownColor.Control);
            colorPlot[5] = Color.Bisque;

            colorPlotBack = new Color[6];
            colorPlotBack[0] = Color.FromKnownColor(KnownColor.Control);
            colorPlotBack[1] = Color.LightGreen;
            colorPlotBack[2] = Color.FromKnownColor(KnownColor.Control);
            colorPlotBack[3] = Color.Gray;
            colorPlotBack[4] = Color.FromKnownColor(KnownColor.Control);
            colorPlotBack[5] = Color.FromKnownColor(KnownColor.Control);

            // separatorChars is declared further down without an initializer, so this assignment
            // is its only value.
            separatorChars = new char[1];
            separatorChars[0] = ',';
        }

        private int s;
        private float rSX = 319;
        private float rDX = 0;
        private float timeStamp;

        private float currentUpperX;
        private int sampleIndex;
        private int currentXLabel;
        private String valueXLabel;
        private bool fractionalGridX;
        private int dbi, dbj;

        /// <summary>
        /// Rolling sample window of rSX entries per row: row 0 holds the angle and row 1 the
        /// current. Every row shifts together when the window is full, and arrSaveTime holds each
        /// sample's time in milliseconds.
        /// </summary>
        private float[][] arrArrSave;
        private float[] arrSaveTime;
        /// <summary>
        /// Count of valid samples in the window, from 0 to rSX; it is also the next index
        /// PlotAngleAndCurrent writes.
        /// </summary>
        private int indexSave;
        private int inputLen;
        private static char[] separatorChars;
        /// <summary>
        /// AutoWork raises its alarm only when numParseErrors reaches exactly this value. With the
        /// default, 100 bad replies give one alarm, and later ones stay silent until StartAuto
        /// resets the count.
        /// </summary>
        protected int maxNumParseErrors = 100;
        protected int numParseErrors = 0;
        /// <summary>
        /// Holds the message field of the last poll reply, so a message is reported once and not on
        /// every tick.
        /// </summary>
        private string lastShownValues = "";

        private int refreshCount = 0;

        public event DeviceDataEventHandler DeviceData;
        /// <summary>
        /// A single instance, created in Init and reused by every Report, so a handler sees its
        /// fields change on the next raise; SendCommand_Click also writes its lab3Calibration
        /// field.
        /// </summary>
        public DeviceDataEventArgs deviceDataEventArgs;

        /// <summary>
        /// Created in Init. The Control helpers pass them to Invoke to rerun themselves on the UI
        /// thread, so Init must run before any helper is called from another thread.
        /// </summary>
        private ControlControlDelegate myControlAddControlCallback;
        private TableLayoutAddControlDelegate myTableLayoutAddControlCallback;
        private ControlDoDelegate myControlClearCallback;
        private ControlSetTextDelegate myControlSetTextCallback;
        private ControlSetBooleanDelegate myControlSetEnableCallback;
        private ControlSetColorDelegate myControlSetColorCallback;
        private ControlSetObjectDelegate myControlSetTagCallback;
        private ControlSetIntDelegate myButtonSetImgIndexCallback;
        private ControlSetImageDelegate myControlSetImageCallback;

        private Button[] arrLcButton;
        private string strBasketOpening, strBasketClosing;
        private string strAngle, strCurrent, strHydraulicPPS;

        private Label showLabel, showLabel2;
        private System.Windows.Forms.Panel showPanel;

        /// <summary>
        /// Fields of the last poll reply, split on commas and parsed by AutoWork into the state
        /// fields below.
        /// </summary>
        private string[] arrIs;
        private int stateStep, stateInternal, stateFull;
        private string stateLed;
        private float stateAngle;
        private string stateTaraMode, stateTara, stateMessage;

        private string tmpStr, specialStr;
        private int dbCounter;

        /// <summary>
        /// Value type: assigning a tLed copies ledByte, but imgOnOff is an array, so the copy still
        /// points at the same Image slots.
        /// </summary>
        struct tLed
        {
            public string ledByte;
            public Image[] imgOnOff;
        }

        private tLed tmpState;

        /// <summary>
        /// previousStateLed keeps the LED string of the previous reply, so AutoWork touches the LED
        /// display only when the pattern changes.
        /// </summary>
        private string dummyStateLed, currentStateLed, previousStateLed;
        /// <summary>
        /// Milliseconds each command waits for its answer; the wait for a free line is twice this,
        /// 1000 ms.
        /// </summary>
        private int readTimeout;
        /// <summary>
        /// The settings: tag/value pairs (the periodic command, the step commands, the period).
        /// </summary>
        private string[] settings;

        #region PUBLIC METHODS

        /// <summary>
        /// Every arrLegende index used below must exist, including the raw indices 10, 11, 17 and
        /// 18. A shorter array throws IndexOutOfRangeException partway through construction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Lab3Generic(string strType, string name, bool bck, string plotSettingStr,
                            CfgSectionObject cfgSection,
                            DiagnosisPanel dgpan,
                            string[] arrLegende, string[] arrStrSettings, Image img, string[] arrStrImg, ArrayList listColor, ArrayList listColorBack, ImageList imgList)
        {
            // All six indicator states start with the same img, so off, idle and on look identical
            // here.
            imgErrorOff = img;
            imgErrorIdle = img;
            imgErrorOn  = img;
            imgOilOff   = img;
            imgOilIdle  = img;
            imgOilOn    = img;

            // Must follow the image assignments above. Before them the six fields are still null,
            // and those nulls would be passed in.
            ledDisplay = new LedDisplayGeneric(strType, arrLegende, arrStrSettings, imgErrorOff, imgErrorIdle, imgErrorOn, imgOilOff, imgOilIdle, imgOilOn, bck);

            moveImgList			= imgList;

            ledDisplay.Name	= "ledDisplayGeneric";

            // calBck only when bck is true. Any other value leaves calNone.
            calType= tLab3Type.calNone;
            if (bck == true)
            {
                calType = tLab3Type.calBck;
            }
            scenarioName	= name;
            startButtonStr	= jolly.ApplUpper(arrLegende[(int)enumReadStartPanest.eButtonStart]);
            moveStr			= jolly.ApplUpper(arrLegende[(int)enumReadStartPanest.eButtonMove]);
            // Same caption as moveStr, so the toggle text is identical whether moving or stopped.
            stopMoveStr		= moveStr;
            stopButtonStr	= jolly.ApplUpper(arrLegende[(int)enumReadStartPanest.eButtonStop]);
            stateStr		= jolly.ApplUpper(arrLegende[(int)enumReadStartPanest.eLegendaStato]);
            angleStr		= jolly.ApplUpper(arrLegende[(int)enumReadStartPanest.eLegendaAngolo]);
            addInfoStr		= jolly.ApplUpper(arrLegende[(int)enumReadStartPanest.eLegendaStatoAggiuntivo]);
            addInfoJib		= "  ";

            zeroAngleButtonPresentText		= arrLegende[(int)enumReadStartPanest.eZeroAngleButtonPresent];
            zeroAngleButtonNotPresentText	= arrLegende[(int)enumReadStartPanest.eZeroAngleButtonNotPresent];

            cmdPeriodic	= "";

            // The readouts are created hidden; PrepareAuto makes the angle and current pairs
            // visible and places them.
            labelAngLegende		= new Label();
            labelAngValori		= new Label();
            labelAngValori.Text	= "x";

            labelAngLegende.Visible	= false;
            labelAngValori.Visible	= false;
            strAngle			= jolly.ApplUpper(arrLegende[(int)enumReadStartPanest.eLabelStateAngle]);

            labelCurLegende		= new Label();
            labelCurValori		= new Label();
            labelCurValori.Text	= "x";
            labelCurLegende.Visible	= false;
            labelCurValori.Visible	= false;

            strCurrent		= jolly.ApplUpper(arrLegende[(int)enumReadStartPanest.eLabelStateCurrent]);

            labelHPPSLegende		= new Label();

            labelHPPSValori			= new Label();
            labelHPPSValori.Text		= "y";

            pBoxHPPS				= new PictureBox();
            pBoxHPPS.Image			= imgOilIdle;
            pBoxHPPS.SizeMode		= PictureBoxSizeMode.Normal;
            pBoxHPPS.Visible		= false;

            labelHPPSLegende.Visible= false;
            labelHPPSValori.Visible	= false;
            strHydraulicPPS			= jolly.ApplUpper(arrLegende[(int)enumReadStartPanest.eLabelStateHPPS]);

            labelErroriLegende		= new Label();

            labelErroriValori		= new Label();
            labelErroriValori.Text	= "z";

            pBoxErrori				= new PictureBox();
            pBoxErrori.Image		= imgErrorIdle;
            pBoxErrori.SizeMode		= PictureBoxSizeMode.Normal;
            pBoxErrori.Visible		= false;

            labelErroriLegende.Visible	= false;
            labelErroriValori.Visible	= false;

            labelWiringFaultLegende		= new Label();

            // Starts as true while wiringFault starts as false, so the current and previous values
            // differ from the outset.
            wiringFault_old				= true;
            pBoxWiringFault				= new PictureBox();
            pBoxWiringFault.Image		= imgOilIdle;
            pBoxWiringFault.SizeMode	= PictureBoxSizeMode.Normal;
            pBoxWiringFault.Visible		= false;

            labelWiringFaultLegende.Visible= false;

            // Built here, before Init, because Init stores the step commands from the settings in
            // the Tag of this button and of zeroAngleButton, and SendCommand_Click later sends the
            // clicked button's Tag.
            zeroLevelButton			= new Button();
            zeroLevelButton.Text	= arrLegende[(int)enumReadStartPanest.eButtonTiltZero];
            zeroLevelButton.BackColor	= Color.White;

            zeroAngleButton		= new Button();
            zeroAngleButton.Text= jolly.ApplUpper(arrLegende[(int)enumReadStartPanest.eButtonAngleZero]);
            zeroAngleButton.BackColor	= Color.White;

            exitButton			= new Button();
            exitButton.BackColor	= Color.White;
            exitButton.Visible	= false;

            doneButton			= new Button();
            doneButton.Text		= "CONFIRM";
            doneButton.BackColor	= Color.White;

            arrBeginButton		= new Button[4];
            Array.Resize(ref arrBeginButton, 4);

            arrBeginButton[0]	= startButton;
            arrBeginButton[1]	= tiltZeroButton;
            arrBeginButton[2]	= readButton;
            arrBeginButton[3]	= sendButton;

            arrCancelButton		= new Button[4];
            Array.Resize(ref arrLcButton, 4);

            arrCancelButton[0]	= doneButton;
            arrCancelButton[2]	= readButton;
            arrCancelButton[3]	= sendButton;

            arrLcButton		= new Button[4];
            Array.Resize(ref arrLcButton, 4);

            arrLcButton[0]	= doneButton;

            // The group boxes start empty here; only those used by the chosen Prepare method get
            // contents and a place in the grid.
            gbLed			= new GroupBox();
            gbLed.Text		= jolly.strLuci;
            gbLed.Dock		= DockStyle.Top;

            gbStart			= new GroupBox();
            gbStart.Dock	= DockStyle.Top;

            gbZero			= new GroupBox();
            gbZero.Text		= jolly.strTiltZero;
            gbZero.Dock		= DockStyle.Top;

            gbLevelling		= new GroupBox();
            gbLevelling.Text= jolly.strLeveling;
            gbLevelling.Dock= DockStyle.Top;

            gbConfig		= new GroupBox();
            gbConfig.Dock	= DockStyle.Top;

            gbShow			= new GroupBox();
            gbShow.Dock		= DockStyle.Top;

            gbDiag			= new GroupBox();
            gbDiag.Dock		= DockStyle.Fill;

            gbTilt			= new GroupBox();
            gbTilt.Dock		= DockStyle.Top;

            gbLed.Size = new Size(400, 80);

            // SetLink replaces this, and the exchanges rely on that call having been made.
            link	= new BPEhLink();
            hydraulicPreSelection	= false;
            hydraulicPreSelection_old= false;

            currErog		= 0.0f;
            diag_4			= -1;
            outDanfoss		= -1;
            wiringFault		= false;

            waitBetweenToggleTime	= 20000;

            // -1 marks that polling has never started.
            startTick	= -1;
            resumeTick	= -1;
            firstReadDone	= false;
            isMoving		= false;
            isRefreshNeededMoveStop	= false;

            // Raw indices, unlike the enum-based reads above. Their position in arrLegende must
            // stay fixed.
            moveEnabledStr	= arrLegende[17];
            moveDisabledStr = arrLegende[18];

            // rSX sets the buffer length to 319 samples. The loop below compares the int index
            // against this float, and the int is promoted.
            rSX = 319;
            arrArrSave			= new float[3][];
            // Array.Resize on a null reference allocates a new array of the requested length, so
            // these calls create the three rows and the time array.
            Array.Resize(ref arrArrSave[0], (int)rSX);
            Array.Resize(ref arrArrSave[1], (int)rSX);
            Array.Resize(ref arrArrSave[2], (int)rSX);
            Array.Resize(ref arrSaveTime, (int)rSX);

            for (dbi = 0 ; dbi < rSX ; dbi++)
            {
                // Half a period over 319 steps. The step is π/319 ≈ 0.00985 rad. For example, dbi
                // 0 gives sin 0, cos 1; dbi 318 gives sin ≈ 0.0098, cos ≈ -0.99995. Rows 1 and 2
                // hold the same cosine curve.
                arrArrSave[0][dbi] = (float)Math.Sin((float)Math.PI/rSX*dbi);
                arrArrSave[1][dbi] = (float)Math.Cos((float)Math.PI/rSX*dbi);
                arrArrSave[2][dbi] = (float)Math.Cos((float)Math.PI/rSX*dbi);
                // Time axis in steps of 10: 0, 10, … 3180 for dbi 318.
                arrSaveTime[dbi] = dbi*10;
            }

            // This is the caller's ImageList, not a copy, so its depth, size and contents change
            // for every other user of it too. Depth and size are set first, and the list is then
            // emptied, so it starts with no images at 50x50, 32-bit.
            moveImgList.ColorDepth		= ColorDepth.Depth32Bit;
            moveImgList.ImageSize		= new System.Drawing.Size(50, 50);
            moveImgList.Images.Clear();

            cmdPeriodic		= "";

            inputLen = 2;

            // Zero valid samples: the sine and cosine values above stay in the arrays, but
            // RefreshGraph plots only the first indexSave entries, so none of them appear, and the
            // first real samples overwrite them from index 0.
            indexSave = 0;

            msg01		= arrLegende[10];
            msg02		= arrLegende[11];

            // Created unsignaled: the first WaitOne blocks until Set is called. Each Set releases
            // one waiter and then resets automatically.
            waitFreeSerialEvent	= new System.Threading.AutoResetEvent(false);

            // LED state strings are two characters wide. All three start equal, so current and
            // previous match at first.
            dummyStateLed	= "00";
            currentStateLed	= "00";
            previousStateLed= "00";

            tmpState = new tLed();
            // Strings are immutable, so later reassigning currentStateLed does not change ledByte.
            tmpState.ledByte					= currentStateLed;
            // Five image slots, all null until filled.
            tmpState.imgOnOff				= new Image[5];

            ci	= System.Globalization.CultureInfo.InvariantCulture;

            isAvailableZeroCommand	= false;

            // Used as each command's answer wait and, doubled to 1000 ms, as the wait for the free
            // line.
            readTimeout		= 500;

            // Kept by reference for PrepareManual, the parameter handlers, Init's settings loop
            // and the diagnosis subscription.
            manualCfgSection	= cfgSection;
            dgnPanel		= dgpan;
            settings		= arrStrSettings;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void raise_DeviceData(object value0, DeviceDataEventArgs value1)
        {
            // Copying the handler to a local first means that a subscriber removed between the
            // null test and the call cannot cause a null dereference.
            DeviceDataEventHandler handler = DeviceData;
            if (handler != null)
                handler(value0, value1);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnDiagData(DiagEventArgs dea)
        {
            // Same local-copy pattern; the sender is always this panel.
            DiagEventHandler handler = diagnosisData;
            if (handler != null)
                handler(this, dea);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnSmartPanelData(SmartPanelEventArgs spea)
        {
            SmartPanelEventHandler handler = smartPanelData;
            if (handler != null)
                handler(this, spea);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParameterConfigDisenable(bool en)
        {
            // Called only after Init has created readButton and sendButton; before that, the
            // helper would receive null controls.
            ControlSetEnable(readButton, en);
            ControlSetEnable(sendButton, en);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartZeroLevelDisenable(bool en)
        {
            // The angle zero button is enabled only when en is true and VerifyAngleJib found the
            // jib's angle sensor.
            ControlSetEnable(startButton, en);
            ControlSetEnable(zeroLevelButton, en);
            ControlSetEnable(zeroAngleButton, en && angleJibIsPresent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ColorOn(bool en)
        {
            // the start button turns into the stop button while the board is read
            ControlSetColor(startButton, en ? colorStop : colorStart);
            // Text and colour change together, so the caption always matches the colour.
            ControlSetText(startButton, en ? stopButtonStr : startButtonStr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadPar_Click(object sender, System.EventArgs e)
        {
            // the page's parameters from the board: "NAME" is answered "NAME=value"
            ParameterConfigDisenable(false);
            // Waits up to 1000 ms for another exchange to free the line, then goes ahead whether
            // or not it was freed.
            waitFreeSerialEvent.WaitOne(2 * readTimeout);
            try
            {
                link.Open();
                for (int j = 0; j < manualCfgSection.GetParNumber(); j++)
                {
                    // Example: the answer "NAME=12" stores "12". Only the text after the first '='
                    // is kept, so "NAME=a=b" stores "a=b".
                    ans = link.SendAndWaitAnsBPE(manualCfgSection.GetParName(j), readTimeout);
                    // A null answer, or one without '=', ends the loop with an exception; values
                    // already stored for earlier parameters stay stored.
                    if (ans == null || ans.IndexOf('=') < 0)
                        throw new BPECommTimeOutException(manualCfgSection.GetParName(j) + ": " + ans);
                    manualCfgSection.SetParValue(j, ans.Substring(ans.IndexOf('=') + 1));
                }
                manualCfgLoaded = true;
                Report(readButton.Text + ": OK", tStatusMessageWarningLevel.CompletedOK);
            }
            catch (Exception ex)
            {
                // Any failure, whether from Open, a missing answer or the section itself, becomes
                // one alarm carrying the exception message.
                Report(readButton.Text + ": " + ex.Message, tStatusMessageWarningLevel.Alarm);
            }
            finally
            {
                // Runs on every path, so the line is handed on even when Open or the loop throws.
                waitFreeSerialEvent.Set();
                ParameterConfigDisenable(true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendPar_Click(object sender, System.EventArgs e)
        {
            // the page's parameters to the board: "NAME=value" is answered with the same line
            ParameterConfigDisenable(false);
            waitFreeSerialEvent.WaitOne(2 * readTimeout);
            try
            {
                link.Open();
                for (int j = 0; j < manualCfgSection.GetParNumber(); j++)
                {
                    // The board must echo this exact line, compared as ordinal strings; the first
                    // mismatch stops the loop, so the parameters after it are not sent.
                    ans2 = manualCfgSection.GetParName(j) + "=" + manualCfgSection.GetParValue(j);
                    ans = link.SendAndWaitAnsBPE(ans2, readTimeout);
                    if (ans != ans2)
                        throw new BPECommTimeOutException(ans2 + ": " + ans);
                }
                Report(sendButton.Text + ": OK", tStatusMessageWarningLevel.CompletedOK);
            }
            catch (Exception ex)
            {
                Report(sendButton.Text + ": " + ex.Message, tStatusMessageWarningLevel.Alarm);
            }
            finally
            {
                waitFreeSerialEvent.Set();
                ParameterConfigDisenable(true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendCommand_Click(object sender, System.EventArgs e)
        {
            // a step of the board (zero of the tilt or of the angle): its command is the button's tag, and
            // the board answers its prompt when the step is done
            Button b = (Button)sender;
            // The start and zero buttons stay disabled for the whole step, so a second step cannot
            // be started from this panel meanwhile.
            StartZeroLevelDisenable(false);
            // The smart panel shows the step as running at its first stage, under the clicked
            // button's caption.
            smartPanelEA.SetGenericStateMsg(tSmartGenericState.Running, (int)tLab3Step.first, b.Text);
            OnSmartPanelData(smartPanelEA);
            // Only readers of this public field see Running; the DeviceData event that Report
            // raises later already carries Idle.
            deviceDataEventArgs.lab3Calibration = tBPEhLab3Calibration.Running;
            waitFreeSerialEvent.WaitOne(2 * readTimeout);
            try
            {
                link.Open();
                // The command is the Tag that Init set from the <TILTZERO> or <ANGLEZERO> setting.
                ans = link.SendAndWaitAnsBPE((string)b.Tag, readTimeout);
            }
            catch (Exception ex)
            {
                // The exception text takes the answer's place, so it fails the "$" test below and
                // appears in the report.
                ans = ex.Message;
            }
            finally
            {
                waitFreeSerialEvent.Set();
            }
            deviceDataEventArgs.lab3Calibration = tBPEhLab3Calibration.Idle;
            // The step succeeds only when the whole answer is exactly "$"; anything else,
            // including an exception message, is a failure.
            bool ok = ans == "$";
            // Success moves the smart panel to Completed at the done step; failure shows Failure
            // at the second step.
            smartPanelEA.SetGenericStateMsg(ok ? tSmartGenericState.Completed : tSmartGenericState.Failure, (int)(ok ? tLab3Step.done : tLab3Step.second), b.Text);
            OnSmartPanelData(smartPanelEA);
            // A null answer with no exception is reported with msg01.
            Report(b.Text + (ok ? ": OK" : ": " + (ans ?? msg01)), ok ? tStatusMessageWarningLevel.CompletedOK : tStatusMessageWarningLevel.Alarm);
            StartZeroLevelDisenable(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnDeviceData(DeviceDataEventArgs ddEA)
        {
            raise_DeviceData(this, ddEA);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartAuto_Click(object sender, System.EventArgs e)
        {
            // The same button starts and stops polling, and mTimer being null is the only state it
            // checks.
            if (mTimer == null)
                StartAuto();
            else
                StopAuto();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTimerTick(object sender, EventArgs e)
        {
            // a tick while the serial line is busy (a command, the previous tick) is skipped
            if (!waitFreeSerialEvent.WaitOne(0))
                return;
            try
            {
                link.Open();
                // Example: a startTick of 1000000 and a TickCount of 1002400 give 2400 ms.
                elapsedTick = Environment.TickCount - startTick;
                tmpStr = link.ReadMonitorWithAns(cmdPeriodic);
                // AutoWork runs on this timer thread, which is why its UI updates go through the
                // Invoke helpers.
                AutoWork(tmpStr);
            }
            catch (Exception ex)
            {
                // A reply whose numbers fail to parse throws out of AutoWork and is reported here
                // as an alarm on every such tick; these failures do not count toward
                // numParseErrors.
                Report(ex.Message, tStatusMessageWarningLevel.Alarm);
            }
            finally
            {
                waitFreeSerialEvent.Set();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLink(CommonSerial refS, BoardFamilyContainer refBFC)
        {
            // Call this before any exchange. Each constructor replaces the static event with a new
            // unsignaled one, and because the field is shared, this holds the line for every
            // panel. Until the event is set, the timer skips every tick and the next click handler
            // waits its full 1000 ms.
            link = new BPEhLink(refS, refBFC);
            // the serial line is free
            waitFreeSerialEvent.Set();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            // the buttons, the readouts and the settings (tag/value pairs) shared by the three layouts
            myControlAddControlCallback = new ControlControlDelegate(ControlAddControl);
            myTableLayoutAddControlCallback = new TableLayoutAddControlDelegate(TableLayoutAddControl);
            myControlClearCallback = new ControlDoDelegate(ControlClear);
            myControlSetTextCallback = new ControlSetTextDelegate(ControlSetText);
            myControlSetEnableCallback = new ControlSetBooleanDelegate(ControlSetEnable);
            myControlSetColorCallback = new ControlSetColorDelegate(ControlSetColor);
            myControlSetTagCallback = new ControlSetObjectDelegate(ControlSetTag);
            myButtonSetImgIndexCallback = new ControlSetIntDelegate(ButtonSetImgIndex);
            myControlSetImageCallback = new ControlSetImageDelegate(ControlSetImage);
            // Report and the click handlers write into these three objects, so none of them may
            // run before Init.
            deviceDataEventArgs = new DeviceDataEventArgs();
            smartPanelEA = new SmartPanelEventArgs();
            diagEA = new DiagEventArgs();
            colorStart = Color.LightGreen;
            colorStop = Color.Salmon;
            timerPeriod = 200;
            // Walks the settings in pairs: i+1 < Length stops before an unpaired last element, so
            // a length of 5 reads pairs 0-1 and 2-3 and ignores element 4. Unknown tags are
            // skipped, and a repeated tag overrides the earlier value.
            for (int i = 0; i + 1 < settings.Length; i += 2)
            {
                switch (settings[i])
                {
                    case "<CMDPERIODIC>": cmdPeriodic = settings[i + 1]; break;
                    case "<TILTZERO>": zeroLevelButton.Tag = settings[i + 1]; break;
                    case "<ANGLEZERO>": zeroAngleButton.Tag = settings[i + 1]; break;
                    case "<MOVE>": moveStr = settings[i + 1]; break;
                    case "<STOPMOVE>": stopMoveStr = settings[i + 1]; break;
                    // A period that is not an integer makes int.Parse throw out of Init.
                    case "<PERIOD>": timerPeriod = int.Parse(settings[i + 1], ci); break;
                }
            }
            startButton = new Button();
            startButton.Text = startButtonStr;
            startButton.BackColor = colorStart;
            startButton.Click += StartAuto_Click;
            readButton = new Button();
            readButton.Text = "READ";
            readButton.Click += ReadPar_Click;
            sendButton = new Button();
            sendButton.Text = "SEND";
            sendButton.Click += SendPar_Click;
            moveStopToggleButton = new Button();
            moveStopToggleButton.Click += StopMoveToggle_Click;
            // One handler serves both zero buttons and takes the command from whichever button
            // sent the click.
            zeroLevelButton.Click += SendCommand_Click;
            zeroAngleButton.Click += SendCommand_Click;
            // tiltZeroButton and zeroLevelButton now refer to the same button.
            tiltZeroButton = zeroLevelButton;
            foreach (Button b in new Button[] { startButton, readButton, sendButton, moveStopToggleButton, zeroLevelButton, zeroAngleButton })
                b.Size = new Size(160, 36);
            if (dgnPanel != null)
                diagnosisData += dgnPanel.Diag_DataReceived;
            // One row with two columns: 40% for the controls and 60% for the chart or smart panel.
            ColumnCount = 2;
            RowCount = 1;
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            Dock = DockStyle.Fill;
            tlpLeft = new TableLayoutPanel();
            tlpLeft.Dock = DockStyle.Fill;
            tlpLeft.ColumnCount = 1;
            tlpRight = new TableLayoutPanel();
            tlpRight.Dock = DockStyle.Fill;
            tlpRight.ColumnCount = 1;
            TableLayoutAddControl(this, tlpLeft, 0, 0);
            TableLayoutAddControl(this, tlpRight, 1, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerifyAngleJib()
        {
            // the angle zero is there only with the jib's angle sensor
            angleJibIsPresent = zeroAngleButton.Tag != null;
            ControlSetText(zeroAngleButton, angleJibIsPresent ? zeroAngleButtonPresentText : zeroAngleButtonNotPresentText);
            ControlSetEnable(zeroAngleButton, angleJibIsPresent);
        }

        #endregion

        #region PRIVATE

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlAddControl(Control parent, Control child)
        {
            // Invoke is synchronous: the calling thread waits while the UI thread reruns this
            // method, where InvokeRequired is false and the add takes place. The other helpers
            // below follow the same pattern.
            if (parent.InvokeRequired)
                parent.Invoke(myControlAddControlCallback, new object[] { parent, child });
            else
                parent.Controls.Add(child);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TableLayoutAddControl(TableLayoutPanel parent, Control child, int col, int row)
        {
            if (parent.InvokeRequired)
                parent.Invoke(myTableLayoutAddControlCallback, new object[] { parent, child, col, row });
            else
                parent.Controls.Add(child, col, row);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlClear(Control control)
        {
            if (control.InvokeRequired)
                control.Invoke(myControlClearCallback, new object[] { control });
            else
                control.Controls.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlSetText(Control control, string str)
        {
            if (control.InvokeRequired)
                control.Invoke(myControlSetTextCallback, new object[] { control, str });
            else
                control.Text = str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlSetEnable(Control control, bool en)
        {
            if (control.InvokeRequired)
                control.Invoke(myControlSetEnableCallback, new object[] { control, en });
            else
                control.Enabled = en;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlSetColor(Control control, Color color)
        {
            if (control.InvokeRequired)
                control.Invoke(myControlSetColorCallback, new object[] { control, color });
            else
                control.BackColor = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlSetTag(Control control, object tag)
        {
            if (control.InvokeRequired)
                control.Invoke(myControlSetTagCallback, new object[] { control, tag });
            else
                control.Tag = tag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonSetImgIndex(Control control, int index)
        {
            if (control.InvokeRequired)
                control.Invoke(myButtonSetImgIndexCallback, new object[] { control, index });
            else
                ((Button)control).ImageIndex = index;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareManual()
        {
            // the parameters of the page (read and sent) and the zero steps with their progress
            Init();
            VerifyAngleJib();
            tcSteps = new TabControl();
            tcSteps.Dock = DockStyle.Fill;
            tcSteps.Height = 200;
            // Without a section, the Read and Send buttons still appear, but their clicks end in
            // an alarm.
            if (manualCfgSection != null)
                tcSteps.TabPages.Add(manualCfgSection);
            gbConfig.Text = scenarioName;
            gbConfig.Height = 280;
            FlowLayoutPanel fl = new FlowLayoutPanel();
            fl.Dock = DockStyle.Bottom;
            fl.Height = 44;
            fl.Controls.Add(readButton);
            fl.Controls.Add(sendButton);
            gbConfig.Controls.Add(tcSteps);
            gbConfig.Controls.Add(fl);
            gbZero.Height = 70;
            FlowLayoutPanel fz = new FlowLayoutPanel();
            fz.Dock = DockStyle.Fill;
            fz.Controls.Add(zeroLevelButton);
            fz.Controls.Add(zeroAngleButton);
            gbZero.Controls.Add(fz);
            // The smart panel receives the two zero buttons' captions; subscribing it here is what
            // lets SendCommand_Click's progress reach it.
            gbSmart = new SmartPanel(jolly.strTiltZero, false, new string[] { zeroLevelButton.Text, zeroAngleButton.Text }, true, null);
            gbSmart.Dock = DockStyle.Fill;
            smartPanelData += gbSmart.Generic_DataReceived;
            // Left column: configuration above the zero buttons. Right column: the smart panel
            // above the diagnosis panel.
            TableLayoutAddControl(tlpLeft, gbConfig, 0, 0);
            TableLayoutAddControl(tlpLeft, gbZero, 0, 1);
            TableLayoutAddControl(tlpRight, gbSmart, 0, 0);
            if (dgnPanel != null)
                TableLayoutAddControl(tlpRight, dgnPanel, 0, 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetLayoutModeGL(string str)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareAuto()
        {
            // the board read every timerPeriod ms: its LEDs, angle and current, and their plot
            Init();
            // The left column in this layout holds the start button, LED display and readouts in
            // rows 0 to 2; PrepareLoad adds row 3.
            gbStart.Height = 60;
            gbStart.Controls.Add(startButton);
            gbLed.Controls.Add(ledDisplay);
            ledDisplay.Dock = DockStyle.Fill;
            gbShow.Text = stateStr;
            gbShow.Height = 90;
            labelAngLegende.Text = strAngle;
            labelCurLegende.Text = strCurrent;
            TableLayoutPanel tl = new TableLayoutPanel();
            tl.Dock = DockStyle.Fill;
            tl.ColumnCount = 2;
            // Made visible here because the constructor creates them hidden; the two-column grid
            // fills in legend, value order.
            foreach (Label l in new Label[] { labelAngLegende, labelAngValori, labelCurLegende, labelCurValori })
            {
                l.Visible = true;
                tl.Controls.Add(l);
            }
            gbShow.Controls.Add(tl);
            // Until this runs, RefreshGraph returns at once.
            display = new GraphLib.PlotterDisplayEx();
            display.Dock = DockStyle.Fill;
            display.GraphPane.Title.Text = scenarioName;
            display.GraphPane.XAxis.Title.Text = "s";
            display.GraphPane.YAxis.Title.Text = strAngle + " / " + strCurrent;
            TableLayoutAddControl(tlpLeft, gbStart, 0, 0);
            TableLayoutAddControl(tlpLeft, gbLed, 0, 1);
            TableLayoutAddControl(tlpLeft, gbShow, 0, 2);
            TableLayoutAddControl(tlpRight, display, 0, 0);
            if (dgnPanel != null)
                TableLayoutAddControl(tlpRight, dgnPanel, 0, 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareLoad()
        {
            // the load moved and stopped by the board, its angle and current read as in the automatic layout
            PrepareAuto();
            // The toggle starts as Stopped: caption moveEnabledStr, start colour, enabled.
            MoveStopButtonSetState(tStopMoveState.Stopped);
            gbTilt.Text = jolly.strLeveling;
            gbTilt.Height = 60;
            gbTilt.Controls.Add(moveStopToggleButton);
            TableLayoutAddControl(tlpLeft, gbTilt, 0, 3);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ColorSettings(ArrayList lc, ArrayList lcb)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PlotSettings(string str)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetStandardDataSource()
        {
            // the plot starts over
            indexSave = 0;
            RefreshGraph();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string RenderFloatXLabel(GraphLib.DataSource s, float fx)
        {
            // the time of a sample (ms) in seconds
            return (fx / 1000f).ToString("0.0", ci);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlotAngleAndCurrent(string str, int tick, int sampleRate, string str2, string str3, string str4)
        {
            // a sample (angle str, current str2) at tick ms: the last rSX samples are plotted
            if (indexSave >= rSX)
            {
                for (int r = 0; r < arrArrSave.Length; r++)
                    Array.Copy(arrArrSave[r], 1, arrArrSave[r], 0, (int)rSX - 1);
                Array.Copy(arrSaveTime, 1, arrSaveTime, 0, (int)rSX - 1);
                indexSave = (int)rSX - 1;
            }
            // A malformed angle throws FormatException here, after any shift, and the exception
            // reaches OnTimerTick's handler.
            arrArrSave[0][indexSave] = float.Parse(str, ci);
            // An empty current text plots as 0.
            arrArrSave[1][indexSave] = string.IsNullOrEmpty(str2) ? 0 : float.Parse(str2, ci);
            // The tick is milliseconds since StartAuto; RefreshGraph divides by 1000 for the axis.
            arrSaveTime[indexSave] = tick;
            indexSave++;
            RefreshGraph();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool WiringFaultCheck(bool err, int channel, int currErogata, int current, int lastDiag)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WiringFaultReset()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlSetImage(Control control, Image img)
        {
            if (control.InvokeRequired)
                control.Invoke(myControlSetImageCallback, new object[] { control, img });
            else
                ((PictureBox)control).Image = img;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshGraph()
        {
            if (display == null)
                return;
            // From a timer thread the redraw is posted with BeginInvoke and the caller does not
            // wait, so the copy below uses whatever indexSave holds when the UI thread runs it.
            if (display.InvokeRequired)
            {
                display.BeginInvoke(new MethodInvoker(RefreshGraph));
                return;
            }
            // angle and current against the time in seconds
            ZedGraph.GraphPane pane = display.GraphPane;
            pane.CurveList.Clear();
            // Both curves are rebuilt from the first indexSave samples on each call; with zero
            // samples they are empty.
            double[] t = new double[indexSave];
            double[] a = new double[indexSave];
            double[] c = new double[indexSave];
            for (int i = 0; i < indexSave; i++)
            {
                t[i] = arrSaveTime[i] / 1000.0;
                a[i] = arrArrSave[0][i];
                c[i] = arrArrSave[1][i];
            }
            pane.AddCurve(strAngle, t, a, colorPlot[0], ZedGraph.SymbolType.None);
            pane.AddCurve(strCurrent, t, c, colorPlot[3], ZedGraph.SymbolType.None);
            // AxisChange rescales the axes to the new data, and Invalidate requests a repaint.
            display.AxisChange();
            display.Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartAuto()
        {
            ColorOn(true);
            // The parameter buttons stay disabled while polling, so reads and sends do not compete
            // with the ticks.
            ParameterConfigDisenable(false);
            startTick = Environment.TickCount;
            // A new run starts with an empty plot window and a fresh parse-error count, so its
            // alarm can fire once more.
            indexSave = 0;
            numParseErrors = 0;
            // A due time of 0 runs the first poll at once on a thread-pool thread, then every
            // timerPeriod ms. A tick that starts while the previous one still holds the line is
            // skipped by OnTimerTick.
            mTimer = new System.Threading.Timer(delegate { OnTimerTick(this, EventArgs.Empty); }, null, 0, timerPeriod);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopAuto()
        {
            // Dispose stops future ticks but does not wait for one already running, which finishes
            // and frees the line on its own.
            mTimer.Dispose();
            mTimer = null;
            ColorOn(false);
            ParameterConfigDisenable(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopMoveToggle_Refresh()
        {
            // Redraws only when the flag asks for it, and resets the flag either way.
            if (isRefreshNeededMoveStop)
                MoveStopButtonSetState(isMoving ? tStopMoveState.IsMoving : tStopMoveState.Stopped);
            isRefreshNeededMoveStop = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveStopButtonSetState(tStopMoveState state)
        {
            isMoving = state == tStopMoveState.IsMoving;
            // While moving, the button shows moveDisabledStr in the stop colour; otherwise it
            // shows moveEnabledStr in the start colour.
            ControlSetText(moveStopToggleButton, isMoving ? moveDisabledStr : moveEnabledStr);
            ControlSetColor(moveStopToggleButton, isMoving ? colorStop : colorStart);
            // The button is disabled only while waiting for the board's answer.
            ControlSetEnable(moveStopToggleButton, state != tStopMoveState.WaitAns);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopMoveToggle_Click(object sender, System.EventArgs ea)
        {
            // the load moves, or stops: the board answers its prompt
            MoveStopButtonSetState(tStopMoveState.WaitAns);
            // The same 1000 ms wait for the line as the other commands, going ahead whether or not
            // the line was freed.
            waitFreeSerialEvent.WaitOne(2 * readTimeout);
            try
            {
                link.Open();
                ans = link.SendAndWaitAnsBPE(isMoving ? stopMoveStr : moveStr, readTimeout);
            }
            catch (Exception ex)
            {
                ans = ex.Message;
            }
            finally
            {
                waitFreeSerialEvent.Set();
            }
            // Any answer other than "$", including an exception message, leaves the toggle
            // Stopped.
            MoveStopButtonSetState(ans == "$" ? (isMoving ? tStopMoveState.Stopped : tStopMoveState.IsMoving) : tStopMoveState.Stopped);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AutoWork(string str)
        {
            // the board's state: "step,internal,full,LEDs,angle,tara mode,tara,message,current"
            arrIs = (str ?? "").Split(arrSepChar);
            // Example: "2,1,0,10,3.25,M,0,,1.40" splits into nine fields giving LED string "10",
            // angle 3.25, an empty message and current 1.40. Replies with fewer than nine fields
            // are counted and skipped; extra fields beyond nine are ignored.
            if (arrIs.Length < 9)
            {
                // The counter is compared for equality, so the alarm fires once per run, on the
                // maxNumParseErrors-th short reply.
                if (++numParseErrors == maxNumParseErrors)
                    Report(msg02 + ": " + str, tStatusMessageWarningLevel.Alarm);
                return;
            }
            // Numeric fields are parsed with the invariant culture; a field that is not a number
            // throws out of AutoWork to OnTimerTick.
            stateStep = int.Parse(arrIs[0], ci);
            stateInternal = int.Parse(arrIs[1], ci);
            stateFull = int.Parse(arrIs[2], ci);
            stateLed = arrIs[3];
            stateAngle = float.Parse(arrIs[4], ci);
            stateTaraMode = arrIs[5];
            stateTara = arrIs[6];
            stateMessage = arrIs[7];
            current = float.Parse(arrIs[8], ci);
            angle = stateAngle;
            currentStateLed = stateLed;
            // a LED's character: 1 lit, 0 off
            if (currentStateLed != previousStateLed)
                ledDisplay.Invoke(new MethodInvoker(delegate
                {
                    for (int i = 0; i < ledDisplay.arrLed.Length && i < currentStateLed.Length; i++)
                        ledDisplay.arrLed[i].SetState(currentStateLed[i] == '1' ? belberia.tLed.On : belberia.tLed.Off);
                }));
            previousStateLed = currentStateLed;
            ControlSetText(labelAngValori, angle.ToString("0.00", ci));
            ControlSetText(labelCurValori, current.ToString("0.00", ci));
            // The raw angle and current text is passed on and parsed again in PlotAngleAndCurrent,
            // with the elapsed milliseconds as the time stamp.
            PlotAngleAndCurrent(arrIs[4], elapsedTick, timerPeriod, arrIs[8], arrIs[6], arrIs[7]);
            // A message is reported when it is not empty and differs from the last reply's.
            // Because an empty message also replaces lastShownValues, a message that disappears
            // and then returns is reported again.
            if (stateMessage != "" && stateMessage != lastShownValues)
                Report(stateMessage, tStatusMessageWarningLevel.Standard);
            lastShownValues = stateMessage;
        }

        /// <summary>
        /// A message to the diagnosis and to the owner (DeviceData, as a status message).
        /// </summary>
        private void Report(string msg, tStatusMessageWarningLevel level)
        {
            // The diagnosis panel is told first, then DeviceData carries the same text as a status
            // message with its level; both event-argument objects are reused on every call.
            diagEA.SetMsg(msg);
            OnDiagData(diagEA);
            deviceDataEventArgs.selector = tDeviceDataSelector.StatusMessage;
            deviceDataEventArgs.message = msg;
            deviceDataEventArgs.warningLevel = level;
            OnDeviceData(deviceDataEventArgs);
        }

        #endregion
    }
}
