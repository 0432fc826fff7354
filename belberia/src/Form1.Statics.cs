/*
 * Static state shared by every Form1 instance: record and field separators, a culture table with
 * its enable flags, two visibility/enable value sets, two run flags and several strings, all with
 * starting values only.
 */
#region Using directives

using System.Windows.Forms;
using System.Net.Sockets;
using System.Management;
using System.Resources;
using Microsoft.Win32;
using System.Xml;
using System.Security.Cryptography;
using System.Media;
using System.Drawing.Imaging;
using System.Diagnostics.Contracts;
using System.Security.Principal;

#endregion

namespace belberia
{
    public partial class Form1 : Form, IMessageFilter
    {
        static int headerPacketLen = 8;
        // path for ressources
        static string resPath = "";
        static string chiave = "";

        /// <summary>
        /// available choices for ALIGN_TO_SOURCE, TXT, BIN override
        /// preferred tTable file choice, independent from element table (Txt for SmartPhone, Bin for old Terminal) and binTableVersion (DCTs) which are available as subsection values.
        /// </summary>
        static tTableFileFormatOverride choiceTableFormat = tTableFileFormatOverride.Txt;
        static string[] availableCultures = new string[] { "", "it-IT", "zh-CN", "ru", "es", "pl-PL", "de" };
        /// <summary>
        /// Same length as availableCultures, seven entries, and all start false; adding a culture
        /// means growing both arrays together.
        /// </summary>
        static bool[] enabledCultures = new bool[] { false, false, false, false, false, false, false };
        static string riga1 = "";
        static string riga2 = "";
        static int rowZeroHeight = 5;
        static string hilfsStr = "";
        static byte[] provaUnicode = new byte[] { 0, 0 };
        static byte[] provaUnicode5 = new byte[] { 0, 0, 0, 0, 0 };



        static int currentProgessValue = 0;
        /// <summary>
        /// Readonly fixes only the reference, so the object's values can still change while the
        /// form runs.
        /// </summary>
        readonly static PageDLboolValues myVis = new PageDLboolValues();
        readonly static PageDLboolValues myEn = new PageDLboolValues();




        static string selectedPortname = "";
        static string phoneList = "";
        static char separatoreBlank = ' ';
        /// <summary>
        /// As Split separators, '\r' and '\n' each count alone, so a CRLF line ending leaves an
        /// empty entry unless empty entries are removed.
        /// </summary>
        static char[] separatorRecord = new char[] { '\r', '\n' };
        static char[] separatorFields = new char[] { ';' };

        static string[] serverIpName = new string[] { "A1", "A3", "CMDVIARETE", "Xml Names" };


        /// <summary>
        /// Both flags start false.
        /// </summary>
        static bool bpehMonitorRunning = false;
        static bool bpehRepeatCommandRunning = false;



    }
}
