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

        public static long Hex64Parser(string str)
        {
            return 0;
        }

        public static bool IsBiggerMajorMinorBuild(string ver1, string ver2)
        {
            return true;
        }

        #region wkWorker Numeric and String functions

        public static string ConvertParameterValueForInternalUse(string val)
        {
            return null;
        }

        /// <summary>
        /// Abs function for integer
        /// </summary>
        public static int Abs(int val)
        {
            return 0;
        }

        /// <summary>
        /// Max function for integer
        /// </summary>
        public static int Max(int p, int q)
        {
            return 0;
        }

        /// <summary>
        /// Min function for integer
        /// </summary>
        public static int Min(int p, int q)
        {
            return 0;
        }

        /// <summary>
        /// Legge un file di testo e lo ritorna come stringa
        /// </summary>
        public static string LoadTextFile(string filepath)
        {
            return null;
        }

        public static string[][] CsvReader(string source, char[] sepRecord, char[] sepField)
        {
            return null;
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
            return null;
        }

        #endregion
    }

}
