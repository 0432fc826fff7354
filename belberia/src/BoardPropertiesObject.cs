/*
 * Holds the serial-port and protocol settings of one board and fills them either from text made of
 * name:value or name=value lines (Load) or from an XML board element (the XmlNode constructor).
 * Both paths first reset the settings through SetAllToDefault and then pass each name/value pair
 * to SetProperty. SetProperty matches names and values exactly and falls back to a fixed value on
 * an unknown value or on a number that fails to parse. Load also keeps every non-empty raw line in
 * parameters. GetProperty reads part of the settings back by name, and the last two helpers turn
 * the terminator and stop-char settings into a string and a character array.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Windows.Forms;
using System.Xml;

namespace belberia
{
    public class BoardPropertiesObject
    {
        /// <summary>
        /// Used by Load to split on the two-character CR LF pair as one separator, so CRLF text
        /// yields no empty pieces between entries.
        /// </summary>
        private static string[] arrSepCRLF = { "\r\n" };
        /// <summary>
        /// The open device is of the M93 family (its parameters are stored by command).
        /// </summary>
        public static bool m93;

        public string name;
        public string alias;
        public int baudRate;
        public Parity parity;
        public int dataBits;
        public StopBits stopBits;
        public int lineDelay;
        public int charDelay;
        public tArrayStopChar arrayStopChar;
        public tTerminatorSend terminatorSend;
        public tWeirdTerminator weirdTerminator;
        public tCaseRequired caseRequired;
        public tDataloggerType typeDL;
        public tTableTerminator tableTerminator;
        public tWEndMode wendMode;
        public int storeDelay;
        public int wTabLineDelay;
        public tParseAssignRes parseAssignResult;
        public tExpandAssign expandAssign;
        public int minRepeatTime;
        public tTablesStyle tablesStyle;
        public string readParTermination;
        /// <summary>
        /// Every non-empty line of the last Load, as written; PropertiesObject looks its prefixed
        /// comma lines up here.
        /// </summary>
        public ArrayList parameters;
        /// <summary>
        /// Board-level flags set only from attributes in the XML constructor; Load and
        /// SetAllToDefault leave them untouched, so they stay true for boards loaded from text.
        /// </summary>
        public bool Visible = true;
        public bool Audible = true;

        private static char[] Nessuno = new char[] { };
        private static char[] duePunti = new char[] { ':' };
        private static char[] Uguale = new char[] { '=' };
        private static char[] duePuntieUguale = new char[] { ':', '=' };
        /// <summary>
        /// Leaves every setting at its default until Load is called or a field is assigned.
        /// </summary>
        public BoardPropertiesObject()
        {
            // tutte le proprietà a valore di default
            SetAllToDefault();
        }

        /// <summary>
        /// One board of Flash/BoardProperties.txt: each child element is a property named as in
        /// the text form ("baudRate", "parity", ...); Visible and Audible are attributes of the
        /// board element, true when absent.
        /// </summary>
        public BoardPropertiesObject(XmlNode node)
        {
            // Defaults come first, so a property with no child element keeps its default;
            // parameters stays empty on this path.
            SetAllToDefault();
            foreach (XmlNode child in node.ChildNodes)
            {
                // Text, comment and whitespace nodes are skipped, and the inner text is trimmed,
                // so a value with spaces around it still matches; an element name SetProperty does
                // not know changes nothing.
                if (child.NodeType == XmlNodeType.Element)
                    SetProperty(child.Name, child.InnerText.Trim());
            }
            // bool.Parse accepts only true or false in any letter case, so any other attribute
            // text throws out of the constructor.
            XmlAttribute attr = node.Attributes?["Visible"];
            Visible = (attr == null) || bool.Parse(attr.Value);
            attr = node.Attributes?["Audible"];
            Audible = (attr == null) || bool.Parse(attr.Value);
        }

        /// <summary>
        /// Replaces rather than merges: the reset gives a fresh parameters list and returns every
        /// setting to its default. Example: text "baudRate=19200", CR LF, "parity:EVEN", CR LF
        /// splits into three pieces, stores the two non-empty lines in parameters, sets baudRate to
        /// 19200 and parity to Even, and leaves every other setting at its default.
        /// </summary>
        public void Load(string str)
        {
            SetAllToDefault();
            // cerchiamo nella stringa e carichiamo le i valori

            string[] righe;
            string[] tokens;

            // dividiamo le righe e procediamo
            if (str.IndexOf("\r\n") != -1)
                righe = str.Split(arrSepCRLF, StringSplitOptions.None);
            else
                righe = str.Split(Environment.NewLine.ToCharArray());

            // When the text holds no CR LF pair it was split on each character of
            // Environment.NewLine separately, so on Windows a lone CR or a lone LF each ends a
            // line.
            for (int i = 0; i < righe.Length; i++)
            {
                // Lines without a separator are still kept in parameters; only empty ones are left
                // out.
                if (righe[i].Length != 0)
                    parameters.Add(righe[i]);
                // dividiamo i due elementi ai : o = sulla riga
                if (righe[i].IndexOf(':') != -1 ||
                    righe[i].IndexOf('=') != -1)
                {
                    // Splitting on both ':' and '=' makes only the text up to the next separator
                    // the value, so "name=A:B" sets name to "A". Nothing is trimmed, so "baudRate
                    // = 9600" matches no property. A later line for the same key overwrites an
                    // earlier one.
                    tokens = righe[i].Split(duePuntieUguale);
                    // caricamento proprietà
                    if (tokens.Length >= 2)
                        SetProperty(tokens[0], tokens[1]);
                }
            }
        }
        /// <summary>
        /// Called before any parsing by both constructors and by Load. parameters gets a new list
        /// here, so a list obtained from an earlier load is detached rather than cleared.
        /// </summary>
        private void SetAllToDefault()
        {
            name = "";
            alias = "";
            baudRate = 9600;
            parity = Parity.None;
            dataBits = 8;
            stopBits = StopBits.One;
            lineDelay = 3000;
            charDelay = 0;
            arrayStopChar = tArrayStopChar.StopAndAccept;
            terminatorSend = tTerminatorSend.None;
            weirdTerminator = tWeirdTerminator.None;
            caseRequired = tCaseRequired.azAZ09;
            typeDL = tDataloggerType.Parallel;
            tableTerminator = tTableTerminator.NotExists;
            wendMode = tWEndMode.Dl;
            storeDelay = 0;
            wTabLineDelay = 100;
            parseAssignResult = tParseAssignRes.Storage;
            expandAssign = tExpandAssign.ExpandAssign;
            minRepeatTime = 200;
            tablesStyle = tTablesStyle.Classic;
            readParTermination = "="; // :<CR> per indicare a PICaso di chiudere la linea con CR
            parameters = new ArrayList();
        }
        /// <summary>
        /// Answers 17 of the names SetProperty understands and boxes the numbers and enums.
        /// parseAssignResult, expandAssign, minRepeatTime, tablesStyle, readParTermination and any
        /// unknown or differently cased name give null.
        /// </summary>
        public object GetProperty(string str)
        {
            switch (str)
            {
                case "name":
                    return name;
                case "alias":
                    return alias;
                case "baudRate":
                    return baudRate;
                case "parity":
                    return parity;
                case "dataBits":
                    return dataBits;
                case "stopBits":
                    return stopBits;
                case "lineDelay":
                    return lineDelay;
                case "charDelay":
                    return charDelay;
                case "arrayStopChar":
                    return arrayStopChar;
                case "terminatorSend":
                    return terminatorSend;
                case "weirdTerminator":
                    return weirdTerminator;
                case "caseRequired":
                    return caseRequired;
                case "typeDL":
                    return typeDL;
                case "tableTerminator":
                    return tableTerminator;
                case "wEndMode":
                    return wendMode;
                case "storeDelay":
                    return storeDelay;
                case "wTabLineDelay":
                    return wTabLineDelay;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Names and values are compared with exact, case-sensitive Equals, and an unknown name
        /// changes nothing. For enum settings any unmatched value, including empty, takes the final
        /// else: parity "even" gives None because only "EVEN" matches.
        /// </summary>
        private void SetProperty(string lVal, string rVal)
        {
            if (lVal.Equals("name"))
            {
                name = rVal;
            }
            else if (lVal.Equals("alias"))
            {
                alias = rVal;
            }
            else if (lVal.Equals("baudRate"))
            {
                // Int32.Parse tolerates surrounding spaces but throws on empty, non-numeric or
                // out-of-range text, and the catch turns that into 9600.
                try
                {
                    baudRate = Int32.Parse(rVal);
                }
                catch
                {
                    baudRate = 9600;
                }
            }
            else if (lVal.Equals("parity"))
            {
                if (rVal.Equals("EVEN"))
                    parity = Parity.Even;
                else if (rVal.Equals("MARK"))
                    parity = Parity.Mark;
                else if (rVal.Equals("ODD"))
                    parity = Parity.Odd;
                else if (rVal.Equals("SPACE"))
                    parity = Parity.Space;
                else
                    parity = Parity.None;
            }
            else if (lVal.Equals("dataBits"))
            {
                try
                {
                    dataBits = Int32.Parse(rVal);
                }
                catch
                {
                    dataBits = 8;
                }
            }
            else if (lVal.Equals("stopBits"))
            {
                if (rVal.Equals("TWO"))
                    stopBits = StopBits.Two;
                else if (rVal.Equals("NONE"))
                    stopBits = StopBits.None;
                else if (rVal.Equals("ONEPOINTFIVE"))
                    stopBits = StopBits.OnePointFive;
                else
                    stopBits = StopBits.One;
            }
            else if (lVal.Equals("lineDelay"))
            {
                // On a failed parse lineDelay becomes 0, not its default of 3000.
                try
                {
                    lineDelay = Int32.Parse(rVal);
                }
                catch
                {
                    lineDelay = 0;
                }
            }
            else if (lVal.Equals("charDelay"))
            {
                try
                {
                    charDelay = Int32.Parse(rVal);
                }
                catch
                {
                    charDelay = 0;
                }
            }
            else if (lVal.Equals("arrayStopChar"))
            {
                // Any value other than the two listed gives Accept, which differs from the default
                // StopAndAccept.
                if (rVal.Equals("Stop&Accept"))
                    arrayStopChar = tArrayStopChar.StopAndAccept;
                else if (rVal.Equals("Ignore"))
                    arrayStopChar = tArrayStopChar.Ignore;
                else
                    arrayStopChar = tArrayStopChar.Accept;
            }
            else if (lVal.Equals("terminatorSend"))
            {
                if (rVal.Equals("CR"))
                    terminatorSend = tTerminatorSend.CR_0x0D;
                else if (rVal.Equals("LF"))
                    terminatorSend = tTerminatorSend.LF_0x0A;
                else if (rVal.Equals("CRLF"))
                    terminatorSend = tTerminatorSend.CRLF_0x0D0A;
                else
                    terminatorSend = tTerminatorSend.None;
            }
            else if (lVal.Equals("weirdTerminator"))
            {
                if (rVal.Equals("CR->LF"))
                    weirdTerminator = tWeirdTerminator.CR_to_LF_0x0D_0x0A;
                else if (rVal.Equals("LF->CR"))
                    weirdTerminator = tWeirdTerminator.LF_to_CR_0x0A_0x0D;
                else if (rVal.Equals("CRLF->CRLF"))
                    weirdTerminator = tWeirdTerminator.CRLF_to_CRLF_0x0D0A_0x0D0A;
                else
                    weirdTerminator = tWeirdTerminator.None;
            }
            else if (lVal.Equals("caseRequired"))
            {
                if (rVal.Equals("None"))
                    caseRequired = tCaseRequired.None;
                else if (rVal.Equals("Az"))
                    caseRequired = tCaseRequired.Az;
                else if (rVal.Equals("AZ"))
                    caseRequired = tCaseRequired.AZ;
                else if (rVal.Equals("AzAZ"))
                    caseRequired = tCaseRequired.AzAZ;
                else
                    caseRequired = tCaseRequired.azAZ09;
            }
            else if (lVal.Equals("typeDL"))
            {
                // The accepted strings differ from the enum names, for example "Serial/USB" maps
                // to SerialUSB; anything else gives Parallel.
                if (rVal.Equals("Serial/USB"))
                    typeDL = tDataloggerType.SerialUSB;
                else if (rVal.Equals("USB-HID"))
                    typeDL = tDataloggerType.USBHID;
                else if (rVal.Equals("Wireless"))
                    typeDL = tDataloggerType.Wireless;
                else if (rVal.Equals("RADiuS"))
                    typeDL = tDataloggerType.RADiuS;
                else if (rVal.Equals("IridiuSBD"))
                    typeDL = tDataloggerType.IridiuSBD;
                else
                    typeDL = tDataloggerType.Parallel;
            }
            else if (lVal.Equals("tableTerminator"))
            {
                if (rVal.Equals("Exists"))
                    tableTerminator = tTableTerminator.Exists;
                else
                    tableTerminator = tTableTerminator.NotExists;
            }
            else if (lVal.Equals("wEndMode"))
            {
                if (rVal.Equals("At-DL"))
                    wendMode = tWEndMode.AtDl;
                else
                    wendMode = tWEndMode.Dl;
            }
            else if (lVal.Equals("storeDelay"))
            {
                try
                {
                    storeDelay = Int32.Parse(rVal);
                }
                catch
                {
                    storeDelay = 0;
                }
            }
            else if (lVal.Equals("wTabLineDelay"))
            {
                try
                {
                    wTabLineDelay = Int32.Parse(rVal);
                }
                catch
                {
                    wTabLineDelay = 100;
                }
            }
            else if (lVal.Equals("parseAssignResult"))
            {
                if (rVal.Equals("NoAssign"))
                    parseAssignResult = tParseAssignRes.NoAssign;
                else if (rVal.Equals("Variable"))
                    parseAssignResult = tParseAssignRes.Variable;
                else
                    parseAssignResult = tParseAssignRes.Storage;
            }
            else if (lVal.Equals("expandAssign"))
            {
                if (rVal.Equals("Ignore"))
                    expandAssign = tExpandAssign.Ignore;
                else
                    expandAssign = tExpandAssign.ExpandAssign;
            }
            else if (lVal.Equals("minRepeatTime"))
            {
                try
                {
                    minRepeatTime = Int32.Parse(rVal);
                }
                catch
                {
                    minRepeatTime = 200;
                }
            }
            else if (lVal.Equals("tablesStyle"))
            {
                if (rVal.Equals("Mem1000"))
                    tablesStyle = tTablesStyle.Mem1000;
                else if (rVal.Equals("Mem256"))
                    tablesStyle = tTablesStyle.Mem256;
                else
                    tablesStyle = tTablesStyle.Classic;
            }
            else if (lVal.Equals("readParTermination"))
            {
                // Stored as given. Through Load the value can never contain ':' or '=' because
                // those split the line, so only the XML form can set such text.
                readParTermination = rVal;
            }
        }

        /// <summary>
        /// weirdTerminator plays no part here; None yields an empty string.
        /// </summary>
        public string GetTerminatorSendStr()
        {
            // restituisce le costanti in stringa
            if (terminatorSend == tTerminatorSend.CR_0x0D)
                return "\r";
            if (terminatorSend == tTerminatorSend.LF_0x0A)
                return "\n";
            if (terminatorSend == tTerminatorSend.CRLF_0x0D0A)
                return "\r\n";
            return "";
        }
        /// <summary>
        /// StopAndAccept returns both ':' and '=', Accept returns '=' alone, and Ignore falls
        /// through to an empty array.
        /// </summary>
        public char[] GetArrayStopChar()
        {
            if (arrayStopChar == tArrayStopChar.Accept)
                return "=".ToCharArray();
            if (arrayStopChar == tArrayStopChar.StopAndAccept)
                return ":=".ToCharArray();
            return "".ToCharArray();
        }
    }
}
