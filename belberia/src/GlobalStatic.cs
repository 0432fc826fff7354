using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

namespace belberia
{
    /// <summary>
    /// Process-wide settings and helpers. The fields are public, static and writable, so any
    /// assignment changes them for every caller.
    /// </summary>
    public class GlobalStatic
    {
        public static NumberFormatInfo decimalSeparatorPoint;
        public static CultureInfo itCulture;
        public static CultureInfo usaCulture;

        public static char[] separatorComma;
        public static char[] separatorDot;
        public static char[] separatorLineEnd;
        public static char[] separatorSemicolon;
        public static char[] separatorSpace;
        public static char[] separatorSpaceComma;

        public static string ahrbpeConnection;          // String to connect to AHRBPE database
        public static string melsatraCommonIniPath;         // Path to common.ini file from MELSATRA (print server)
        public static Dictionary<string, string> melsatraIniDictionary; // Dictionary to map common.ini path into HostPrintIntegrate product area
        public static string zplFolder;
        public static string zplSpoolFolder;
        public static string csvAssociazioneEtichette;
        // <Ini path, HostPrintIntegrate product area> association to manage any OPERA version

        public static string connectionStringNORSANOR_WELRAVIA;
        public static string[] arrFolderZpl;

        /// <summary>
        /// Runs once before any member is first used. Fields not set here stay null until something
        /// assigns them.
        /// </summary>
        static GlobalStatic()
        {
            usaCulture = CultureInfo.CreateSpecificCulture("en-US");
            itCulture = CultureInfo.CreateSpecificCulture("it-IT");
            // Keeps number parsing independent of the thread culture: "1.5" reads as 1.5 even
            // under it-IT, which uses a comma.
            decimalSeparatorPoint = new NumberFormatInfo();
            decimalSeparatorPoint.NumberDecimalSeparator = ".";

            separatorComma = new char[1]; separatorComma[0] = ',';
            separatorDot = new char[1]; separatorDot[0] = '.';
            // Splitting on both characters leaves an empty entry inside every CRLF, so "a\r\nb"
            // gives "a", "", "b" unless empty entries are removed.
            separatorLineEnd = new char[2]; separatorLineEnd[0] = '\r'; separatorLineEnd[1] = '\n';
            separatorSemicolon = new char[1]; separatorSemicolon[0] = ';';
            separatorSpace = new char[1]; separatorSpace[0] = ' ';
            // Splitting "a, b" on space and comma gives "a", "", "b" unless empty entries are
            // removed.
            separatorSpaceComma = new char[2]; separatorSpaceComma[0] = ' '; separatorSpaceComma[1] = ',';

            ahrbpeConnection = "<AHRBPE connection string>";
            // Starts empty rather than null, so string calls on it do not throw before a path is
            // set.
            melsatraCommonIniPath = "";
        }

        /// <summary>
        /// Reads a hexadecimal number, with or without a leading "0x".
        /// </summary>
        public static long Hex64Parser(string str)
        {
            str = str.Trim();
            if (str.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                str = str.Substring(2);
            return long.Parse(str, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True when ver1 is a later "major.minor.build" than ver2; missing parts count as 0.
        /// </summary>
        public static bool IsBiggerMajorMinorBuild(string ver1, string ver2)
        {
            string[] a = ver1.Split(separatorDot);
            string[] b = ver2.Split(separatorDot);
            for (int i = 0; i < 3; i++)
            {
                int x = (i < a.Length) ? int.Parse(a[i], CultureInfo.InvariantCulture) : 0;
                int y = (i < b.Length) ? int.Parse(b[i], CultureInfo.InvariantCulture) : 0;
                if (x != y)
                    return x > y;
            }
            return false;
        }

        #region wkWorker Numeric and String functions

        /// <summary>
        /// Internally numbers use the decimal point of decimalSeparatorPoint: "1,5" becomes "1.5".
        /// </summary>
        public static string ConvertParameterValueForInternalUse(string val)
        {
            return val.Replace(',', '.');
        }

        /// <summary>
        /// Abs function for integer
        /// </summary>
        public static int Abs(int val)
        {
            return (val < 0) ? -val : val;
        }

        /// <summary>
        /// Max function for integer
        /// </summary>
        public static int Max(int p, int q)
        {
            return (p > q) ? p : q;
        }

        /// <summary>
        /// Min function for integer
        /// </summary>
        public static int Min(int p, int q)
        {
            return (p < q) ? p : q;
        }

        /// <summary>
        /// Legge un file di testo e lo ritorna come stringa
        /// </summary>
        public static string LoadTextFile(string filepath)
        {
            return File.ReadAllText(filepath);
        }

        /// <summary>
        /// Records split on sepRecord (empty ones dropped), each record's fields on sepField.
        /// </summary>
        public static string[][] CsvReader(string source, char[] sepRecord, char[] sepField)
        {
            string[] records = source.Split(sepRecord, StringSplitOptions.RemoveEmptyEntries);
            string[][] result = new string[records.Length][];
            for (int i = 0; i < records.Length; i++)
                result[i] = records[i].Split(sepField);
            return result;
        }

        /// <summary>
        /// Confverte un array di stringhe in una tabella allineata
        /// FIDO: CVS Card Usage MATRIX
        ///  1 | 9 | 169 | 170 | 183 |
        ///================================
        ///RLS*|2,2|2,2 |    8|     |
        ///RLC*| 20|4,4 |4,4║2|5,5|
        ///1,1*|1,1|1,1*|   ║3|   *|
        ///2,2*|1,1|2,2 |    8|    *| 
        ///================================
        /// </summary>
        public static string ListStringToTableString(string source, int maxNumRows, string strColumnSeparator)
        {
            // The lines of source are the rows (at most maxNumRows), strColumnSeparator splits
            // the columns; every cell is right-aligned to its column's widest cell.
            string[] lines = source.Split(separatorLineEnd, StringSplitOptions.RemoveEmptyEntries);
            string[][] rows = new string[Math.Min(lines.Length, maxNumRows)][];
            List<int> widths = new List<int>();
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = lines[i].Split(new string[] { strColumnSeparator }, StringSplitOptions.None);
                for (int c = 0; c < rows[i].Length; c++)
                {
                    if (c == widths.Count)
                        widths.Add(0);
                    widths[c] = Max(widths[c], rows[i][c].Length);
                }
            }
            string rule = new string('=', widths.Sum() + widths.Count);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < rows.Length; i++)
            {
                for (int c = 0; c < widths.Count; c++)
                    sb.Append(((c < rows[i].Length) ? rows[i][c] : "").PadLeft(widths[c]) + "|");
                sb.AppendLine();
                // The header row and the table end are underlined.
                if (i == 0 || i == rows.Length - 1)
                    sb.AppendLine(rule);
            }
            return sb.ToString();
        }

        #endregion
    }

}
