#region Using directives

using System.Windows.Forms;
using System.Net.Sockets;
using RichTextBoxExtended;
using System.Management;
using System.Resources;
using Microsoft.Win32;
using System.Xml;
using System.Security.Cryptography;
using System.Media;
using System.Drawing.Imaging;
using Pabo.Calculator;
using ExpressionParser;
using System.Diagnostics.Contracts;
using System.Security.Principal;
using XmlHelper = neutralLib.XmlHelper;

#endregion

namespace belberia
{
    public partial class Form1 : Form, IMessageFilter
    {
        /// <summary>
        /// All these fields are static, so every Form1 instance shares one copy; a second window
        /// would read and change the same values.
        /// </summary>
        static bool debugLogIsOn = false;
        static int headerPacketLen = 8;
        // path for ressources
        static string resPath = "";
        static string chiave = "";
        // does s/w dump do it with merge? requires getting a complete file by merge
        static bool doMergeAfterDump = false;

        /// <summary>
        /// available choices for ALIGN_TO_SOURCE, TXT, BIN override
        /// preferred tTable file choice, independent from element table (Txt for SmartPhone, Bin for old Terminal) and binTableVersion (DCTs) which are available as subsection values.
        /// </summary>
        static tTableFileFormatOverride choiceTableFormat = tTableFileFormatOverride.Txt;
        static bool isFlexWB1 = false;
        static string strHelp = "";
        static string strHelp2 = "";
        static string dumpMessageStr = "";
        /// <summary>
        /// Parallel to enabledCultures: index i of one array matches index i of the other, so
        /// adding a culture needs an entry in both and the lengths must stay equal.
        /// </summary>
        static string[] availableCultures = new string[] { "", "it-IT", "zh-CN", "ru", "es", "pl-PL", "de" };
        /// <summary>
        /// Every culture starts disabled.
        /// </summary>
        static bool[] enabledCultures = new bool[] { false, false, false, false, false, false, false };
        static bool availablePortControllerNET = false;
        static bool skipFirstLogLine = true;
        static string riga1 = "";
        static string riga2 = "";
        static bool toggleRemoteDisplay = false;
        static int rowZeroHeight = 5;
        static string hilfsStr = "";
        static byte[] provaUnicode = new byte[] { 0, 0 };
        static byte[] provaUnicode5 = new byte[] { 0, 0, 0, 0, 0 };



        static bool wavesMovement = false;
        static int currentProgessValue = 0;
        /// <summary>
        /// Readonly fixes only the reference; the values inside these objects can still change.
        /// </summary>
        readonly static PageDLboolValues myVis = new PageDLboolValues();
        readonly static PageDLboolValues myEn = new PageDLboolValues();




        static string selectedPortname = "";
        static string phoneList = "";
        static char separatoreBlank = ' ';
        static char[] separatoriDeviceList = new char[] { '\r', '\n' };
        /// <summary>
        /// Split treats '\r' and '\n' each as a separator, so "a;b\r\nc" gives "a;b", "", "c"
        /// unless empty entries are removed.
        /// </summary>
        static char[] separatorRecord = new char[] { '\r', '\n' };
        static char[] separatorFields = new char[] { ';' };
        static bool activatePinManager = false;

        static string[] serverIpName = new string[] { "A1", "A3", "CMDVIARETE", "Xml Names" };


        static bool bpehMonitorRunning = false;
        static bool bpehRepeatCommandRunning = false;

        static int tabControlMonitorLayoutSelected = 0;

        static int dbIdle = 0;

        static string[] arrSmartSmileyPanelInit = new string[] { "ServiceMenu", "DataCollection", "RecordDownloadConfig", "terminalId", "selectedMsisdn", "IsConnected" };
    }
}
