using System.Runtime.CompilerServices;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;
using System.Text;
using System.Windows.Forms;

namespace belberia
{
	/// <summary>
	/// Turns a device's JSON description into the setup tool's model: sections, parameter and
	/// command panels, monitors, layouts, help and images. The current section, parameter, choice,
	/// layout and image being built are all kept in instance fields that every Parse method shares.
	/// One instance should therefore run one expansion at a time, because two expansions on the
	/// same instance, for example from different threads, would overwrite each other's state.
	/// </summary>
	public class JsonExpando
	{
		private CommonSerial rCS;

		private BoardFamilyContainer rBFC;

		private PCANLink rPCAN;

		private PiSerial rPI;

		private IniManager iniManager;

		private SettingsObject refSettings;

		private VersionContainer vC;

		private NamesContainer nC;

		private bool backColorEnable;

		private Icon iconPic;

		private LogicalExpressionParser leParser;

		private DeviceReader devReader;

		private object expObj;

		private object expTree;

		private string cluster;

		private object expNodes;

		private string treeNodeId;

		private string pageName;

		private string sectionName;

		private string sectionHeader;

		private string sectionLayoutType;

		private int sectionLayoutRowCount;

		private int sectionLayoutColCount;

		private string parameterName;

		private string hilfeStrBoot;

		private ArrayList parameterNames;

		private string parameterMemo;

		private string parameterType;

		private string strType;

		private int paramIndex;

		private int composedParamIndex;

		private int paramVirtualIndex;

		private int moduleRow;

		private int moduleCol;

		private int posX;

		private int posY;

		private double helpDouble;

		private int descriptionIndex;

		private string descriptionText;

		private string imageText;

		private string textAlign;

		private string textAlign2;

		private string headerTextAlign;

		private string textAlignChoice;

		private int choiceIndex;

		private string choiceText;

		private int choiceValue;

		private ArrayList choiceValues;

		private string size;

		private int width;

		private int height;

		private int spacing;

		private int displayLines;

		private int midWidth;

		private int midWidth2;

		private int midWidth3;

		private int midHeight;

		private int borderWidth;

		private int borderHeight;

		private bool choiceValueIsSet;

		private bool showMemo;

		private bool showDisabledChoices;

		private bool readOnly_;

		private bool checkDisable;

		private bool setReadOnlyAndCheckDisableOnHidden;

		private bool outGrid;

		private string conditionalExpression;

		private string setExpression;

		private string minMaxStep;

		private string transformExpression;

		private string transformInverse;

		private bool confirmRequired;

		private bool isWithinMonitorObjParsingScope;

		private string buttonText;

		private string commandText;

		private string actionStr;

		private string ttText;

		private string strToDecode;

		private string helpFile;

		private string infoVersion;

		private string entryFile;

		private string logFile;

		private string imageFolder;

		private string[] arrArg;

		private string[] arrCondArgs;

		private string[] arrLegendaArgs;

		private string[] arrEffectArgs;

		private string[] arrEventArgs;

		private string[] arrImageArgs;

		private string[] arrXImageArgs;

		private string[] arrDescriptionArgs;

		private string[] arrDescriptions;

		private string[] arrHelpStr;

		private string[] arrMonitoredCommands;

		private int[] arrMonitoredCommandsLines;

		private int[] arrDefault;

		private int len;

		private string memoFile;

		private string currentConstraint;

		private string syntaxErr;

		private string readParameterTerminator;

		private int jcharDelay;

		private int jDelay;

		private JSON deviceJson;

		private object jsonObject;

		/// <summary>
		/// This is the only public field, so any code holding the instance can read or replace it
		/// at any moment, including while an expansion is in progress.
		/// </summary>
		public object expResourceObj;

		private JsonExpandoResource expandoRes;

		private string helpPath;

		private string filePath;

		private string dbStr;

		private string dbres;

		private StringBuilder hsb;

		private GrantedProperties.tDvjLevel userlevelHideSection;

		private GrantedProperties.tDvjLevel userlevelHideGroup;

		private GrantedProperties.tDvjLevel currentUserlevel;

		private GrantedProperties.tDvjLevel userlevelHideTab;

		private GrantedProperties.tDvjLevel userlevelHideContextMenu;

		private string userlevelTmpStr;

		private GrantedProperties.tDvjLevel userlevelHideGroupPanel;

		private bool hideChoice;

		private bool notHidden;

		private Image image;

		private Image image_2;

		private Image[] arrImage;

		private string sizeImageMode;

		private string imageLocation;

		private string groupImageLocation;

		private string[] imagesStr;

		private bool maximizeImage;

		private bool showImage;

		private PictureBox helpPicBox;

		private string composedParameterName;

		private string field;

		private string separator;

		private string memoOn;

		private string memoOff;

		private string[] arrMeasureUnit;

		private string borderStyle;

		private string panelBorderStyle;

		/// <summary>
		/// These ArrayList fields are untyped, so each element comes back as object and needs a
		/// cast. A wrong cast fails only at run time, not at compile time.
		/// </summary>
		private ArrayList entryList;

		private ArrayList helpArrList;

		private ArrayList enableList;

		private ArrayList headerList;

		private ArrayList troubleshootingList;

		private ArrayList splitList;

		private ArrayList sepList;

		private ArrayList posLenList;

		private ArrayList removeList;

		private ArrayList axList;

		private bool[] helpArrBool;

		private string helpColor;

		private string helpColorBack;

		private ArrayList colorList;

		private ArrayList colorBackList;

		private int[] helpArrInt;

		/// <summary>
		/// This array is static, so every instance shares it. Writing into it changes what all
		/// instances see.
		/// </summary>
		private static char[] argbSep;

		private TypeConverter converter;

		private float penWidthF;

		private ResourceObject memoRes;

		private ResourceObject helpRes;

		private string tickStyle;

		private string orientation;

		private string chAlignment;

		private int lenC;

		private int lenX;

		private int lenIX;

		private int lenCx;

		private int lenDx;

		private int lenPr;

		private int lenDB;

		private int debugInt;

		private int genericSectionIndex;

		private float tolerance;

		private int scaling;

		private int decimalPlaces;

		private long defaultValueOrIndex64;

		private string defaultValueString;

		private bool hexadecimal;

		private bool explain;

		private int binaryDigitWidth;

		private CfgSectionObject genericCfgSecObj;

		private CfgSectionGroupObject sectionGroupObj;

		private CfgComposedSectionObject firstCfgComposedObj;

		private LayoutObject layoutObj;

		private ActivePanel[] arrPanelsObj;

		private ActivePanel[] arrSubPanelsObj;

		private DescriptionPanel[] arrDesObj;

		private ParameterPanel[] arrParObj;

		private ParameterPanel[] arrVirtualParObj;

		private DescriptionPanel desObj;

		private DrawPanel drawObj;

		private DoPanel sacObj;

		private PlausibilityPanel plaObj;

		private CollaudoPanel collaudoObj;

		private ParameterPanel parObj;

		private CommandPanel cmdObj;

		private GroupPanel groupObj;

		private Choice[] arrChoiceObj;

		private ParameterPanel[] arrFieldObj;

		private CommandPanel[] arrCommandObj;

		private LayoutObject layoutObjCopy;

		private DescriptionPanel[] arrDesObjCopy;

		private ParameterPanel[] arrFieldObjCopy;

		private ActivePanel[] arrActiveObjCopy;

		private MonitorSectionObject monitorSecObj;

		private MonitorSectionObject[] arrMonitorSubSections;

		private MonitorSectionObject[] arrMonSecObj;

		private MonitorPanel monitorPanelObj;

		private DiagnosisPanel diagnosisPanelObj;

		private CheckListPanel checkListPanelObj;

		private LedDisplayPanel ledDisplayPanelObj;

		private HistoPanel histoPanelObj;

		private LinearGaugePanel linearGaugePanelObj;

		private MonitorPanel[] arrMonPanelObj;

		private Multiplexer multiplexerObj;

		private Demultiplexer demultiplexerObj;

		private Demultiplexer[] arrDemultiplexerObj;

		private Diz dizObj;

		private Diz[] arrDizObj;

		private float fontSize;

		private FontStyle fontStyle;

		private FontStyle choiceFontStyle;

		private string fontName;

		private string plotSettings;

		private string tablesLayoutType;

		private string integerSettings;

		private int[] arrPad;

		/// <summary>
		/// This four-slot array is static and mutable. Any code that writes into it instead of
		/// copying it changes the value for every instance.
		/// </summary>
		private static int[] nullPad;

		private string[] strSettings;

		private string[] tablesDefinition;

		private WeightCompute weightComputeObj;

		private DeflectionCompute deflectionComputeObj;

		private PropertiesObject propObj;

		private BoardPropertiesObject boardPropObj;

		private BoardInterfaceObject boardInterfaceObj;

		private TreeNodeObject treenodeObj;

		private CfgSectionObject[] arrSubSections;

		private bool withAns;

		private bool isPwd;

		private bool isSetValueCommand;

		private string dateTimeFormat;

		private string checkAliveStr;

		private string sectionGroupName;

		private string sectionId;

		private string sectionGroupId;

		private string lab3Type;

		private string groupPanelId;

		private string groupPanelMemo;

		private EventPanel eventObj;

		private string[] arrAllowedHook;

		private StringBuilder sbMessage;

		private StringBuilder sbMsgConfirmReq;

		private GrantedProperties.tAllowedSetDue allowedSet;

		private CommandsGenericObject[] arrCmdGenObj;

		private StepObject[] arrStep;

		private CommandsGenericObject stepCmdGenObj;

		private bool cfgFileEnable;

		private bool cfgSendCheckEnable;

		private CommandsObject commandsTab;

		/// <summary>
		/// NoInlining on this member and on every other one keeps each as its own JIT frame. Stack
		/// traces and frame-based lookups therefore report it even when its body is tiny.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JsonExpando(IniManager refIni, VersionContainer refVC, NamesContainer refNC, LogicalExpressionParser refLEP, SettingsObject refSo, CommonSerial refCS, BoardFamilyContainer refBFC, PCANLink refPCANLink, PiSerial refPiSerial)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetIcon(Icon ico)
		{
		}

		/// <summary>
		/// The result is typed as object, so callers must cast it to the model type they expect.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Expand(object jsObj, DeviceReader refDR, bool bckEn)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private InfoObject ParseInfo(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BoardPropertiesObject ParseBoardProperties(string str)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private PropertiesObject ParseProperties(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BoardPropertiesTree ParseBoardPropertiesTree(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BoardInterfaceObject ParseBoardInterface(string str)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BoardInterfaceTree ParseBoardInterfaceTree(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TreeNodeObject ParseNode(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CfgObject ParseCfgObject(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CfgSectionGroupObject ParseSectionGroup(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MonitorObject ParseMonitorObject(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CfgSectionObject ParseParSection(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CfgComposedSectionObject ParseComposedParSection(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CfgComposedSectionObject ParsePreviousComposedSection(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MonitorSectionObject ParseMonitorSectionGroup(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MonitorSectionObject ParseMonitorSection(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private LayoutObject ParseLayout(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DescriptionPanel[] ParseArrDescr(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MonitorPanel[] ParseArrMonitorPanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Diz[] ParseArrDiz(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Demultiplexer[] ParseArrDemultiplexer(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ActivePanel[] ParseArrPanels(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ActivePanel[] ParseArrSubPanels(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ParameterPanel[] ParseArrParam(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ParameterPanel[] ParseArrVirtualParam(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Choice[] ParseArrChoices(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DescriptionPanel ParseDescr(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DrawPanel ParseDrawPanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private EventPanel ParseEventPanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private GroupPanel ParseGroupPanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Diz ParseDiz(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Multiplexer ParseMultiplexer(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Demultiplexer ParseDemultiplexer(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MonitorPanel ParseMonitorPanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MonitorPanel ParsePlotPanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ParameterPanel ParseParameter(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ParameterPanel ParseField(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CommandsGenericObject ParseCommandsGeneric(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CommandPanel[] ParseArrCommands(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CommandPanel ParseCommand(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DoPanel ParseDoPanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private PlausibilityPanel ParsePlausibilityPanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CollaudoPanel ParseCollaudoPanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CommandsObject ParseCommandsObject(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Lab3Generic ParseLab3(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private StepObject[] ParseArrSteps(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private StepObject ParseStep(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DiagnosisPanel ParseDiagnosisPanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CheckListPanel ParseCheckListPanel(object obj, bool isErrorCheck)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private LedDisplayPanel ParseLedDisplayPanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private HistoPanel ParseHistoPanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private LinearGaugePanel ParseLinearGaugePanel(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CrossInhibit[] ParseArrInhibit(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CrossInhibit ParseInhibit(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TablesObject ParseTables(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private WeightCompute ParseWeightCompute(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DeflectionCompute ParseDeflectionCompute(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int[] Padding(string pdStr)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ParseKeyVal(ArrayKeyVal arrKeyVal)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ParseArray(ArrayList arrList)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private tBPEhParameterPanelType Str2ParameterType(string strType)
		{
			return default(tBPEhParameterPanelType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Parse(object jsObj)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Skip(object jsObj)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ContentAlignment ConvertToAlign(string strAlign)
		{
			return default(ContentAlignment);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BorderStyle ConvertToBorderStyle(string str)
		{
			return default(BorderStyle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ResourceObject RetrieveExternalResource(string file)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string ResourceDecode(string str)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string ResourceDecode(string str, ResourceObject expRes)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool EntryIsAvailable(string str, ResourceObject expRes)
		{
			return true;
		}

		/// <summary>
		/// The runtime runs this once per application domain, before the first instance or static
		/// member is used, and guards it against concurrent first use. Both argbSep and nullPad are
		/// therefore filled before any instance code can read them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static JsonExpando()
		{
			argbSep = new char[1];
			argbSep[0] = ',';
			// New int arrays start zero-filled, and each slot is then set to zero again, so all
			// four entries read 0.
			nullPad = new int[4];
			nullPad[0] = 0;
			nullPad[1] = 0;
			nullPad[2] = 0;
			nullPad[3] = 0;
		}
	}
}
