using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using System.Security.Principal;
using System.Management;
// CONTENUT0 DEL FILE RIGUARDANTE LA SOSTITUZIONE DEL CONTRATTO;
// FUNZIONE PER LA SPOOLAZIONE SU PRINTER;
// FUNZIONI PER LA ESTRAZIONE ED ASSOCIAZIONE MONOLINGUA DEDICATE AI CODICI OPERA;
// FUNZIONI DI APPOGGIO;




namespace Melsatra
{
    /// <summary>
    /// Static helpers that read the ini and ZPL template files, fill the template's "$..;"
    /// placeholders and send the label to the printer. All state is static and shared by every
    /// caller in the process.
    /// </summary>
    public class ZetaIni
    {

        static string[] separatori;
        private static string commonIniPath;


        /// <summary>
        /// Every slot of substitutionKeys is filled here. The substitution methods return early
        /// (RetrieveNumeroVariabiliZpl returns -2) when any slot is null, so adding a key means
        /// enlarging the array and filling the new slot.
        /// </summary>
        static ZetaIni()
        {
            // SEPARATORS SET-UP
            separatori = new string[3];

            // COMMENTS OR ENDING OF SECTION
            separatori[0] = ";"; // same as ';'

            // START OF NEW SECTION or end of section.
            separatori[1] = "[";  // same as '['
                                  // END OF SECTION
            separatori[2] = "]";  // same as ']'

            /// KEYS FOR SUBSTITUTION WORD SET-UP
            substitutionKeys = new string[20];

            // $PN; is the anchor. Every substitution method leaves the text unchanged, or returns
            // -1, when it is absent.
            substitutionPnKey = "$PN;";  // part number
            substitutionKeys[0] = "$DE;"; // Description
            substitutionKeys[1] = "$BC;"; // Barcode
            substitutionKeys[2] = "$DA;"; // Date
            substitutionKeys[3] = "$KA;"; // Week-Day
            substitutionKeys[4] = "$KW;"; // Week-Number of the year
            substitutionKeys[5] = "$SN;"; // Serial Number
            substitutionKeys[6] = "$QA;"; // Printing quantity per label
            substitutionKeys[7] = "$QT;"; // Printing quantity per package
            substitutionKeys[8] = "$PC;"; // Printing quantity per package
            substitutionKeys[9] = "$BB;"; // Product "Bill-of-Material package" Code
            substitutionKeys[10] = "$BE;"; // Product "BOM" Decription
            substitutionKeys[11] = "$MN;"; // Var 1
            substitutionKeys[12] = "$MT;"; // Var 2
            substitutionKeys[13] = "$ML;"; // Var 3
            substitutionKeys[14] = "$MG;"; // Var 4
            substitutionKeys[15] = "$MD;"; // Var 5a  

            // "$MD;" keeps its trailing ';' so replacing it cannot also hit "$MDW;", "$MDH;" or
            // "$MDE;". Dropping the ';' from any of these keys would let one replacement eat the
            // others.
            substitutionKeys[16] = "$MDW;"; // Var 5b  
            substitutionKeys[17] = "$MDH;"; // Var 5c  
            substitutionKeys[18] = "$MDE;"; // Var 5d

            // Special tag for reading from database
            substitutionKeys[19] = "$DBQ;"; // Leggo QA,QT e MQ rispettivamente da: facvar1 (Quantità A), facvar5 (Quantità T), facvar3 (Quantità PC)

            // This is the whitespace skipped between a key and the point where generated lines are
            // inserted.
            trimmableChars = new char[4];
            trimmableChars[0] = '\r';
            trimmableChars[1] = '\n';
            trimmableChars[2] = '\t';
            trimmableChars[3] = ' ';

            switchesSeparators = new char[2];
            switchesSeparators[0] = ',';
            switchesSeparators[1] = ' ';
        }



        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region  FUNZIONI NECESSARIE PER LEGGERE DA FILE
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RetrieveFileTesto(string path)
        {
            // Without a byte order mark the file is decoded with the system ANSI code page
            // (Encoding.Default), not UTF-8. A missing file throws from the StreamReader
            // constructor.
            StreamReader reader_file = null;
            string result_file = null;
            //apro file in lettura
            reader_file = new StreamReader(path, Encoding.Default);
            result_file = reader_file.ReadToEnd();
            //chiudo file
            reader_file.Close();

            if (result_file == null)
                throw (new Exception("Impossibile aprire il file " + path));

            return result_file;
        }




        #endregion


        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region FUNZIONI CHE SERVONO PER LA ESTRAZIONE ED ASSOCIAZIONE MONOLINGUA DEDICATE AI CODICI PROVENIENTI DA OPERA

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> RetrieveDictionaryFromIni(string iniPath)
        {
            string allIniText = RetrieveFileTesto(iniPath);

            // Keys are case-sensitive. A key repeated in the file makes Dictionary.Add throw
            // ArgumentException.
            Dictionary<string, string> dict = new Dictionary<string, string>();

            // Lines are split on '\n' only, so with CRLF files each value keeps its trailing '\r'.
            // Keys and values are not trimmed, so spaces around '=' stay part of them.
            string[] arr = allIniText.Split('\n');
            foreach (string row in arr)
            {
                string[] arrKeyValue = row.Split('=');
                // Lines without exactly one '=' are skipped. Section headers, most comments, and
                // values that themselves contain '=' never reach the dictionary.
                if (arrKeyValue.Length != 2)
                    continue;
                // KEY and VALUE found
                dict.Add(arrKeyValue[0], arrKeyValue[1]);
            }
            return dict;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RetrieveAssociatedZpl(string codice,
                                                     string codiceProd,
                                                     string[] arrFolder,
                                                     string associationFilepath)
        {
            Dictionary<string, string> dict = RetrieveDictionaryFromIni(associationFilepath);
            if (dict == null)
                return null;

            // A null or unknown contract code gives null instead of throwing.
            if (codice == null || !dict.ContainsKey(codice))
                return null;

            // The value is a comma list of candidate template codes, tried in order. Each is
            // trimmed, which also removes the '\r' kept by the ini reader.
            string[] arr = dict[codice].Split(',');
            foreach (string codice_tmp in arr)
            {
                string filePath = RicercaFilepathZpl(codice_tmp.Trim(), arrFolder);
                if (filePath != null)
                    return filePath;
            }

            return null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RetrieveAssociatedZplUnique(string codiceProd,
                                                           string[] arrFolder,
                                                           string associationFilepath)
        {
            // This is keyed by the product code. A null codiceProd makes ContainsKey throw
            // ArgumentNullException.
            Dictionary<string, string> dict = RetrieveDictionaryFromIni(associationFilepath);
            if (dict == null)
                return null;

            if (!dict.ContainsKey(codiceProd))
                return null;

            string[] arr = dict[codiceProd].Split(',');
            foreach (string codice_tmp in arr)
            {
                string filePath = RicercaFilepathZpl(codice_tmp.Trim(), arrFolder);
                if (filePath != null)
                    return filePath;
            }

            return null;
        }

        // Restituisce il percorso del primo file zpl il cui nome corrisponde al codice, altrimenti null
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RicercaFilepathZpl(string codice, string[] arrFolderZpl)
        {
            // Only the search code is uppercased and trimmed; file names are compared as they are.
            // The code part of a template name must therefore be uppercase to match. A null codice
            // throws here.
            string stringaDaCercare = codice.ToUpper().Trim();

            // Folders are tried in array order and the first hit is returned. A missing folder
            // makes Directory.GetFiles throw DirectoryNotFoundException, and the order of files
            // within one folder is not guaranteed.
            foreach (string folderPath in arrFolderZpl)
            {
                // Only names containing '_' are candidates. The part before the first '_' is the
                // code that gets compared. The folder is made absolute, as Mono maps the '\' of a
                // relative path only there.
                string[] arrFile = Directory.GetFiles(Path.GetFullPath(folderPath), "*_*.zpl");
                // Cerco in questa cartella

                foreach (string filePath in arrFile)
                {
                    // Elimino ogni traccia di estensione
                    string fileNameNoExt = Path.GetFileNameWithoutExtension(filePath).Trim();

                    // PARTE DA SINISTRA IN CERCA DELLA PRIMA MAIUSCOLA
                    for (int i = 0; i < fileNameNoExt.Length; i++)
                    {
                        // A name with no uppercase letter never matches.
                        if (Char.IsUpper(fileNameNoExt[i]))
                        {
                            // FANTASTICO, HO TROVATO LA PRIMA PARTE ASSOLUTAMENTE FIXED!
                            string fileNameFixed = fileNameNoExt.Substring(0, i + 1).Trim();

                            // HO TROVATO ALCUNE MAIUSCOLE PRIMA DEL TRATTINO, QUINDI RICERCO LA PARTE CHE VIENE PRIMA DEL TRATTINO
                            int j = fileNameNoExt.IndexOf('_');
                            // A name starting with '_' falls back to the text up to and including
                            // its first uppercase letter.
                            if (j > 0)
                            {
                                fileNameFixed = fileNameNoExt.Substring(0, j);
                            }


                            // Intraprendo un ciclo nel quale cerco di eliminare tutte le ultime parti del fileName, nel caso fosse molto lungo
                            for (int k = fileNameFixed.Length; k > 0; k--)
                            {
                                string subString = fileNameFixed.Substring(0, k);
                                // Cerco il primo carattere che non coincide
                                int m;
                                int minLength = (subString.Length) <= (stringaDaCercare.Length) ? subString.Length : stringaDaCercare.Length;
                                for (m = 0; m < minLength; m++)
                                {
                                    if (subString[m] != stringaDaCercare[m])
                                        break;
                                }

                                // QUI ho raggiunto il primo che non coincide
                                int difference = stringaDaCercare.Length - m;

                                // DIO CANE HO FINALMENTE TROVATO LA CORRISPONDENZA ESATTA!
                                if ((subString == stringaDaCercare) || ((difference==0) && (k>0)))
                                {
                                    // Reached when the fixed part starts with the search code.
                                    // "ABC123_x.zpl" matches "ABC" and "ABC123" but not "ABC1234"
                                    // or "BC". An empty search code matches the first candidate
                                    // file that has an uppercase letter.
                                    return filePath;
                                }

                            }
                        }
                    }                    
                }                
            }
            return null;
        }




        #endregion



        #region FUNZIONI NECESSARIE PER SOSTITUIRE PARTI FISSE DA DB
        public static string[] substitutionKeys;
        public static char[] trimmableChars;
        public static char[] switchesSeparators;
        public static string substitutionPnKey;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int RetrieveNumeroVariabiliZpl(string zplSource, string[] arrKeys)
        {
            // A negative result is an error code, not a count: -1 means no $PN;, -2 means an empty
            // key slot.
            int pnTrovato = zplSource.IndexOf(substitutionPnKey);
            // Devo accertarmi che pnTrovato sia trovato obbligatoriamente, DEVE essere
            if (pnTrovato < 0)
                return -1;

            for (int j = 0; j < ZetaIni.substitutionKeys.Length; j++)
                if (ZetaIni.substitutionKeys[j] == null)
                    return -2; // Errore: Mancano chiavi di sostituzione sulla memoria

            string str = zplSource;

            int n = 0;

            for (int j = 0; j < ZetaIni.substitutionKeys.Length; j++)
                if ((str = str.Replace(ZetaIni.substitutionKeys[j], "")) != zplSource)
                    n++; 

            return n; 
        }



        /// <summary>
        /// Prepares a template ahead of the per-label pass: part number, description, the switch
        /// list before $MN;, and the discovery keys. arrValues needs at least 12 entries ([0], [3]
        /// to [7] and [11] are read).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SostituzioneTemplateZpl(string source,
                                               string partNumber, 
                                               string[] arrValues /* [0]->"$MN" ... [4]->"$MD" */)
        {
            // Sostituzione semplice semplice dell'etichetta
            int pnTrovato = source.IndexOf(substitutionPnKey);
            // Devo accertarmi che pnTrovato sia trovato obbligatoriamente, DEVE essere
            if (pnTrovato < 0)
                return source;

            for (int j = 0; j < ZetaIni.substitutionKeys.Length; j++)
                if (ZetaIni.substitutionKeys[j] == null)
                    return source; // Errore: Mancano chiavi di sostituzione sulla memoria

            string str = source;
            

            // SOSTITUZIONE PART NUMBER $PN;
            // ELIMINO STRINGHE DI OFFSET PRIMA DEL PART-NUMBER
            int j1 = str.IndexOf(substitutionPnKey);
            // When $PN; is not the first text, only the tail from $PN; onward is rewritten and
            // then put back in place of the original tail. Example: "^XA$PN;..." has tail
            // "$PN;...", whose key becomes partNumber.
            string strLastPartSubstituted = (j1 > 0) ? str.Remove(0, j1)
                                                  : str;
            string newStrLastPartSubstituted = strLastPartSubstituted.Replace(substitutionPnKey, partNumber);
            str = str.Replace(strLastPartSubstituted, newStrLastPartSubstituted);

            // SOSTITUZIONE COMPOSIZIONE BARCODE
            string newStrLastBarcode = newStrLastPartSubstituted + substitutionKeys[5];
            str = str.Replace(strLastPartSubstituted, newStrLastBarcode);

            // SOSTITUZIONE DESCRIZIONE  $DE     
            int j0 = str.IndexOf(substitutionKeys[0]);
            if (j0 > 0)
            {
                str = str.Replace(substitutionKeys[0], " " + arrValues[11]);
            }

            // SOSTITUZIONE SWITCHES
            // PULISCO PRIMA ELIMINANDO I PRIMI SEPARATORI COMPATIBILI PER CAMPO (Area, Euro Area, APAC, LATAM, ME/Africa, ecc..ecc..)
            int j2 = str.IndexOf(substitutionKeys[11]);
            if (j2 >= 0)
            {
                string str1 = arrValues[0];
                int j3 = str.IndexOf(str1);
                // The old switch area is cut only when the switch text in arrValues[0] already
                // occurs after position 0.
                if (j3 > 0)
                {
                    // ELIMINO STRINGHE DI OFFSET PRIMA DEL SUBSTITUTE KEY
                    int apri = str.Substring(j2).IndexOf("^A");  // Sostituzione01 e Sostituzione02
                    int r = str.Substring(j2).IndexOf("^LR");     // Sostituzione E-ZET e Opera-Compal
                    int p = str.Substring(j2).IndexOf("^FO");     // Sostituzione rettangli FD
                    List<int> arr = new List<int>();
                    if (apri >= 0) arr.Add(apri);
                    if (r >= 0) arr.Add(r);
                    if (p >= 0) arr.Add(p);
                    /////

                    if (arr.Count > 0)
                    {
                        // Sorting picks the nearest of "^A", "^LR" and "^FO" after $MN;. s is that
                        // command's absolute position in str.
                        arr.Sort();
                        int s = j2 + arr[0];
                        string sss = str.Substring(s).TrimStart(trimmableChars).TrimStart(switchesSeparators[0]);
                        int f = str.Length - sss.Length;
                        string strNewTmp = str.Remove(s, f).TrimStart(trimmableChars).TrimStart(switchesSeparators[0]);
                        if (strNewTmp.Length < arrValues[0].Length)
                            strNewTmp = str.Remove(s, f);
                        str = strNewTmp;
                    }
                }
            }
            // INSERISCO LE NUOVE SWITCHES IN TESTA
            str = str.Replace(substitutionKeys[11], arrValues[0] + separatori[2] + substitutionKeys[11]);

            // SOSTITUZIONE ELENCO CODICI OPERA DEFINITIVO
            str = str.Replace(substitutionKeys[14], arrValues[3]);

            // SOSTITUZIONE DISCOVERY (Bool)
            str = str.Replace(substitutionKeys[15], arrValues[4]);
            // SOSTITUZIONE DISCOVERY Width1
            str = str.Replace(substitutionKeys[16], arrValues[5]);
            // SOSTITUZIONE DISCOVERY Height1
            str = str.Replace(substitutionKeys[17], arrValues[6]);
            // SOSTITUZIONE DISCOVERY DEVICE
            str = str.Replace(substitutionKeys[18], arrValues[7]);

            return str;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string AttivazioneSwitches(string source, string[] arrActivationValues)
        {
            string str = source;


            // REPERIMENTO E SOSTITUZIONE SWITCHES
            int j2 = str.IndexOf(substitutionKeys[11]);
            if (j2 >= 0)
            {
                // ELIMINO STRINGHE DI OFFSET PRIMA DEL SUBSTITUTE KEY
                string strLastFmt = str.Substring(j2 + 1);
                // Example: "$MN;A,B]rest" loses its '$' to the Substring and splits into "MN",
                // "A,B" and "rest". Every "A,B" anywhere in str then becomes
                // arrActivationValues[0]. With fewer than three parts, the first part (starting
                // "MN") is used. A key followed directly by ';', '[' or ']' gives an empty token,
                // and string.Replace throws ArgumentException.
                string[] swtString = strLastFmt.Split(separatori, 3, StringSplitOptions.None);
                string swtStr;
                if(swtString.Length < 3)
                    swtStr = swtString[0];
                else
                    swtStr = swtString[1];
                
                // INSERISCO LE NUOVE SWITCHES IN TESTA
                str = str.Replace(swtStr, arrActivationValues[0]);
            }

            return str;
        }

        /// <summary>
        /// Fills one template for numSn labels. arrValues needs at least 12 entries: [0], [2], [4]
        /// to [7] and [9] to [11] are read. $BB; always gets the fixed prefix "29". With more than
        /// 20 values, $BE; becomes "[10]_[19]_[20]", e.g. "X_A_B".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SostituzioneZpl(string source,
                                                bool sostituzioneData, DateTime datetime,
                                                int firstSn, int numSn,
                                                string[] arrValues)
        {
            int pnTrovato = source.IndexOf(substitutionPnKey);
            // Devo accertarmi che pnTrovato sia trovato obbligatoriamente, DEVE essere
            if (pnTrovato < 0)
                return source;

            for (int j = 0; j < ZetaIni.substitutionKeys.Length; j++)
                if (ZetaIni.substitutionKeys[j] == null)
                    return source; // Errore: Mancano chiavi di sostituzione sulla memoria

            // Only the text from $PN; onward is substituted. Everything before it is returned
            // unchanged, so keys placed ahead of $PN; stay as they are.
            string arrstr0 = source.Substring(0, pnTrovato);
            string arrstr1 = source.Substring(pnTrovato);
            string str = arrstr1;
            // Sostituzione Data
            if (sostituzioneData)
            {
                // SOSTITUZIONE DATA $DA
                string dataStr = substitutionKeys[2];
                // '/' in a custom DateTime format is the current culture's date separator, so the
                // printed date follows the thread culture.
                str = str.Replace(dataStr, datetime.ToString("dd/MM/yyyy"));

                // SOSTITUZIONE GIORNO DELLA SETTIMANA $KA
                int dayOfWeekEnglish = (int)datetime.DayOfWeek;
                // Sunday (0) becomes 7, giving Monday = 1 through Sunday = 7 as the index into the
                // Dutch table.
                dayOfWeekEnglish = (dayOfWeekEnglish == 0) ? 7 : dayOfWeekEnglish;


                // SE IL NUMERO TOTALE DI VARIABILI PRESE DAL DATABASE E' MINORE O UGUALE A 4 NON SOSTITUISCO LE ALTRE 2 VARIABILI (CHE SONO WEEK DAY E WEEK NUMBER)
                if (arrValues.Length == 4*numSn)
                {

                    
                    // Reached only when arrValues.Length is exactly 4 * numSn, e.g. 4 values for
                    // one serial. Any other count leaves $KA;, $KW; and $SN; without inserted
                    // lines.
                    string giornoSettimanaStr = substitutionKeys[3];
                    CultureInfo currCulture = Thread.CurrentThread.CurrentCulture;

                    int j2 = str.IndexOf(giornoSettimanaStr);
                    // j4 is where the generated lines go: two characters past the end of the key,
                    // then past any whitespace. Example: key at 10 gives k = 16, just past the key
                    // and a following "\r\n"; with "^FD" at 16, j4 is 16. A missing key starts the
                    // search at 1. Fewer than two characters after the key make Substring throw
                    // ArgumentOutOfRangeException. The key itself stays in the text.
                    int k = (j2 > 0) ? 2 + j2 + giornoSettimanaStr.Length : 1;
                    string substr3 = str.Substring(k).TrimStart(trimmableChars);
                    int j4 = str.Length - substr3.Length;



                    // CICLO DI SOSTITUZIONE GIORNO DELLA SETTIMANA
                    for (int i = 0; i < numSn; i++)
                    {
                        // Culture is matched by exact name. Only "nl-NL" uses the Dutch table;
                        // every other culture gets the English enum name.
                        if (currCulture.Name == "nl-NL")
                        {
                            // Giornata in olandese
                            string[] dayOfWeekOlanda = { "", 
                                                         "dinsdag",  // LUN -> DINS DAG
                                                         "woensdag", // MAR -> WOENS DAG
                                                         "donderdag",// MER -> DONDER DAG
                                                         "vrijdag",  // GIO -> VRI
                                                         "zaterdag", // VEN -> ZA
                                                         "",         // SAB
                                                         "zondag"    // DOM
                            };
                            str = str.Insert(j4, dayOfWeekOlanda[dayOfWeekEnglish] + "\r\n");
                        }
                        else
                        {
                            // Giornata in inglese - default
                            str = str.Insert(j4, datetime.DayOfWeek.ToString() + "\r\n");
                        }
                        k = j4 + 4 + datetime.DayOfWeek.ToString().Length + 2;
                        j4 = k;
                    }


                    // CICLO DI SOSTITUZIONE WEEK NUMBER $KW
                    int yyyy = datetime.Year;
                    int mm = datetime.Month;
                    int dd = datetime.Day;
                    int weekNumber = GetWeekOfYear(yyyy, mm, dd);

                    string weekNumberStr = substitutionKeys[4];
                    j2 = str.IndexOf(weekNumberStr);
                    k = (j2 > 0) ? 2 + j2 + weekNumberStr.Length : 1;
                    substr3 = str.Substring(k).TrimStart(trimmableChars);
                    j4 = str.Length - substr3.Length;

                    for (int i = 0; i < numSn; i++)
                    {
                        // "D2" pads the week to two digits, so week 7 prints as "WK07".
                        str = str.Insert(j4, "WK" + weekNumber.ToString("D2") + "\r\n");
                        k = j4 + 4 + weekNumber.ToString().Length + 2;
                        j4 = k;
                    }

                    // CICLO DI SOSTITUZIONE SERIAL NUMBER $SN
                    j2 = str.IndexOf(substitutionKeys[5]);
                    k = (j2 > 0) ? 2 + j2 + substitutionKeys[5].Length : 1;
                    substr3 = str.Substring(k).TrimStart(trimmableChars);
                    j4 = str.Length - substr3.Length;
                    for (int i = 0; i < numSn; i++)
                    {
                        // Each serial goes on its own line counting up from firstSn. firstSn 100
                        // with numSn 3 gives 100, 101, 102.
                        str = str.Insert(j4, (firstSn + i) + "\r\n");
                        k = j4 + ((firstSn + i).ToString("D10").Length) + 2;
                        j4 = k;
                    }
                }
            }

            // SOSTITUZIONE PART NUMBER
            str = str.Replace(substitutionPnKey, arrValues[0]);

            // SOSTITUZIONE DESCRIZIONE
            str = str.Replace(substitutionKeys[0], " " + arrValues[11]);

            // SOSTITUZIONE codice RAM
            str = str.Replace(substitutionKeys[9], "29" + arrValues[9]);

            // SOSTITUZIONE codice RAM Description
            str = str.Replace(substitutionKeys[10], arrValues[10] + ((arrValues.Length>20)?  "_" + arrValues[19] + "_" + arrValues[20] : ""));

            // SOSTITUZIONE ELENCO CODICI OPERA DEFINITIVO
            str = str.Replace(substitutionKeys[12], arrValues[2]);

            // SOSTITUZIONE DISCOVERY (Bool)
            str = str.Replace(substitutionKeys[15], arrValues[4]);
            // SOSTITUZIONE DISCOVERY Width1
            str = str.Replace(substitutionKeys[16], arrValues[5]);
            // SOSTITUZIONE DISCOVERY Height1
            str = str.Replace(substitutionKeys[17], arrValues[6]);
            // SOSTITUZIONE DISCOVERY DEVICE
            str = str.Replace(substitutionKeys[18], arrValues[7]);


            return arrstr0 + str;
        }



        /// <summary>
        /// Same date, weekday, week and serial insertion as SostituzioneZpl, for one label and
        /// without the value-count condition. The part number, description and other keys are left
        /// untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SostituzioneZplSingola(string source,
                                                      DateTime datetime,
                                                      int firstSn)
        {
            int pnTrovato = source.IndexOf(substitutionPnKey);
            // Devo accertarmi che pnTrovato sia trovato obbligatoriamente, DEVE essere
            if (pnTrovato < 0)
                return source;

            for (int j = 0; j < ZetaIni.substitutionKeys.Length; j++)
                if (ZetaIni.substitutionKeys[j] == null)
                    return source; // Errore: Mancano chiavi di sostituzione sulla memoria

            string arrstr0 = source.Substring(0, pnTrovato);
            string arrstr1 = source.Substring(pnTrovato);
            string str = arrstr1;

            // SOSTITUZIONE DATA $DA
            string dataStr = substitutionKeys[2];
            str = str.Replace(dataStr, datetime.ToString("dd/MM/yyyy"));

            // SOSTITUZIONE GIORNO DELLA SETTIMANA $KA
            int dayOfWeekEnglish = (int)datetime.DayOfWeek;
            dayOfWeekEnglish = (dayOfWeekEnglish == 0) ? 7 : dayOfWeekEnglish;



            string giornoSettimanaStr = substitutionKeys[3];
            CultureInfo currCulture = Thread.CurrentThread.CurrentCulture;

            int numSn = 1;
            int j2 = str.IndexOf(giornoSettimanaStr);
            int k = (j2 > 0) ? 2 + j2 + giornoSettimanaStr.Length : 1;
            string substr3 = str.Substring(k).TrimStart(trimmableChars);
            int j4 = str.Length - substr3.Length;



            // CICLO DI SOSTITUZIONE GIORNO DELLA SETTIMANA
            for (int i = 0; i < numSn; i++)
            {
                if (currCulture.Name == "nl-NL")
                {
                    // Giornata in olandese
                    string[] dayOfWeekOlanda = { "",
                                                         "dinsdag",  // LUN -> DINS DAG
                                                         "woensdag", // MAR -> WOENS DAG
                                                         "donderdag",// MER -> DONDER DAG
                                                         "vrijdag",  // GIO -> VRI
                                                         "zaterdag", // VEN -> ZA
                                                         "",         // SAB
                                                         "zondag"    // DOM
                    };
                    str = str.Insert(j4, dayOfWeekOlanda[dayOfWeekEnglish] + "\r\n");
                    k = j4 + 4 + dayOfWeekOlanda[dayOfWeekEnglish].Length + 2;
                    j4 = k;
                }
                else
                {
                    // Giornata in inglese - default
                    str = str.Insert(j4, datetime.DayOfWeek.ToString() + "\r\n");
                    k = j4 + 4 + datetime.DayOfWeek.ToString().Length + 2;
                    j4 = k;
                }
            }

            // CICLO DI SOSTITUZIONE WEEK NUMBER $KW
            int yyyy = datetime.Year;
            int mm = datetime.Month;
            int dd = datetime.Day;
            int weekNumber = GetWeekOfYear(yyyy, mm, dd);

            string weekNumberStr = substitutionKeys[4];
            j2 = str.IndexOf(weekNumberStr);
            k = (j2 > 0) ? 2 + j2 + weekNumberStr.Length : 1;
            substr3 = str.Substring(k).TrimStart(trimmableChars);
            j4 = str.Length - substr3.Length;

            for (int i = 0; i < numSn; i++)
            {
                str = str.Insert(j4, "WK" + weekNumber.ToString("D2") + "\r\n");
                k = j4 + 4 + weekNumber.ToString().Length + 2;
                j4 = k;
            }

            // CICLO DI SOSTITUZIONE SERIAL NUMBER $SN
            j2 = str.IndexOf(substitutionKeys[5]);
            k = (j2 > 0) ? 2 + j2 + substitutionKeys[5].Length : 1;
            substr3 = str.Substring(k).TrimStart(trimmableChars);
            j4 = str.Length - substr3.Length;
            for (int i = 0; i < numSn; i++)
            {
                str = str.Insert(j4, (firstSn + i) + "\r\n");
                k = j4 + ((firstSn + i).ToString("D10").Length) + 2;
                j4 = k;
            }


            return arrstr0 + str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetWeekOfYear(int yyyy, int mm, int dd)
        {
            DateTime dt = new DateTime(yyyy, mm, dd);
            DayOfWeek dowx = dt.DayOfWeek;
            // ISO 8601 week. The date moves to the Thursday of its Monday-to-Sunday week, then
            // whole weeks of that Thursday's day of year are counted. A Friday 1 January moves
            // back to 31 December; in a leap year that is day 366, giving floor(365 / 7) + 1 = 53.
            // A Monday 30 December moves to Thursday 2 January, giving week 1.
            DateTime th = dt.AddDays(4 - ((dowx == DayOfWeek.Sunday) ? 7 : (int)dowx));
            double weeks = Math.Floor((double)(th.DayOfYear - 1) / 7.0);
            int weekNumber = (int)(weeks + 1);
            return weekNumber;
        }



        #endregion


        /// <summary>
        /// Reads the product fields, picks contract and template, reads and fills the template,
        /// then spools it once. Throws with a setup message when the product row or template is
        /// missing.
        /// </summary>
        public static void PrintEtichettaSingola(string codiceProdotto, int numeroseriale, bool simu)
        {
            // Print mono
            string ossc = codiceProdotto.ToUpper();
            // Doubling single quotes keeps the code inside the SQL string literals below.
            string osscSql = ossc.Replace("'", "''");

            FormuleODBC fm = new FormuleODBC(DBconfCentral.connectionParameter);

            ///////////////////////////////////////////////////////////////////////////////////////////
            // PERSONAL-LABEL MODULE (Produzione,ECct,ECin,SCP,ecc..)
            string rigaUno = "select zc.zfactory, zc.zetateam "
                           + "from zvarchi zc "
                           + "where zc.zcodart = '" + osscSql + "'";
            string[] arrQueryValue = fm.query(rigaUno).Split('|');
            // Any field count other than 14 is treated as a missing row and throws.
            if (arrQueryValue.Length != (4 + 1 + 9)) // ULTIMO CAMPO E' ' '
            {
                string strMsg = "La query:\r\n'"+rigaUno+"'\r\nha restituito una stringa vuota, perciò non è possibile associare questa tipologia di prodotto con i campi di 'zvarchi'."
                              + "\r\nAggiungere o modificare in 'tabelle\\zvarchi' dune riga '" + ossc + "'";
                throw new Exception(strMsg);
            }

            string factory = (arrQueryValue[0] != null) ? arrQueryValue[0].Trim() : "ERRPC";
            factory = factory.ToUpper();

            string team = (arrQueryValue[1] != null) ? arrQueryValue[1].Trim() : "ERRPC";
            team = team.ToUpper();

           
            // LETTURA
            const string PERSONALLABEL_INI = @"zplfiles\--3--BitScan-Templates\Utility\personallabel.ini";
            Dictionary<string, string> dict = ZetaIni.RetrieveDictionaryFromIni(PERSONALLABEL_INI);
            string type = "prd";
            // The uppercased product code must be a key in personallabel.ini, or the indexer
            // throws KeyNotFoundException. Keys are case-sensitive, so the ini keys need to be
            // uppercase.
            string[] arrpm = (dict[ossc] as string).Split(',');
            // Only a value with exactly four comma fields sets the type, trimmed (which also drops
            // a trailing '\r') and lowercased. Otherwise the type stays "prd".
            if (arrpm.Length == 4)
                type = arrpm[3].Trim().ToLower();


            // Derivo la fabbrica dal codice prodotto
            int j = 0;
            string[] factArr = {"ERROR", "TR-TI", "FO-DA", "NK", "GZ2", "QY1", "ZS1" };
            switch (type)
            {
                case "prd":
                    // For "prd" the factory text decides: containing "CHI" gives 1, "DAL" gives 2,
                    // anything else 0. j == 0 sets sn below.
                    j = (factory.IndexOf("CHI")>=0)? 1 : ((factory.IndexOf("DAL") >= 0)? 2 : 0) ;
                    break;
                case "footui":
                    j = 2;
                    break;
                case "t-rex":
                    j = 1;
                    break;
                case "napoli":
                    j = 3;
                    break;
                case "china GZ2":
                    j = 4;
                    break;
                case "china QY1":
                    j = 5;
                    break;
                case "south africa":
                    j = 6;
                    break;
                default:
                    j = 0;
                    break;
            }


            // derivo il gruppo

            const string keyword = "PALERMO";
            // A product code containing "PALERMO" forces the team, and so palermo, whatever the
            // database says.
            int k = ossc.IndexOf(keyword);
            if (k >= 0)
            {
                team = keyword;
            }

            bool taiWan = (team.IndexOf("TAIWAN") >= 0) ? true : false;
            bool palermo = (team.IndexOf("PALERMO") >= 0) ? true : false;


            bool sn = (j == 0);
                        

            // sostituisco contratto
            // Notebook Personal-Label
            string nomeContratto = null;

            if (nomeContratto == null)
            {
                const string dizio = @"zplfiles\--3--BitScan-Templates\Utility\personallabel.ini";
                Dictionary<string, string> dizionario = ZetaIni.RetrieveDictionaryFromIni(dizio);
                // Es. Preferences InStock : Opera Label

                int i = dizionario[ossc].IndexOf(',');
                // The contract name is the first comma field of the product's personallabel.ini
                // value, or the whole value when there is no comma.
                nomeContratto = (i > 0) ? dizionario[ossc].Substring(0, i)
                                        : dizionario[ossc];
                // hack
                nomeContratto = (ossc == "13PP5") ? "REGIONI" : nomeContratto;
            }

            // Template folders are searched in this order, relative to the working directory; the
            // first matching file wins.
            string[] arrZplFolder = new string[] { "zplfiles", 
                                                    "zplfiles\\--0--Unica-Lingua-Italiano", 
                                                    "zplfiles\\--1--Experimental-New-Label", 
                                                    "zplfiles\\--2--Monolingua", 
                                                    "zplfiles\\--3--BitScan-Templates" };
            const string filePathZplAssociations = "Associations.ini";
            string filePathZpl = ZetaIni.RetrieveAssociatedZpl(nomeContratto, ossc, arrZplFolder, filePathZplAssociations);
            if (filePathZpl == null)
            {
                // Non ha trovato la corrispondenza ZPL
                string strMsg = @"1) *** Aggiungere in '..\BitScan-Templates\BTL.ini' la chiave: [" + ((dict.ContainsKey(ossc) == false)? ossc : dict[ossc])
                              + "\r\n2) Aggiungere in '..\\BitScan-Templates\\Utilities\\Associations.ini' lo zplFile associato. "
                              + " Es. template_xxxx_name=" + ossc;
                throw new Exception(strMsg);
            }

            // LETTURA DEL ZPL
            string zplSource = RetrieveFileTesto(filePathZpl);
            // SOSTITUZIONE DELLE PARTI FISSE DEL ZPL
            // Numero di campi fissi delle variabili zxx
            int numFieldsValues = RetrieveNumeroVariabiliZpl(zplSource, ZetaIni.substitutionKeys);


            // SOSTITUZIONE GENERALE DEL TESTO E DELLE VARIABILI ALL'INTERNO DELLO ZPL
            int numSn = 1;
            DateTime dataCorrente = DateTime.Now;
            // query
            string scodart = "select zcodart, zdesart, zeanum, q1stampa, q2stampa, q3stampa, "
                            + "q4stampa, q5stampa, nazione, codice_evnenor, taiwan_in_cina, zdisplay "
                            + "from zvarchi "
                            + "where zcodart = '" + osscSql + "'";
            string[] arrVal = fm.query(scodart).Split('|');
            // Exactly 22 fields are expected; any other count throws.
            if (arrVal.Length != (10 + 1 + 11))
            {
                string strMsg = "La query:\r\n'"+scodart+"'\r\nha restituito una stringa vuota, perciò non è possibile associare questa tipologia di prodotto con i campi di 'zvarchi'."+
                              "\r\nAggiungere o modificare in 'tabelle\\zvarchi' e riga '"+ossc+".";
                throw new Exception(strMsg);
            }



            //////////////////////////////////////////////////////////////////////
            // DATAMATRIX MODULE (BIS Module) (Hacking the Sistemi Informativi)
            // Filetype and version
            string macroFile = (arrVal.Length >= (10 - 5 + 1 + 11)) ? arrVal[10] : "error";
            macroFile = macroFile.Trim().ToUpper();


            // Modifica dello ZPL
            // Aggiungo i dati per il BIS
            if (( macroFile == "CHINA-LABEL" || macroFile == "CHINA-LABEL-NEXT" ) &&
                 numFieldsValues < ZetaIni.substitutionKeys.Length)
            {
                ZPLLabDefinition zlabDef = ZPLLabCommon.InputDefinitionExtractorFromString(zplSource);
            }





            // Variabili
            int z = 12;
            // arrVarValues holds the row's values: the part number at [0], and up to [11] (z - 1)
            // what SostituzioneZpl fills in, e.g. [9] the evnenor code and [11] the description.
            string[] arrVarValues = (string[])arrVal.Clone();
            if (taiWan == true)
            {
                // [z-1] e' taiwan, [z] e' 'cina'
                Array.Copy(arrVal, z + 1, arrVarValues, 0, (numFieldsValues - z));
                arrVarValues[z - 1] = "TAIWAN";
            }
            else // netarray[5] - palermo -899372
            {
                const string keyword1 = "_39";
                // A "_39" in the product code also marks the label as Palermo.
                int k1 = ossc.IndexOf(keyword1);
                if (k1 >= 0)
                {
                    palermo = true;
                    arrVarValues[z - 1] = "PALERMO";

                }
            }
            if (palermo == true)
            {
                arrVarValues[z - 1] = "PALERMO";
            }


            // Mando la label
            const bool forcePrintAll = false;
            const bool insertFooter = false;
            // Switches are activated on the raw template before the general pass. The date,
            // weekday, week and this label's serial then take their keys' places (on one label;
            // SostituzioneZplSingola would add them on the lines after the keys), so
            // SostituzioneZpl runs with sostituzioneData false.
            string tmp = ZetaIni.AttivazioneSwitches(zplSource, arrVarValues).Replace(substitutionKeys[2], dataCorrente.ToString("dd/MM/yyyy"))
                                .Replace(substitutionKeys[3], dataCorrente.DayOfWeek.ToString())
                                .Replace(substitutionKeys[4], "WK" + GetWeekOfYear(dataCorrente.Year, dataCorrente.Month, dataCorrente.Day).ToString("D2"))
                                .Replace(substitutionKeys[5], numeroseriale.ToString());
            string zpl0 = ZetaIni.SostituzioneZpl(tmp, false, dataCorrente, numeroseriale, numSn, arrVarValues);
            string zpl00 = (forcePrintAll) ? ((insertFooter) ? ZetaIni.SostituzioneTemplateZpl(zpl0, arrVarValues[0], arrVarValues)
                                                             : zpl0)
                                           : zpl0;
            // Printing method
            ToSpool(zpl00, ossc, null, simu);
        }


        /// <summary>
        /// Stamps the body, updates the per-process counters, and sends it through ZetaSocket. A
        /// null strNumSeriale counts as a plain print and is tagged "PRINT".
        /// </summary>
        public static void ToSpool(string body, string codprod, string strNumSeriale, bool simula)
        {
            const bool scansione = false;

            // Estrazione dei dati sullo stampante
            string strPrinter = "";

            FormuleODBC fm = new FormuleODBC(DBconfCentral.connectionParameter);

            // Make a text-version of the printed file for debug and storage purposes of printed Evnenor serial numbers
            string[] strToPrint = { body };

            // reset the counter if the new day
            DateTime dateTimeNow = DateTime.Now;
            // The counters restart when the day of month differs from the session start; the start
            // time then moves to now.
            if (strVolatileHashPrinting.tempoInizioSessione.Day != dateTimeNow.Day)
            {
                strVolatileHashPrinting.tempoInizioSessione = dateTimeNow;
                strVolatileHashPrinting.upperCounterProcessoCorrente = 0;
                strVolatileHashPrinting.lowerCounterProcessoCorrente = 0;
            }

            // scansione is constant false, so only the lower counter moves, and only for calls
            // without a serial.
            if (scansione == false)
            {
                // A print or prebetatest
                if (strNumSeriale == null)
                {
                    strVolatileHashPrinting.lowerCounterProcessoCorrente++;
                }
            }
            else
            {
                // other kind-of scans...
                strVolatileHashPrinting.upperCounterProcessoCorrente++;
            }

            // date-time stamping for such serial numbers
            string zyMDp = dateTimeNow.Year.ToString("D4") + "-" + dateTimeNow.Month.ToString("D2") + "-" + dateTimeNow.Day.ToString("D2")
                         + " " + dateTimeNow.Hour.ToString("D2") + ":" + dateTimeNow.Minute.ToString("D2");
            string RIENTA = DBconfCentral.IP_PostgreSQL_Production.Trim().ToUpper();

            // The stamp is built from zero-padded integers, so its layout is "yyyy-MM-dd HH:mm"
            // whatever the culture (hour 9, minute 5 gives "09:05"). "|;|" separates fields here,
            // in the user id and in the connection string.
            string fileString = "zyMDp|;|"+zyMDp+"\r\n";
            foreach (string str in strToPrint)
                fileString += str;


            if (scansione == false)
            {
                // SALVO SUL DATABASE LOCALE
                // Salvataggio sul DB locale. 
                // La chiave univoca necessaria per il postgre è: riep_num_seriale, perciò devo calcolare che cosa mandare informazioni sul num seriale
                const string USERNAME = "pgsql";
                string zyMDp_userid = "";
                // "PRINT" marks calls without a serial, "PRINT_CT" calls with one.
                if (strNumSeriale == null)
                {
                    zyMDp_userid = "PRINT";
                }
                else
                {
                    zyMDp_userid = "PRINT_CT";
                }
                // RegistryKey.ToString() gives the key name, so this is "HKEY_LOCAL_MACHINE\" plus
                // the number of its top-level subkeys.
                string zyMutY = Registry.LocalMachine.ToString() + "\\" + Registry.LocalMachine.SubKeyCount;// Get computer registry id si chiama "m_HostId"
                zyMDp_userid += "|;|" + zyMutY;
                
                // ENTRY DB NUMERO SERI PER HOSTID($lmi|;|)
                //
                // Inserisco una riga SU DB LOCALE sulla tabella dei serial quale sara' sincronizzato ad ogni riaccensione
                // esempio: 01100120392. 0112345678 02 89934 PN 010012 017
                const string dbLocalConnection = "localhost|;|scanR_bangalore_dev|;|pgsql|;|<password>|;|5432";
                FormuleODBC localfm = new FormuleODBC(dbLocalConnection);


                // PRINTING PROCEDURE
                ZetaSocket zs = new ZetaSocket();
                // Connect, print and disconnect run in this order on a new socket object for each
                // call.
                zs.ConnectToEVNENOR(strPrinter);
                zs.PrintingLabel(strVolatileHashPrinting.idHwEvnenor.ToString(), fileString, USERNAME, zyMDp_userid);
                zs.DisconnectFromEVNENOR();
            }
        }
        
        #region Gestione thread lavorativo di stampaggio
        /// <summary>
        /// Static fields, one copy per process, shared by every print call with no locking.
        /// </summary>
        public class strVolatileHashPrinting
        {
            // elementi solamente per la data
            public static DateTime tempoInizioSessione;
            public static int idHwEvnenor;

            // utilizzo quello in seguito per fare la spoolazione degli indirizzi
            public static int upperCounterProcessoCorrente;
            public static int lowerCounterProcessoCorrente;
        }





        #endregion



    }
}
