/*
 * Builds a device's rules and parameter values on top of the configuration pages held in
 * tabControlCfg. Each Add method resolves panel, section or group names into objects through
 * Causes, Find, FindPanel and FindSectionOrGroup, then wraps them in a rule object that is
 * appended to its array or replaces its single field. LoadTxt and LoadCfgJson write values from
 * text into the page parameters, SaveCfgJson writes them back out, and AcquireFromGUI copies them
 * into each parameter's internal value. tabControlCfg must be set before any of these calls:
 * otherwise Sections() is empty and every name lookup throws FormatException.
 */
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
        /// <summary>
        /// The lines of the text last given to LoadTxt, blank lines excluded.
        /// </summary>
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
        /// <summary>
        /// The raw text last given to LoadTxt.
        /// </summary>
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
        /// <summary>
        /// The message buffer of LoadCfgJson. It is cleared when LoadCfgJson starts and read by
        /// GetCfgMessages.
        /// </summary>
        private StringBuilder sb;
        private String sourceFilename;
        private String sourceFilenameAlias;
        /// <summary>
        /// The current trimmed line inside LoadTxt. Because it is a field, it still holds the last
        /// line after the call returns.
        /// </summary>
        private String tmp;
        private VersionContainer myVC;
        public bool importerActive;
        private bool outOufDateVersionWarning;
        private bool isCrypto;
        /// <summary>
        /// Set only by LoadCfgJson. It is false until a JSON load succeeds with matching key sets.
        /// </summary>
        private bool parsedCfgOk;
        /// <summary>
        /// Read when AddSetValue builds its rule, so only the value at that moment reaches the
        /// CrossSetValue.
        /// </summary>
        public bool readOnlyAndCheckDisableOnHidden;
        public bool sendDefaultsEnable;
        /// <summary>
        /// A plain array has a fixed length, so growing it means allocating a larger array and
        /// replacing this reference.
        /// </summary>
        public tDeviceTab[] arrTabOrder;
        /// <summary>
        /// The delegate behind the DeviceData event. It is null while nobody subscribes.
        /// </summary>
        private DeviceDataEventHandler qd;
        private DeviceDataEventArgs deviceDataArgs;

        /// <summary>
        /// NoInlining keeps this constructor as its own stack frame, so it stays visible in stack
        /// traces and profiler output. Every member of this class carries the same attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeviceObject(LogicalExpressionParser lep, Icon ico, VersionContainer refVC, IniManager refIM) {
            leParser = lep;
            iconPic = ico;
            myVC = refVC;
            myIM = refIM;
            sb = new StringBuilder();
            deviceDataArgs = new DeviceDataEventArgs();
            // Every array starts empty rather than null, so Append can read Length without a null
            // check.
            arrTabOrder = new tDeviceTab[0];
            arrCrossInhibit = new CrossInhibit[0];
            arrCrossVisible = new CrossVisible[0];
            arrCrossEnable = new CrossEnable[0];
            arrCrossSetValue = new CrossSetValue[0];
            arrCrossLock = new CrossLock[0];
            arrCrossImage = new CrossImage[0];
            arrCrossDescription = new CrossDescription[0];
            arrCrossAction = new CrossAction[0];
            arrCrossEnableGroups = new CrossEnableGroups[0];
            arrCrossDraw = new CrossDraw[0];
            arrCrossRefresh = new CrossRefresh[0];
            arrCrossJump = new CrossJump[0];
            arrCrossChain = new CrossChain[0];
            arrCrossFeed = new CrossFeed[0];
            arrCrossNavigation = new CrossNavigation[0];
            arrCrossDB = new CrossDataBase[0];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AcquireFromGUI() {
            // the values on the pages become the parameters' own values
            foreach (CfgSectionObject cso in Sections()) {
                // Writing GetParValue(j) into SetInternalParValue(j) keeps each page value paired
                // with its own parameter by index.
                for (int j = 0; j < cso.GetParNumber(); j++) {
                    cso.SetInternalParValue(j, cso.GetParValue(j));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddConditionalAction(int sel, string[] arrCond, string[] arrEffect, string[] arrArg, string condition) {
            // Only the first name in arrArg is used. A null or empty arrArg gives no argument
            // panel, while an unknown name throws from FindPanel.
            ParameterPanel arg = (arrArg != null && arrArg.Length > 0) ? (ParameterPanel)FindPanel(sel, arrArg[0], typeof(ParameterPanel)) : null;
            arrCrossAction = Append(arrCrossAction, new CrossAction(Causes(sel, arrCond), Find<CommandPanel>(sel, arrEffect), arg, condition, leParser));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddConditionalDescription(int sel, string[] arrCond, string[] arrEffect, string[] descr, string condition) {
            arrCrossDescription = Append(arrCrossDescription, new CrossDescription(Causes(sel, arrCond), Find<ActivePanel>(sel, arrEffect), descr, condition, leParser));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddConditionalImage(int sel, string[] arrCond, string[] arrEffect, Image[] arrImg, string[] arrStr, string condition, string[] arrEvent) {
            arrCrossImage = Append(arrCrossImage, new CrossImage(Causes(sel, arrCond), Find<DescriptionPanel>(sel, arrEffect), arrImg, arrStr, condition, leParser, Find<ActivePanel>(sel, arrEvent)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossCheckTxt(string[] arrCond, string[] arrEvent, string[] arrEffect) {
            // sel -1 searches every section. First keeps only the first panel of each list, or
            // null when a list is null or empty. Each call replaces crossCheckTxt rather than
            // adding to it.
            crossCheckTxt = new CrossCheckTxt(First(Causes(-1, arrCond)), First(Find<EventPanel>(-1, arrEvent)), First(Causes(-1, arrEffect)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossDataBase(int sel, string[] arrCond, string[] arrEffect, ArrayList entryList, string filename, string selectionTarget, Diz[] arrDiz) {
            // A null or empty selectionTarget means no target panel, with no lookup and no
            // exception.
            ParameterPanel target = string.IsNullOrEmpty(selectionTarget) ? null : (ParameterPanel)FindPanel(sel, selectionTarget, typeof(ParameterPanel));
            arrCrossDB = Append(arrCrossDB, new CrossDataBase(Causes(sel, arrCond), Find<Panel>(sel, arrEffect), entryList, filename, myIM, target, arrDiz, myVC));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossDraw(int sel, string[] arrCond, string[] arrEvent, string[] arrEffect) {
            arrCrossDraw = Append(arrCrossDraw, new CrossDraw(Causes(sel, arrCond), Find<ActivePanel>(sel, arrEvent), Find<ActivePanel>(sel, arrEffect)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossFeed(int sel, string[] arrCondition, string[] arrEvent, string[] arrEffect) {
            arrCrossFeed = Append(arrCrossFeed, new CrossFeed(Causes(sel, arrCondition), Find<ActivePanel>(sel, arrEvent), Find<ActivePanel>(sel, arrEffect)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossFeedDoPanel(int sel, string[] arrEvent, string[] arrEffect) {
            // Uses the CrossFeed constructor without conditions: only the first DoPanel and the
            // first ActivePanel are kept.
            arrCrossFeed = Append(arrCrossFeed, new CrossFeed(First(Find<DoPanel>(sel, arrEvent)), First(Find<ActivePanel>(sel, arrEffect))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossJump(int sel, string[] arrCond, string[] arrEvent, string[] arrEffect, string condition) {
            // The target is looked up as any Control, but FindPanel only returns ActivePanel
            // instances, so the target is still an ActivePanel. Names after the first are ignored.
            object target = (arrEffect != null && arrEffect.Length > 0) ? FindPanel(sel, arrEffect[0], typeof(Control)) : null;
            arrCrossJump = Append(arrCrossJump, new CrossJump(Causes(sel, arrCond), Find<ActivePanel>(sel, arrEvent), target, condition, leParser));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossRefresh(int sel, string[] arrEvent, string[] arrEffect, int pause) {
            CrossRefresh cr = new CrossRefresh(Find<ActivePanel>(sel, arrEvent), Find<ActivePanel>(sel, arrEffect), pause);
            // Links the rule to the tabControlCfg present at this moment.
            cr.SetLink(tabControlCfg);
            arrCrossRefresh = Append(arrCrossRefresh, cr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossLoadTxt(string[] arrCond, string[] arrEvent, string[] arrEffect) {
            // The condition and the event keep only their first panel, while every effect panel is
            // kept.
            crossLoadTxt = new CrossLoadTxt(First(Causes(-1, arrCond)), First(Causes(-1, arrEvent)), Find<ActivePanel>(-1, arrEffect));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossUploadTxt(string[] arrCond, string[] arrEvent, string[] arrEffect) {
            crossUploadTxt = new CrossUploadTxt(First(Causes(-1, arrCond)), First(Find<EventPanel>(-1, arrEvent)), First(Causes(-1, arrEffect)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEnable(int sel, string[] arrCond, string[] arrEffect, string condition) {
            arrCrossEnable = Append(arrCrossEnable, new CrossEnable(Causes(sel, arrCond), Find<Panel>(sel, arrEffect), condition, leParser));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEnableGroups(int sel, string[] arrCond, string[] arrEffect, string condition, StringBuilder refSb) {
            // the effects are whole sections or groups, by section name (before "_tc") or group id
            object[] effects = new object[arrEffect.Length];
            for (int i = 0; i < arrEffect.Length; i++) {
                // An unknown name leaves null in that slot without throwing.
                effects[i] = FindSectionOrGroup(arrEffect[i]);
            }
            ParameterPanel[] causes = Causes(sel, arrCond);
            CrossEnableGroups ceg = new CrossEnableGroups(causes, effects, condition, leParser, myVC, refSb);
            // Every cause panel gets the same rule in its crossEnable list, in addition to the
            // array entry.
            foreach (ParameterPanel pp in causes) {
                pp.crossEnable.Add(ceg);
            }
            arrCrossEnableGroups = Append(arrCrossEnableGroups, ceg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLock(int sel, string[] locker, string[] arrEffect) {
            ParameterPanel[] lockers = Causes(sel, locker);
            CrossLock cl = new CrossLock(lockers, Causes(sel, arrEffect));
            foreach (ParameterPanel pp in lockers) {
                // Each locker's crossLock is overwritten. A panel named as locker in two calls
                // keeps only the later CrossLock, though both stay in arrCrossLock.
                pp.crossLock = cl;
            }
            arrCrossLock = Append(arrCrossLock, cl);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddNavigator(int sel, string[] arrNavi, string[] arrEvent, string[] arrEffect) {
            CfgSectionObject[] sections = new CfgSectionObject[arrEffect.Length];
            // Any effect name that is unknown or names a group fails the cast to CfgSectionObject
            // and throws FormatException.
            for (int i = 0; i < arrEffect.Length; i++) {
                sections[i] = FindSectionOrGroup(arrEffect[i]) as CfgSectionObject;
                if (sections[i] == null) {
                    throw new FormatException("navigation: no section named " + arrEffect[i]);
                }
            }
            // Only arrNavi[0] is used, and an unknown name leaves navi null without throwing.
            CfgSectionObject navi = FindSectionOrGroup(arrNavi[0]) as CfgSectionObject;
            arrCrossNavigation = Append(arrCrossNavigation, new CrossNavigation(navi, sections, Causes(sel, arrEvent)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSetValue(int sel, string[] arrCond, string[] arrEvent, string[] arrEffect, string condition, string expr) {
            arrCrossSetValue = Append(arrCrossSetValue, new CrossSetValue(Causes(sel, arrCond), Find<Panel>(sel, arrEvent), Find<Panel>(sel, arrEffect), condition, expr, leParser, readOnlyAndCheckDisableOnHidden));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTabOrder(tDeviceTab tab) {
            // Each call copies the whole array, so n calls copy about n²/2 elements in all.
            arrTabOrder = Append(arrTabOrder, tab);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddVisible(int sel, string[] arrCond, string[] arrEffect, string condition) {
            arrCrossVisible = Append(arrCrossVisible, new CrossVisible(Causes(sel, arrCond), Find<Panel>(sel, arrEffect), condition, leParser));
        }

        public event DeviceDataEventHandler DeviceData {
            // Synchronized on an instance accessor locks the whole DeviceObject instance.
            // Subscribing and unsubscribing therefore serialize with each other and with any
            // lock(this) on the same object.
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add {
                // Delegate.Combine with a null qd returns value alone. Removing the last handler
                // makes qd null again.
                qd = (DeviceDataEventHandler)Delegate.Combine(qd, value);
            }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove {
                qd = (DeviceDataEventHandler)Delegate.Remove(qd, value);
            }
        }

        /// <summary>
        /// These are the non-generic System.Collections SortedList, ordered by the default comparer
        /// of their keys. Keys of types that don't compare with each other throw when mixed in one
        /// list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SortedList FindSetDifference(SortedList setA, SortedList setB) {
            // the keys of setA that setB lacks
            SortedList diff = new SortedList();
            // Only keys are compared and values are ignored. Example: setA {a,b,c} and setB {b}
            // give {a,c}.
            foreach (DictionaryEntry de in setA) {
                if (!setB.ContainsKey(de.Key)) {
                    diff.Add(de.Key, de.Value);
                }
            }
            return diff;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAlias() {
            return sourceFilenameAlias;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFilename() {
            return sourceFilename;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEncrypted() {
            return isCrypto;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsSubSet(SortedList setA, SortedList setB) {
            // setA is a subset of setB exactly when nothing of setA is missing from setB.
            // LoadCfgJson tests both directions to check that two key sets are equal.
            return FindSetDifference(setA, setB).Count == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadCfgJson(string rawCfgStr, string cfgFilepath) {
            // { "<section>": { "<parameter>": "<value>", ... }, ... }
            sb.Length = 0;
            // Cleared first, so the early return for undecodable input leaves it false.
            parsedCfgOk = false;
            JSON json = new JSON();
            // The cast yields null both when decoding fails and when the top level is not an
            // object. In the second case GetErrorMessage may be null, and "not a configuration" is
            // reported instead.
            ArrayKeyVal cfg = json.JsonDecode(rawCfgStr) as ArrayKeyVal;
            if (cfg == null) {
                sb.Append(cfgFilepath).Append(": ").Append(json.GetErrorMessage() ?? "not a configuration").Append("\r\n");
                return;
            }
            // Both lists use keys of the form "section.parameter" with null values, and only the
            // keys are used. They are written through the indexer, so a repeated key does not
            // throw.
            SortedList inFile = new SortedList();
            SortedList onPages = new SortedList();
            foreach (CfgSectionObject cso in Sections()) {
                for (int j = 0; j < cso.GetParNumber(); j++) {
                    onPages[cso.GetName() + "." + cso.GetParName(j)] = null;
                }
            }
            foreach (KeyValuePair sec in cfg) {
                // The file's section key may be a section name, a section id or a group id. A
                // group fails the cast and is reported as unknown, like a name nothing has.
                CfgSectionObject cso = FindSectionOrGroup(sec.GetKey()) as CfgSectionObject;
                ArrayKeyVal pars = sec.GetValue() as ArrayKeyVal;
                if (cso == null || pars == null) {
                    sb.Append(cfgFilepath).Append(": unknown section ").Append(sec.GetKey()).Append("\r\n");
                    continue;
                }
                foreach (KeyValuePair par in pars) {
                    // The key is built from cso.GetName(), not from the file's key, so a section
                    // given by its id produces the same key as the pages do.
                    inFile[cso.GetName() + "." + par.GetKey()] = null;
                    // Every parameter of the section with that exact name receives the value. A
                    // name that matches none still enters inFile and is reported below.
                    for (int j = 0; j < cso.GetParNumber(); j++) {
                        if (cso.GetParName(j) == par.GetKey()) {
                            // The invariant culture makes a decimal number come out as "1.5"
                            // whatever the machine's locale.
                            cso.SetParValue(j, System.Convert.ToString(par.GetValue(), System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
            // Example: inFile {A.x, A.y} and onPages {A.x, A.z} report "no parameter A.y" and "no
            // value for A.z", and parsedCfgOk stays false.
            foreach (DictionaryEntry de in FindSetDifference(inFile, onPages)) {
                sb.Append(cfgFilepath).Append(": the device has no parameter ").Append(de.Key).Append("\r\n");
            }
            foreach (DictionaryEntry de in FindSetDifference(onPages, inFile)) {
                sb.Append(cfgFilepath).Append(": no value for ").Append(de.Key).Append("\r\n");
            }
            // True only when the two key sets are equal. Values that matched a parameter have
            // already been applied even when this is false.
            parsedCfgOk = IsSubSet(inFile, onPages) && IsSubSet(onPages, inFile);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadTxt(string rawTxtStr) {
            // "[SECTION]" lines, then "PARAMETER=VALUE" lines
            body = rawTxtStr;
            // Removing empty entries drops blank lines and also the empty piece that falls between
            // CR and LF.
            arrBody = rawTxtStr.Split(arrTerminatori, StringSplitOptions.RemoveEmptyEntries);
            CfgSectionObject cso = null;
            foreach (string line in arrBody) {
                tmp = line.Trim();
                // A line starting with "[" switches the current section. An unknown name sets cso
                // to null, so the lines after it are skipped until the next known header.
                if (tmp.StartsWith("[")) {
                    // Trim on the bracket array strips every leading and trailing bracket, so
                    // "[A]" becomes "A". Spaces inside the brackets stay, so "[ A ]" looks up " A
                    // ".
                    cso = FindSectionOrGroup(tmp.Trim(squareBrackets)) as CfgSectionObject;
                    continue;
                }
                // The limit of 2 splits only at the first '=', so "K=a=b" gives "K" and "a=b".
                string[] kv = tmp.Split(arrEq, 2);
                // Lines before the first known header, and lines without '=', are ignored
                // silently. LoadTxt records no messages and does not change parsedCfgOk.
                if (cso == null || kv.Length != 2) {
                    continue;
                }
                for (int j = 0; j < cso.GetParNumber(); j++) {
                    // Names are compared after trimming, with exact case.
                    if (cso.GetParName(j) == kv[0].Trim()) {
                        cso.SetParValue(j, kv[1].Trim());
                    }
                }
            }
        }

        /// <summary>
        /// Protected and virtual, so a derived class can override how DeviceData is raised without
        /// touching the event's add and remove accessors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnDeviceData(DeviceDataEventArgs ddEA) {
            // Copying qd to a local first means another thread unsubscribing between the null
            // check and the call cannot make this invoke null.
            DeviceDataEventHandler handler = qd;
            if (handler != null) {
                handler(this, ddEA);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ParsedCfgOK() {
            return parsedCfgOk;
        }

        /// <summary>
        /// Takes the sender and the event arguments in the same order as the DeviceDataEventHandler
        /// invocation it stands in for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void raise_DeviceData(object value0, DeviceDataEventArgs value1) {
            // Same null-safe copy as OnDeviceData, but the caller chooses the sender.
            DeviceDataEventHandler handler = qd;
            if (handler != null) {
                handler(value0, value1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SaveCfgJson() {
            // Produces the shape LoadCfgJson reads: sections keyed by GetName(), with the values
            // shown on the pages rather than the internal ones, so the output can be loaded back.
            ArrayKeyVal cfg = new ArrayKeyVal();
            foreach (CfgSectionObject cso in Sections()) {
                ArrayKeyVal pars = new ArrayKeyVal();
                for (int j = 0; j < cso.GetParNumber(); j++) {
                    pars.AddKeyVal(cso.GetParName(j), cso.GetParValue(j));
                }
                cfg.AddKeyVal(cso.GetName(), pars);
            }
            return new JSON().JsonEncode(cfg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAlias(string str) {
            sourceFilenameAlias = str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetEncrypted(bool en) {
            isCrypto = en;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFilename(string str) {
            sourceFilename = str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFilepath(string str) {
            sourceFilepath = str;
        }

        /// <summary>
        /// The messages of the last configuration load (unknown sections and parameters, missing
        /// values).
        /// </summary>
        public string GetCfgMessages() {
            // LoadTxt does not touch sb, so after a LoadTxt this still returns the messages of the
            // last JSON load.
            return sb.ToString();
        }

        private static T[] Append<T>(T[] arr, T item) {
            // A new array is built on every call and the old one is left unchanged. Example: an
            // array of length 2 becomes length 3, with item at index 2.
            T[] r = new T[arr.Length + 1];
            arr.CopyTo(r, 0);
            r[arr.Length] = item;
            return r;
        }

        private static T First<T>(T[] arr) where T : class {
            return (arr != null && arr.Length > 0) ? arr[0] : null;
        }

        /// <summary>
        /// The configuration sections, group by group.
        /// </summary>
        private CfgSectionObject[] Sections() {
            // Returns the live page array when there is one; otherwise an empty array, so callers
            // can loop without null checks.
            return (tabControlCfg != null && tabControlCfg.arrCfgSectionObject != null) ? tabControlCfg.arrCfgSectionObject : new CfgSectionObject[0];
        }

        /// <summary>
        /// A section by its name (sectionId before "_tc") or id, or a section group by its id.
        /// </summary>
        private object FindSectionOrGroup(string name) {
            foreach (CfgSectionObject cso in Sections()) {
                // Sections are checked before groups, and the first match in array order wins, so
                // a section hides a group with the same id.
                if (cso.sectionId == name || cso.GetName() == name) {
                    return cso;
                }
            }
            if (tabControlCfg != null && tabControlCfg.arrCfgSectionGroupObject != null) {
                foreach (CfgSectionGroupObject g in tabControlCfg.arrCfgSectionGroupObject) {
                    if (g.GetId() == name) {
                        return g;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The panel named name (a parameter, a description or another panel of the pages) in
        /// section sel, or in any section when sel is negative. A name nothing has, or a panel of
        /// another kind than wanted, refuses the rule.
        /// </summary>
        private Control FindPanel(int sel, string name, Type wanted) {
            CfgSectionObject[] sections = Sections();
            for (int i = 0; i < sections.Length; i++) {
                // A negative sel scans every section. A sel at or beyond the section count scans
                // none and ends in the exception below.
                if (sel >= 0 && i != sel) {
                    continue;
                }
                // The true argument makes Find also search nested child controls, matching on the
                // control's Name.
                Control[] found = sections[i].Controls.Find(name, true);
                foreach (Control c in found) {
                    // A control must be an ActivePanel and an instance of the wanted type. The
                    // first such control found is returned.
                    if (c is ActivePanel && wanted.IsInstanceOfType(c)) {
                        return c;
                    }
                }
            }
            throw new FormatException("a rule names " + name + ", which is no " + wanted.Name + " of the device");
        }

        private T[] Find<T>(int sel, string[] names) where T : Control {
            // A null names list gives an empty array, so a rule built from it has no panels on
            // that side.
            if (names == null) {
                return new T[0];
            }
            T[] arr = new T[names.Length];
            for (int i = 0; i < names.Length; i++) {
                // The cast cannot fail, because FindPanel already checked the control with
                // IsInstanceOfType.
                arr[i] = (T)FindPanel(sel, names[i], typeof(T));
            }
            return arr;
        }

        /// <summary>
        /// The parameters named, in section sel or in any section when sel is negative.
        /// </summary>
        public ParameterPanel[] FindParameters(int sel, string[] names) {
            return Causes(sel, names);
        }

        private ParameterPanel[] Causes(int sel, string[] names) {
            return Find<ParameterPanel>(sel, names);
        }
    }
}
