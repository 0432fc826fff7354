namespace belberia
{
    using System;
    using System.CodeDom;
    using System.Text;
    using System.Text.RegularExpressions;

    public class DeviceReader
    {
        private string rawStr;
        private string rawHelpStr;
        private string rawResourceStr;
        private ASCIICustomEncodingWELRAVIA customEncoderWELRAVIA = new ASCIICustomEncodingWELRAVIA();
        private static bool jsonStyle = false;
        private System.Text.UTF8Encoding utf8Encoder = new System.Text.UTF8Encoding();
        private Regex r;
        private static readonly char[] arrLineSep;

        static DeviceReader()
        {
            arrLineSep = new char[2];
            arrLineSep[0] = '\r';
            arrLineSep[1] = '\n';
            jsonStyle = false;
        }

        private string RemoveCPPcomments(string src)
        {
            return Regex.Replace(src, @"(/\*.*?\*/)|(//.*?[\n\r])", "", RegexOptions.Singleline).Replace("\t", "    ");
        }

        public bool IsJsonStyle()
        {
            return jsonStyle;
        }

        public string GetRawStr()
        {
            return rawStr;
        }

        public string GetRawHelpStr()
        {
            return rawHelpStr;
        }

        public string GetRawResourceStr()
        {
            return rawResourceStr;
        }

        private string DecodeBytes(byte[] arr)
        {
            if (WELRAVIAParamsClass.GetCustomEncoderEnabled())
            {
                return customEncoderWELRAVIA.ConvertToHEX(arr);
            }
            else
            {
#if __MonoCS__
                return utf8Encoder.GetString(arr);
#else
                return utf8Encoder.GetString(arr, 0, arr.Length);
#endif
            }
        }

        public void SetRawStr(byte[] arr)
        {
            rawStr = DecodeBytes(arr);
            LookJson();
        }

        public void SetRawStr(string str)
        {
            rawStr = str;
            LookJson();
        }

        public void SetRawResourceStr(byte[] arr)
        {
            rawResourceStr = DecodeBytes(arr);
        }

        private void LookJson()
        {
            string raw = rawStr.Trim();
            jsonStyle = false;

            if (raw.StartsWith("{"))
            {
                string[] noComments = rawStr.Split(arrLineSep, StringSplitOptions.RemoveEmptyEntries);

                int max = noComments.Length;

                int notEmpty = 0;
                for (int i = 0; i < noComments.Length; ++i)
                {
                    if (noComments[i] != String.Empty)
                        ++notEmpty;
                }

                string[] noBrackets = new string[notEmpty];

                notEmpty = 0;
                for (int i = 0; i < noComments.Length; ++i)
                {
                    if (noComments[i] != String.Empty)
                    {
                        noBrackets[notEmpty++] = noComments[i];

                        if (noBrackets[notEmpty-1].IndexOf("//") >= 0)
                        {
                            max = i;
                            break;
                        }
                    }
                }

                rawHelpStr = "{";
                for (int i = 0; i < max; ++i)
                {
                    string clean = noBrackets[i];

                    clean = Utils.SubroutineTidyTightCurly(clean);
                    clean = Utils.SubroutineTidyTightSquare(clean);
                    
                    rawHelpStr += clean;
                    
                    // if it's the last one *or* the next one is not a comment
                    if (i == noBrackets.Length-1 || (i != noBrackets.Length - 1 && noBrackets[i + 1].IndexOf("//") == -1))
                      rawHelpStr += "\r\n";
                }
                jsonStyle = true;
            }
        }
    }
}
