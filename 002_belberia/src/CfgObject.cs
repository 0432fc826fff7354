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
    }

    public class TrajectoryFile
    {
        public string fileName;
    }
}
