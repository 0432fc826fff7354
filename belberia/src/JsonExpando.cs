/*
 * Builds the setup tool's model from a device's JSON description. Expand decodes the text if
 * needed, dispatches on each top-level key and returns a DeviceObject or one of the board or node
 * trees. Each Parse method reads its object through ParseKeyVal. ParseKeyVal first hands nested
 * objects and lists to ParseEntry, so inner parts build themselves from the shared instance
 * fields, then clears those fields with ResetScalars and reads the object's own plain values into
 * them. The Parse method then turns the fields into its panel, section, rule or tab. Typed readers
 * such as Str, Int, Bool, StrArr and Level check each value and throw a FormatException naming the
 * key, and the current user level, taken at construction, decides which parts are hidden.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Globalization;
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
		/// <summary>
		/// The serial link stored here and the board family, PCAN and PI links below are handed
		/// unchanged to the production, plausibility, test-registration, lab and tables panels this
		/// class builds.
		/// </summary>
		private CommonSerial rCS;

		private BoardFamilyContainer rBFC;

		private PCANLink rPCAN;

		private PiSerial rPI;

		/// <summary>
		/// Given to each new DeviceObject and read by ParseCollaudoPanel for the test-registration
		/// keys; when it is null, ParseCollaudoPanel leaves the registration's connection string as
		/// it was.
		/// </summary>
		private IniManager iniManager;

		private SettingsObject refSettings;

		private VersionContainer vC;

		private NamesContainer nC;

		private bool backColorEnable;

		private Icon iconPic;

		/// <summary>
		/// Given to each DeviceObject and to every CrossInhibit rule, which evaluate the
		/// description's condition expressions with it.
		/// </summary>
		private LogicalExpressionParser leParser;

		/// <summary>
		/// Set on every Expand call; RetrieveExternalResource loads the memo and help files through
		/// it, so Info can only be parsed inside Expand.
		/// </summary>
		private DeviceReader devReader;

		/// <summary>
		/// The value Expand returns. Each top-level key overwrites it, so when the top object holds
		/// several recognised keys, the last one decides the result.
		/// </summary>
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

		/// <summary>
		/// Name of the current parameter, panel, command, dictionary or lab page, set by the Name
		/// key and cleared by ResetScalars before each object's own values are read.
		/// </summary>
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

		/// <summary>
		/// ResetScalars sets the condition and effect lists to empty arrays rather than null, so
		/// the rule builders in ParseEntry and the CrossFeed test can read them even when a rule
		/// omits the key.
		/// </summary>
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

		/// <summary>
		/// Integers of DefaultArgs for a CrossInhibit rule; int.Parse with the invariant culture
		/// throws on any entry that is not a whole number, such as "1.5".
		/// </summary>
		private int[] arrDefault;

		private int len;

		private string memoFile;

		private string currentConstraint;

		private string syntaxErr;

		private string readParameterTerminator;

		/// <summary>
		/// The CharDelay and Delay values are never cleared by ResetScalars. jDelay also goes to
		/// every command and CrossRefresh rule, which therefore get the last Delay parsed before
		/// them in document order.
		/// </summary>
		private int jcharDelay;

		private int jDelay;

		/// <summary>
		/// One decoder shared by the description and the resource files; GetErrorMessage describes
		/// the last failed decode, so it is read straight after a null result.
		/// </summary>
		private JSON deviceJson;

		private object jsonObject;

		/// <summary>
		/// This is the only public field, so any code holding the instance can read or replace it
		/// at any moment, including while an expansion is in progress.
		/// </summary>
		public object expResourceObj;

		/// <summary>
		/// Picks the entries of the terminal's language out of a decoded resource file for
		/// RetrieveExternalResource.
		/// </summary>
		private JsonExpandoResource expandoRes;

		private string helpPath;

		private string filePath;

		private string dbStr;

		private string dbres;

		private StringBuilder hsb;

		/// <summary>
		/// This field and the other Hide levels are read from the Hide keys. ResetScalars sets each
		/// one to Unknown, which LevelHides treats as visible to everyone.
		/// </summary>
		private GrantedProperties.tDvjLevel userlevelHideSection;

		private GrantedProperties.tDvjLevel userlevelHideGroup;

		/// <summary>
		/// The level LevelHides compares against, fixed in the constructor for the instance's whole
		/// life.
		/// </summary>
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

		private ArrayList angleList;

		private ArrayList toleranceList;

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

		/// <summary>
		/// Loaded by ParseInfo. ResourceDecode looks "#&lt;id&gt;" texts up in memoRes only, so any
		/// text read before Info is parsed keeps its "#&lt;id&gt;" form.
		/// </summary>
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

		/// <summary>
		/// ResetScalars sets this to 1, not 0, so a parameter without a Scaling key gets a factor
		/// of one.
		/// </summary>
		private int scaling;

		private int decimalPlaces;

		private long defaultValueOrIndex64;

		private string defaultValueString;

		private bool hexadecimal;

		private bool explain;

		private int binaryDigitWidth;

		private CfgSectionObject genericCfgSecObj;

		private CfgSectionGroupObject sectionGroupObj;

		/// <summary>
		/// Replaced by every ComposedParameterSection, so a
		/// RepeatedPreviousComposedParameterSection copies the nearest composed section before it
		/// in document order.
		/// </summary>
		private CfgComposedSectionObject firstCfgComposedObj;

		/// <summary>
		/// Layout of the section being built. Each section parser sets it to null first, and a
		/// Layout key among the section's parts sets it during ParseKeyVal's first pass, before the
		/// parser reads it.
		/// </summary>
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

		/// <summary>
		/// The monitor sections collected at the current depth. ParseMonitorSectionGroup saves it,
		/// collects its own sections into a fresh array and restores it, so nested sections do not
		/// land in the outer list.
		/// </summary>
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

		/// <summary>
		/// Padding of the current panel. ResetScalars does not clear it, so each parser that passes
		/// it on sets it to null before its ParseKeyVal; otherwise a panel without Padding would
		/// inherit the previous panel's value.
		/// </summary>
		private int[] arrPad;

		/// <summary>
		/// This four-slot array is static and mutable. Any code that writes into it instead of
		/// copying it changes the value for every instance.
		/// </summary>
		private static int[] nullPad;

		private string[] strSettings;

		private string[] tablesDefinition;

		private string[] tablesGroupNames;

		private WeightCompute weightComputeObj;

		private DeflectionCompute deflectionComputeObj;

		private PropertiesObject propObj;

		private BoardPropertiesObject boardPropObj;

		private BoardInterfaceObject boardInterfaceObj;

		private TreeNodeObject treenodeObj;

		/// <summary>
		/// Sections collected for the current group or lab page; each ParameterSection, composed or
		/// repeated entry appends one section per list element.
		/// </summary>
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

		/// <summary>
		/// Reset to true for each Device in Expand and copied into the configuration by
		/// ParseCfgObject; the ConfigurationFileEnable key overrides it.
		/// </summary>
		private bool cfgFileEnable;

		private bool cfgSendCheckEnable;

		private CommandsObject commandsTab;

		/// <summary>
		/// The device being expanded, and the section groups of its configuration.
		/// </summary>
		private DeviceObject deviceObj;

		/// <summary>
		/// The first value a demultiplexer keeps, a dictionary's names and a check list's codes.
		/// </summary>
		private int splitIndex;

		/// <summary>
		/// Texts of a dictionary; the Names key also stores the same array in tablesGroupNames, so
		/// one key serves both dictionaries and tables.
		/// </summary>
		private string[] arrNames;

		private string[] arrCodeArgs;

		private bool isSecondChannel;

		/// <summary>
		/// Filled by SectionGroupList with one element per group, in document order, then read by
		/// ParseCfgObject.
		/// </summary>
		private CfgSectionGroupObject[] arrSectionGroupObj;

		/// <summary>
		/// NoInlining on this member and on every other one keeps each as its own JIT frame. Stack
		/// traces and frame-based lookups therefore report it even when its body is tiny.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JsonExpando(IniManager refIni, VersionContainer refVC, NamesContainer refNC, LogicalExpressionParser refLEP, SettingsObject refSo, CommonSerial refCS, BoardFamilyContainer refBFC, PCANLink refPCANLink, PiSerial refPiSerial)
		{
			iniManager = refIni;
			vC = refVC;
			nC = refNC;
			leParser = refLEP;
			refSettings = refSo;
			rCS = refCS;
			rBFC = refBFC;
			rPCAN = refPCANLink;
			rPI = refPiSerial;
			// Each instance gets its own decoder, resource expander and message buffers, so two
			// instances share nothing here except the static separator and padding arrays.
			deviceJson = new JSON();
			expandoRes = new JsonExpandoResource();
			sbMessage = new StringBuilder();
			sbMsgConfirmReq = new StringBuilder();
			hsb = new StringBuilder();
			// CheckParameter adds every parameter and virtual-parameter name here; nothing in this
			// class removes names from it.
			parameterNames = new ArrayList();
			// a section hidden for a level shows only to that level and those above it
			currentUserlevel = vC != null ? vC.GetGrantedLevel() : GrantedProperties.tDvjLevel.None;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetIcon(Icon ico)
		{
			// The DeviceObject, description panels, command descriptions, check-list headers and
			// tables take this icon when they are built, so it has to be set before Expand for
			// them to get it.
			iconPic = ico;
		}

		/// <summary>
		/// The result is typed as object, so callers must cast it to the model type they expect.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Expand(object jsObj, DeviceReader refDR, bool bckEn)
		{
			// jsObj is the decoded description, or its text (decoded here). The top holds a Device,
			// or the trees of the device list. A description that does not fit is refused with a
			// FormatException telling why.
			devReader = refDR;
			// Every section, panel and choice built later passes this flag to its constructor.
			backColorEnable = bckEn;
			if (jsObj is string)
			{
				jsObj = deviceJson.JsonDecode((string)jsObj);
				if (jsObj == null)
					throw new FormatException("device description, " + deviceJson.GetErrorMessage());
			}
			jsonObject = jsObj;
			// Anything other than a JSON object at the top, for example a list, is refused here.
			ArrayKeyVal top = jsObj as ArrayKeyVal;
			if (top == null)
				throw new FormatException("device description: the text is not a JSON object");
			// Cleared so that a call on a reused instance fails below if no key sets it, instead
			// of returning the previous call's result.
			expObj = null;
			foreach (KeyValuePair kv in top)
			{
				switch (Token(kv.GetKey()))
				{
					case tDvjToken.Device:
						// A new device and properties object for each Device key. The file and
						// send-check switches go back to on and check-alive to unset, because
						// ResetScalars leaves these device fields alone.
						deviceObj = new DeviceObject(leParser, iconPic, vC, iniManager);
						propObj = new PropertiesObject();
						cfgFileEnable = true;
						cfgSendCheckEnable = true;
						checkAliveStr = null;
						ParseKeyVal(Obj(kv));
						expObj = deviceObj;
						break;
					case tDvjToken.BoardInterfaceTree:
					case tDvjToken.Board_interface_tree:
						// The tree keys build stand-alone trees and leave the device fields
						// untouched.
						expObj = ParseBoardInterfaceTree(kv.GetValue());
						break;
					case tDvjToken.BoardPropertiesTree:
					case tDvjToken.Board_properties_tree:
						expObj = ParseBoardPropertiesTree(kv.GetValue());
						break;
					case tDvjToken.Tree:
					case tDvjToken.Node:
						expObj = ParseNode(kv.GetValue());
						break;
					default:
						throw new FormatException("device description: \"" + kv.GetKey() + "\" cannot stand at its top");
				}
			}
			if (expObj == null)
				throw new FormatException("device description: no Device in it");
			return expObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private InfoObject ParseInfo(object obj)
		{
			// The MemoFile, HelpFile, ImageFolder and Version keys are plain values kept in fields
			// that outlive ResetScalars. Because they are read before memoRes is loaded, texts
			// inside Info are never decoded.
			ParseKeyVal(Obj(tDvjToken.Info, obj));
			// From here on every Str and StrArr call decodes "#<id>" texts through the memo file.
			// When the file is missing, memoRes is null and texts stay as written.
			memoRes = RetrieveExternalResource(memoFile);
			helpRes = RetrieveExternalResource(helpFile);
			return new InfoObject(memoFile, helpFile, imageFolder, infoVersion);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BoardPropertiesObject ParseBoardProperties(string str)
		{
			BoardPropertiesObject bpo = new BoardPropertiesObject();
			// Load parses the whole board line itself; this method adds nothing to it.
			bpo.Load(str);
			return bpo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private PropertiesObject ParseProperties(object obj)
		{
			ParseKeyVal(Obj(tDvjToken.Properties, obj));
			// ParseEntry stores these keys in fields rather than on propObj, so they are copied
			// onto it once its keys are read. The delays and terminator then also stay set for
			// commands parsed later.
			propObj.readParTermination = readParameterTerminator;
			propObj.syntaxErrString = syntaxErr;
			propObj.charDelay = jcharDelay;
			propObj.lineDelay = jDelay;
			return propObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BoardPropertiesTree ParseBoardPropertiesTree(object obj)
		{
			// { "Memo": ..., "BoardProperties": [ "<board line>", ... ], "Nodes": [ <tree>, ... ] }
			BoardPropertiesTree tree = new BoardPropertiesTree();
			// Recursive: each element of Nodes is another tree of the same shape. Memo, leaves and
			// nodes may come in any order, and other known keys are only checked by Skip.
			foreach (KeyValuePair kv in Obj(tDvjToken.BoardPropertiesTree, obj))
			{
				switch (Token(kv.GetKey()))
				{
					case tDvjToken.Memo:
						tree.SetMemo(Str(kv));
						break;
					case tDvjToken.BoardProperties:
					case tDvjToken.Board_properties:
						foreach (string str in StrArr(kv))
							tree.AddLeaf(ParseBoardProperties(str));
						break;
					case tDvjToken.Nodes:
						foreach (object node in List(kv))
							tree.AddNode(ParseBoardPropertiesTree(node));
						break;
					default:
						Skip(kv.GetValue());
						break;
				}
			}
			return tree;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BoardInterfaceObject ParseBoardInterface(string str)
		{
			BoardInterfaceObject bio = new BoardInterfaceObject();
			bio.Load(str);
			return bio;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BoardInterfaceTree ParseBoardInterfaceTree(object obj)
		{
			// { "Memo": ..., "NodeId": ..., "Cluster": ..., "BoardInterface": [ "AliasFile[alias;path", ... ],
			//   "Nodes": [ <tree>, ... ] }
			BoardInterfaceTree tree = new BoardInterfaceTree();
			// Same shape and recursion as the properties tree, with a node id and cluster added;
			// each BoardInterface entry becomes one leaf.
			foreach (KeyValuePair kv in Obj(tDvjToken.BoardInterfaceTree, obj))
			{
				switch (Token(kv.GetKey()))
				{
					case tDvjToken.Memo:
						tree.SetMemo(Str(kv));
						break;
					case tDvjToken.NodeId:
						tree.SetNodeId(Str(kv));
						break;
					case tDvjToken.Cluster:
						tree.SetCluster(Str(kv));
						break;
					case tDvjToken.BoardInterface:
					case tDvjToken.Board_interface:
						foreach (string str in StrArr(kv))
							tree.AddLeaf(ParseBoardInterface(str));
						break;
					case tDvjToken.Nodes:
						foreach (object node in List(kv))
							tree.AddNode(ParseBoardInterfaceTree(node));
						break;
					default:
						Skip(kv.GetValue());
						break;
				}
			}
			return tree;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TreeNodeObject ParseNode(object obj)
		{
			// { "Name": ..., "Memo": ..., "BoardInterface": "AliasFile[alias;path", "Nodes": [ <node>, ... ] }
			TreeNodeObject tno = new TreeNodeObject();
			// A node holds at most one board interface, set with SetGenericLeaf, while its Nodes
			// recurse into more nodes.
			foreach (KeyValuePair kv in Obj(tDvjToken.Node, obj))
			{
				switch (Token(kv.GetKey()))
				{
					case tDvjToken.Name:
						tno.Text = Str(kv);
						break;
					case tDvjToken.Memo:
						tno.SetMemo(Str(kv));
						break;
					case tDvjToken.BoardInterface:
					case tDvjToken.Board_interface:
						tno.SetGenericLeaf(ParseBoardInterface(Str(kv)));
						break;
					case tDvjToken.Nodes:
						foreach (object node in List(kv))
							tno.AddNode(ParseNode(node));
						break;
					default:
						Skip(kv.GetValue());
						break;
				}
			}
			return tno;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CfgObject ParseCfgObject(object obj)
		{
			// { "SectionGroupList": [ <group>, ... ] }
			arrSectionGroupObj = new CfgSectionGroupObject[0];
			ParseKeyVal(Obj(tDvjToken.Configuration, obj));
			CfgObject cfg = new CfgObject(propObj);
			ArrayList sections = new ArrayList();
			foreach (CfgSectionGroupObject g in arrSectionGroupObj)
			{
				if (g.arrSubSections == null)
					continue; // hidden for the user's level
				cfg.TabPages.Add(g);
				sections.AddRange(g.arrSubSections);
			}
			cfg.arrCfgSectionGroupObject = arrSectionGroupObj;
			// The flat list of visible sections, group after group in order; for example, visible
			// groups of 2 and 3 sections give 5 sections, and numSezioni is 5.
			cfg.arrCfgSectionObject = (CfgSectionObject[])sections.ToArray(typeof(CfgSectionObject));
			cfg.numSezioni = cfg.arrCfgSectionObject.Length;
			cfg.totalNumParameter = 0;
			// The total is the sum over the flat list; sections holding 3 and 5 parameters give 8.
			foreach (CfgSectionObject cso in cfg.arrCfgSectionObject)
				cfg.totalNumParameter += cso.GetParNumber();
			// Only a missing value or the exact texts "Off" and "False" mean off. A JSON false
			// arrives through Str as "False", while "off" or 0 count as on.
			cfg.checkAlive = (checkAliveStr == null || checkAliveStr == "Off" || checkAliveStr == "False") ? tOnOff.Off : tOnOff.On;
			cfg.configurationFileEnable = cfgFileEnable;
			cfg.configurSendCheckEnable = cfgSendCheckEnable;
			return cfg;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CfgSectionGroupObject ParseSectionGroup(object obj)
		{
			// { "SectionGroupName": ..., "SectionGroupId": ..., "HideGroup": <level>,
			//   "ParameterSection": [ <section>, ... ] }
			arrSubSections = new CfgSectionObject[0];
			ParseKeyVal(Obj(tDvjToken.SectionGroup, obj));
			sectionGroupObj = new CfgSectionGroupObject();
			// HideGroup is read in ParseKeyVal's second pass, after the sections are built, so it
			// reaches the group object only and not the sections inside it.
			sectionGroupObj.Load(backColorEnable, sectionGroupName, sectionGroupId, arrSubSections, LevelHides(userlevelHideGroup));
			return sectionGroupObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MonitorObject ParseMonitorObject(object obj)
		{
			// { "MonitorSection": [ <section>, ... ], "MonitorSectionGroup": [ <group>, ... ] }: a tab a
			// section (those hidden from the user left out); the commands of the first one are
			// read in turn, and each section shows the answers of those it takes lines of
			arrMonSecObj = new MonitorSectionObject[0];
			ParseKeyVal(Obj(tDvjToken.Monitors, obj));
			// With no visible section there is no monitor tab, and ParseEntry then skips
			// AddTabOrder for it.
			if (arrMonSecObj.Length == 0)
				return null;
			return new MonitorObject(arrMonSecObj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CfgSectionObject ParseParSection(object obj)
		{
			// { "SectionName": ..., "SectionId": "<name>_tc<n>", "SectionHeader": ..., "HideSection": <level>,
			//   "Layout": { ... }, "Descriptions": [ ... ], "Parameters": [ ... ], "VirtualParameters": [ ... ],
			//   "Panels": [ ... ] }
			layoutObj = null;
			arrDesObj = new DescriptionPanel[0];
			arrParObj = new ParameterPanel[0];
			arrVirtualParObj = new ParameterPanel[0];
			arrPanelsObj = new ActivePanel[0];
			ParseKeyVal(Obj(tDvjToken.ParameterSection, obj));
			// For example, "Motor_tc3" is accepted, and with no SectionName the tab is named
			// "Motor", the text before the first "_tc"; "Motor3" throws.
			if (sectionId == null || sectionId.IndexOf("_tc") < 0)
				throw new FormatException("device description: the SectionId of section \"" + sectionName + "\" (\"" + sectionId + "\") must hold _tc");
			// A section without a Layout gets a fixed grid sized by its panels' cells; see
			// GridOfPanels.
			if (layoutObj == null)
				layoutObj = GridOfPanels();
			layoutObj.nDescriptionPanel = arrDesObj.Length;
			layoutObj.nParameterPanel = arrParObj.Length;
			layoutObj.nVirtualParameterPanel = arrVirtualParObj.Length;
			layoutObj.nEventPanel = 0;
			bool hide = LevelHides(userlevelHideSection);
			genericCfgSecObj = new CfgSectionObject();
			genericCfgSecObj.PrepareLayoutA(backColorEnable, sectionName ?? sectionId.Substring(0, sectionId.IndexOf("_tc")), sectionHeader ?? "", ConvertToAlign(headerTextAlign), layoutObj, arrDesObj, arrParObj, arrVirtualParObj, sectionId, hide, vC, LevelHides(userlevelHideContextMenu));
			genericCfgSecObj.hidden = hide;
			// the section's own panels (copies made by PrepareLayoutA) go into its grid
			PanelGrid grid = layoutObj.gridPanel;
			grid.Dock = DockStyle.Fill;
			genericCfgSecObj.gridPanel = grid;
			// Description and parameter panels are placed from the section's own arrays, and the
			// free panels straight from arrPanelsObj, each one at its rowPos and colPos.
			foreach (DescriptionPanel dp in genericCfgSecObj.arrDesPanel)
				grid.AddPanel(dp, dp.rowPos, dp.colPos);
			foreach (ParameterPanel pp in genericCfgSecObj.arrParPanel)
				grid.AddParPanel(pp, pp.rowPos, pp.colPos);
			foreach (ActivePanel ap in arrPanelsObj)
				grid.AddPanel(ap, ap.rowPos, ap.colPos);
			genericCfgSecObj.arrActivePanel = arrPanelsObj;
			genericCfgSecObj.Controls.Add(grid);
			if (genericCfgSecObj.labelIntestazioni != null)
				genericCfgSecObj.Controls.Add(genericCfgSecObj.labelIntestazioni);
			return genericCfgSecObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CfgComposedSectionObject ParseComposedParSection(object obj)
		{
			// { "SectionName": ..., "SectionId": "<name>_tc<n>", "SectionHeader": ..., "HideSection": <level>,
			//   "ComposedParameter": "<parameter>:<part>:<part>...", "Separator": <between the parts' values>,
			//   "ReadOnly": .., "Layout": { ... }, "Descriptions": [ <header>, <the parameter's name>, ... ],
			//   "Parameters": [ <the parameter and its parts, by their Names> ], "Panels": [ ... ] }:
			// one parameter, read and sent as its parts' values joined by the separator, each part
			// edited on its own panel; RepeatedPreviousComposedParameterSection repeats it
			layoutObj = null;
			arrDesObj = new DescriptionPanel[0];
			arrParObj = new ParameterPanel[0];
			arrPanelsObj = new ActivePanel[0];
			ParseKeyVal(Obj(tDvjToken.ComposedParameterSection, obj));
			if (layoutObj == null)
				layoutObj = GridOfPanels();
			// Remembered so that a later RepeatedPreviousComposedParameterSection can copy this
			// section.
			firstCfgComposedObj = ComposedSection();
			return firstCfgComposedObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CfgComposedSectionObject ParsePreviousComposedSection(object obj)
		{
			// { "SectionName": ..., "SectionId": ..., "SectionHeader": ..., "HideSection": <level>,
			//   "ComposedParameter": "<parameter>:<part>:...", "Memo": <the parameter's name on the page>,
			//   "Separator": .., "ReadOnly": .. }: a section laid out as the last ComposedParameterSection
			// (its descriptions, parameter and parts copied; its separator unless one is given)
			// for another parameter
			ParseKeyVal(Obj(tDvjToken.RepeatedPreviousComposedParameterSection, obj));
			// This section's own keys are read first. The layout, descriptions and parts then come
			// from the earlier section, so any Layout, Descriptions or Parameters given here are
			// replaced.
			CfgComposedSectionObject prev = firstCfgComposedObj;
			if (prev == null)
				throw new FormatException("device description: section " + sectionId + " repeats a ComposedParameterSection, but none is before it");
			// Copied because a WinForms control has only one parent; adding the earlier section's
			// panels to a new grid would take them out of the earlier section.
			layoutObj = prev.layoutObj.DeepCopy();
			arrDesObj = Array.ConvertAll(prev.arrDesPanel, dp => dp.CopyPanel());
			// Index 2 holds the composed parameter because ComposedSection builds arrActivePanel
			// as two descriptions, then the parameter, then the parts.
			ParameterPanel par = ((ParameterPanel)prev.arrActivePanel[2]).CopyPanel();
			// For example, ComposedParameter "Gain2:Lo:Hi" renames the copy to "Gain2". The names
			// after the first must match the earlier section's parts, case ignored, for
			// ComposedSection to find them.
			par.Name = composedParameterName == null ? par.Name : composedParameterName.Split(':')[0];
			par.memo = parameterMemo ?? "";
			ArrayList pars = new ArrayList { par };
			foreach (ParameterPanel pp in prev.arrParPanel)
				pars.Add(pp.CopyPanel());
			arrParObj = (ParameterPanel[])pars.ToArray(typeof(ParameterPanel));
			// No free panels are copied, so the repeated section shows only descriptions, the
			// parameter and its parts.
			arrPanelsObj = new ActivePanel[0];
			separator = separator ?? prev.composedPar.separator;
			return ComposedSection();
		}

		/// <summary>
		/// The composed section of the fields parsed: its parameter (the first name of
		/// ComposedParameter) and parts (the other names) among arrParObj, Descriptions 0 and 1 its
		/// header and the parameter's name. The parameter is the section's one parameter (read,
		/// sent, checked, saved); its value, read or loaded, goes into the parts, and an edit of a
		/// part joins them into it again.
		/// </summary>
		private CfgComposedSectionObject ComposedSection()
		{
			if (sectionId == null || sectionId.IndexOf("_tc") < 0)
				throw new FormatException("device description: the SectionId of section \"" + sectionName + "\" (\"" + sectionId + "\") must hold _tc");
			// For example, "Speed:Lo:Hi" gives Speed as the parameter and Lo and Hi as its parts;
			// a name without ':' has fewer than two parts and throws.
			string[] names = composedParameterName == null ? new string[0] : composedParameterName.Split(':');
			if (names.Length < 2 || arrDesObj.Length < 2)
				throw new FormatException("device description: composed section " + sectionId + " needs a ComposedParameter \"<parameter>:<part>:...\" and two Descriptions (its header and the parameter's name)");
			ParameterPanel[] pars = new ParameterPanel[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				string name = names[i];
				// Names match case-insensitively, so "lo" finds a panel named "Lo"; the first
				// match wins.
				pars[i] = Array.Find(arrParObj, pp => string.Compare(pp.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
				if (pars[i] == null)
					throw new FormatException("device description: composed section " + sectionId + " has no parameter " + name);
			}
			ParameterPanel[] parts = new ParameterPanel[names.Length - 1];
			Array.Copy(pars, 1, parts, 0, parts.Length);
			layoutObj.nDescriptionPanel = arrDesObj.Length;
			// The layout counts one parameter, the composed one, even though the parts are also
			// shown as parameter panels.
			layoutObj.nParameterPanel = 1;
			layoutObj.nVirtualParameterPanel = 0;
			layoutObj.nEventPanel = 0;
			bool hide = LevelHides(userlevelHideSection);
			string secName = sectionName ?? sectionId.Substring(0, sectionId.IndexOf("_tc"));
			CfgComposedSectionObject cso = new CfgComposedSectionObject();
			// Laid out with the composed parameter alone; the panel this call leaves in
			// arrParPanel[0] becomes value, and the parts then replace arrParPanel.
			cso.PrepareLayoutComposed(backColorEnable, secName, "", ConvertToAlign(headerTextAlign), layoutObj, arrDesObj, new ParameterPanel[] { pars[0] }, new ParameterPanel[0], sectionId, hide, vC);
			ParameterPanel value = cso.arrParPanel[0];
			cso.arrParPanel = parts;
			// This fixed order, two descriptions, the parameter, then the parts and free panels,
			// is what ParsePreviousComposedSection relies on when it takes index 2.
			ArrayList all = new ArrayList { cso.arrDesPanel[0], cso.arrDesPanel[1], value };
			all.AddRange(parts);
			all.AddRange(arrPanelsObj);
			cso.arrActivePanel = (ActivePanel[])all.ToArray(typeof(ActivePanel));
			cso.hidden = hide;
			// The parameter line shows the parameter's memo, or its Name when the memo is empty.
			cso.SetNameHeaderPar(secName, sectionHeader ?? "", string.IsNullOrEmpty(value.memo) ? value.Name : value.memo);
			cso.SetComposedParameter(composedParameterName, readOnly_);
			// Without a Separator key the parts are joined with a comma.
			cso.SetSeparator(separator ?? ",");
			PanelGrid grid = layoutObj.gridPanel;
			grid.Dock = DockStyle.Fill;
			cso.gridPanel = grid;
			foreach (DescriptionPanel dp in cso.arrDesPanel)
				grid.AddPanel(dp, dp.rowPos, dp.colPos);
			grid.AddParPanel(value, value.rowPos, value.colPos);
			foreach (ParameterPanel pp in parts)
				grid.AddParPanel(pp, pp.rowPos, pp.colPos);
			foreach (ActivePanel ap in arrPanelsObj)
				grid.AddPanel(ap, ap.rowPos, ap.colPos);
			cso.Controls.Add(grid);
			// Shared by this section's two handlers only. While one of them is setting values the
			// other returns at once, so a SetStrValue that raises ParameterValueChanged cannot
			// start a loop.
			bool joining = false;
			value.ParameterValueChanged += delegate
			{
				if (joining) return;
				joining = true;
				// A new value of the parameter, read or loaded, is split into the parts; with
				// separator "," the text "10,20" gives the first part 10 and the second 20. The
				// parts are then joined back into value.
				cso.composedPar.SetComposedValues(value.strValue);
				for (int i = 0; i < parts.Length; i++)
					parts[i].SetStrValue(cso.composedPar.GetStrValField(i));
				cso.AcquireFieldsFromGui();
				value.SetStrValue(cso.GetComposedParameterValue());
				joining = false;
			};
			// An edit of any part joins all parts into the parameter's value.
			EventHandler join = delegate
			{
				if (joining) return;
				joining = true;
				cso.AcquireFieldsFromGui();
				value.SetStrValue(cso.GetComposedParameterValue());
				joining = false;
			};
			foreach (ParameterPanel pp in parts)
				pp.ParameterValueChanged += join;
			// the parts' defaults make the parameter's value
			join(cso, EventArgs.Empty);
			return cso;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MonitorSectionObject ParseMonitorSectionGroup(object obj)
		{
			// { "SectionName": ..., "SectionId": ..., "HideSection": <level>, "MonitorSection": [ ... ] }:
			// a tab holding its sections' tabs
			MonitorSectionObject[] outer = arrMonSecObj;
			arrMonSecObj = new MonitorSectionObject[0];
			ParseKeyVal(Obj(tDvjToken.MonitorSectionGroup, obj));
			arrMonitorSubSections = arrMonSecObj;
			arrMonSecObj = outer;
			// A hidden group is dropped only after its sections were parsed; the caller skips the
			// null.
			if (LevelHides(userlevelHideSection))
				return null;
			MonitorSectionGroupObject group = new MonitorSectionGroupObject(backColorEnable, sectionName ?? sectionId, arrMonitorSubSections, false);
			group.Text = sectionName ?? sectionId;
			group.sectionId = sectionId;
			group.isVisibleGeneric = true;
			return group;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MonitorSectionObject ParseMonitorSection(object obj)
		{
			// { "SectionName": ..., "SectionId": ..., "HideSection": <level>, "MonitoredCommands": [ "<cmd>", ... ],
			//   "MonitoredCommandsLines": [ <panels each command's answer feeds, in order> ],
			//   "Demultiplexers": [ ... ], "Multiplexer": { ... }, "Layout": { ... }, "Panels": [ ... ] }
			layoutObj = null;
			arrPanelsObj = new ActivePanel[0];
			arrDemultiplexerObj = null;
			multiplexerObj = null;
			ParseKeyVal(Obj(tDvjToken.MonitorSection, obj));
			if (LevelHides(userlevelHideSection))
				return null;
			monitorSecObj = new MonitorSectionObject(sectionName ?? sectionId, arrMonitoredCommands ?? new string[0], minMaxStep, layoutObj, arrPanelsObj,
				arrMonitoredCommandsLines, arrDemultiplexerObj, sectionId, false, multiplexerObj);
			ArrayList mon = new ArrayList();
			// Plot panels are MonitorPanel objects too, so they count here and switch the
			// section's graph state to plot.
			foreach (ActivePanel ap in arrPanelsObj)
				if (ap is MonitorPanel)
					mon.Add(ap);
			if (mon.Count > 0)
			{
				monitorSecObj.arrMonPanel = (MonitorPanel[])mon.ToArray(typeof(MonitorPanel));
				monitorSecObj.boardGraphState = MonitorSectionObject.GraphState.plot;
			}
			monitorSecObj.isVisibleGeneric = true;
			monitorSecObj.isLog = true;
			// Stored as 1 or 0 rather than as a bool.
			monitorSecObj.isMultiplex = multiplexerObj != null ? 1 : 0;
			if (arrPanelsObj.Length > 0)
			{
				// Name and unit come from the first panel only; plot, histogram and gauge panels
				// carry their unit text in Tag, and other panels may give null.
				monitorSecObj.monitorValueName = arrPanelsObj[0].Name;
				monitorSecObj.monitorValueUnit = arrPanelsObj[0].Tag as string;
			}
			// the panels in the layout's grid, else one under the other
			Control holder;
			if (layoutObj != null)
			{
				foreach (ActivePanel ap in arrPanelsObj)
					layoutObj.gridPanel.AddPanel(ap, ap.rowPos, ap.colPos);
				holder = layoutObj.gridPanel;
			}
			else
			{
				FlowLayoutPanel flow = new FlowLayoutPanel();
				flow.FlowDirection = FlowDirection.TopDown;
				flow.WrapContents = false;
				flow.AutoScroll = true;
				flow.Controls.AddRange(arrPanelsObj);
				holder = flow;
			}
			holder.Dock = DockStyle.Fill;
			monitorSecObj.Controls.Add(holder);
			return monitorSecObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private LayoutObject ParseLayout(object obj)
		{
			// { "LayoutType": "Fixed" | "List" | "SidedGridList" | "DockSingle", "GridRowCount": n,
			//   "GridColCount": n, "Width": <cell>, "Height": <cell>, "BorderWidth": .., "BorderHeight": ..,
			//   "IntegerList": [ <column widths> ], "Color": <separator lines>, "PenWidth": .. }
			ParseKeyVal(Obj(tDvjToken.Layout, obj));
			// MakeLayout reads the fields these keys just set; a Layout without a known LayoutType
			// throws there.
			return MakeLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DescriptionPanel[] ParseArrDescr(object obj)
		{
			// List accepts a single object as a list of one, so "Descriptions": { ... } also
			// works.
			ArrayList list = List(tDvjToken.Descriptions, obj);
			DescriptionPanel[] arr = new DescriptionPanel[list.Count];
			for (int i = 0; i < list.Count; i++)
				arr[i] = ParseDescr(list[i]);
			return arr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MonitorPanel[] ParseArrMonitorPanel(object obj)
		{
			// [ { "MonitorPanel": { ... } }, { "PlotPanel": { ... } }, ... ]
			ArrayList list = new ArrayList();
			// Each element may hold several kind keys. PlotPanel builds a plot, and every other
			// key is read as a dial panel.
			foreach (object item in List(tDvjToken.Panels, obj))
				foreach (KeyValuePair kv in Obj(tDvjToken.Panels, item))
				{
					MonitorPanel mp = Token(kv.GetKey()) == tDvjToken.PlotPanel ? ParsePlotPanel(kv.GetValue()) : ParseMonitorPanel(kv.GetValue());
					list.Add(mp);
				}
			return (MonitorPanel[])list.ToArray(typeof(MonitorPanel));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Diz[] ParseArrDiz(object obj)
		{
			ArrayList list = List(tDvjToken.Dictionaries, obj);
			Diz[] arr = new Diz[list.Count];
			for (int i = 0; i < list.Count; i++)
				arr[i] = ParseDiz(list[i]);
			return arr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Demultiplexer[] ParseArrDemultiplexer(object obj)
		{
			ArrayList list = List(tDvjToken.Demultiplexers, obj);
			Demultiplexer[] arr = new Demultiplexer[list.Count];
			for (int i = 0; i < list.Count; i++)
				arr[i] = ParseDemultiplexer(list[i]);
			return arr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ActivePanel[] ParseArrPanels(object obj)
		{
			// [ { "DescriptionPanel": { ... } }, { "GroupPanel": { ... } }, { "EventPanel": { ... } }, ... ]
			ArrayList list = List(tDvjToken.Panels, obj);
			ArrayList panels = new ArrayList();
			foreach (object item in list)
			{
				foreach (KeyValuePair kv in Obj(tDvjToken.Panels, item))
				{
					ActivePanel ap = ParsePanel(kv);
					// Kinds ParsePanel does not build come back as null and are left out, so the
					// array can be shorter than the JSON list.
					if (ap != null) panels.Add(ap);
				}
			}
			return (ActivePanel[])panels.ToArray(typeof(ActivePanel));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ActivePanel[] ParseArrSubPanels(object obj)
		{
			// Built the same way as Panels; only the key named in error messages differs.
			ArrayList list = List(tDvjToken.SubPanels, obj);
			ArrayList panels = new ArrayList();
			foreach (object item in list)
			{
				foreach (KeyValuePair kv in Obj(tDvjToken.SubPanels, item))
				{
					ActivePanel ap = ParsePanel(kv);
					if (ap != null) panels.Add(ap);
				}
			}
			return (ActivePanel[])panels.ToArray(typeof(ActivePanel));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ParameterPanel[] ParseArrParam(object obj)
		{
			ArrayList list = List(tDvjToken.Parameters, obj);
			ParameterPanel[] arr = new ParameterPanel[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				arr[i] = ParseParameter(list[i]);
				// Each new parameter is compared with those before it, ignoring case, so "Speed"
				// and "SPEED" in one section throw. The same name in two sections is allowed here.
				for (int j = 0; j < i; j++)
					if (string.Compare(arr[j].Name, arr[i].Name, StringComparison.OrdinalIgnoreCase) == 0)
						throw new FormatException("device description: parameter " + arr[i].Name + " appears twice in a section");
			}
			return arr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ParameterPanel[] ParseArrVirtualParam(object obj)
		{
			ArrayList list = List(tDvjToken.VirtualParameters, obj);
			ParameterPanel[] arr = new ParameterPanel[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				// Choices are cleared per element because a virtual parameter without its own
				// Choices would otherwise keep the previous one's.
				arrChoiceObj = new Choice[0];
				ParseKeyVal(Obj(tDvjToken.ParameterVirtual, list[i]));
				// Virtual parameters get no row, column or size, and GridOfPanels leaves them out
				// when it sizes a grid.
				CheckParameter();
				arr[i] = new VirtualParameterPanel(backColorEnable, parameterName, parameterMemo ?? "", Str2ParameterType(parameterType), arrChoiceObj, minMaxStep, defaultValueString, scaling, decimalPlaces, hexadecimal, readOnly_, arrMeasureUnit != null && arrMeasureUnit.Length > 0 ? arrMeasureUnit[0] : "");
			}
			return arr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Choice[] ParseArrChoices(object obj)
		{
			// [ "text", ... ] (values 0, 1, ...) or [ { "ChoiceText": ..., "ChoiceValue": .., "HideChoice": .. }, ... ]
			ArrayList list = List(tDvjToken.Choices, obj);
			Choice[] arr = new Choice[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				// Cleared per choice because a plain-text choice skips ParseKeyVal, which is what
				// resets the fields for object choices; without it a ChoiceValue would carry over.
				ResetScalars();
				if (list[i] is string)
				{
					choiceText = ResourceDecode((string)list[i]);
				}
				else
				{
					ParseKeyVal(Obj(tDvjToken.Choices, list[i]));
				}
				// The value is the list index unless ChoiceValue is given; ["Off","On"] gives 0
				// and 1, while { "ChoiceText": "Fast", "ChoiceValue": 5 } at index 1 gives 5.
				arr[i] = new Choice(choiceValueIsSet ? choiceValue : i, choiceValueIsSet, choiceValues, choiceText, ttText, arrArg, ConvertToAlign(textAlignChoice), hideChoice, image, PictureBoxSizeMode.Normal, choiceFontStyle);
			}
			return arr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DescriptionPanel ParseDescr(object obj)
		{
			// { "Name": ..., "DescriptionText": ..., "Row": .., "Col": .., "Width": .., "Height": .., "TextAlignment": ..,
			//   "ToolTip": .., "FontName": .., "FontSize": .., "FontStyle": .., "Color": .., "ColorBack": .. }
			ParseKeyVal(Obj(tDvjToken.DescriptionPanel, obj));
			// A missing or zero Width or Height falls back to 240 by 32.
			return new DescriptionPanel(backColorEnable, descriptionText ?? "", ConvertToAlign(textAlign), moduleRow, moduleCol, width > 0 ? width : 240, height > 0 ? height : 32, image, parameterName, PictureBoxSizeMode.Zoom, ttText, iconPic, imageText, fontName, fontSize, fontStyle, helpColor, helpColorBack, panelBorderStyle, outGrid, posX, posY, maximizeImage, showImage);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DrawPanel ParseDrawPanel(object obj)
		{
			// { "Name": ..., "DescriptionText": ..., "Type": <tDrawType>, "Axes": [ <the mode's settings> ],
			//   "StringSettings": [ <colours, widths> ], "DescriptionArgs": [ ... ], "LegendaArgs": [ ... ],
			//   "PenWidth": .., "Padding": "l,t,r,b", "MidWidth": .., "MidHeight": .., "IsSecondChannel": .. }
			arrPad = null;
			ParseKeyVal(Obj(tDvjToken.DrawPanel, obj));
			tDrawType dt;
			// Type is matched case-insensitively, and IsDefined refuses numbers that name no
			// drawing type.
			if (strType == null || !Enum.TryParse(strType, true, out dt) || !Enum.IsDefined(typeof(tDrawType), dt))
				throw new FormatException("device description: drawing " + parameterName + " has an unknown Type \"" + strType + "\"");
			// the mode, then the Axes' values (numbers as integers, lists as texts)
			ArrayList axes = new ArrayList { dt };
			if (axList != null)
				foreach (object o in axList)
					axes.Add(o is double ? (object)Convert.ToInt32((double)o) : o is ArrayList ? (object)(string[])((ArrayList)o).ToArray(typeof(string)) : o);
			int w = width > 0 ? width : 240, h = height > 0 ? height : 160;
			// Without an image, a blank bitmap of the panel's size is drawn on; the pen width is
			// truncated, so 1.8 gives 1, and zero or less gives 1.
			drawObj = new DrawPanel(backColorEnable, strType, descriptionText ?? "", ConvertToAlign(textAlign), moduleRow, moduleCol, w, h, image ?? new Bitmap(w, h), parameterName, ttText,
				fontName ?? "Arial", fontSize > 0 ? fontSize : 8f, fontStyle, helpColor, helpColorBack, panelBorderStyle, outGrid, posX, posY, arrDescriptions ?? new string[0], axes,
				arrPad ?? (int[])nullPad.Clone(), penWidthF > 0 ? (int)penWidthF : 1, strSettings ?? new string[0], arrLegendaArgs ?? new string[0], midWidth, midHeight, isSecondChannel);
			return drawObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private EventPanel ParseEventPanel(object obj)
		{
			// { "Name": <event id>, "Button": <text>, "Row": .., "Col": .., "Width": .., "Height": .., ... }
			arrPad = null;
			ParseKeyVal(Obj(tDvjToken.EventPanel, obj));
			// The button caption falls back to the Name, which is also the event's id.
			eventObj = new EventPanel(backColorEnable, buttonText ?? parameterName, ConvertToAlign(textAlign), moduleRow, moduleCol, width > 0 ? width : 120, height > 0 ? height : 32, parameterName, ttText, fontSize > 0 ? fontSize : 8f, fontStyle, helpColor, helpColorBack, panelBorderStyle, outGrid, posX, posY, arrPad, image);
			eventObj.Name = parameterName;
			return eventObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private GroupPanel ParseGroupPanel(object obj)
		{
			// { "GroupPanelId": ..., "GroupPanelMemo": <title>, "Row": .., "Col": .., "Width": .., "Height": ..,
			//   "HideGroupPanel": <level>, "SubPanels": [ ... ] }
			arrSubPanelsObj = new ActivePanel[0];
			arrPad = null;
			ParseKeyVal(Obj(tDvjToken.GroupPanel, obj));
			groupObj = new GroupPanel(backColorEnable, groupPanelMemo ?? "", arrSubPanelsObj, moduleRow, moduleCol, width > 0 ? width : 240, height > 0 ? height : 120, groupPanelId, helpColor, helpColorBack, outGrid, arrPad, image, ImageLayout.None, LevelHides(userlevelHideGroupPanel));
			return groupObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Diz ParseDiz(object obj)
		{
			// { "Name": ..., "Names": [ <text of value 0>, <of value 1>, ... ] }
			ParseKeyVal(Obj(tDvjToken.Diz, obj));
			// Value i of the monitored number shows as Names[i]; without Names the dictionary is
			// empty.
			dizObj = new Diz(parameterName, arrNames ?? new string[0]);
			return dizObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Multiplexer ParseMultiplexer(object obj)
		{
			// { "MonitoredCommands": [ <a command a round, each feeding the sub-section of its index> ] }
			ParseKeyVal(Obj(tDvjToken.Multiplexer, obj));
			// Without MonitoredCommands the multiplexer gets no commands.
			multiplexerObj = new Multiplexer(arrMonitoredCommands ?? new string[0]);
			return multiplexerObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Demultiplexer ParseDemultiplexer(object obj)
		{
			// { "Separator": <characters between the values>, "SplitIndex": <first value kept> }
			ParseKeyVal(Obj(tDvjToken.Demultiplexer, obj));
			// The separator is passed as read and is null when the key is missing.
			demultiplexerObj = new Demultiplexer(separator, splitIndex);
			return demultiplexerObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MonitorPanel ParseMonitorPanel(object obj)
		{
			// { "Name": ..., "Row": .., "Col": .., "Width": .., "Height": .. }: three rows of dials
			ParseKeyVal(Obj(tDvjToken.MonitorPanel, obj));
			// The default height fits three rows of dials plus 10 pixels.
			monitorPanelObj = new MonitorPanel(parameterName, moduleRow, moduleCol, width > 0 ? width : 400, height > 0 ? height : 3 * VarControlDiv.panelHeight + 10);
			return monitorPanelObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MonitorPanel ParsePlotPanel(object obj)
		{
			// { "Name": ..., "LegendaArgs": [ <a curve each> ], "EnableLines": [ <shown> ], "Axes": [ <each curve's
			//   Y range> ], "PlotSettings": "000010" (a flag a mode: GridInDx, GridSx, GridGl, FloatGl, MovingI,
			//   MovingE), "Separator": .., "UnitOfMeasure": [ .. ], "SectionHeader": <header>, "ColorList": [ <ARGB
			//   a legend> ], "StringSettings": [ "<curve colours, ';' between>" ], "Width": .., "Height": ..,
			//   "MidWidth": <plot width>, "MidHeight": <header height>, "Spacing": .., "BorderWidth": .. }
			ParseKeyVal(Obj(tDvjToken.PlotPanel, obj));
			// Without LegendaArgs the plot has one curve named after the panel.
			string[] legends = arrLegendaArgs ?? new string[] { parameterName };
			ArrayList enable = enableList ?? new ArrayList();
			// EnableLines is padded with the bool true up to one entry per curve; three legends
			// with one enable entry get two more entries, both true.
			while (enable.Count < legends.Length)
				enable.Add(true);
			PlotPanel pp = new PlotPanel(backColorEnable, legends, moduleRow, moduleCol, width > 0 ? width : 400, height > 0 ? height : 200, midWidth,
				fontSize > 0 ? fontSize : 8f, ConvertToAlign(textAlign), ConvertToAlign(textAlign2), enable, axList ?? new ArrayList(), plotSettings ?? "",
				string.IsNullOrEmpty(separator) ? "," : separator, arrMeasureUnit ?? new string[0], sectionHeader ?? "", midHeight > 0 ? midHeight : 20, spacing,
				borderWidth, strSettings ?? new string[] { "" }, colorList ?? new ArrayList());
			pp.Name = parameterName;
			pp.Tag = arrMeasureUnit != null && arrMeasureUnit.Length > 0 ? arrMeasureUnit[0] : null;
			monitorPanelObj = pp;
			return pp;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ParameterPanel ParseParameter(object obj)
		{
			// { "Name": ..., "Memo": ..., "ParameterType": <tBPEhParameterPanelType>, "Choices": [ ... ],
			//   "MinMaxStepVal": "min,max,step", "DefaultValorIndex": <value, or index of the choice>,
			//   "Scaling": .., "DecimalPlaces": .., "Hexadecimal": .., "ReadOnly": .., "UnitOfMeasure": ..,
			//   "Row": .., "Col": .., "Width": .., "Height": .., "MidWidth": <width of the name> }
			arrChoiceObj = new Choice[0];
			ParseKeyVal(Obj(tDvjToken.Parameter, obj));
			// A parameter without a Name throws here, before its type is checked.
			CheckParameter();
			// Only the first UnitOfMeasure is used, and a missing or zero Width or Height falls
			// back to 240 by 32.
			parObj = new ParameterPanel(backColorEnable, parameterName, parameterMemo ?? "", Str2ParameterType(parameterType), arrChoiceObj, minMaxStep, defaultValueString, scaling, decimalPlaces, hexadecimal, readOnly_, arrMeasureUnit != null && arrMeasureUnit.Length > 0 ? arrMeasureUnit[0] : "", moduleRow, moduleCol, width > 0 ? width : 240, height > 0 ? height : 32, midWidth);
			parObj.outgrid = outGrid;
			parObj.X = posX;
			parObj.Y = posY;
			return parObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ParameterPanel ParseField(object obj)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CommandsGenericObject ParseCommandsGeneric(object obj)
		{
			// { "SectionName": ..., "SectionId": ..., "HideSection": <level>, "Commands": [ <command>, ... ] }:
			// a table of two columns, the command's memo beside its button
			arrCommandObj = new CommandPanel[0];
			ParseKeyVal(Obj(tDvjToken.CommandsGeneric, obj));
			LayoutObject lo = new LayoutObject("Table");
			int n = arrCommandObj.Length;
			lo.rows = n;
			lo.cols = 2;
			// Every row and both columns get the same weight of 1; sumSize_a holds the totals, n
			// and 2.
			lo.rowsSize_a = new double[n];
			for (int i = 0; i < n; i++) lo.rowsSize_a[i] = 1;
			lo.colsSize_a = new double[] { 1, 1 };
			lo.sumSize_a = new double[] { n, 2 };
			lo.idSection = sectionId;
			lo.hidden = LevelHides(userlevelHideSection);
			DescriptionPanel[] des = new DescriptionPanel[n];
			// Width is twice the widest command and height the sum of the heights; commands of
			// 200x60 and 180x40 give 400 by 100, and the table is made 400 by 200.
			int w = 0, h = 0;
			for (int i = 0; i < n; i++)
			{
				CommandPanel cp = arrCommandObj[i];
				des[i] = new DescriptionPanel(backColorEnable, cp.GetMemo(), ContentAlignment.MiddleLeft, i, 0, cp.Width, cp.Height, null, cp.name, PictureBoxSizeMode.Normal, cp.GetToolTip(), iconPic, null, null, 0, FontStyle.Regular, null, null, null, false, 0, 0, false, false);
				w = Math.Max(w, 2 * cp.Width);
				h += cp.Height;
			}
			// a row takes half its share of the table's height (CommandsGenericObject.PrepareLayout)
			lo.tableSize = new Point(w, 2 * h);
			CommandsGenericObject cg = new CommandsGenericObject(sbMessage);
			// Hidden groups are still built; ParseCommandsObject drops them afterwards.
			cg.PrepareLayout(lo, arrCommandObj, des, null, sectionName ?? sectionId, sectionId, lo.hidden);
			return cg;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CommandPanel[] ParseArrCommands(object obj)
		{
			ArrayList list = List(tDvjToken.Commands, obj);
			CommandPanel[] arr = new CommandPanel[list.Count];
			for (int i = 0; i < list.Count; i++)
				arr[i] = ParseCommand(list[i]);
			return arr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CommandPanel ParseCommand(object obj)
		{
			// { "Name": ..., "Memo": ..., "Button": <caption>, "CommandText": "$cmd;", "ConfirmRequired": ..,
			//   "WithAnswer": .., "SetValue": .., "IsPassword": .., "ShowMemo": .., "Action": .., "Width": .., "Height": .. }
			arrPad = null;
			ParseKeyVal(Obj(tDvjToken.CommandPanel, obj));
			// A command needs a Name because it is also the fallback caption and identifies the
			// command.
			if (string.IsNullOrEmpty(parameterName))
				throw new FormatException("device description: a command has no Name");
			cmdObj = new CommandPanel(backColorEnable);
			// Missing sizes fall back to 200 by 60 and the memo column to 160; jDelay is the last
			// Delay parsed, not a per-command key.
			cmdObj.Load(parameterName, parameterMemo ?? "", buttonText ?? parameterName, commandText ?? "", confirmRequired, showMemo, ttText, moduleRow, moduleCol, withAns, width > 0 ? width : 200, height > 0 ? height : 60, isSetValueCommand, midWidth > 0 ? midWidth : 160, helpColor, helpColorBack, isPwd, outGrid, posX, posY, arrPad, fontSize, fontStyle, jDelay, dateTimeFormat, actionStr);
			return cmdObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DoPanel ParseDoPanel(object obj)
		{
			// { "Name": ..., "Row": .., "Col": .., "Width": .., "Height": .., "TextAlignment": ..,
			//   "IntegerSettings": <operation: Linearize, LinearizationCheck, CANcheck, ...>,
			//   "LegendaArgs": [ <text of each step> ], "Args": [ <command of each step> ],
			//   "IntegerList": [ <wait of each step, ms> ], "PiSettingsList": [ <the PI table's position of each step> ],
			//   "InputList": [ <the angle each check expects> ], "ToleranceList": [ <its tolerance> ],
			//   "StringSettings": [ "<BOOT>", <the firmware's answer>, "<CANBAUD>", "250", "<NODE1>", "1", ... ] }:
			// a production sequence (the operations are DoPanel's tDoType)
			ParseKeyVal(Obj(tDvjToken.DoPanel, obj));
			string[] set = strSettings ?? new string[0];
			// The firmware answer is the entry right after "<BOOT>"; ["<BOOT>", "v2", "<CANBAUD>",
			// "250"] gives "v2", while "<BOOT>" as the last entry gives null.
			int boot = Array.IndexOf(set, "<BOOT>");
			sacObj = new DoPanel(backColorEnable, parameterName, boot >= 0 && boot + 1 < set.Length ? set[boot + 1] : null, rCS, rBFC, rPCAN, rPI, orientation, moduleRow, moduleCol, width > 0 ? width : 300, height > 0 ? height : 130, posX, posY, integerSettings ?? "Linearize", set, arrLegendaArgs, ConvertToAlign(textAlign), helpArrInt, arrArg, angleList, toleranceList, helpArrList == null ? null : (string[])helpArrList.ToArray(typeof(string)), null);
			sacObj.outgrid = outGrid;
			return sacObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private PlausibilityPanel ParsePlausibilityPanel(object obj)
		{
			// { "Name": ..., "Row": .., "Col": .., "Width": .., "Height": .., "IntegerSettings": "<connected controls>",
			//   "StringSettings": [ "<PLAUSICONSTRAINTS>", "target,par,all,,value;target,par,word,start,len,text",
			//                       "<GO_BUT>", "Text,Left,Top,Width,Height", "<OK_BUT>", .., "<NOT_OK_BUT>", .. ] }:
			// the board's parameters checked once the CAN link answers
			ParseKeyVal(Obj(tDvjToken.PlausibilityPanel, obj));
			// Without IntegerSettings the panel gets "0", and without StringSettings an empty
			// list.
			plaObj = new PlausibilityPanel(backColorEnable, parameterName, rCS, rBFC, rPCAN, orientation, moduleRow, moduleCol, width > 0 ? width : 240, height > 0 ? height : 80, posX, posY, integerSettings ?? "0", strSettings ?? new string[0], entryList);
			plaObj.outgrid = outGrid;
			return plaObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CollaudoPanel ParseCollaudoPanel(object obj)
		{
			// { "Name": ..., "Row": .., "Col": .., "Width": .., "Height": .., "Orientation": .. }: the test
			// registration, in the register of the ODBC data source that the INI key collaudiDsn
			// names; with the INI key simulazioneRegistrazioneCollaudi (1 or true) nothing is written
			ParseKeyVal(Obj(tDvjToken.CollaudoPanel, obj));
			// Only "1" or "true", case ignored, turns simulation on; any other value, or no INI
			// manager, leaves it off.
			string simu = iniManager != null ? iniManager.GetValue(tIniKeys.simulazioneRegistrazioneCollaudi) : null;
			string dsn = iniManager != null ? iniManager.GetValue(tIniKeys.collaudiDsn) : null;
			// connectionString is a static member, so it applies to every test-registration panel,
			// not only this one, and the last panel parsed sets it.
			if (iniManager != null)
				Melsatra.Collaudo.connectionString = dsn != null ? "DSN=" + dsn : null;
			collaudoObj = new CollaudoPanel(backColorEnable, parameterName, rCS, rBFC, vC, orientation, moduleRow, moduleCol, width > 0 ? width : 280, height > 0 ? height : 170, posX, posY, simu == "1" || string.Equals(simu, "true", StringComparison.OrdinalIgnoreCase));
			collaudoObj.outgrid = outGrid;
			return collaudoObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CommandsObject ParseCommandsObject(object obj)
		{
			// [ <command group>, ... ]: a tab a group (hidden groups left out), its commands in a
			// table beside their memos
			ArrayList list = List(tDvjToken.CommandsGroups, obj);
			ArrayList groups = new ArrayList();
			// Each group is built even if hidden, then dropped, so hidden groups still have to be
			// well formed.
			for (int i = 0; i < list.Count; i++)
			{
				CommandsGenericObject cg = ParseCommandsGeneric(list[i]);
				if (!cg.hidden)
					groups.Add(cg);
			}
			arrCmdGenObj = (CommandsGenericObject[])groups.ToArray(typeof(CommandsGenericObject));
			// With no visible group there is no command tab, and ParseEntry then skips
			// AddTabOrder.
			if (arrCmdGenObj.Length == 0)
				return null;
			commandsTab = new CommandsObject(arrCmdGenObj);
			for (int i = 0; i < arrCmdGenObj.Length; i++)
			{
				// Tab i gets group i, so the tab order matches the visible groups' order in the
				// description.
				arrCmdGenObj[i].ResizeAndAdd();
				commandsTab.TabPages[i].Controls.Add(arrCmdGenObj[i]);
			}
			return commandsTab;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Lab3Generic ParseLab3(object obj)
		{
			// { "Name": <scenario>, "LegendaArgs": [ <its texts, by enumReadStartPanest; 19 of them> ],
			//   "StringSettings": [ "<CMDPERIODIC>", <monitor command of the board's state>, "<PERIOD>", <ms>,
			//                       "<TILTZERO>", <command>, "<ANGLEZERO>", <command>, "<MOVE>", .., "<STOPMOVE>", .. ],
			//   "ParameterSection": [ <the section of the parameters read and sent> ],
			//   "Panels": [ { "DiagnosisPanel": { .. } } ] (after the section, which has panels of its own) }:
			// a bench page laid out for its tab (lab3Type: Auto, Manual, Load)
			arrSubSections = new CfgSectionObject[0];
			arrPanelsObj = new ActivePanel[0];
			ParseKeyVal(Obj(tDvjToken.Lab3Manual, obj));
			// The diagnosis panel is the first DiagnosisPanel among Panels, or null if there is
			// none.
			DiagnosisPanel dgn = (DiagnosisPanel)Array.Find(arrPanelsObj, ap => ap is DiagnosisPanel);
			Lab3Generic lab3 = new Lab3Generic(lab3Type, parameterName ?? lab3Type, backColorEnable, plotSettings, arrSubSections.Length > 0 ? arrSubSections[0] : null, dgn, arrLegendaArgs, strSettings ?? new string[0], new Bitmap(16, 16), null, null, null, new ImageList());
			lab3.Name = parameterName ?? lab3Type;
			lab3.SetLink(rCS, rBFC);
			// lab3Type was set by ParseEntry just before the call; any value other than Auto or
			// Manual prepares the load page.
			if (lab3Type == "Auto")
				lab3.PrepareAuto();
			else if (lab3Type == "Manual")
				lab3.PrepareManual();
			else
				lab3.PrepareLoad();
			return lab3;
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
			// { "SectionHeader": .., "LegendaArgs": [ <keys> ], "DescriptionArgs": [ <their first values> ],
			//   "DisplayLines": <messages kept>, "LogFile": .., "Width": .., "Height": .., ... }: a
			//   monitor answer "key=value" updates its key, any other is listed
			arrPad = null;
			ParseKeyVal(Obj(tDvjToken.DiagnosisPanel, obj));
			string[] keys = arrLegendaArgs ?? new string[0];
			// Without DescriptionArgs there is one empty value per key. Otherwise the values keep
			// their own length, and null entries become empty texts.
			string[] values = arrDescriptions ?? new string[keys.Length];
			for (int i = 0; i < values.Length; i++)
				values[i] = values[i] ?? "";
			int w = width > 0 ? width : 300, h = height > 0 ? height : 200;
			// The log file is split into its full folder and its file name, and at least one
			// message line is kept; border sizes fall back to the panel's size.
			diagnosisPanelObj = new DiagnosisPanel(backColorEnable, sectionHeader ?? "", keys, values, moduleRow, moduleCol, w, h, midWidth, fontSize > 0 ? fontSize : 8f, fontStyle,
				helpColor ?? "Black", ConvertToAlign(textAlign), spacing, Math.Max(1, displayLines), false, logFile == null ? "" : System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(logFile)),
				logFile == null ? "" : System.IO.Path.GetFileName(logFile), borderWidth > 0 ? borderWidth : w, borderHeight > 0 ? borderHeight : h, outGrid);
			diagnosisPanelObj.Name = parameterName;
			diagnosisPanelObj.rowPos = moduleRow;
			diagnosisPanelObj.colPos = moduleCol;
			return diagnosisPanelObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CheckListPanel ParseCheckListPanel(object obj, bool isErrorCheck)
		{
			// { "Name": .., "Type": <tCheckListType>, "Memo": <header>, "LegendaArgs": [ <a row each> ],
			//   "CodeArgs": [ .. ], "PositionAndLengthArgs": [ "<bit>,<bits>", .. ], "TroubleshootingList": [ .. ],
			//   "HeaderList": [ .. ], "Orientation": .., "BinaryDigitWidth": .., "Width": .., "Height": .., ... }
			arrPad = null;
			ParseKeyVal(Obj(isErrorCheck ? tDvjToken.CheckListPanel : tDvjToken.CheckListPanel, obj));
			tCheckListType clt;
			// An unknown or missing Type falls back to Error or Standard by the flag; ParsePanel
			// always passes false, so panels from lists fall back to Standard.
			if (strType == null || !Enum.TryParse(strType, true, out clt))
				clt = isErrorCheck ? tCheckListType.Error : tCheckListType.Standard;
			int w = width > 0 ? width : 300, h = height > 0 ? height : 200;
			// A header is made only when Memo is given: bold, 10 pixels narrower than the panel
			// and 24 high.
			DescriptionPanel header = parameterMemo == null ? null : new DescriptionPanel(backColorEnable, parameterMemo, ConvertToAlign(headerTextAlign), 0, 0, w - 10, 24, null, parameterName + "Header",
				PictureBoxSizeMode.Normal, ttText, iconPic, null, fontName, fontSize, FontStyle.Bold, helpColor, null, null, false, 0, 0, false, false);
			checkListPanelObj = new CheckListPanel(backColorEnable, clt, header, posLenList, arrLegendaArgs ?? new string[0], arrCodeArgs, w, h, borderWidth, borderHeight,
				ConvertToBorderStyle(borderStyle), showMemo, fontSize, fontStyle, helpColor, ConvertToAlign(textAlign), ConvertToAlign(headerTextAlign), null, orientation,
				headerList, midWidth2, troubleshootingList, midWidth3, entryList, explain, binaryDigitWidth);
			checkListPanelObj.Name = parameterName;
			checkListPanelObj.rowPos = moduleRow;
			checkListPanelObj.colPos = moduleCol;
			return checkListPanelObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private LedDisplayPanel ParseLedDisplayPanel(object obj)
		{
			// { "Name": .., "Type": <display kind>, "Width": .., "Height": .. }: LED i lit by bit i of the value
			ParseKeyVal(Obj(tDvjToken.LedDisplayPanel, obj));
			// Without Type the display kind is empty; missing sizes fall back to 160 by 24.
			ledDisplayPanelObj = new LedDisplayPanel(backColorEnable, strType ?? "", width > 0 ? width : 160, height > 0 ? height : 24);
			ledDisplayPanelObj.Name = parameterName;
			ledDisplayPanelObj.rowPos = moduleRow;
			ledDisplayPanelObj.colPos = moduleCol;
			return ledDisplayPanelObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private HistoPanel ParseHistoPanel(object obj)
		{
			// { "Name": .., "Memo": <legend>, "UnitOfMeasure": .., "MinMaxStepVal": "min,max", "Width": .., "Height": ..,
			//   "MidWidth": <legend width>, "MidWidth2": <value width>, "MidWidth3": <unit width>, "Orientation": .. }
			arrPad = null;
			ParseKeyVal(Obj(tDvjToken.HistoPanel, obj));
			// The legend falls back to the Name, and only the first unit goes into Tag.
			histoPanelObj = new HistoPanel(backColorEnable, width > 0 ? width : 300, height > 0 ? height : 30, midWidth, midWidth2, midWidth3, orientation, parameterMemo ?? parameterName,
				arrMeasureUnit, ConvertToAlign(textAlign), ConvertToAlign(textAlign2), minMaxStep, fontName, fontSize, fontStyle, helpColor, arrPad, textAlignChoice);
			histoPanelObj.Name = parameterName;
			histoPanelObj.Tag = arrMeasureUnit != null && arrMeasureUnit.Length > 0 ? arrMeasureUnit[0] : null;
			histoPanelObj.rowPos = moduleRow;
			histoPanelObj.colPos = moduleCol;
			return histoPanelObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private LinearGaugePanel ParseLinearGaugePanel(object obj)
		{
			// { "Name": .., "Memo": <legend>, "UnitOfMeasure": .., "IntegerSettings": "raw min,raw max,<tGaugeMode>,
			//   <tConverterADType>,<ruler divisions>", "StringSettings": [ <colours> ], "LegendaArgs": [ <single>,
			//   <bilateral> ], "Width": .., "Height": .., "ToolTip": .. }
			arrPad = null;
			ParseKeyVal(Obj(tDvjToken.LinearGaugePanel, obj));
			// The legend falls back to the Name; the settings texts are passed as read, null when
			// missing.
			linearGaugePanelObj = new LinearGaugePanel(backColorEnable, parameterName, width > 0 ? width : 300, height > 0 ? height : 70, midWidth, midWidth2, midWidth3, orientation,
				parameterMemo ?? parameterName, arrMeasureUnit, ConvertToAlign(textAlign), ConvertToAlign(textAlign2), integerSettings, strSettings, arrLegendaArgs, fontName, fontSize,
				fontStyle, helpColor, arrPad, textAlignChoice, ttText);
			linearGaugePanelObj.Tag = arrMeasureUnit != null && arrMeasureUnit.Length > 0 ? arrMeasureUnit[0] : null;
			linearGaugePanelObj.rowPos = moduleRow;
			linearGaugePanelObj.colPos = moduleCol;
			return linearGaugePanelObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CrossInhibit[] ParseArrInhibit(object obj)
		{
			// One CrossInhibit rule per element; a single object counts as a list of one.
			ArrayList list = List(tDvjToken.CrossInhibit, obj);
			CrossInhibit[] arr = new CrossInhibit[list.Count];
			for (int i = 0; i < list.Count; i++)
				arr[i] = ParseInhibit(list[i]);
			return arr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CrossInhibit ParseInhibit(object obj)
		{
			// { "ConditionArgs": [ <parameters> ], "Condition": <forbidden when true>, "DefaultArgs": [ .. ], "Memo": <message> }
			ParseKeyVal(Obj(tDvjToken.CrossInhibit, obj));
			// The ConditionArgs names are looked up in the device as it stands when this rule is
			// parsed, and containers are parsed in their order in the Device object.
			return new CrossInhibit(deviceObj.FindParameters(-1, arrCondArgs), conditionalExpression, leParser, arrDefault, parameterMemo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TablesObject ParseTables(object obj)
		{
			// { "TablesLayoutType": "2" | "3", "IntegerSettings": "<n>,<n>,...", "StringSettings": [ .. ],
			//   "TablesDefinition": [ <table name>, ... ], "Names": [ <group name>, ... ] }
			// (the settings in the order TablesObject.LoadSettings tells)
			tablesLayoutType = null;
			integerSettings = "";
			strSettings = new string[0];
			tablesDefinition = new string[0];
			tablesGroupNames = new string[0];
			ParseKeyVal(Obj(tDvjToken.Tables, obj));
			// The tables take the device's properties object, so they see the Properties values
			// parsed before them.
			TablesObject tables = new TablesObject(propObj);
			tables.GetProperties(propObj);
			tables.Load(tablesLayoutType, integerSettings, strSettings, tablesDefinition, tablesGroupNames);
			tables.SetIcon(iconPic);
			tables.SetLink(rCS, rBFC);
			tables.SetTablesStyle(propObj.tablesStyle);
			// The same exact texts as in ParseCfgObject decide on or off.
			tables.checkAlive = (checkAliveStr == null || checkAliveStr == "Off" || checkAliveStr == "False") ? tOnOff.Off : tOnOff.On;
			return tables;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private WeightCompute ParseWeightCompute(object obj)
		{
			// { "AcquisitionCommand": "<command>:acqSamples=<n>;delay=<ms>", "AcquisitionInit":
			//   "boom=<col>,<col>,<col>;statusValues=<n>;labels=<label>,..;svdThreshold=<part>;help=<text>",
			//   "Hide": <show customers one reading> } (MainForm reads the two texts)
			string cmd, init;
			bool hide;
			ParseCompute(tDvjToken.WeightCompute, obj, out cmd, out init, out hide);
			// The SVD threshold is taken from the init text and stored on the version container
			// before the computation is loaded.
			vC.svdThreshold = MainForm.GetBXXSvdThreshold(init);
			weightComputeObj = new WeightCompute();
			weightComputeObj.Load(cmd, init, null, null, hide, vC);
			return weightComputeObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DeflectionCompute ParseDeflectionCompute(object obj)
		{
			// { "AcquisitionCommand": "<command>:acqPoints=<n>;acqSamples=<n>;delay=<ms>", "AcquisitionInit":
			//   "headers=<applied>,<pushes>,<variable>,..;show=1,0,..;input=..;numFieldsCmd=2;svdThreshold=<part>;
			//   decimalSeparator=<sep>;help=<text>", "Hide": <bool> } (MainForm reads the two texts)
			string cmd, init;
			bool hide;
			ParseCompute(tDvjToken.DeflectionCompute, obj, out cmd, out init, out hide);
			deflectionComputeObj = new DeflectionCompute();
			deflectionComputeObj.Load(cmd, init, null, null, null, null, hide);
			// The header count is known only after Load has read the init text, so the check comes
			// after it.
			if (deflectionComputeObj.numVariables < 4)
				throw new FormatException("device description: DeflectionCompute needs four headers at least");
			return deflectionComputeObj;
		}

		private void ParseCompute(tDvjToken t, object obj, out string cmd, out string init, out bool hide)
		{
			cmd = null;
			init = null;
			hide = false;
			// Only the three keys are read here, without ParseKeyVal, so this object's keys do not
			// touch the shared fields.
			foreach (KeyValuePair kv in Obj(t, obj))
			{
				switch (Token(kv.GetKey()))
				{
					case tDvjToken.AcquisitionCommand: cmd = Str(kv); break;
					case tDvjToken.AcquisitionInit: init = Str(kv); break;
					case tDvjToken.Hide: hide = Bool(kv); break;
					default: Skip(kv.GetValue()); break;
				}
			}
			// An empty AcquisitionInit is accepted, but an empty AcquisitionCommand is not.
			if (string.IsNullOrEmpty(cmd) || init == null)
				throw new FormatException("device description: " + t + " needs AcquisitionCommand and AcquisitionInit");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int[] Padding(string pdStr)
		{
			// "left,top,right,bottom"; missing ones are 0
			int[] pad = (int[])nullPad.Clone();
			string[] arr = pdStr.Split(argbSep);
			// "5,10" gives 5, 10, 0, 0, and "1,2,3,4,5" gives 1, 2, 3, 4 with the fifth value
			// ignored; a value that is not a whole number makes int.Parse throw.
			for (int i = 0; i < arr.Length && i < pad.Length; i++)
				pad[i] = int.Parse(arr[i].Trim(), System.Globalization.CultureInfo.InvariantCulture);
			return pad;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ParseKeyVal(ArrayKeyVal arrKeyVal)
		{
			// Objects and lists of objects first: each builds its own model from the shared fields.
			// Then this object's plain values, on fields cleared of what those left behind.
			foreach (KeyValuePair kv in arrKeyVal)
			{
				if (IsContainer(kv))
					ParseEntry(kv);
			}
			// Without this reset, for example, the Width of the last parameter parsed in a section
			// would also become the section's own Width.
			ResetScalars();
			foreach (KeyValuePair kv in arrKeyVal)
			{
				if (!IsContainer(kv))
					ParseEntry(kv);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ParseArray(ArrayList arrList)
		{
			// Walks a value without building anything; ParseKeyVal then sets fields for any object
			// it meets.
			foreach (object item in arrList)
				Parse(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private tBPEhParameterPanelType Str2ParameterType(string strType)
		{
			tBPEhParameterPanelType t;
			// A missing type means Standard.
			if (string.IsNullOrEmpty(strType))
				return tBPEhParameterPanelType.Standard;
			if (!Enum.TryParse(strType.Trim(), true, out t) || !Enum.IsDefined(typeof(tBPEhParameterPanelType), t))
				throw new FormatException("device description: parameter " + parameterName + " has an unknown ParameterType \"" + strType + "\"");
			// The six numeric and special types work without choices; any other type needs at
			// least one choice, or the parameter is refused.
			if (t != tBPEhParameterPanelType.Standard && t != tBPEhParameterPanelType.NumericUpDown && t != tBPEhParameterPanelType.TrackBar
				&& t != tBPEhParameterPanelType.UpDownSwitch && t != tBPEhParameterPanelType.RadioBinary && t != tBPEhParameterPanelType.ConfigImporter
				&& arrChoiceObj.Length == 0)
				throw new FormatException("device description: parameter " + parameterName + " (" + t + ") has no Choices");
			return t;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Parse(object jsObj)
		{
			if (jsObj is ArrayKeyVal)
				ParseKeyVal((ArrayKeyVal)jsObj);
			else if (jsObj is ArrayList)
				ParseArray((ArrayList)jsObj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Skip(object jsObj)
		{
			// a part this build does not expand: only its keys are checked
			if (jsObj is ArrayKeyVal)
			{
				foreach (KeyValuePair kv in (ArrayKeyVal)jsObj)
				{
					// Token throws on an unknown key, so skipped parts are still checked for
					// spelling at every depth.
					Token(kv.GetKey());
					Skip(kv.GetValue());
				}
			}
			else if (jsObj is ArrayList)
			{
				foreach (object item in (ArrayList)jsObj)
					Skip(item);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ContentAlignment ConvertToAlign(string strAlign)
		{
			// a ContentAlignment name, or Left / Center / Right for the middle row; none is MiddleLeft
			ContentAlignment ca;
			if (string.IsNullOrEmpty(strAlign))
				return ContentAlignment.MiddleLeft;
			// A full name such as "TopRight" matches first; "Center" matches only as
			// "MiddleCenter" on the second try.
			if (Enum.TryParse(strAlign.Trim(), true, out ca) && Enum.IsDefined(typeof(ContentAlignment), ca))
				return ca;
			if (Enum.TryParse("Middle" + strAlign.Trim(), true, out ca) && Enum.IsDefined(typeof(ContentAlignment), ca))
				return ca;
			throw new FormatException("device description: unknown alignment \"" + strAlign + "\"");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BorderStyle ConvertToBorderStyle(string str)
		{
			BorderStyle bs;
			if (string.IsNullOrEmpty(str))
				return BorderStyle.None;
			// IsDefined refuses numbers that name no style; the name is matched
			// case-insensitively.
			if (Enum.TryParse(str.Trim(), true, out bs) && Enum.IsDefined(typeof(BorderStyle), bs))
				return bs;
			throw new FormatException("device description: unknown border style \"" + str + "\"");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ResourceObject RetrieveExternalResource(string file)
		{
			// { "<id>": { "<language>": "<text>", ... }, ... }, the texts a description names as "#<id>"
			if (string.IsNullOrEmpty(file) || !System.IO.File.Exists(file))
				return null;
			// Goes through the device reader, so the file's bytes are turned into text the same
			// way as the description's.
			devReader.SetRawResourceStr(System.IO.File.ReadAllBytes(file));
			object obj = deviceJson.JsonDecode(devReader.GetRawResourceStr());
			if (obj == null)
				throw new FormatException(file + ", " + deviceJson.GetErrorMessage());
			// Entries are read for the terminal's language; SetCurrentLanguage then gets "en"
			// alongside it.
			string lang = Form1.neutrinoDBmanager.GetTerminalLanguage();
			ArrayKeyVal entries = expandoRes.Expand(obj, lang) as ArrayKeyVal;
			ResourceObject res = new ResourceObject();
			if (entries != null)
			{
				foreach (KeyValuePair kv in entries)
				{
					int id;
					ArrayKeyVal texts = kv.GetValue() as ArrayKeyVal;
					// Keys must be whole numbers, like "12", and values objects of language texts;
					// anything else throws with the file's name.
					if (!int.TryParse(kv.GetKey(), out id) || texts == null)
						throw new FormatException(file + ": an entry is \"<id>\": { \"<language>\": \"<text>\" }");
					foreach (KeyValuePair t in texts)
						res.AddEntry(id, t.GetKey(), t.GetValue() as string);
				}
			}
			res.SetCurrentLanguage(lang, "en");
			return res;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string ResourceDecode(string str)
		{
			return ResourceDecode(str, memoRes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string ResourceDecode(string str, ResourceObject expRes)
		{
			// "#<id>" is the text of entry id in the current language; other texts stand as they are
			int id;
			// "#12" becomes entry 12 when the resource has it. "#12" with no entry, "#abc" and
			// texts without '#' come back unchanged.
			if (expRes == null || str == null || !str.StartsWith("#") || !int.TryParse(str.Substring(1), out id))
				return str;
			return expRes.GetEntry(id) ?? str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool EntryIsAvailable(string str, ResourceObject expRes)
		{
			int id;
			// Plain texts count as available; "#<id>" counts only when a resource is loaded and
			// holds that id.
			if (str == null || !str.StartsWith("#") || !int.TryParse(str.Substring(1), out id))
				return true;
			return expRes != null && expRes.GetEntry(id) != null;
		}

		/// <summary>
		/// One key and its value: a part of the description goes to the Parse method that builds
		/// it, a plain value to its field. Keys that name no token are refused; tokens this build
		/// does not expand are skipped (their keys checked).
		/// </summary>
		private void ParseEntry(KeyValuePair kv)
		{
			// Keys are handled in the order ParseKeyVal passes them: containers in document order
			// first, then plain values.
			object v = kv.GetValue();
			switch (Token(kv.GetKey()))
			{
				// parts of the device
				case tDvjToken.Info: deviceObj.infoObj = ParseInfo(v); break;
				case tDvjToken.Properties: deviceObj.propertiesObj = ParseProperties(v); break;
				case tDvjToken.Configuration:
					deviceObj.tabControlCfg = ParseCfgObject(v);
					// Tabs are added in the order their keys are met, so the tab order follows the
					// description.
					deviceObj.AddTabOrder(tDeviceTab.Config);
					break;
				case tDvjToken.CommandsGroups:
					deviceObj.tabControlCmd = ParseCommandsObject(v);
					if (deviceObj.tabControlCmd != null) deviceObj.AddTabOrder(tDeviceTab.Command);
					break;
				case tDvjToken.Monitors:
				case tDvjToken.MonitorTab:
					deviceObj.tabControlMonitor = ParseMonitorObject(v);
					if (deviceObj.tabControlMonitor != null) deviceObj.AddTabOrder(tDeviceTab.Monitor);
					break;
				case tDvjToken.Tables:
					deviceObj.tablesObj = ParseTables(v);
					if (deviceObj.tablesObj != null) deviceObj.AddTabOrder(tDeviceTab.Tables);
					break;
				case tDvjToken.WeightCompute:
					deviceObj.wc = ParseWeightCompute(v);
					if (deviceObj.wc != null) deviceObj.AddTabOrder(tDeviceTab.WeightCompute);
					break;
				case tDvjToken.DeflectionCompute:
					deviceObj.dc = ParseDeflectionCompute(v);
					if (deviceObj.dc != null) deviceObj.AddTabOrder(tDeviceTab.DeflectionCompute);
					break;
				case tDvjToken.Lab3Automatic:
					// Set before the call because ParseLab3 reads it to choose how to prepare the
					// page.
					lab3Type = "Auto";
					deviceObj.lab3auto = ParseLab3(v);
					if (deviceObj.lab3auto != null) deviceObj.AddTabOrder(tDeviceTab.Lab3Auto);
					break;
				case tDvjToken.Lab3Manual:
					lab3Type = "Manual";
					deviceObj.lab3manual = ParseLab3(v);
					if (deviceObj.lab3manual != null) deviceObj.AddTabOrder(tDeviceTab.Lab3Manual);
					break;
				case tDvjToken.Lab3Load:
					lab3Type = "Load";
					deviceObj.lab3load = ParseLab3(v);
					if (deviceObj.lab3load != null) deviceObj.AddTabOrder(tDeviceTab.Lab3Load);
					break;
				case tDvjToken.ReadOnlyAndCheckDisableOnHidden: deviceObj.readOnlyAndCheckDisableOnHidden = Bool(kv); break;
				case tDvjToken.SendDefaultsEnable: deviceObj.sendDefaultsEnable = Bool(kv); break;

				// rules between parameters, by name, after the configuration they name
				case tDvjToken.CrossVisible:
					foreach (object r in Rules(kv)) deviceObj.AddVisible(-1, arrCondArgs, arrEffectArgs, conditionalExpression);
					break;
				case tDvjToken.CrossEnable:
					foreach (object r in Rules(kv)) deviceObj.AddEnable(-1, arrCondArgs, arrEffectArgs, conditionalExpression);
					break;
				case tDvjToken.CrossSetValue:
					// A rule without SetExpression is given the text "null"; one without EventArgs
					// an empty list.
					foreach (object r in Rules(kv)) deviceObj.AddSetValue(-1, arrCondArgs, arrEventArgs ?? new string[0], arrEffectArgs, conditionalExpression, setExpression ?? "null");
					break;
				case tDvjToken.CrossLock:
					foreach (object r in Rules(kv)) deviceObj.AddLock(-1, arrCondArgs, arrEffectArgs);
					break;
				case tDvjToken.CrossDescription:
					foreach (object r in Rules(kv)) deviceObj.AddConditionalDescription(-1, arrCondArgs, arrEffectArgs, arrDescriptions, conditionalExpression);
					break;
				case tDvjToken.CrossAction:
					foreach (object r in Rules(kv)) deviceObj.AddConditionalAction(-1, arrCondArgs, arrEffectArgs, arrArg, conditionalExpression);
					break;
				case tDvjToken.CrossEnableGroups:
					foreach (object r in Rules(kv)) deviceObj.AddEnableGroups(-1, arrCondArgs, arrEffectArgs, conditionalExpression, sbMessage);
					break;
				case tDvjToken.CrossDraw:
					foreach (object r in Rules(kv)) deviceObj.AddCrossDraw(-1, arrCondArgs, arrEventArgs, arrEffectArgs);
					break;
				case tDvjToken.CrossRefresh:
					foreach (object r in Rules(kv)) deviceObj.AddCrossRefresh(-1, arrEventArgs, arrEffectArgs, jDelay);
					break;
				case tDvjToken.CrossJump:
					foreach (object r in Rules(kv)) deviceObj.AddCrossJump(-1, arrCondArgs, arrEventArgs, arrEffectArgs, conditionalExpression);
					break;
				case tDvjToken.CrossFeed:
					// with no conditions: the result of a production sequence (EventArgs, a DoPanel)
					// goes to the test registration (EffectArgs)
					foreach (object r in Rules(kv))
					{
						// Rules is lazy: each loop turn parses the next rule into the fields, and
						// the body reads them before the following turn overwrites them.
						if (arrCondArgs.Length == 0) deviceObj.AddCrossFeedDoPanel(-1, arrEventArgs, arrEffectArgs);
						else deviceObj.AddCrossFeed(-1, arrCondArgs, arrEventArgs, arrEffectArgs);
					}
					break;
				case tDvjToken.CrossNavigation:
					foreach (object r in Rules(kv)) deviceObj.AddNavigator(-1, arrArg, arrEventArgs, arrEffectArgs);
					break;
				case tDvjToken.CrossCheckTxt:
					foreach (object r in Rules(kv)) deviceObj.AddCrossCheckTxt(arrCondArgs, arrEventArgs, arrEffectArgs);
					break;
				case tDvjToken.CrossLoadTxt:
					foreach (object r in Rules(kv)) deviceObj.AddCrossLoadTxt(arrCondArgs, arrEventArgs, arrEffectArgs);
					break;
				case tDvjToken.CrossUploadTxt:
					foreach (object r in Rules(kv)) deviceObj.AddCrossUploadTxt(arrCondArgs, arrEventArgs, arrEffectArgs);
					break;
				case tDvjToken.CrossInhibit: deviceObj.arrCrossInhibit = ParseArrInhibit(v); break;

				// parts of the configuration
				case tDvjToken.SectionGroupList:
					ArrayList groups = List(kv);
					// One element per group, in order; unlike the section lists, this replaces the
					// array rather than appending to it.
					arrSectionGroupObj = new CfgSectionGroupObject[groups.Count];
					for (int i = 0; i < groups.Count; i++) arrSectionGroupObj[i] = ParseSectionGroup(groups[i]);
					break;
				case tDvjToken.ParameterSection:
					// Append copies the array for each new section, so sections keep their
					// document order.
					foreach (object item in List(kv)) arrSubSections = Append(arrSubSections, ParseParSection(item));
					break;
				case tDvjToken.ComposedParameterSection:
					foreach (object item in List(kv)) arrSubSections = Append(arrSubSections, ParseComposedParSection(item));
					break;
				case tDvjToken.RepeatedPreviousComposedParameterSection:
					foreach (object item in List(kv)) arrSubSections = Append(arrSubSections, ParsePreviousComposedSection(item));
					break;
				case tDvjToken.Layout: layoutObj = ParseLayout(v); break;
				case tDvjToken.Descriptions: arrDesObj = ParseArrDescr(v); break;
				case tDvjToken.Parameters: arrParObj = ParseArrParam(v); break;
				case tDvjToken.VirtualParameters: arrVirtualParObj = ParseArrVirtualParam(v); break;
				case tDvjToken.Choices: arrChoiceObj = ParseArrChoices(v); break;
				case tDvjToken.Panels: arrPanelsObj = ParseArrPanels(v); break;
				case tDvjToken.SubPanels: arrSubPanelsObj = ParseArrSubPanels(v); break;
				case tDvjToken.Commands: arrCommandObj = ParseArrCommands(v); break;

				// parts of the monitor
				case tDvjToken.MonitorSection:
					foreach (object item in List(kv))
					{
						MonitorSectionObject ms = ParseMonitorSection(item);
						if (ms != null) arrMonSecObj = Append(arrMonSecObj, ms);
					}
					break;
				case tDvjToken.MonitorSectionGroup:
				case tDvjToken.MonitorSectionGroupList:
					foreach (object item in List(kv))
					{
						MonitorSectionObject mg = ParseMonitorSectionGroup(item);
						if (mg != null) arrMonSecObj = Append(arrMonSecObj, mg);
					}
					break;
				case tDvjToken.Demultiplexers: arrDemultiplexerObj = ParseArrDemultiplexer(v); break;
				// A single Demultiplexer object is stored as a list of one, the same shape
				// Demultiplexers gives.
				case tDvjToken.Demultiplexer: arrDemultiplexerObj = new Demultiplexer[] { ParseDemultiplexer(v) }; break;
				case tDvjToken.Multiplexer: multiplexerObj = ParseMultiplexer(v); break;
				case tDvjToken.Dictionaries: arrDizObj = ParseArrDiz(v); break;

				// plain values
				case tDvjToken.Name: parameterName = Str(kv); break;
				case tDvjToken.Memo: parameterMemo = Str(kv); break;
				case tDvjToken.ParameterType: parameterType = Str(kv); break;
				case tDvjToken.SectionName: sectionName = Str(kv); break;
				case tDvjToken.SectionId: sectionId = Str(kv); break;
				case tDvjToken.SectionHeader: sectionHeader = Str(kv); break;
				case tDvjToken.SectionGroupName: sectionGroupName = Str(kv); break;
				case tDvjToken.SectionGroupId: sectionGroupId = Str(kv); break;
				case tDvjToken.LayoutType: sectionLayoutType = Str(kv); break;
				case tDvjToken.GridRowCount: sectionLayoutRowCount = Int(kv); break;
				case tDvjToken.GridColCount: sectionLayoutColCount = Int(kv); break;
				case tDvjToken.Row: moduleRow = Int(kv); break;
				case tDvjToken.Col: moduleCol = Int(kv); break;
				case tDvjToken.X: posX = Int(kv); break;
				case tDvjToken.Y: posY = Int(kv); break;
				case tDvjToken.Width: width = Int(kv); break;
				case tDvjToken.Height: height = Int(kv); break;
				case tDvjToken.MidWidth: midWidth = Int(kv); break;
				case tDvjToken.BorderWidth: borderWidth = Int(kv); break;
				case tDvjToken.BorderHeight: borderHeight = Int(kv); break;
				case tDvjToken.DescriptionText: descriptionText = Str(kv); break;
				case tDvjToken.ToolTip: ttText = Str(kv); break;
				case tDvjToken.ImageText: imageText = Str(kv); break;
				case tDvjToken.ChoiceText: choiceText = Str(kv); break;
				// The flag lets ParseArrChoices tell a ChoiceValue of 0 from no ChoiceValue.
				case tDvjToken.ChoiceValue: choiceValue = Int(kv); choiceValueIsSet = true; break;
				case tDvjToken.HideChoice: hideChoice = Bool(kv); break;
				case tDvjToken.ChoiceAlignment:
				case tDvjToken.TextAlignmentChoice: textAlignChoice = Str(kv); break;
				case tDvjToken.ChoiceFontStyle: choiceFontStyle = Style(kv); break;
				case tDvjToken.MinMaxStepVal: minMaxStep = Str(kv); break;
				case tDvjToken.DefaultValorIndex: defaultValueString = Str(kv); break;
				case tDvjToken.Scaling: scaling = Int(kv); break;
				case tDvjToken.DecimalPlaces: decimalPlaces = Int(kv); break;
				case tDvjToken.Hexadecimal: hexadecimal = Bool(kv); break;
				case tDvjToken.ReadOnly: readOnly_ = Bool(kv); break;
				case tDvjToken.OutGrid: outGrid = Bool(kv); break;
				case tDvjToken.UnitOfMeasure: arrMeasureUnit = StrArr(kv); break;
				case tDvjToken.Condition: conditionalExpression = Str(kv); break;
				case tDvjToken.SetExpression: setExpression = Str(kv); break;
				case tDvjToken.ConditionArgs: arrCondArgs = StrArr(kv); break;
				case tDvjToken.EffectArgs: arrEffectArgs = StrArr(kv); break;
				case tDvjToken.EventArgs: arrEventArgs = StrArr(kv); break;
				case tDvjToken.Args: arrArg = StrArr(kv); break;
				case tDvjToken.DescriptionArgs: arrDescriptions = StrArr(kv); break;
				case tDvjToken.DefaultArgs:
					string[] defs = StrArr(kv);
					arrDefault = new int[defs.Length];
					// Each entry must be a whole number text; int.Parse throws on "1.5" or on an
					// empty entry.
					for (int i = 0; i < defs.Length; i++) arrDefault[i] = int.Parse(defs[i], CultureInfo.InvariantCulture);
					break;
				case tDvjToken.TextAlignment: textAlign = Str(kv); break;
				case tDvjToken.TextAlignmentHeader: headerTextAlign = Str(kv); break;
				case tDvjToken.TextAlignTwo: textAlign2 = Str(kv); break;
				case tDvjToken.FontName: fontName = Str(kv); break;
				// Read as a double and narrowed to float, so "9.5" and 9.5 both work.
				case tDvjToken.FontSize: fontSize = (float)Num(kv); break;
				case tDvjToken.FontStyle: fontStyle = Style(kv); break;
				case tDvjToken.Color: helpColor = Str(kv); break;
				case tDvjToken.ColorBack: helpColorBack = Str(kv); break;
				case tDvjToken.PenWidth: penWidthF = (float)Num(kv); break;
				case tDvjToken.IntegerList:
					string[] ints = StrArr(kv);
					helpArrInt = new int[ints.Length];
					for (int i = 0; i < ints.Length; i++) helpArrInt[i] = int.Parse(ints[i], CultureInfo.InvariantCulture);
					break;
				case tDvjToken.Button: buttonText = Str(kv); break;
				case tDvjToken.CommandText: commandText = Str(kv); break;
				case tDvjToken.ConfirmRequired: confirmRequired = Bool(kv); break;
				case tDvjToken.WithAnswer: withAns = Bool(kv); break;
				case tDvjToken.IsPassword: isPwd = Bool(kv); break;
				case tDvjToken.ShowMemo: showMemo = Bool(kv); break;
				case tDvjToken.SetValue: isSetValueCommand = Bool(kv); break;
				case tDvjToken.Action: actionStr = Str(kv); break;
				case tDvjToken.DateTimeFormat: dateTimeFormat = Str(kv); break;
				case tDvjToken.Padding: arrPad = Padding(Str(kv)); break;
				// The style is checked now and stored by its enum name, so "fixed3d" is stored as
				// "Fixed3D" and converted again when a panel uses it.
				case tDvjToken.BorderStyle: borderStyle = ConvertToBorderStyle(Str(kv)).ToString(); break;
				case tDvjToken.BorderStylePanel: panelBorderStyle = ConvertToBorderStyle(Str(kv)).ToString(); break;
				case tDvjToken.GroupPanelId: groupPanelId = Str(kv); break;
				case tDvjToken.GroupPanelMemo: groupPanelMemo = Str(kv); break;
				case tDvjToken.HideSection: userlevelHideSection = Level(kv); break;
				case tDvjToken.HideGroup: userlevelHideGroup = Level(kv); break;
				case tDvjToken.HideTab: userlevelHideTab = Level(kv); break;
				case tDvjToken.HideContextMenu: userlevelHideContextMenu = Level(kv); break;
				case tDvjToken.HideGroupPanel: userlevelHideGroupPanel = Level(kv); break;
				case tDvjToken.MonitoredCommands: arrMonitoredCommands = StrArr(kv); break;
				case tDvjToken.MonitoredCommandsLines:
					string[] lines = StrArr(kv);
					arrMonitoredCommandsLines = new int[lines.Length];
					for (int i = 0; i < lines.Length; i++) arrMonitoredCommandsLines[i] = int.Parse(lines[i], CultureInfo.InvariantCulture);
					break;
				case tDvjToken.Separator: separator = Str(kv); break;
				case tDvjToken.ComposedParameter: composedParameterName = Str(kv); break;
				case tDvjToken.TablesLayoutType: tablesLayoutType = Str(kv); break;
				case tDvjToken.IntegerSettings: integerSettings = Str(kv); break;
				case tDvjToken.StringSettings: strSettings = StrArr(kv); break;
				case tDvjToken.TablesDefinition: tablesDefinition = StrArr(kv); break;
				case tDvjToken.SplitIndex: splitIndex = Int(kv); break;
				// The same array serves as dictionary names and as table group names.
				case tDvjToken.Names: arrNames = tablesGroupNames = StrArr(kv); break;
				case tDvjToken.MidWidth2: midWidth2 = Int(kv); break;
				case tDvjToken.MidWidth3: midWidth3 = Int(kv); break;
				case tDvjToken.MidHeight: midHeight = Int(kv); break;
				case tDvjToken.Spacing: spacing = Int(kv); break;
				case tDvjToken.DisplayLines: displayLines = Int(kv); break;
				case tDvjToken.Orientation: orientation = Str(kv); break;
				case tDvjToken.Type: strType = Str(kv); break;
				case tDvjToken.PlotSettings: plotSettings = Str(kv); break;
				case tDvjToken.LegendaArgs: arrLegendaArgs = StrArr(kv); break;
				case tDvjToken.CodeArgs: arrCodeArgs = StrArr(kv); break;
				case tDvjToken.PiSettingsList: helpArrList = new ArrayList(StrArr(kv)); break;
				// Angles and tolerances must be whole numbers; any other entry makes int.Parse
				// throw.
				case tDvjToken.InputList: angleList = new ArrayList(Array.ConvertAll(StrArr(kv), a => int.Parse(a, CultureInfo.InvariantCulture))); break;
				case tDvjToken.ToleranceList: toleranceList = new ArrayList(Array.ConvertAll(StrArr(kv), a => int.Parse(a, CultureInfo.InvariantCulture))); break;
				case tDvjToken.EnableLines: enableList = new ArrayList(StrArr(kv)); break;
				case tDvjToken.ColorList: colorList = new ArrayList(StrArr(kv)); break;
				case tDvjToken.PositionAndLengthArgs: posLenList = new ArrayList(StrArr(kv)); break;
				case tDvjToken.HeaderList: headerList = new ArrayList(StrArr(kv)); break;
				case tDvjToken.TroubleshootingList: troubleshootingList = new ArrayList(StrArr(kv)); break;
				// A list is kept as it is, nested lists and numbers included, for ParseDrawPanel
				// to convert; a single text is split on commas.
				case tDvjToken.Axes: axList = kv.GetValue() as ArrayList ?? new ArrayList(StrArr(kv)); break;
				case tDvjToken.Explain: explain = Bool(kv); break;
				case tDvjToken.BinaryDigitWidth: binaryDigitWidth = Int(kv); break;
				case tDvjToken.IsSecondChannel: isSecondChannel = Bool(kv); break;

				// the device's properties and files (kept for the whole expansion)
				case tDvjToken.SyntaxError: syntaxErr = Str(kv); break;
				case tDvjToken.ReadParameterTerminator: readParameterTerminator = Str(kv); break;
				case tDvjToken.CharDelay: jcharDelay = Int(kv); break;
				case tDvjToken.Delay: jDelay = Int(kv); break;
				case tDvjToken.CheckAlive: checkAliveStr = Str(kv); break;
				case tDvjToken.ConfigurationFileEnable: cfgFileEnable = Bool(kv); break;
				case tDvjToken.ConfigurationSendCheckEnable: cfgSendCheckEnable = Bool(kv); break;
				case tDvjToken.Version: infoVersion = Str(kv); break;
				case tDvjToken.HelpFile: helpFile = Str(kv); break;
				case tDvjToken.MemoFile: memoFile = Str(kv); break;
				case tDvjToken.ImageFolder: imageFolder = Str(kv); break;
				case tDvjToken.LogFile: logFile = Str(kv); break;
				case tDvjToken.EntryFile: entryFile = Str(kv); break;

				default:
					// Known keys with no case here are only checked, and unknown keys throw inside
					// Skip.
					Skip(v);
					break;
			}
		}

		/// <summary>
		/// The fields of one panel, choice, section or rule back to their defaults. The device's
		/// properties and files are kept.
		/// </summary>
		private void ResetScalars()
		{
			parameterName = null; parameterMemo = null; parameterType = null;
			sectionName = null; sectionId = null; sectionHeader = null; sectionGroupName = null; sectionGroupId = null;
			sectionLayoutType = null; sectionLayoutRowCount = 0; sectionLayoutColCount = 0;
			moduleRow = 0; moduleCol = 0; posX = 0; posY = 0; width = 0; height = 0; midWidth = 0;
			borderWidth = 0; borderHeight = 0;
			descriptionText = null; ttText = null; imageText = null; image = null;
			choiceText = null; choiceValue = 0; choiceValueIsSet = false; choiceValues = null; hideChoice = false;
			textAlignChoice = null; choiceFontStyle = FontStyle.Regular;
			// Scaling goes back to 1 rather than 0; see the scaling field.
			minMaxStep = null; defaultValueString = null; scaling = 1; decimalPlaces = 0; hexadecimal = false;
			readOnly_ = false; outGrid = false; arrMeasureUnit = null;
			conditionalExpression = null; setExpression = null;
			// Condition and effect lists go back to empty arrays, while event and argument lists
			// go back to null, so only the former can be read without a null check.
			arrCondArgs = new string[0]; arrEffectArgs = new string[0]; arrEventArgs = null; arrArg = null;
			arrDescriptions = null; arrDefault = null;
			textAlign = null; headerTextAlign = null; textAlign2 = null;
			fontName = null; fontSize = 0; fontStyle = FontStyle.Regular;
			helpColor = null; helpColorBack = null; penWidthF = 0; helpArrInt = null;
			buttonText = null; commandText = null; confirmRequired = false; withAns = false; isPwd = false;
			showMemo = false; isSetValueCommand = false; actionStr = null; dateTimeFormat = null;
			borderStyle = null; panelBorderStyle = null; groupPanelId = null; groupPanelMemo = null;
			userlevelHideSection = GrantedProperties.tDvjLevel.Unknown;
			userlevelHideGroup = GrantedProperties.tDvjLevel.Unknown;
			userlevelHideTab = GrantedProperties.tDvjLevel.Unknown;
			userlevelHideContextMenu = GrantedProperties.tDvjLevel.Unknown;
			userlevelHideGroupPanel = GrantedProperties.tDvjLevel.Unknown;
			arrMonitoredCommands = null; arrMonitoredCommandsLines = null; separator = null; composedParameterName = null;
			splitIndex = 0; arrNames = null; midWidth2 = 0; midWidth3 = 0; midHeight = 0; spacing = 0; displayLines = 0;
			orientation = null; strType = null; integerSettings = null; strSettings = null; plotSettings = null;
			arrLegendaArgs = null; arrCodeArgs = null; enableList = null; colorList = null; posLenList = null; headerList = null;
			troubleshootingList = null; axList = null; explain = false; binaryDigitWidth = 0; isSecondChannel = false;
			helpArrList = null; angleList = null; toleranceList = null;
		}

		/// <summary>
		/// The token a key names, in either spelling ("SectionName", "Section_name") and any case.
		/// </summary>
		private tDvjToken Token(string key)
		{
			tDvjToken t;
			// The pattern keeps out keys that start with a digit or contain commas, which
			// Enum.TryParse would otherwise accept as numbers or flag combinations. Underscores
			// are removed first, so "Section_name" becomes "Sectionname" and matches SectionName.
			if (key != null && System.Text.RegularExpressions.Regex.IsMatch(key, "^[A-Za-z][A-Za-z0-9_]*$")
				&& (Enum.TryParse(key.Replace("_", ""), true, out t) || Enum.TryParse(key, true, out t)))
			{
				return t;
			}
			throw new FormatException("device description: unknown key \"" + key + "\"");
		}

		/// <summary>
		/// An object, a list of objects, or a list of choices (even of plain texts): parts that
		/// are built on their own.
		/// </summary>
		private bool IsContainer(KeyValuePair kv)
		{
			object v = kv.GetValue();
			if (v is ArrayKeyVal) return true;
			// Choices count as a container even as plain texts, so they are parsed in the first
			// pass, before the parameter's own values.
			if (v is ArrayList && Token(kv.GetKey()) == tDvjToken.Choices) return true;
			// a drawing's settings, lists among them, are its own values
			if (v is ArrayList && Token(kv.GetKey()) == tDvjToken.Axes) return false;
			ArrayList list = v as ArrayList;
			if (list == null) return false;
			foreach (object item in list)
				if (item is ArrayKeyVal || item is ArrayList) return true;
			return false;
		}

		private static FormatException Bad(string key, object v, string what)
		{
			// A scalar value is quoted in the message, for example ""Width" needs a number, not
			// wide"; objects and lists are not shown.
			return new FormatException("device description: \"" + key + "\" needs " + what + (v is string || v is double || v is bool ? ", not " + Convert.ToString(v, CultureInfo.InvariantCulture) : ""));
		}

		private ArrayKeyVal Obj(KeyValuePair kv)
		{
			return Obj(kv.GetKey(), kv.GetValue());
		}

		private ArrayKeyVal Obj(tDvjToken t, object v)
		{
			return Obj(t.ToString(), v);
		}

		private ArrayKeyVal Obj(string key, object v)
		{
			ArrayKeyVal akv = v as ArrayKeyVal;
			if (akv == null) throw Bad(key, v, "an object { }");
			return akv;
		}

		private ArrayList List(KeyValuePair kv)
		{
			return List(kv.GetKey(), kv.GetValue());
		}

		private ArrayList List(tDvjToken t, object v)
		{
			return List(t.ToString(), v);
		}

		/// <summary>
		/// A list [ ]; a single object counts as a list of one.
		/// </summary>
		private ArrayList List(string key, object v)
		{
			// A single object counts as a list of one; a text or number throws.
			if (v is ArrayList) return (ArrayList)v;
			if (v is ArrayKeyVal) return new ArrayList { v };
			throw Bad(key, v, "a list [ ]");
		}

		/// <summary>
		/// Each rule of a list in turn, its fields parsed (for the caller to create it).
		/// </summary>
		private IEnumerable Rules(KeyValuePair kv)
		{
			// Lazy: each rule's fields are parsed only when the caller asks for the next element,
			// and stay set until then.
			foreach (object r in List(kv))
			{
				ParseKeyVal(Obj(kv.GetKey(), r));
				yield return r;
			}
		}

		private string Str(KeyValuePair kv)
		{
			object v = kv.GetValue();
			if (v == null) return null;
			if (v is string) return ResourceDecode((string)v);
			// Numbers and bools become invariant text, so 2.5 gives "2.5" and true gives "True";
			// objects and lists throw.
			if (v is double || v is bool) return Convert.ToString(v, CultureInfo.InvariantCulture);
			throw Bad(kv.GetKey(), v, "a text");
		}

		private double Num(KeyValuePair kv)
		{
			object v = kv.GetValue();
			double d;
			if (v is double) return (double)v;
			// Text is also accepted when it parses with the invariant culture, so "1.5" is read
			// and "1,5" throws.
			if (v is string && double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
			throw Bad(kv.GetKey(), v, "a number");
		}

		private int Int(KeyValuePair kv)
		{
			// The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
			return (int)Num(kv);
		}

		private bool Bool(KeyValuePair kv)
		{
			object v = kv.GetValue();
			if (v is bool) return (bool)v;
			if (v is double) return (double)v != 0;
			string str = v as string;
			if (str != null)
			{
				// Case and surrounding spaces are ignored, and any number other than 0 counts as
				// true.
				switch (str.Trim().ToLowerInvariant())
				{
					case "true": case "yes": case "on": case "1": return true;
					case "false": case "no": case "off": case "0": return false;
				}
			}
			throw Bad(kv.GetKey(), v, "true or false");
		}

		/// <summary>
		/// A list of texts [ "a", "b" ], or one text "a,b".
		/// </summary>
		private string[] StrArr(KeyValuePair kv)
		{
			object v = kv.GetValue();
			ArrayList list = v as ArrayList;
			if (list != null)
			{
				string[] arr = new string[list.Count];
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] is ArrayKeyVal || list[i] is ArrayList) throw Bad(kv.GetKey(), v, "a list of texts");
					// Each text element is decoded through the memo resource, and numbers or bools
					// become invariant text.
					arr[i] = list[i] is string ? ResourceDecode((string)list[i]) : Convert.ToString(list[i], CultureInfo.InvariantCulture);
				}
				return arr;
			}
			string str = Str(kv);
			if (str == null) return new string[0];
			// A single text is split on commas and each piece trimmed, so "a, b" gives "a" and
			// "b"; a null value gives an empty array.
			string[] parts = str.Split(argbSep);
			for (int i = 0; i < parts.Length; i++) parts[i] = parts[i].Trim();
			return parts;
		}

		private FontStyle Style(KeyValuePair kv)
		{
			FontStyle fs;
			string str = Str(kv);
			// FontStyle is a flags enum, so "Bold, Italic" is accepted and gives both styles.
			if (str != null && Enum.TryParse(str, true, out fs)) return fs;
			throw Bad(kv.GetKey(), kv.GetValue(), "a font style (Regular, Bold, Italic, ...)");
		}

		private GrantedProperties.tDvjLevel Level(KeyValuePair kv)
		{
			GrantedProperties.tDvjLevel lv;
			string str = Str(kv);
			// IsDefined refuses numbers that name no level.
			if (str != null && Enum.TryParse(str, true, out lv) && Enum.IsDefined(typeof(GrantedProperties.tDvjLevel), lv)) return lv;
			throw Bad(kv.GetKey(), kv.GetValue(), "a user level (Guest, User, Service, Manufacturer, Welravia)");
		}

		/// <summary>
		/// Whether a part hidden up to level is hidden from the current user: it shows only to
		/// level and the levels above it.
		/// </summary>
		private bool LevelHides(GrantedProperties.tDvjLevel level)
		{
			if (level == GrantedProperties.tDvjLevel.Unknown) return false;
			// A part is shown when the current level lies from level up to Welravia, by numeric
			// value. A lower current level, or one above Welravia, hides it, while Unknown hides
			// nothing.
			return !((int)currentUserlevel >= (int)level && (int)currentUserlevel <= (int)GrantedProperties.tDvjLevel.Welravia);
		}

		private void CheckParameter()
		{
			if (string.IsNullOrEmpty(parameterName))
				throw new FormatException("device description: a parameter has no Name");
			// A parameter without a Name throws before anything is built from it.
			parameterNames.Add(parameterName);
		}

		/// <summary>
		/// No layout given: a fixed grid as large as the panels' cells need.
		/// </summary>
		private LayoutObject GridOfPanels()
		{
			sectionLayoutType = tBPEhGridPanelLayoutType.Fixed.ToString();
			// For example, panels at row 0, column 0 and at row 2, column 1 give a fixed grid of 3
			// rows and 2 columns; a GridRowCount already read can make it larger.
			foreach (ActivePanel ap in ConcatPanels())
			{
				sectionLayoutRowCount = Math.Max(sectionLayoutRowCount, ap.rowPos + 1);
				sectionLayoutColCount = Math.Max(sectionLayoutColCount, ap.colPos + 1);
			}
			return MakeLayout();
		}

		/// <summary>
		/// The layout the fields describe, with its grid of panels.
		/// </summary>
		private LayoutObject MakeLayout()
		{
			tBPEhGridPanelLayoutType lt;
			if (string.IsNullOrEmpty(sectionLayoutType) || !Enum.TryParse(sectionLayoutType, true, out lt) || lt == tBPEhGridPanelLayoutType.Unknown || !Enum.IsDefined(typeof(tBPEhGridPanelLayoutType), lt))
				throw new FormatException("device description: unknown LayoutType \"" + sectionLayoutType + "\" (Fixed, List, SidedGridList or DockSingle)");
			int w = width > 0 ? width : 240, h = height > 0 ? height : 32;
			ArrayList widths = new ArrayList();
			// Column widths come from IntegerList, and any column beyond it gets the cell width; 3
			// columns with IntegerList [100,200] and no Width give 100, 200 and 240.
			for (int i = 0; i < sectionLayoutColCount; i++)
				widths.Add(helpArrInt != null && i < helpArrInt.Length ? helpArrInt[i] : w);
			LayoutObject lo = new LayoutObject(sectionLayoutType);
			lo.Set(sectionLayoutType, sectionLayoutRowCount, sectionLayoutColCount, borderWidth, borderHeight, widths, helpColor, penWidthF);
			lo.gridPanel = new PanelGrid();
			// Fixed grids get cells of the given size, DockSingle fills the area with one panel,
			// and List and SidedGridList get a list grid with separator lines.
			if (lt == tBPEhGridPanelLayoutType.Fixed)
				lo.gridPanel.SetDimFixed(sectionLayoutRowCount, sectionLayoutColCount, w, h, borderWidth, borderHeight);
			else if (lt == tBPEhGridPanelLayoutType.DockSingle)
				lo.gridPanel.DockSingle();
			else
				lo.gridPanel.SetGridList(sectionLayoutRowCount, borderWidth, borderHeight, widths, helpColor, penWidthF, lt);
			return lo;
		}

		private static T[] Append<T>(T[] arr, T item)
		{
			// A new, one-longer array each time; the old array is left unchanged.
			T[] r = new T[arr.Length + 1];
			arr.CopyTo(r, 0);
			r[arr.Length] = item;
			return r;
		}

		private ArrayList ConcatPanels()
		{
			ArrayList all = new ArrayList();
			// Virtual parameters are left out, since they have no cell in the grid.
			all.AddRange(arrDesObj);
			all.AddRange(arrParObj);
			all.AddRange(arrPanelsObj);
			return all;
		}

		/// <summary>
		/// One panel of a "Panels" or "SubPanels" list, by its kind.
		/// </summary>
		private ActivePanel ParsePanel(KeyValuePair kv)
		{
			switch (Token(kv.GetKey()))
			{
				case tDvjToken.DescriptionPanel: return ParseDescr(kv.GetValue());
				case tDvjToken.GroupPanel: return ParseGroupPanel(kv.GetValue());
				case tDvjToken.EventPanel: return ParseEventPanel(kv.GetValue());
				case tDvjToken.CollaudoPanel: return ParseCollaudoPanel(kv.GetValue());
				case tDvjToken.DoPanel: return ParseDoPanel(kv.GetValue());
				case tDvjToken.PlausibilityPanel: return ParsePlausibilityPanel(kv.GetValue());
				case tDvjToken.HistoPanel: return ParseHistoPanel(kv.GetValue());
				case tDvjToken.LinearGaugePanel: return ParseLinearGaugePanel(kv.GetValue());
				case tDvjToken.LedDisplayPanel: return ParseLedDisplayPanel(kv.GetValue());
				// Always false, so every check list built from a list falls back to Standard when
				// its Type is missing.
				case tDvjToken.CheckListPanel: return ParseCheckListPanel(kv.GetValue(), false);
				case tDvjToken.DiagnosisPanel: return ParseDiagnosisPanel(kv.GetValue());
				case tDvjToken.DrawPanel: return ParseDrawPanel(kv.GetValue());
				case tDvjToken.PlotPanel: return ParsePlotPanel(kv.GetValue());
				case tDvjToken.MonitorPanel: return ParseMonitorPanel(kv.GetValue());
				default:
					// Unknown kinds throw inside Skip through Token; known kinds without a builder
					// return null, and the list parsers drop them.
					Skip(kv.GetValue());
					return null;
			}
		}

		/// <summary>
		/// The runtime runs this once per application domain, before the first instance or static
		/// member is used, and guards it against concurrent first use. Both argbSep and nullPad are
		/// therefore filled before any instance code can read them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static JsonExpando()
		{
			// The one separator, a comma, on which Padding and StrArr split single texts.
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
