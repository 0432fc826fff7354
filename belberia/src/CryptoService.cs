#define AES_Encryption

#region USING REGION

using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Security;
using System.Security.Policy;
using System.Runtime.CompilerServices;
using System.ComponentModel.Design.Serialization;
using System.Text.RegularExpressions;
using System.ComponentModel.Design;

using Ionic.Zip;

#endregion

namespace belberia
{
    public partial class CryptoService
    {
        private ZipFile zip;

        //----------------------------------------------
        #region verz1

        //----------------ENCODER-DECODER-----------------
        #region FILE ENCODER-DECODER

        #region ENCRIPT-SAVE-FILE
        //ENCRIPTED-FILE-NORMAL
        public void SaveCfk(string body, string filepath)
        {
            if (body.Length > 0)
            {
                byte[] arrPlainB = Encoding.ASCII.GetBytes(body);
                Stream stream = new FileStream(filepath, FileMode.Create);
                byte[] arrEncrypted = Encrypt(arrPlainB);
                stream.Write(arrEncrypted, 0, arrEncrypted.Length);
                stream.Close();
            }//endif file>0
        }//end func SaveCfk

        //GENERIC-ENCRYPTED-FILE-WITH-PROPER-EXTENSION==================================
        public void SaveGenericEncripted(string body, string filepath, string extension)
        {
            if (body.Length > 0)
            {
                byte[] arrPlainB = Encoding.ASCII.GetBytes(body);
                Stream stream = new FileStream(filepath, FileMode.Create);
                byte[] arrEncrypted = Encrypt(arrPlainB);
                stream.Write(arrEncrypted, 0, arrEncrypted.Length);
                stream.Close();
            }//endif file>0
        }//end func SaveGenericEncripted
        #endregion

        #region byte[] ENCRYPTION(SECURED)
        //byte[] ENCRIPTING
        private byte[] Encrypt(byte[] arrPlainB)
        {
 #if AES_Encryption
            System.Security.Cryptography.AesManaged ALGORITHM = new System.Security.Cryptography.AesManaged();
#endif
            ALGORITHM.Padding = PaddingMode.PKCS7;
            ALGORITHM.Key = tv.key;
            ALGORITHM.IV = tv.iv;
            int nBytes = arrPlainB.Length;
            byte[] arrEncrypted = ALGORITHM.CreateEncryptor().TransformFinalBlock(arrPlainB, 0, nBytes);
            return arrEncrypted;
        }//end func Encrypt
        #endregion

        #region string DECRIPTING(REVERSE)
        private byte[] Decrypt(byte[] encodedBytes)
        {
#if AES_Encryption
            System.Security.Cryptography.AesManaged ALGORITHM = new System.Security.Cryptography.AesManaged();
#endif

            ALGORITHM.Padding = PaddingMode.PKCS7;
            ALGORITHM.Key = tv.key;
            ALGORITHM.IV = tv.iv;
            int nBytes = encodedBytes.Length;
            byte[] arrPlain = ALGORITHM.CreateDecryptor().TransformFinalBlock(encodedBytes, 0, nBytes);
            return arrPlain;
        }//end func Decrypt

        private byte[] DecryptDouble(byte[] encodedBytes)
        {
            byte[] arrPlainFirst = Decrypt(encodedBytes);
            byte[] arrPlainFinal = Decrypt(arrPlainFirst);
            return arrPlainFinal;
        }//end func DecryptDouble
        #endregion

        #region READ_FILE PLAINTEXT(SECURED)

        //READ ARRAY FOR BLOCK READ
        public byte[] ReadArrEncrypted(string filepath)
        {
            byte[] arrEncodedBytes;
            Stream stream = new FileStream(filepath, FileMode.Open);
            long nBytes = stream.Length;
            arrEncodedBytes = new byte[nBytes];
            stream.Read(arrEncodedBytes, 0, Convert.ToInt32(nBytes));
            stream.Close();
            return arrEncodedBytes;
        }//ENDFUNC ReadArrEncrypted


        //READ ENCRIPTED FILE
        public string ReadEncrypted(string filepath)
        {
            byte[] arrEncodedBytes;
            Stream stream = new FileStream(filepath, FileMode.Open);
            long nBytes = stream.Length;
            arrEncodedBytes = new byte[nBytes];
            stream.Read(arrEncodedBytes, 0, Convert.ToInt32(nBytes));

            byte[] arrPlain = Decrypt(arrEncodedBytes);
            stream.Close();
            return Encoding.ASCII.GetString(arrPlain, 0, arrPlain.Length);
        }//ENDFUNC ReadEncrypted


        //DECRYPT AND SAVE, TO PREVENT DECRYPTING MORE THAN REQUIRED
        public void SaveDecrypted(string filepath)
        {
            string body = ReadEncrypted(filepath);
            int j = filepath.LastIndexOfAny(new char[] { '\\', '/' });
            string extension = filepath.Substring(j);
            int i = extension.IndexOf(".");
            extension = extension.Substring(i, Math.Min(4, extension.Length - i)); //rawat kalo ada dotname yg kepotong
            filepath = filepath.Substring(0, j + i) + ".decrypted" + extension;
            StreamWriter sw = new StreamWriter(filepath, false);
            sw.Write(body);
            sw.Close();
        }//endfunc SaveDecrypted



        //DECRYPT AND SAVE AND CHANGE TO HASHNAME, ADD SIGNATURE
        public void SaveEncryptedAndChangeToHashName(string filepath)
        {
            //rename to hashname
            string body = ReadEncrypted(filepath);
            int j = filepath.LastIndexOf("\\");
            string path = filepath.Substring(0, j);
            string ext = Path.GetExtension(filepath);
            string file = SafeVB6.Left(filepath.Substring(j + 1),
                    filepath.Length - j - 1 - ext.Length);
            string extension = filepath.Substring(j);
            int i = extension.IndexOf(".");
            extension = extension.Substring(0, Math.Min(i + 4, extension.Length)); //rawat kalo ada dotname yg kepotong
            //unslash filepath
            string unslashed = blockParser.hyperlinkLongFilename(filepath);
            if (unslashed.Length > 0)
                file = Path.GetFileNameWithoutExtension(unslashed);
            filepath = MatlabSource.fixFilenameXml(
                path + "\\" + md5HashNameGenerator(file) + ext);
            StreamWriter sw = new StreamWriter(filepath, false);
            sw.Write(body);
            sw.Close();
        }//endfunc SaveDecrypted and change filename


        //convert even older version to newer:
        public string ConvertDvj2Encrypted(string filepath)
        {
            string body = File.ReadAllText(filepath);
            string fixBody = body;

            // replace old keywords with new
            int jjj;
            fixBody = Regex.Replace(fixBody, @"(?<!')(?<!\w)GET(?!\w)|(?<!')(?<!\w)get(?!\w)", "GetInfo");
            for (jjj = 0; jjj <= 134; jjj++)
                //replace arrays in reverse order, to avoid keywords such as SIN is replaced by WSIN if replaced in natural order
                fixBody = Regex.Replace(fixBody, @"(?<!')(?<![a-zA-Z])" + Regex.Escape(arrDvjKeywordsOld[134 - jjj]) + @"(?![a-zA-Z])", arrDvjKeywordsNew[134 - jjj]);
            fixBody = Regex.Replace(fixBody, @"(?<!')(?<![a-zA-Z])" + "Prn" + @"(?![a-zA-Z])", "Print");
            
            //change prn into print,
            //change filemode to ascii
            fixBody = fixBody.Replace("write_mod = bin;", "save.nAscii = true;");
            fixBody = fixBody.Replace("Write_mod = bin;", "save.nAscii = true;");
            fixBody = fixBody.Replace("write_mod = binary", "save.nAscii = true;");
            fixBody = fixBody.Replace("Write_mod = binary", "save.nAscii = true;");
            fixBody = fixBody.Replace("write_mod = bin", "save.nAscii = true;");
            fixBody = fixBody.Replace("Write_mod = bin", "save.nAscii = true;");
            fixBody = fixBody.Replace("write_mod = ascii;", "save.nAscii = true;");
            fixBody = fixBody.Replace("Write_mod = ascii;", "save.nAscii = true;");
            fixBody = fixBody.Replace("write_mod = ascii", "save.nAscii = true;");
            fixBody = fixBody.Replace("Write_mod = ascii", "save.nAscii = true;");

            //save file
            if (body.Length > 0)
            {
                int i = filepath.LastIndexOf("\\");
                string path = filepath.Substring(0, i);
                string unslashed = blockParser.hyperlinkLongFilename(filepath);
                string file = Path.GetFileNameWithoutExtension(unslashed);

                //buat dictionary Translation
                {   //backup dulu filesebelumnya yg kebaca
                    string filepath_dictionary = path + @"\"+ file + CSingleton.EXT.dictionary;
                    if ((File.Exists(filepath_dictionary) == true) && (body.IndexOf(DefineReadonly.WaveKeyword.WaveLen) != 0))
                    {
                        string contentDictionary = File.ReadAllText(filepath_dictionary);
                        foreach (string item in arrNotTranslatedNames)
                        {
                            if (body.IndexOf("$" + item) > -1) //berarti ada
                            {
                                contentDictionary = contentDictionary.Replace("$" + item + "$" + @"
", "");
                                contentDictionary = contentDictionary.Replace("$" + item + "$" + @"
", "");
                            }//end if ada berarti
                        }//end foreach
                        filepath_dictionary = tv.path.backup_path + @"\" + Path.GetFileName(filepath_dictionary);
                        File.WriteAllText(filepath_dictionary, contentDictionary);
                    }//end if dictionary already existed
                }
                //replace travistrax4 function with travistrax6 equations
                fixBody = fixBody.Replace(@"
travistrax4", @"
travistrax6");





                //save ending dictionary
                if ((body.IndexOf(DefineReadonly.WaveKeyword.WaveLen) != 0) && (fixBody.IndexOf("variable") >= 0))
                {
                    string filepath_dictionary = filepath.Substring(0, filepath.LastIndexOf(".")) + CSingleton.EXT.dictionary;
                    string fixBody_limited = fixBody.Length > 60 ? fixBody.Substring(60, fixBody.Length - 60) : "";
                    if (File.Exists(filepath_dictionary) == false) File.WriteAllText(filepath_dictionary, "");
                    string contentDictionary = File.ReadAllText(filepath_dictionary);
                    Regex r = new Regex(@"variableArray\[\d+\]");
                    foreach (Match m in r.Matches(fixBody_limited))
                    {
                        if ((contentDictionary.IndexOf(m.Value) >= 0) || (arrNotTranslatedNames.Contains(m.Value))) continue;
                        if (m.Value != null)
                            contentDictionary += m.Value + "$" + m.Value + "$" + @"
";
                    }//endofr
                    if (fixBody.IndexOf("translation(") >= 0) // exit if translation already existed
                        return fixBody;
                    Regex r2 = new Regex(@"[(\].\*\/\+]variable[\d]+[)\[-]");
                    foreach (Match m in r2.Matches(fixBody_limited))
                    {
                        if (contentDictionary.IndexOf(m.Value) < 0)
                        {
                            if ((m.Value != null) && (arrNotTranslatedNames.Contains(m.Value) == false))
                            {
                                contentDictionary += m.Value + "$" + m.Value.Substring(1, m.Value.Length - 2) + "$" + @"
";
                            }//endif is not null
                        }//end if exist
                    }//endofr
                    //save whole dictionary
                    File.WriteAllText(filepath_dictionary, contentDictionary);
                }//end if dictionary save
            }//endif file>0

            //dipisah savenya, ini saja yg terencrypted
            SaveCfk(fixBody, filepath);
            SaveEncryptedAndChangeToHashName(filepath);
            return fixBody;
        }//endfunc convert DVJ




        //compress keywords
        public void SaveDvjCompactKeywords(string filepath)
        {            
            string body = File.ReadAllText(filepath);
            body = body.Replace("\n", " ");
            body = body.Replace(@"
", " ");
            body = Regex.Replace(body, @"[^ ;&*()-=+/%^  a-zA-Z0-9]", ""); //ganti apapun menjadi space, sehingga tdk mengganggu
            string keyword;

            //replace keyword
            //exception khusus for singlechar
            string[] arrDvjSingleKeyword = new string[18];
            arrDvjSingleKeyword[0] = "N0";
            arrDvjSingleKeyword[1] = "o2";
            arrDvjSingleKeyword[2] = "o3";
            arrDvjSingleKeyword[3] = "o4";
            arrDvjSingleKeyword[4] = "o5";
            arrDvjSingleKeyword[5] = "o6";
            arrDvjSingleKeyword[6] = "o7";
            arrDvjSingleKeyword[7] = "o8";
            arrDvjSingleKeyword[8] = "o9";
            arrDvjSingleKeyword[9] = "p0";
            arrDvjSingleKeyword[10] = "q1";
            arrDvjSingleKeyword[11] = "q2";
            arrDvjSingleKeyword[12] = "q3";
            arrDvjSingleKeyword[13] = "q4";
            arrDvjSingleKeyword[14] = "q5";
            arrDvjSingleKeyword[15] = "q6";
            arrDvjSingleKeyword[16] = "q7";
            arrDvjSingleKeyword[17] = "q8";
            for (int i = 0; i < 18; i++)
            {
                keyword = arrDvjSingleKeyword[i];
                body = body.Replace(@"" + keyword + @" ", @" " + keyword);
                body = body.Replace(@"" + keyword + @"=", @"=" + keyword);
                body = body.Replace(@"" + keyword + @"+", @"+" + keyword);
                body = body.Replace(@"" + keyword + @"/", @"/" + keyword);
                body = body.Replace(@"" + keyword + @"*", @"*" + keyword);
                body = body.Replace(@"" + keyword + @"^", @"^" + keyword);
                body = body.Replace(@"" + keyword + @";", @";" + keyword);
                body = body.Replace(@"" + keyword + @"(", @"(" + keyword);
                body = body.Replace(@"" + keyword + @")", @")" + keyword);
                body = body.Replace(@"" + keyword + @"-", @"-" + keyword);
                body = body.Replace(@"" + keyword + @"%", @"%" + keyword);
                body = body.Replace(@"" + keyword + @"&", @"&" + keyword);
            }//end for

            for (int i = 0; i < 135; i++)
            {
                keyword = " " + arrDvjKeywordsOld[i];
                body = body.Replace(keyword, arrDvjKeywordsNew[i]);
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i]);
                keyword = @";" + arrDvjKeywordsOld[i];
                body = body.Replace(keyword, ";" + arrDvjKeywordsNew[i]);
                body = body.Replace(keyword.ToUpper(), ";" + arrDvjKeywordsNew[i]);
                keyword = @"=" + arrDvjKeywordsOld[i];
                body = body.Replace(keyword, "=" + arrDvjKeywordsNew[i]);
                body = body.Replace(keyword.ToUpper(), "=" + arrDvjKeywordsNew[i]);
                keyword = @"+" + arrDvjKeywordsOld[i];
                body = body.Replace(keyword, "+" + arrDvjKeywordsNew[i]);
                body = body.Replace(keyword.ToUpper(), "+" + arrDvjKeywordsNew[i]);
                keyword = @"-" + arrDvjKeywordsOld[i];
                body = body.Replace(keyword, "-" + arrDvjKeywordsNew[i]);
                body = body.Replace(keyword.ToUpper(), "-" + arrDvjKeywordsNew[i]);
                keyword = @"(" + arrDvjKeywordsOld[i];
                body = body.Replace(keyword, "(" + arrDvjKeywordsNew[i]);
                body = body.Replace(keyword.ToUpper(), "(" + arrDvjKeywordsNew[i]);
                keyword = @")" + arrDvjKeywordsOld[i];
                body = body.Replace(keyword, ")" + arrDvjKeywordsNew[i]);
                body = body.Replace(keyword.ToUpper(), ")" + arrDvjKeywordsNew[i]);
                keyword = @"+" + arrDvjKeywordsOld[i];
                body = body.Replace(keyword, "+" + arrDvjKeywordsNew[i]);
                body = body.Replace(keyword.ToUpper(), "+" + arrDvjKeywordsNew[i]);
                keyword = @"/" + arrDvjKeywordsOld[i];
                body = body.Replace(keyword, "/" + arrDvjKeywordsNew[i]);
                body = body.Replace(keyword.ToUpper(), "/" + arrDvjKeywordsNew[i]);
                keyword = @"*" + arrDvjKeywordsOld[i];
                body = body.Replace(keyword, "*" + arrDvjKeywordsNew[i]);
                body = body.Replace(keyword.ToUpper(), "*" + arrDvjKeywordsNew[i]);
                keyword = @"%" + arrDvjKeywordsOld[i];
                body = body.Replace(keyword, "%" + arrDvjKeywordsNew[i]);
                body = body.Replace(keyword.ToUpper(), "%" + arrDvjKeywordsNew[i]);
                keyword = @"&" + arrDvjKeywordsOld[i];
                body = body.Replace(keyword, "&" + arrDvjKeywordsNew[i]);
                body = body.Replace(keyword.ToUpper(), "&" + arrDvjKeywordsNew[i]);
                keyword = @"" + arrDvjKeywordsOld[i] + "=";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + "=");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + "=");
                keyword = @"" + arrDvjKeywordsOld[i] + ";";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + ";");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + ";");
                keyword = @"" + arrDvjKeywordsOld[i] + ")";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + ")");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + ")");
                keyword = @"" + arrDvjKeywordsOld[i] + "-";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + "-");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + "-");
                keyword = @"" + arrDvjKeywordsOld[i] + "%";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + "%");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + "%");
                keyword = @"" + arrDvjKeywordsOld[i] + "&";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + "&");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + "&");
                keyword = @"" + arrDvjKeywordsOld[i] + "+";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + "+");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + "+");
                keyword = @"" + arrDvjKeywordsOld[i] + "/";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + "/");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + "/");
                keyword = @"" + arrDvjKeywordsOld[i] + "*";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + "*");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + "*");
                
                keyword = @"" + arrDvjKeywordsOld[i] + ",e";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + ",e");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + ",e");
                keyword = @"" + arrDvjKeywordsOld[i] + ",E";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + ",E");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + ",E");
                keyword = @"" + arrDvjKeywordsOld[i] + "e-";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + "e-");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + "e-");
                keyword = @"" + arrDvjKeywordsOld[i] + "e+";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + "e+");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + "e+");
                keyword = @"" + arrDvjKeywordsOld[i] + "E-";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + "E-");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + "E-");
                keyword = @"" + arrDvjKeywordsOld[i] + "E+";
                body = body.Replace(keyword, arrDvjKeywordsNew[i] + "E+");
                body = body.Replace(keyword.ToUpper(), arrDvjKeywordsNew[i] + "E+");
            }//end for
            //replace SWITCH-CON-INT, SWITCH-CON-DEC, SWITCH-MAP, ELSE-MAP, ETC
            for (int i = 0; i < TextServicez.arrDvjKeyWordsLongList.Length - 1; i++)
                body = body.Replace(TextServicez.arrDvjKeyWordsLongList[i] + " ", "~" + (i + 1) + " ");
            //save file            
            MyVb6Utils.WriteFileW(EVB.Files(filepath).Name.Replace(".dvj", ".cs"), body, true); //save ansi true
        }//end of function SaveDvjCompactKeywords


        #endregion
        #region -SEPTIEMBRE: hash-encoding-file
        //-----SEPTIEMBRE: md5-hash-string----
        private bool VerifyHashNameSignature(string filename, string body)
        {
            bool bisFileOpen = false; //buka atau tidak, true if opended
            if (filename.IndexOf(md5HashNameGenerator(filename + "A")) == 0)
                bisFileOpen = true;
            if (filename.IndexOf(md5HashNameGenerator(body)) == 0)
                bisFileOpen = true;

            return bisFileOpen;
        }//----E. : md5-hash-string----

        //-----OCTIEMBRE: md5-hash-name-generator----
        private string md5HashNameGenerator(string str)
        {
            string x2; //terhitung 16 bytes
            System.Security.Cryptography.MD5 MD5 = System.Security.Cryptography.MD5.Create();
            ASCIIEncoding encoder = new ASCIIEncoding();
            byte[] combined = encoder.GetBytes(str);
            MD5.ComputeHash(combined);
            x2 = BitConverter.ToString(MD5.Hash);

            return x2;
        }//----E. : md5-hash-string----

        //----------------------------------------------
        //add 2 digit signature at the end of string
        public string StringPlusCutSignature(string str, int cutNumber)
        {
            string x2; //terhitung 16 bytes
            System.Security.Cryptography.MD5 MD5 = System.Security.Cryptography.MD5.Create();
            ASCIIEncoding encoder = new ASCIIEncoding();
            byte[] combined = encoder.GetBytes(str);
            MD5.ComputeHash(combined);
            x2 = BitConverter.ToString(MD5.Hash);
            x2 = x2.Substring(0, cutNumber);
            return str + x2;
        }//endsub

        //verify signature
        public bool VerifyStringPlusCutSignature(string str, int cutNumber)
        {
            return StringPlusCutSignature(SafeVB6.Left(str, str.Length - cutNumber), cutNumber) == str;
        }//endsub

        #endregion
        #endregion

        //-------------OTHER--Function-------
        #region dvj key words////
        static string[] arrDvjKeywordsOld = new string[135];
        static string[] arrDvjKeywordsNew = new string[135];

        static CryptoService()
        {
            arrDvjKeywordsOld[0] = "=sin(";
            arrDvjKeywordsOld[1] = "=cos";
            arrDvjKeywordsOld[2] = "=atan";
            arrDvjKeywordsOld[3] = "Nn=";
            arrDvjKeywordsOld[4] = "viscosity";
            arrDvjKeywordsOld[5] = "xn=";
            arrDvjKeywordsOld[6] = "It is stable.";
            arrDvjKeywordsOld[7] = "Time step is too low:";
            arrDvjKeywordsOld[8] = "Time step is too large:";
            arrDvjKeywordsOld[9] = "It is not stable.";
            arrDvjKeywordsOld[10] = "IF";
            arrDvjKeywordsOld[11] = ";EN";
            arrDvjKeywordsOld[12] = "WHILE";
            arrDvjKeywordsOld[13] = "WDO";
            arrDvjKeywordsOld[14] = "END";
            arrDvjKeywordsOld[15] = "LBG";
            arrDvjKeywordsOld[16] = "getinfo";
            arrDvjKeywordsOld[17] = "window";
            arrDvjKeywordsOld[18] = "%var";
            arrDvjKeywordsOld[19] = "LBREAK";
            arrDvjKeywordsOld[20] = "%add";
            arrDvjKeywordsOld[21] = "%wiener0";
            arrDvjKeywordsOld[22] = "%wiener";
            arrDvjKeywordsOld[23] = "%dt";
            arrDvjKeywordsOld[24] = "%tstep";
            arrDvjKeywordsOld[25] = "%tlimit";
            arrDvjKeywordsOld[26] = "%ROW";
            arrDvjKeywordsOld[27] = "%COL";
            arrDvjKeywordsOld[28] = ".exe$";
            arrDvjKeywordsOld[29] = ".TAI";
            arrDvjKeywordsOld[30] = ".tai";
            arrDvjKeywordsOld[31] = ".cell";
            arrDvjKeywordsOld[32] = ".shl";
            arrDvjKeywordsOld[33] = ".var";
            arrDvjKeywordsOld[34] = ".db";
            arrDvjKeywordsOld[35] = ".dat";
            arrDvjKeywordsOld[36] = ".DAT";
            arrDvjKeywordsOld[37] = ".raw";
            arrDvjKeywordsOld[38] = ".res";
            arrDvjKeywordsOld[39] = ".chk";
            arrDvjKeywordsOld[40] = ".CHK";
            arrDvjKeywordsOld[41] = ".pla";
            arrDvjKeywordsOld[42] = ".tim";
            arrDvjKeywordsOld[43] = ".TIM";
            arrDvjKeywordsOld[44] = ".item";
            arrDvjKeywordsOld[45] = ".qlist";
            arrDvjKeywordsOld[46] = ".spqh";
            arrDvjKeywordsOld[47] = ".spq";
            arrDvjKeywordsOld[48] = ".spl";
            arrDvjKeywordsOld[49] = ".sp$";
            arrDvjKeywordsOld[50] = ".edr";
            arrDvjKeywordsOld[51] = ".edl";
            arrDvjKeywordsOld[52] = ".lgh";
            arrDvjKeywordsOld[53] = ".rpt";
            arrDvjKeywordsOld[54] = ".rtf";
            arrDvjKeywordsOld[55] = ".prt";
            arrDvjKeywordsOld[56] = ".doc";
            arrDvjKeywordsOld[57] = ".xls";
            arrDvjKeywordsOld[58] = ".arf";
            arrDvjKeywordsOld[59] = ".tai.dll";
            arrDvjKeywordsOld[60] = ".bmp";
            arrDvjKeywordsOld[61] = ".gif";
            arrDvjKeywordsOld[62] = ".jpg";
            arrDvjKeywordsOld[63] = ".jpeg";
            arrDvjKeywordsOld[64] = ".png";
            arrDvjKeywordsOld[65] = ".tif";
            arrDvjKeywordsOld[66] = ".pcx";
            arrDvjKeywordsOld[67] = ".ico";
            arrDvjKeywordsOld[68] = ".url";
            arrDvjKeywordsOld[69] = ".htm";
            arrDvjKeywordsOld[70] = ".html";
            arrDvjKeywordsOld[71] = ".cur";
            arrDvjKeywordsOld[72] = ".wav";
            arrDvjKeywordsOld[73] = ".WAV";
            arrDvjKeywordsOld[74] = ".mp3";
            arrDvjKeywordsOld[75] = ".avi";
            arrDvjKeywordsOld[76] = ".vpow";
            arrDvjKeywordsOld[77] = ".pow";
            arrDvjKeywordsOld[78] = ".dac";
            arrDvjKeywordsOld[79] = ".ovl";
            arrDvjKeywordsOld[80] = ".crm";
            arrDvjKeywordsOld[81] = ".cin";
            arrDvjKeywordsOld[82] = ".dec";
            arrDvjKeywordsOld[83] = ".dll";
            arrDvjKeywordsOld[84] = ".ovr";
            arrDvjKeywordsOld[85] = ".inf";
            arrDvjKeywordsOld[86] = ".inp";
            arrDvjKeywordsOld[87] = ".qef";
            arrDvjKeywordsOld[88] = ".spc";
            arrDvjKeywordsOld[89] = ".mel";
            arrDvjKeywordsOld[90] = ".f06";
            arrDvjKeywordsOld[91] = ".pdat";
            arrDvjKeywordsOld[92] = ".bat";
            arrDvjKeywordsOld[93] = ".dmp";
            arrDvjKeywordsOld[94] = ".swf";
            arrDvjKeywordsOld[95] = ".xml";
            arrDvjKeywordsOld[96] = ".arz";
            arrDvjKeywordsOld[97] = ".zip";
            arrDvjKeywordsOld[98] = ".rar";
            arrDvjKeywordsOld[99] = ".7z";
            arrDvjKeywordsOld[100] = ".s";
            arrDvjKeywordsOld[101] = ".h";
            arrDvjKeywordsOld[102] = ".c";
            arrDvjKeywordsOld[103] = ".cpp";
            arrDvjKeywordsOld[104] = ".bpe";
            arrDvjKeywordsOld[105] = ".cs";
            arrDvjKeywordsOld[106] = ".for";
            arrDvjKeywordsOld[107] = ".f90";
            arrDvjKeywordsOld[108] = ".cfk"; arrDvjKeywordsOld[109] = ".m";
            arrDvjKeywordsOld[110] = ".dvj";
            arrDvjKeywordsOld[111] = ".vb";
            arrDvjKeywordsOld[112] = ".java";
            arrDvjKeywordsOld[113] = ".xsb";
            arrDvjKeywordsOld[114] = ".dml";
            arrDvjKeywordsOld[115] = ".dev";
            arrDvjKeywordsOld[116] = ".trax";
            arrDvjKeywordsOld[117] = ".htx";
            arrDvjKeywordsOld[118] = ".frc";
            arrDvjKeywordsOld[119] = ".lib";
            arrDvjKeywordsOld[120] = ".obj";
            arrDvjKeywordsOld[121] = ".log";
            arrDvjKeywordsOld[122] = ".mlmd";
            arrDvjKeywordsOld[123] = ".mlsd";
            arrDvjKeywordsOld[124] = ".cvf";
            arrDvjKeywordsOld[125] = ".#?";
            arrDvjKeywordsOld[126] = ".&?";
            arrDvjKeywordsOld[127] = ".r";
            arrDvjKeywordsOld[128] = ".R";
            arrDvjKeywordsOld[129] = ".py";
            arrDvjKeywordsOld[130] = ".m3";
            arrDvjKeywordsOld[131] = ".asp";
            arrDvjKeywordsOld[132] = ".cgi";
            arrDvjKeywordsOld[133] = ".sln";
            arrDvjKeywordsOld[134] = ".water";
            //keyword2 baru
            arrDvjKeywordsNew[0] = "=Sin(";
            arrDvjKeywordsNew[1] = "=Cos";
            arrDvjKeywordsNew[2] = "=Atan";
            arrDvjKeywordsNew[3] = "=n";
            arrDvjKeywordsNew[4] = "=molecular";
            arrDvjKeywordsNew[5] = "=x";
            arrDvjKeywordsNew[6] = "It_is_stable.";
            arrDvjKeywordsNew[7] = "Time_step_is_too_low:";
            arrDvjKeywordsNew[8] = "Time_step_is_too_large:";
            arrDvjKeywordsNew[9] = "It_is_not_stable.";
            arrDvjKeywordsNew[10] = "IfB=0;";
            arrDvjKeywordsNew[11] = ";IfA";
            arrDvjKeywordsNew[12] = "WhileB=0;";
            arrDvjKeywordsNew[13] = "DoB=0";
            arrDvjKeywordsNew[14] = "EndB=1";
            arrDvjKeywordsNew[15] = "Limit=";
            arrDvjKeywordsNew[16] = "GetInfo"; // harus GetInfo, krn warning:variable GET (bkn alias)
            arrDvjKeywordsNew[17] = "Graph";
            arrDvjKeywordsNew[18] = "varExist";
            arrDvjKeywordsNew[19] = "IfB=2;";
            arrDvjKeywordsNew[20] = "Add";
            arrDvjKeywordsNew[21] = "Wiener0";
            arrDvjKeywordsNew[22] = "Wiener";
            arrDvjKeywordsNew[23] = "Dt";
            arrDvjKeywordsNew[24] = "Steps";
            arrDvjKeywordsNew[25] = "Stepslimit";
            arrDvjKeywordsNew[26] = "varROW";
            arrDvjKeywordsNew[27] = "varCOL";
            arrDvjKeywordsNew[28] = ".each";
            arrDvjKeywordsNew[29] = ".each2";
            arrDvjKeywordsNew[30] = ".e";
            arrDvjKeywordsNew[31] = ".cell";
            arrDvjKeywordsNew[32] = ".shl";
            arrDvjKeywordsNew[33] = ".var";
            arrDvjKeywordsNew[34] = ".db";
            arrDvjKeywordsNew[35] = ".dat";
            arrDvjKeywordsNew[36] = ".tat";
            arrDvjKeywordsNew[37] = ".raw";
            arrDvjKeywordsNew[38] = ".res";
            arrDvjKeywordsNew[39] = ".world";
            arrDvjKeywordsNew[40] = ".earth";
            arrDvjKeywordsNew[41] = ".pla";
            arrDvjKeywordsNew[42] = ".modifytai";
            arrDvjKeywordsNew[43] = ".TIM";
            arrDvjKeywordsNew[44] = ".item";
            arrDvjKeywordsNew[45] = ".qlist";
            arrDvjKeywordsNew[46] = ".spqh";
            arrDvjKeywordsNew[47] = ".spq";
            arrDvjKeywordsNew[48] = ".spl";
            arrDvjKeywordsNew[49] = ".sp$";
            arrDvjKeywordsNew[50] = ".edr";
            arrDvjKeywordsNew[51] = ".edl";
            arrDvjKeywordsNew[52] = ".lgh";
            arrDvjKeywordsNew[53] = ".rpt";
            arrDvjKeywordsNew[54] = ".rtf";
            arrDvjKeywordsNew[55] = ".prt";
            arrDvjKeywordsNew[56] = ".doc";
            arrDvjKeywordsNew[57] = ".xls";
            arrDvjKeywordsNew[58] = ".inittent";
            arrDvjKeywordsNew[59] = ".dll1000";
            arrDvjKeywordsNew[60] = ".bmp";
            arrDvjKeywordsNew[61] = ".dvjgif";
            arrDvjKeywordsNew[62] = ".jpg";
            arrDvjKeywordsNew[63] = ".jpeg";
            arrDvjKeywordsNew[64] = ".png";
            arrDvjKeywordsNew[65] = ".tif";
            arrDvjKeywordsNew[66] = ".pcx";
            arrDvjKeywordsNew[67] = ".ico";
            arrDvjKeywordsNew[68] = ".url";
            arrDvjKeywordsNew[69] = ".htm";
            arrDvjKeywordsNew[70] = ".html";
            arrDvjKeywordsNew[71] = ".cur";
            arrDvjKeywordsNew[72] = ".wav";
            arrDvjKeywordsNew[73] = ".WAV";
            arrDvjKeywordsNew[74] = ".mp3";
            arrDvjKeywordsNew[75] = ".avi";
            arrDvjKeywordsNew[76] = ".vpow";
            arrDvjKeywordsNew[77] = ".pow";
            arrDvjKeywordsNew[78] = ".dac";
            arrDvjKeywordsNew[79] = ".ovl";
            arrDvjKeywordsNew[80] = ".crm";
            arrDvjKeywordsNew[81] = ".cin";
            arrDvjKeywordsNew[82] = ".dee";
            arrDvjKeywordsNew[83] = ".dll";
            arrDvjKeywordsNew[84] = ".ee1";
            arrDvjKeywordsNew[85] = ".conf";
            arrDvjKeywordsNew[86] = ".in";
            arrDvjKeywordsNew[87] = ".qef";
            arrDvjKeywordsNew[88] = ".spc";
            arrDvjKeywordsNew[89] = ".mela";
            arrDvjKeywordsNew[90] = ".f06";
            arrDvjKeywordsNew[91] = ".pdat";
            arrDvjKeywordsNew[92] = ".bat";
            arrDvjKeywordsNew[93] = ".mem";
            arrDvjKeywordsNew[94] = ".swf";
            arrDvjKeywordsNew[95] = ".html3";
            arrDvjKeywordsNew[96] = ".arz";
            arrDvjKeywordsNew[97] = ".zip";
            arrDvjKeywordsNew[98] = ".rar";
            arrDvjKeywordsNew[99] = ".7z";
            arrDvjKeywordsNew[100] = ".asm";
            arrDvjKeywordsNew[101] = ".hasm";
            arrDvjKeywordsNew[102] = ".ccs";
            arrDvjKeywordsNew[103] = ".cpps";
            arrDvjKeywordsNew[104] = ".bpes";
            arrDvjKeywordsNew[105] = ".h";
            arrDvjKeywordsNew[106] = ".forc";
            arrDvjKeywordsNew[107] = ".f91";
            arrDvjKeywordsNew[108] = ".cf91";
            arrDvjKeywordsNew[109] = ".h3";
            arrDvjKeywordsNew[110] = ".dll1015";
            arrDvjKeywordsNew[111] = ".vbs";
            arrDvjKeywordsNew[112] = ".javac";
            arrDvjKeywordsNew[113] = ".xsbc";
            arrDvjKeywordsNew[114] = ".dmtz";
            arrDvjKeywordsNew[115] = ".devarz";
            arrDvjKeywordsNew[116] = ".traxerz";
            arrDvjKeywordsNew[117] = ".htx";
            arrDvjKeywordsNew[118] = ".frccz";
            arrDvjKeywordsNew[119] = ".tmp";
            arrDvjKeywordsNew[120] = ".objz";
            arrDvjKeywordsNew[121] = ".lz";
            arrDvjKeywordsNew[122] = ".mlmdz";
            arrDvjKeywordsNew[123] = ".mlsdz";
            arrDvjKeywordsNew[124] = ".cvf";
            arrDvjKeywordsNew[125] = ".mprt";
            arrDvjKeywordsNew[126] = ".sprt";
            arrDvjKeywordsNew[127] = ".r91";
            arrDvjKeywordsNew[128] = ".R91";
            arrDvjKeywordsNew[129] = ".pye";
            arrDvjKeywordsNew[130] = ".m3z";
            arrDvjKeywordsNew[131] = ".aspz";
            arrDvjKeywordsNew[132] = ".cgiz";
            arrDvjKeywordsNew[133] = ".slnz";
            arrDvjKeywordsNew[134] = ".waterz";
        }
        #endregion
        #endregion
    }
}
