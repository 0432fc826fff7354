/*
 * Converts byte arrays from ISO-8859-1 (Latin-1) into .NET strings, and formats bytes as hex text.
 * Most methods use Encoding.Convert to turn the Latin-1 bytes into UTF-8 or ASCII and then decode
 * that. GetStringGPD instead decodes one byte at a time and stops early at certain bytes or
 * characters. A count of zero or less means "from index to the end of the array".
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace belberia
{
    public class ASCIICustomEncodingWELRAVIA
    {
        private UTF8Encoding u8;
        byte[] helpArr;
        char[] helpArrWchar_t;
        public ASCIICustomEncodingWELRAVIA()
        {
            u8 = new UTF8Encoding();
        }
        public string GetString8859All(byte[] arr)
        {
            // Index 0 with count 0 decodes the whole array.
            return Decode88591ToUTF8(arr,0,0);
        }
        public string GetString8859(byte[] arr, int index, int count)
        {
            int c = count > 0 ? count : (arr.Length - index);

            // Going through ASCII replaces every byte above 0x7F with '?', so { 0x41, 0xE9 } gives
            // "A?".
            byte[] buffArr = Encoding.Convert(Encoding.GetEncoding("iso-8859-1"), Encoding.ASCII, arr, index, c); // ISO-8859-1
            return Encoding.ASCII.GetString(buffArr);
        }
        public string GetStringGPD(byte[] arr, int index, int count)
        {
            // The buffer holds 33 characters, so count can be at most 33.
            helpArrWchar_t = new char[33];
            byte bi;
            char uCh = '#';
            int l;
            for (l = 0; l < count; l++)
            {
                // Reads past the end clamp to the last byte. The length check on return cuts those
                // characters off again: with 5 bytes, index 3 and count 4, it reads bytes 3, 4, 4,
                // 4 and returns 2 characters.
                int i = index + l < arr.Length ? index + l : arr.Length - 1;
                bi = arr[i];

                if (bi > 0xBF) break;

                if (bi < 32) bi = 32;

                if (Char.IsPunctuation(uCh = Encoding.GetEncoding("iso-8859-1").GetString(arr, i, 1)[0]))
                {
                    // '#' and '@' end the text without being included, so "AB#C" gives "AB".
                    if (uCh == '#' || uCh == '@') break;
                }
                helpArrWchar_t[l] = uCh;
            }
            // The length is the characters read before any stop, capped by the bytes left after
            // index.
            return new String(helpArrWchar_t, 0, Math.Min(l, arr.Length < index + count ? arr.Length - index : count));

        }
        public string GetStringGPD__(byte[] arr, int index, int count)
        {
            int c = count > 0 ? count : (arr.Length - index);

            byte[] buffArr = Encoding.Convert(Encoding.GetEncoding("iso-8859-1"), Encoding.ASCII, arr, index, c); // ISO-8859-1
            return Encoding.ASCII.GetString(buffArr);
        }
        /// <summary>
        /// The bytes as hex text, two digits each: { 0x7B, 0x0A } gives "7B0A".
        /// </summary>
        public string ConvertToHEX(byte[] arr)
        {
            return BitConverter.ToString(arr).Replace("-", "");
        }
        public string Decode88591ToUTF8(byte[] arr, int index, int count)
        {
            int c = count > 0 ? count : (arr.Length - index);

            UTF8Encoding u8 = new UTF8Encoding();
            // Every Latin-1 byte maps to the Unicode code point of the same value, so 0xE9 becomes
            // "é" after the round trip through UTF-8.
            byte[] buffArr = Encoding.Convert(Encoding.GetEncoding("iso-8859-1"), u8, arr, index, c); // ISO-8859-1
            return u8.GetString(buffArr);
        }
    }
}
