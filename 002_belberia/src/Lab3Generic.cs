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
        public tLab3Type calType;
        public string scenarioName;

        public Button startButton, tiltZeroButton, moveStopToggleButton;
        public bool firstReadDone;
        public bool isRefreshNeededMoveStop;

        private bool isMoving;
        private string startButtonStr, stopButtonStr;
        private string moveStr, stopMoveStr;
        private string stateStr, angleStr, addInfoStr, addInfoTilt, addInfoCurr, addInfoJib;

        private Image imgWarning;
        private ImageList moveImgList;
        public Button readButton;
        public Button sendButton;

        private Size fatButtonSize;
        private Color colorStart, colorStop, colorTiltZero, colorMove, colorStopMove, colorRead, colorSend, colorForeReadSend;

        public LedDisplayGeneric ledDisplay;
        public Button[] arrBeginButton;
        public Button[] arrCancelButton;
        public Button zeroLevelButton, zeroAngleButton;
        public string zeroAngleButtonPresentText, zeroAngleButtonNotPresentText;
        public Button exitButton, doneButton;
        private string cmdPeriodic;
        private string msg01, msg02;

        public CfgSectionObject manualCfgSection;
        public bool manualCfgLoaded;
        public bool loadControlEnable;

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

        private SmartPanelEventHandler smartPanelData;
        private SmartPanelEventArgs smartPanelEA;

        private DiagEventHandler diagnosisData;
        private DiagEventArgs diagEA;

        private TableLayoutPanel tlpLeft, tlpRight;
        bool debugBackColor = false;

        public TabControl tcSteps;

        private BPEhLink link;

        private string ans, ans2, ans3, ans4;
        private int val;

        private PrecisionTimer.Timer mTimer;

        private System.Threading.AutoResetEvent waitFreeSerialEvent;

        int timerPeriod;
        int waitBetweenToggleTime;

        private bool isAvailableZeroCommand;
        private int elapsedTick, lastElapsedTick, startTick, resumeTick;

        public DiagnosisPanel dgnPanel;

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

        private float[][] arrArrSave;
        private float[] arrSaveTime;
        private int indexSave;
        private int inputLen;
        private static char[] separatorChars;
        protected int maxNumParseErrors = 100;
        protected int numParseErrors = 0;
        private string lastShownValues = "";

        private int refreshCount = 0;

        public event DeviceDataEventHandler DeviceData;
        public DeviceDataEventArgs deviceDataEventArgs;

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

        private string dummyStateLed, currentStateLed, previousStateLed;
        private int readTimeout;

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

            link	= new BPEhLink();
            hydraulicPreSelection	= false;
            hydraulicPreSelection_old= false;

            currErog		= 0.0f;
            diag_4			= -1;
            outDanfoss		= -1;
            wiringFault		= false;

            waitBetweenToggleTime	= 20000;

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

            readTimeout		= 500;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void raise_DeviceData(object value0, DeviceDataEventArgs value1)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnDiagData(DiagEventArgs dea)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnSmartPanelData(SmartPanelEventArgs spea)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParameterConfigDisenable(bool en)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartZeroLevelDisenable(bool en)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ColorOn(bool en)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadPar_Click(object sender, System.EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendPar_Click(object sender, System.EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendCommand_Click(object sender, System.EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnDeviceData(DeviceDataEventArgs ddEA)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartAuto_Click(object sender, System.EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTimerTick(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLink(CommonSerial refS, BoardFamilyContainer refBFC)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerifyAngleJib()
        {
        }

        #endregion

        #region PRIVATE

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlAddControl(Control parent, Control child)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TableLayoutAddControl(TableLayoutPanel parent, Control child, int col, int row)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlClear(Control control)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlSetText(Control control, string str)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlSetEnable(Control control, bool en)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlSetColor(Control control, Color color)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlSetTag(Control control, object tag)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonSetImgIndex(Control control, int index)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareManual()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetLayoutModeGL(string str)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareAuto()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareLoad()
        {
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
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string RenderFloatXLabel(DataSource s, float fx)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlotAngleAndCurrent(string str, int tick, int sampleRate, string str2, string str3, string str4)
        {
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
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshGraph()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartAuto()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopAuto()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopMoveToggle_Refresh()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveStopButtonSetState(tStopMoveState state)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopMoveToggle_Click(object sender, System.EventArgs ea)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AutoWork(string str)
        {
        }

        #endregion
    }
}
