using System.Globalization;
using System.Text;

namespace belberia
{
    /// <summary>
    /// The token kinds are static ints, not constants, so any code can reassign them.
    /// </summary>
    public class JSON
    {
        public static int TOKEN_NONE = 0;
        public static int TOKEN_CURLY_OPEN = 1;
        public static int TOKEN_CURLY_CLOSE = 2;
        public static int TOKEN_SQUARED_OPEN = 3;
        public static int TOKEN_SQUARED_CLOSE = 4;
        public static int TOKEN_COLON = 5;
        public static int TOKEN_COMMA = 6;
        public static int TOKEN_STRING = 7;
        public static int TOKEN_NUMBER = 8;
        public static int TOKEN_TRUE = 9;
        public static int TOKEN_FALSE = 10;
        public static int TOKEN_NULL = 11;

        private static int BUILDER_CAPACITY = 32;
        private static string WhiteSpaceEquivalent;
        private static string CharForNumbers;

        /// <summary>
        /// The parse state is static and shared by all instances, so only one parse can run at a
        /// time.
        /// </summary>
        private static string json;
        private static int index;
        private static bool success;

        private int dbChoice;
        private object myDecodedObj;
        private StringBuilder builder;
        private int indentazione;
        private string debugStr;
        private CultureInfo culture;
        private NumberFormatInfo numberFormat;

        public JSON()
        {
        }
    }
}
