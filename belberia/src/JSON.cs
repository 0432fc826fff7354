/*
 * Reads and writes JSON text. JsonDecode turns text into ArrayKeyVal objects, ArrayLists, strings,
 * doubles, bools and nulls, and JsonEncode turns them back into indented text. Decoding is
 * recursive descent: ParseValue peeks one token with LookAhead and hands off to ParseObject,
 * ParseArray or ParseString, or to ParseNumber. These consume their own tokens through NextToken,
 * which skips blanks with EatWhitespace. The first call to Fail clears the success flag and stores
 * a line-and-column message, and every parser checks that flag and unwinds with null. Encoding
 * walks the value recursively, and an instance field holds the current depth for indentation.
 */
using System;
using System.Collections;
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

        /// <summary>
        /// This is only the starting size of each StringBuilder, which grows as text is added.
        /// </summary>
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

        static JSON()
        {
            // Besides space, tab, LF and CR, the form feed, no-break space and byte-order mark
            // also count as blanks, so a BOM before the text is skipped.
            WhiteSpaceEquivalent = " \t\n\r\f\u00A0\uFEFF";
            // These are the characters a number run may contain. ParseNumber takes the longest run
            // of them and lets double.TryParse judge it, so "1-2" is read whole and rejected.
            CharForNumbers = "0123456789+-.eE";
        }

        public JSON()
        {
            // Invariant culture keeps '.' as the decimal separator in both directions whatever the
            // system locale, so 1.5 is written and read as "1.5".
            culture = CultureInfo.InvariantCulture;
            numberFormat = culture.NumberFormat;
            builder = new StringBuilder(BUILDER_CAPACITY);
        }

        /// <summary>
        /// Decodes JSON text: an object gives an ArrayKeyVal (its pairs in order, a key may
        /// repeat), an array an ArrayList, a string a string, a number a double, true/false a
        /// bool, null null. C and C++ comments count as blanks. On an error the result is null
        /// and GetErrorMessage tells where and what.
        /// </summary>
        public object JsonDecode(string jsonStr)
        {
            json = jsonStr ?? "";
            // Position, flag and message are reset here because they still hold the previous
            // decode's values. The shared builder is cleared by ParseString itself.
            index = 0;
            success = true;
            debugStr = null;
            myDecodedObj = ParseValue();
            // Anything but the end after the top value fails, as in "1 2". In "1 x", NextToken
            // fails first on 'x', so the stored message names that character instead.
            if (success && NextToken() != TOKEN_NONE)
                Fail("text after the end of the description");
            return success ? myDecodedObj : null;
        }

        /// <summary>
        /// Why the last decode failed ("line 3, column 7: ..."), or null.
        /// </summary>
        public string GetErrorMessage()
        {
            return debugStr;
        }

        private void Fail(string what)
        {
            // Later calls made while unwinding from an error are dropped, so the message describes
            // the first problem found.
            if (!success) return;
            success = false;
            int line = 1, col = 1;
            for (int i = 0; i < index && i < json.Length; i++)
            {
                if (json[i] == '\n') { line++; col = 1; } else col++;
            }
            debugStr = "line " + line + ", column " + col + ": " + what;
        }

        private object ParseValue()
        {
            int token = LookAhead();
            if (token == TOKEN_STRING) return ParseString();
            if (token == TOKEN_NUMBER) return ParseNumber();
            if (token == TOKEN_CURLY_OPEN) return ParseObject();
            if (token == TOKEN_SQUARED_OPEN) return ParseArray();
            // String, number, object and array were only peeked at, because their parsers consume
            // the opening token themselves. The literals are consumed here.
            NextToken();
            if (token == TOKEN_TRUE) return true;
            if (token == TOKEN_FALSE) return false;
            if (token == TOKEN_NULL) return null;
            // TOKEN_NONE also comes back after NextToken met an unknown character. That earlier
            // message is the one kept.
            Fail(token == TOKEN_NONE ? "a value is missing" : "a value was expected");
            return null;
        }

        private ArrayKeyVal ParseObject()
        {
            ArrayKeyVal obj = new ArrayKeyVal();
            NextToken(); // {
            // An empty object returns at once. After a comma the loop demands another quoted name,
            // so a trailing comma as in {"a":1,} fails.
            if (LookAhead() == TOKEN_CURLY_CLOSE)
            {
                NextToken();
                return obj;
            }
            while (success)
            {
                if (LookAhead() != TOKEN_STRING)
                {
                    Fail("a name in quotes was expected");
                    return null;
                }
                string key = ParseString();
                if (NextToken() != TOKEN_COLON)
                {
                    Fail("':' was expected after \"" + key + "\"");
                    return null;
                }
                object value = ParseValue();
                if (!success) return null;
                obj.AddKeyVal(key, value);
                int token = NextToken();
                if (token == TOKEN_CURLY_CLOSE) return obj;
                if (token != TOKEN_COMMA)
                {
                    Fail("',' or '}' was expected after the value of \"" + key + "\"");
                    return null;
                }
            }
            return null;
        }

        private ArrayList ParseArray()
        {
            ArrayList arr = new ArrayList();
            NextToken(); // [
            // Inside the loop, a ']' right after a comma reaches ParseValue, so [1,] fails with "a
            // value was expected".
            if (LookAhead() == TOKEN_SQUARED_CLOSE)
            {
                NextToken();
                return arr;
            }
            while (success)
            {
                object value = ParseValue();
                if (!success) return null;
                arr.Add(value);
                int token = NextToken();
                if (token == TOKEN_SQUARED_CLOSE) return arr;
                if (token != TOKEN_COMMA)
                {
                    Fail("',' or ']' was expected in a list");
                    return null;
                }
            }
            return null;
        }

        private string ParseString()
        {
            // The caller only peeked at the opening quote, so it is skipped here after the blanks.
            EatWhitespace();
            index++; // "
            // The builder is one instance field reused by every string, so it is emptied first.
            builder.Length = 0;
            while (index < json.Length)
            {
                char c = json[index++];
                if (c == '"') return builder.ToString();
                if (c != '\\')
                {
                    builder.Append(c);
                    continue;
                }
                // A backslash as the last character leaves the loop and is reported as an unclosed
                // string.
                if (index == json.Length) break;
                c = json[index++];
                switch (c)
                {
                    case 'b': builder.Append('\b'); break;
                    case 'f': builder.Append('\f'); break;
                    case 'n': builder.Append('\n'); break;
                    case 'r': builder.Append('\r'); break;
                    case 't': builder.Append('\t'); break;
                    case 'u':
                        int code;
                        if (json.Length - index < 4 || !int.TryParse(json.Substring(index, 4), NumberStyles.HexNumber, culture, out code))
                        {
                            Fail("a \\u escape needs four hex digits");
                            return null;
                        }
                        builder.Append((char)code);
                        index += 4;
                        break;
                    // Any other escaped character is kept as itself, so \q yields q.
                    default: builder.Append(c); break; // \" \\ \/
                }
            }
            Fail("a string is not closed");
            return null;
        }

        private object ParseNumber()
        {
            EatWhitespace();
            int start = index;
            while (index < json.Length && CharForNumbers.IndexOf(json[index]) >= 0) index++;
            double number;
            // For "-1.5e3," the run stops at the comma and gives -1500.0. Every number becomes a
            // double, so 12 decodes as 12.0.
            if (!double.TryParse(json.Substring(start, index - start), NumberStyles.Float, numberFormat, out number))
            {
                // The index goes back to where the number began, so the reported column points at
                // its start.
                index = start;
                Fail("a number was expected");
                return null;
            }
            return number;
        }

        /// <summary>
        /// Skips blanks and comments (// to the end of the line, /* to */).
        /// </summary>
        private void EatWhitespace()
        {
            while (index < json.Length)
            {
                char c = json[index];
                if (WhiteSpaceEquivalent.IndexOf(c) >= 0)
                {
                    index++;
                }
                else if (c == '/' && index + 1 < json.Length && json[index + 1] == '/')
                {
                    while (index < json.Length && json[index] != '\n') index++;
                }
                else if (c == '/' && index + 1 < json.Length && json[index + 1] == '*')
                {
                    int end = json.IndexOf("*/", index + 2, StringComparison.Ordinal);
                    index = end < 0 ? json.Length : end + 2;
                }
                else
                {
                    break;
                }
            }
        }

        private int LookAhead()
        {
            // Only the index is restored. A Fail raised inside NextToken stays, so peeking at a
            // bad character already ends the parse.
            int saveIndex = index;
            int token = NextToken();
            index = saveIndex;
            return token;
        }

        private int NextToken()
        {
            EatWhitespace();
            // End of text gives TOKEN_NONE. Callers tell it apart from an unknown character only
            // by the success flag.
            if (index == json.Length) return TOKEN_NONE;
            char c = json[index++];
            switch (c)
            {
                case '{': return TOKEN_CURLY_OPEN;
                case '}': return TOKEN_CURLY_CLOSE;
                case '[': return TOKEN_SQUARED_OPEN;
                case ']': return TOKEN_SQUARED_CLOSE;
                case ',': return TOKEN_COMMA;
                case '"': return TOKEN_STRING;
                case ':': return TOKEN_COLON;
            }
            // Other characters are not consumed: ParseNumber reads a number from its first
            // character, and literals are consumed below. '+' or '.' cannot start a number, so
            // "+1" fails as an unexpected character.
            index--;
            if (c == '-' || char.IsDigit(c)) return TOKEN_NUMBER;
            foreach (string word in new string[] { "true", "false", "null" })
            {
                // Literals are matched as prefixes, so "trueish" reads true and then fails on 'i'.
                if (string.CompareOrdinal(json, index, word, 0, word.Length) == 0)
                {
                    index += word.Length;
                    return word == "true" ? TOKEN_TRUE : word == "false" ? TOKEN_FALSE : TOKEN_NULL;
                }
            }
            Fail("unexpected character '" + c + "'");
            return TOKEN_NONE;
        }

        /// <summary>
        /// JSON text of an ArrayKeyVal / ArrayList / string / number / bool / null, indented by
        /// four blanks per level.
        /// </summary>
        public string JsonEncode(object obj)
        {
            StringBuilder sb = new StringBuilder(BUILDER_CAPACITY);
            // Depth starts at zero on each call, and only objects raise it.
            indentazione = 0;
            SerializeValue(obj, sb);
            return sb.ToString();
        }

        private void NewLine(StringBuilder sb)
        {
            // Lines break with CRLF and are indented four blanks per depth level.
            sb.Append("\r\n").Append(' ', 4 * indentazione);
        }

        private void SerializeValue(object value, StringBuilder sb)
        {
            if (value == null) sb.Append("null");
            else if (value is bool) sb.Append((bool)value ? "true" : "false");
            else if (value is string) SerializeString((string)value, sb);
            else if (value is ArrayKeyVal)
            {
                ArrayKeyVal akv = (ArrayKeyVal)value;
                sb.Append('{');
                indentazione++;
                for (int i = 0; i < akv.Count; i++)
                {
                    KeyValuePair kv = (KeyValuePair)akv[i];
                    if (i > 0) sb.Append(',');
                    NewLine(sb);
                    SerializeString(kv.GetKey(), sb);
                    sb.Append(": ");
                    SerializeValue(kv.GetValue(), sb);
                }
                indentazione--;
                // With no pairs no line break is written, so an empty object is {}. With one pair
                // "a" holding [1, 2], the output is {, CRLF, four blanks, "a": [1, 2], CRLF, }.
                if (akv.Count > 0) NewLine(sb);
                sb.Append('}');
            }
            else if (value is ArrayList)
            {
                ArrayList arr = (ArrayList)value;
                // Lists stay on one line with ", " between items and leave the depth unchanged, so
                // an object inside a list is indented one level below its enclosing object.
                sb.Append('[');
                for (int i = 0; i < arr.Count; i++)
                {
                    if (i > 0) sb.Append(", ");
                    SerializeValue(arr[i], sb);
                }
                sb.Append(']');
            }
            else sb.Append(Convert.ToDouble(value, culture).ToString("R", numberFormat));
        }

        private void SerializeString(string str, StringBuilder sb)
        {
            sb.Append('"');
            foreach (char c in str)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("X4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
