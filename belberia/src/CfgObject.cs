namespace belberia
{
    using System.Windows.Forms;
    using System;
    using System.Text;


    public class CfgObject : TabControl
    {
        public CfgObject(PropertiesObject refProp) : base()
        {
            // the device's framing of parameter lines comes from its properties
            this.refProperties = refProp;
            if (refProp != null)
            {
                this.readParTermination = refProp.readParTermination;
                this.syntaxErrString = refProp.syntaxErrString;
                this.charDelay = refProp.charDelay;
                this.lineDelay = refProp.lineDelay;
                this.tablesStyle = refProp.tablesStyle;
            }
            this.parameterValueChangedEventArgs = new EventArgs();
            this.deviceDataEventArgs = new DeviceDataEventArgs();
            this.sb = new StringBuilder();
            this.myControlAddControlCallback = new ControlControlDelegate(this.ControlAddControl);
            this.myControlClearCallback = new ControlDoDelegate(this.ControlClear);
            this.arrCfgSectionObject = new CfgSectionObject[0];
            this.arrCfgSectionGroupObject = new CfgSectionGroupObject[0];
            this.Dock = DockStyle.Fill;
        }

        private void ControlAddControl(Control parent, Control child)
        {
            parent.Controls.Add(child);
        }

        private void ControlClear(Control control)
        {
            control.Controls.Clear();
        }

        public event EventHandler SendingSection;
        /// <summary>
        /// Raises SendingSection. It is public, so the code sending a section can notify
        /// subscribers from outside the panel.
        /// </summary>
        public virtual void OnSendSectionPar(EventArgs EA)
        {
            // With no subscriber the event field is null and nothing is raised.
            if (SendingSection != null)
                SendingSection(this, EA);
        }

        public event EventHandler ParameterValueChanged;
        /// <summary>
        /// Protected, so only this class or a subclass can raise ParameterValueChanged.
        /// </summary>
        protected virtual void OnParameterValueChanged(EventArgs ea)
        {
            if (ParameterValueChanged != null)
                ParameterValueChanged(this, ea);
        }

        public event DeviceDataEventHandler DeviceData;
        /// <summary>
        /// Raises DeviceData even though the method name differs from the event name. It is public,
        /// so code outside this panel can fire it with its own arguments.
        /// </summary>
        public virtual void OnConfigData(DeviceDataEventArgs ddEA)
        {
            if (DeviceData != null)
                DeviceData(this, ddEA);
        }

        public bool IsConfigImporter()
        {
            // Returns true on every call, independent of the configImporter field.
            return true;
        }


        public ConfigChecker cfgChecker;

        public int numSezioni;
        public int totalNumParameter;
        public int totalNumLinesToSend;

        public CfgSectionObject[] arrCfgSectionObject;
        public CfgSectionGroupObject[] arrCfgSectionGroupObject;

        private int sectionToBeSent;

        public int[] arrParPanelMaxWidth;

        private EventArgs parameterValueChangedEventArgs = null;

        // Delegate.
        private delegate void ControlControlDelegate(Control parent, Control child);
        private delegate void ControlDoDelegate(Control control);
        private ControlControlDelegate myControlAddControlCallback;
        private ControlDoDelegate myControlClearCallback;

        private StringBuilder sb;
        private string str, str2;

        private bool isEqualPar_0, isEqualPar_1;

        private int reportCount;
        private int reportTotalPoints;
        private int percentProgress;

        public DeviceDataEventArgs deviceDataEventArgs;

        private bool cancelOperation = false;

        private BPEhLink link
            ;

        private string readParTermination;
        private int charDelay, lineDelay;

        private string syntaxErrString;
        private tTablesStyle tablesStyle;

        private VersionContainer myVC;

        // Parametro vero o falso che indica se effettuare o meno continui check di vita della
        // connessione col terminatore (se tutto sommato connesso o no)
        public tOnOff checkAlive;

        private PropertiesObject refProperties;

        // True per il caso in cui la classe CfgObject si comporta da "Config Importer". 
        // Comportamento "Terminale" modificato, che scatena eventi ed accetta risposte tradotte e trasmesse da terminale
        // esterno al CfgObject ed emesse da FBBs interpretando criticamente le notifiche 
        // di CfgObject stesso, come un vero e proprio terminale e trasmette il flusso dati 
        private bool configImporter;

        public bool configurationFileEnable;
        public bool configurSendCheckEnable;

        // profile and trajectory files whose names CrossRefresh shows
        public bool isBigProfile;
        public string bigProfileName;
        public bool trafileLowExist, trafileHighExist, exTrafileLowExist, exTrafileHighExist;
        public TrajectoryFile trafileLow, trafileHigh, exTrafileLow, exTrafileHigh;

        public void SetLink(BPEhLink refLink)
        {
            this.link = refLink;
        }

        /// <summary>
        /// Stops the read, send or check running after the parameter in progress.
        /// </summary>
        public void Cancel()
        {
            this.cancelOperation = true;
        }

        /// <summary>
        /// The sections of the pages: arrCfgSectionObject, else the groups' sub-sections.
        /// </summary>
        public CfgSectionObject[] GetSections()
        {
            if (this.arrCfgSectionObject != null && this.arrCfgSectionObject.Length > 0)
                return this.arrCfgSectionObject;
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            if (this.arrCfgSectionGroupObject != null)
                foreach (CfgSectionGroupObject g in this.arrCfgSectionGroupObject)
                    if (g.arrSubSections != null)
                        al.AddRange(g.arrSubSections);
            return (CfgSectionObject[])al.ToArray(typeof(CfgSectionObject));
        }

        /// <summary>
        /// Reads every parameter from the board into its page: the line "NAME" + the read
        /// terminator, lineDelay after the previous line, is answered "NAME=value" (or the value
        /// alone). Parameters the board refuses
        /// (its syntax error answer) keep their value and are listed in the report; a board that
        /// does not answer throws BPECommTimeOutException. False when one was refused or the
        /// operation was cancelled.
        /// </summary>
        public bool Read()
        {
            return Run(tBPEhConfigOperation.Read);
        }

        /// <summary>
        /// Sends every parameter's line "NAME=value", one character at a time; the board answers
        /// it with a line, its syntax error answer when it refuses it.
        /// </summary>
        public bool Send()
        {
            return Run(tBPEhConfigOperation.Send);
        }

        /// <summary>
        /// Reads every parameter and compares it with the page's value: the differences go to
        /// the report (deviceDataEventArgs.checkResultStr, raised as ShowCheckPar). True when
        /// the board holds the pages' values.
        /// </summary>
        public bool Check()
        {
            return Run(tBPEhConfigOperation.Check);
        }

        private bool Run(tBPEhConfigOperation op)
        {
            CfgSectionObject[] arrSections = GetSections();
            bool ok = true;

            this.cancelOperation = false;
            this.sb.Length = 0;
            this.deviceDataEventArgs.ResetCheck();
            this.deviceDataEventArgs.SetCheckReport("");
            this.deviceDataEventArgs.configOperation = op;
            if (this.checkAlive == tOnOff.On)
                this.link.CheckIsReady(this.syntaxErrString, this.lineDelay);

            this.totalNumParameter = 0;
            foreach (CfgSectionObject cso in arrSections)
                this.totalNumParameter += cso.GetParNumber();
            this.reportCount = 0;

            foreach (CfgSectionObject cso in arrSections)
            {
                for (int j = 0; j < cso.GetParNumber(); j++)
                {
                    if (this.cancelOperation)
                    {
                        this.sb.AppendLine(op + ": cancelled");
                        return false;
                    }
                    this.str = cso.GetParName(j);
                    if (op == tBPEhConfigOperation.Send)
                    {
                        this.link.SendLineCfg(this.str + "=" + cso.GetParValue(j) + "\r", this.lineDelay);
                        this.str2 = Encoding.Default.GetString(this.link.GetReadBuffer());
                        if (this.str2.Length == 0)
                            throw new BPECommTimeOutException(LanguageCenter.ApplicationResource.getString("StringBPECommTimeoutCheckCable"));
                        if (IsSyntaxError(this.str2))
                        {
                            this.sb.AppendLine(this.str + ": " + this.str2);
                            ok = false;
                        }
                    }
                    else
                    {
                        this.str2 = ReadPar(this.str);
                        if (this.str2 == null)
                            ok = false;
                        else if (op == tBPEhConfigOperation.Read)
                            SetParValue(cso, j, this.str2);
                        else
                        {
                            this.isEqualPar_0 = this.str2 == cso.GetParValue(j);
                            if (!this.isEqualPar_0)
                                this.deviceDataEventArgs.SetCheckReport(this.str + ": " + this.str2 + " <> " + cso.GetParValue(j));
                        }
                    }
                    this.reportCount++;
                    this.percentProgress = this.totalNumParameter == 0 ? 100 : 100 * this.reportCount / this.totalNumParameter;
                    this.deviceDataEventArgs.selector = tDeviceDataSelector.ReportProgressConfig;
                    this.deviceDataEventArgs.percentProgress = this.percentProgress;
                    OnConfigData(this.deviceDataEventArgs);
                }
            }
            this.deviceDataEventArgs.fullReport = this.sb.ToString();
            if (op == tBPEhConfigOperation.Check)
            {
                this.deviceDataEventArgs.selector = tDeviceDataSelector.ShowCheckPar;
                OnConfigData(this.deviceDataEventArgs);
                ok &= this.deviceDataEventArgs.GetCheckResult() == tCheckResult.Ok;
            }
            return ok;
        }

        /// <summary>
        /// The board's value of the parameter, or null when it refused it (noted in the report).
        /// </summary>
        private string ReadPar(string name)
        {
            // the board's delay between lines
            this.link.WaitDelay(this.lineDelay);
            string ans = this.link.SendAndWaitAnsBPE(name + this.readParTermination, -1);
            if (ans == null)
                throw new BPECommTimeOutException(LanguageCenter.ApplicationResource.getString("StringBPECommTimeoutCheckCable"));
            if (IsSyntaxError(ans))
            {
                this.sb.AppendLine(name + ": " + ans);
                return null;
            }
            int i = ans.IndexOf('=');
            return i >= 0 ? ans.Substring(i + 1) : ans;
        }

        /// <summary>
        /// The page shows the value read (on its own thread when called from another).
        /// </summary>
        private void SetParValue(CfgSectionObject cso, int j, string val)
        {
            if (this.InvokeRequired)
                this.Invoke(new Action<CfgSectionObject, int, string>(SetParValue), cso, j, val);
            else
                cso.SetParValue(j, val);
        }

        private bool IsSyntaxError(string ans)
        {
            return !string.IsNullOrEmpty(this.syntaxErrString) && ans.StartsWith(this.syntaxErrString);
        }
    }

    public class TrajectoryFile
    {
        public string fileName;
    }
}
