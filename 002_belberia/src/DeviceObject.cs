namespace belberia {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    public class DeviceObject {
        public CrossInhibit[] arrCrossInhibit;
        public CrossVisible[] arrCrossVisible;
        public CrossEnable[] arrCrossEnable;
        public CrossSetValue[] arrCrossSetValue;
        public CrossLock[] arrCrossLock;
        public CrossImage[] arrCrossImage;
        public CrossDescription[] arrCrossDescription;
        public CrossAction[] arrCrossAction;
        public CrossEnableGroups[] arrCrossEnableGroups;
        public CrossDraw[] arrCrossDraw;
        public CrossRefresh[] arrCrossRefresh;
        public CrossJump[] arrCrossJump;
        public CrossChain[] arrCrossChain;
        public CrossFeed[] arrCrossFeed;
        public CrossNavigation[] arrCrossNavigation;
        public CrossDataBase[] arrCrossDB;
        public CrossLoadTxt crossLoadTxt;
        public CrossUploadTxt crossUploadTxt;
        public InfoObject infoObj;
        public PropertiesObject propertiesObj;
        public CfgObject tabControlCfg;
        public CommandsObject tabControlCmd;
        public Lab3Generic lab3auto;
        public Lab3Generic lab3load;
        public Lab3Generic lab3manual;
        public LogicalExpressionParser leParser;
        public MonitorObject tabControlMonitor;
        public TablesObject tablesObj;
        public WeightCompute wc;
        public DeflectionCompute dc;
        public CrossCheckTxt crossCheckTxt;
        public Icon iconPic;
        public int importerPosition;
        public int importerSection;
        public string sourceFilepath;
        public ConfigChecker cfgChecker;
        private string[] arrBody;
        /// <summary>
        /// Static, so every DeviceObject shares this one array; the array itself is mutable, and
        /// writing to an element would change the separator for all instances at once.
        /// </summary>
        private static char[] arrEq = new char[] { '=' };
        /// <summary>
        /// Holds both CR and LF. A String.Split on this array puts an empty entry between the two
        /// halves of each CRLF pair unless empty entries are removed.
        /// </summary>
        private static char[] arrTerminatori = new char[] { '\r', '\n' };
        private string body;
        private IniManager myIM;
        /// <summary>
        /// Also static and shared. Opening and closing bracket sit in one array so a single Trim or
        /// Split call handles both sides.
        /// </summary>
        private static char[] squareBrackets = new char[] { '[', ']' };
        /// <summary>
        /// A jagged array, so each inner array can have its own length.
        /// </summary>
        private String[][] sectionCfgBody;
        private String[] sectionCfgName;
        private StringBuilder sb;
        private String sourceFilename;
        private String sourceFilenameAlias;
        private String tmp;
        private VersionContainer myVC;
        public bool importerActive;
        private bool outOufDateVersionWarning;
        private bool isCrypto;
        private bool parsedCfgOk;
        public bool readOnlyAndCheckDisableOnHidden;
        public bool sendDefaultsEnable;
        /// <summary>
        /// A plain array has a fixed length, so growing it means allocating a larger array and
        /// replacing this reference.
        /// </summary>
        public tDeviceTab[] arrTabOrder;
        private DeviceDataEventHandler qd;
        private DeviceDataEventArgs deviceDataArgs;

        /// <summary>
        /// NoInlining keeps this constructor as its own stack frame, so it stays visible in stack
        /// traces and profiler output. Every member of this class carries the same attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeviceObject(LogicalExpressionParser lep, Icon ico, VersionContainer refVC, IniManager refIM) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AcquireFromGUI() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddConditionalAction(int sel, string[] arrCond, string[] arrEffect, string[] arrArg, string condition) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddConditionalDescription(int sel, string[] arrCond, string[] arrEffect, string[] descr, string condition) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddConditionalImage(int sel, string[] arrCond, string[] arrEffect, Image[] arrImg, string[] arrStr, string condition, string[] arrEvent) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossCheckTxt(string[] arrCond, string[] arrEvent, string[] arrEffect) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossDataBase(int sel, string[] arrCond, string[] arrEffect, ArrayList entryList, string filename, string selectionTarget, Diz[] arrDiz) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossDraw(int sel, string[] arrCond, string[] arrEvent, string[] arrEffect) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossFeed(int sel, string[] arrCondition, string[] arrEvent, string[] arrEffect) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossFeedDoPanel(int sel, string[] arrEvent, string[] arrEffect) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossJump(int sel, string[] arrCond, string[] arrEvent, string[] arrEffect, string condition) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossRefresh(int sel, string[] arrEvent, string[] arrEffect, int pause) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossLoadTxt(string[] arrCond, string[] arrEvent, string[] arrEffect) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossUploadTxt(string[] arrCond, string[] arrEvent, string[] arrEffect) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEnable(int sel, string[] arrCond, string[] arrEffect, string condition) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEnableGroups(int sel, string[] arrCond, string[] arrEffect, string condition, StringBuilder refSb) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLock(int sel, string[] locker, string[] arrEffect) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddNavigator(int sel, string[] arrNavi, string[] arrEvent, string[] arrEffect) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSetValue(int sel, string[] arrCond, string[] arrEvent, string[] arrEffect, string condition, string expr) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTabOrder(tDeviceTab tab) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddVisible(int sel, string[] arrCond, string[] arrEffect, string condition) {
        }

        public event DeviceDataEventHandler DeviceData {
            // Synchronized on an instance accessor locks the whole DeviceObject instance.
            // Subscribing and unsubscribing therefore serialize with each other and with any
            // lock(this) on the same object.
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add {
            }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove {
            }
        }

        /// <summary>
        /// These are the non-generic System.Collections SortedList, ordered by the default comparer
        /// of their keys. Keys of types that don't compare with each other throw when mixed in one
        /// list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SortedList FindSetDifference(SortedList setA, SortedList setB) {
            return default(SortedList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAlias() {
            return default(string);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFilename() {
            return default(string);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEncrypted() {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsSubSet(SortedList setA, SortedList setB) {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadCfgJson(string rawCfgStr, string cfgFilepath) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadTxt(string rawTxtStr) {
        }

        /// <summary>
        /// Protected and virtual, so a derived class can override how DeviceData is raised without
        /// touching the event's add and remove accessors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnDeviceData(DeviceDataEventArgs ddEA) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ParsedCfgOK() {
            return true;
        }

        /// <summary>
        /// Takes the sender and the event arguments in the same order as the DeviceDataEventHandler
        /// invocation it stands in for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void raise_DeviceData(object value0, DeviceDataEventArgs value1) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SaveCfgJson() {
            return default(string);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAlias(string str) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetEncrypted(bool en) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFilename(string str) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFilepath(string str) {
        }
    }
}
