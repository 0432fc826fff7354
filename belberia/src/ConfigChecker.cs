/*
 * Collects comma-separated parameter lines into a name-keyed sorted list, and from the same lines
 * builds three concatenated strings and a running CRC. The caller feeds lines one at a time
 * through AddParameterLine and then calls Compute. Compute copies the strings, reads the CRC and
 * derives lowercase MD5 hex digests, which the getters return until the next Compute. Clear resets
 * the list, the builders and the CRC so a new set can be fed, but it leaves the last computed
 * results in place. ComputeSignature hashes a string with a fixed key appended, and
 * GetListPosition maps a name to its index in the sorted list.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace belberia {
    public class ConfigChecker {
        /// <summary>
        /// Keyed by parameter name, so index-based access such as GetKey(i) walks names in sorted
        /// key order, not in insertion order.
        /// </summary>
        private SortedList parameterList;
        private Crc16CLS crc16;
        /// <summary>
        /// sb, sb2 and sb3 grow in insertion order with no separator between lines: names only,
        /// name plus value, and name plus value plus third field.
        /// </summary>
        private StringBuilder sb;
        private StringBuilder sb2;
        private StringBuilder sb3;
        private int crcPar;
        private int crcParAndValues;
        private string paramStr;
        private string parAndValuesStr;
        private string symbolParAndValuesStr;
        private string hashPar;
        private string hashParAndValues;
        MD5CryptoServiceProvider md5;
        UTF8Encoding ascii;
        byte[] arrPlain;
        byte[] arrHash;
        private string generatorFileName;
        public ConfigChecker() {
            parameterList = new SortedList();
            crc16 = new Crc16CLS();
            sb = new StringBuilder();
            sb2 = new StringBuilder();
            sb3 = new StringBuilder();
            md5 = new MD5CryptoServiceProvider();
            ascii = new UTF8Encoding();
        }


        public int GetCrcParam() {
            return crcPar;
        }

        public int GetCrcParAndValues() {
            return crcParAndValues;
        }

        public string GetListParam() {
            return paramStr;
        }

        public string GetListParAndValues() {
            return parAndValuesStr;
        }
        public string GetListSymbolParAndValues() {
            return symbolParAndValuesStr;
        }

        public string GetHashPar() {
            return hashPar;
        }

        public string GetHashParAndValues() {
            return hashParAndValues;
        }

        public SortedList GetParameterSortedList() {
            return parameterList;
        }

        public void SetGeneratorFileName(string str) {
            generatorFileName = str;
        }

        public string GetGeneratorFileName() {
            return generatorFileName;
        }

        /// <summary>
        /// Needs at least three comma fields, or the cleanup loop throws IndexOutOfRangeException;
        /// extra fields are ignored. A name already listed returns false and appends nothing, so
        /// the first definition wins. Example: "A,1,x" adds A and appends "A", "A1" and "A1x" to
        /// the three builders.
        /// </summary>
        public bool AddParameterLine(int sectionIndex, string line) {
            string[] strParam = line.Split(',');
            string str2;
            // Remove control chars. This garantees 
            // that the received string will be exactly equal
            // to the internally hash generated string in PFC2.

            for (int i = 0; i < 3; i++) {
                str2 = Regex.Replace(strParam[i], @"\p{Cc}", "");
                strParam[i] = str2;
            }

            // look, if parameter is already defined. continue if so
            if (parameterList.ContainsKey(strParam[0]))
                return false;

            ParameterInfo paramInfo = new ParameterInfo(strParam[0], strParam[1], strParam[2]);
            parameterList.Add(strParam[0], paramInfo);

            sb.Append(strParam[0]);
            sb2.Append(strParam[0] + strParam[1]);
            sb3.Append(strParam[0] + strParam[1] + strParam[2]);

            // Section 0 feeds only the name into the CRC; any other section feeds name+value and
            // then name+value+field, so the CRC depends on the section index and on line order.
            if (sectionIndex == 0)//parameter
            {
                crc16.Add(strParam[0]);
            } else//parameterandvalues
              {
                crc16.Add(strParam[0] + strParam[1]);
                crc16.Add(strParam[0] + strParam[1] + strParam[2]);
            }

            return true;
        }


        /// <summary>
        /// Also needs three fields. Example: " a , b , c" gives "a=b=c" at index 1, while index 0
        /// returns the fixed header line whatever the fields are; any other index throws.
        /// </summary>
        public string AddNewParameterLine(int sectionIndex, string line) {
            var l0 = line.Split(',')[0].Trim();
            var l1 = line.Split(',')[1].Trim();
            var l2 = line.Split(',')[2].Trim();

            var ll = new[]{
                            "[SAL PARA ALGORITMO HASH]",
                            l0 + "=" + l1 + "=" + l2,
                };

            return ll[sectionIndex];
        }


        public void RefreshParameter(int sectionIndex, string name, string value) {

            // SortedList's indexer yields null for a missing key, which selects the add branch;
            // only the list changes, so builders, CRC and Compute results do not reflect this
            // update.
            var pp = parameterList[name] as ParameterInfo;
            if (pp != null) {
                pp.X1 = value + "";
                pp.X2 = "";
            } else {
                parameterList.Add(name, new ParameterInfo(name, value + "", ""));
            }

        }


        /// <summary>
        /// generatorFileName and the previously computed strings, CRCs and hashes survive Clear.
        /// </summary>
        public void Clear() {
            parameterList.Clear();
            crc16.Init();
            sb.Remove(0, sb.Length);
            sb2.Remove(0, sb2.Length);
            sb3.Remove(0, sb3.Length);
        }
        /// <summary>
        /// Builder contents are not consumed, so repeated calls without new lines give the same
        /// results; both CRC fields are read from crc16's current result.
        /// </summary>
        public void Compute() {
            string str;

            paramStr = sb.ToString();
            parAndValuesStr = sb2.ToString();
            symbolParAndValuesStr = sb3.ToString();
            crcPar = crc16.GetResult();
            crcParAndValues = crc16.GetResult();

            str = md5Hash(paramStr);
            hashPar = str;

            str = md5Hash(parAndValuesStr);
            hashParAndValues = str;
        }

        /// <summary>
        /// Encodes as UTF-8 and writes each digest byte as two lowercase hex digits, padding single
        /// digits with "0": byte 0x0A gives "a", then "0a", so the 16-byte digest yields 32
        /// characters.
        /// </summary>
        private string md5Hash(string str) {
            arrPlain = ascii.GetBytes(str);
            arrHash = md5.ComputeHash(arrPlain);
            string sB,
            sX = "";
            int i;

            for (i = 0; i < arrHash.Length; i++) {
                sB = arrHash[i].ToString("x");
                if (sB.Length < 2) {
                    sB = "0" + sB;
                }

                sX += sB;
            }
            return sX;
        }
        public string ComputeSignature(string str) {
            string SK = "<SIGNATURE_KEY>";
            // The digest covers the input followed by the fixed key string, so it changes whenever
            // either one changes.
            return md5Hash(str + SK);
        }
        /// <summary>
        /// Linear scan using string equality on the keys; it returns the zero-based sorted index,
        /// and returns 0 for an absent name as well, which cannot be told apart from the first key.
        /// </summary>
        public int GetListPosition(string str) {
            int i,
            result;

            result = 0;

            for (i = 0; i < parameterList.Count; i++) {
                if (parameterList.GetKey(i).ToString() == str) {
                    result = i;
                    break;
                }
            }

            return result;
        }
    }

}
