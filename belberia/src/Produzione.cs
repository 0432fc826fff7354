/*
 * Builds production lots of serial numbers and passwords as text files under a label folder taken
 * from the Etichette settings, and prints labels by filling placeholders in a template. The
 * production list (listaProduzione) is loaded from ListaProduzione.txt by GetCodiciWELRAVIA and
 * must be in memory before a lot is made. ProduciEtichetteLotto and ProduciListaPwd set workingPwd
 * and let GeneraListaPwdLotto copy each serial's record from that list into listaSnPwd.
 * ProduciEtichetteLotto then writes per-piece files, an upload packet and archive copies, while
 * AddToElencoPwd and UpdateList rely on the workingPwd and folderTxt left by the preceding lot
 * call. ResetGenInfo must run before SetActualGenInfo and the GI getters, which fill and read an
 * 18-line info block.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data.Common;
using System.Data.OleDb;

using System.Management;

using System.Windows.Forms;

namespace belberia
{
    /// <summary>
    /// Most state is static, so every instance reads and writes the same lists and flags; only the
    /// reader, workingPwd, strGInfo, the delegates and the settings reference belong to one
    /// instance.
    /// </summary>
    public class Produzione
    {
        /// <summary>
        /// Reused by several readers in turn; each assigns a new StreamReader and closes it once
        /// the read succeeds.
        /// </summary>
        private StreamReader sr;
        private StringBuilder sb;
        private LineParser myLineParser;

        /// <summary>
        /// Set from outside this class; CampiInserimentoCaricati reads only codiceWELRAVIACaricato
        /// and snInserimentoCaricato.
        /// </summary>
        public static bool codiceWELRAVIACaricato=false;
        public static bool codiceInserimentoCaricato=false;
        public static bool snInserimentoCaricato=false;
        
        /// <summary>
        /// This class only reads it; it names lot records, packet files, archive files and the
        /// folder lookup used for the BatchUpload path.
        /// </summary>
        public static string codiceWELRAVIALotto="";
        /// <summary>
        /// Left holding the last serial processed by GeneraListaPwdLotto, cast from the 64-bit
        /// start plus offset.
        /// </summary>
        public static int actualSN=0;
        /// <summary>
        /// Both are parsed from workingPwd.s and workingPwd.N at the start of each
        /// GeneraListaPwdLotto call.
        /// </summary>
        public static UInt64 inizioLottoSN=0;
        public static int numPezziLotto=0;
        public static int numItemsInLine=5;

        /// <summary>
        /// Holds the whole ListaProduzione.txt text: a ';'-separated list of codes, each followed
        /// by a file name (see RetrieveHeaderLocation), then sections that each start with ScSep,
        /// one of which holds the serial records.
        /// </summary>
        public static string listaProduzione="";
        /// <summary>
        /// Filled by RetrieveListaHeader; ExistEntry and GetListaTXT scan it as '\r'-separated
        /// lines of ';' fields keyed by code.
        /// </summary>
        public static string listaHeader ="";
        /// <summary>
        /// Overwritten by RetrieveListaImpostazioni, RetrieveListaTXT and GetStrArrayGI, so it
        /// holds whatever the last of them produced.
        /// </summary>
        public static string listaTXT = "";
        /// <summary>
        /// The current lot's text: per serial a heading line and the matching record, rebuilt by
        /// GeneraListaPwdLotto and replaced by AddToElencoPwd.
        /// </summary>
        public static string listaSnPwd = "";

        public static string tmpCodice = "";
        public static int tmpSn = 0;

        /// <summary>
        /// Set by SetActualGenInfo to the record found for the requested serial.
        /// </summary>
        public static string workingRecord = "";
        public static string markRecord = "";

        /// <summary>
        /// UpdateList compares the packet's status line with the first token without its line break
        /// and swaps in the second.
        /// </summary>
        private static string tokenUpLoadNonEffettuato;
        private static string tokenUpLoadEffettuato;

        private static string ScSep;
        private static string spazi;

        private string fileEtic;
        private string fileNameEtic;
        
        private string dbstr;

        /// <summary>
        /// A relative path, so it resolves against the process's current directory, unlike the
        /// label-folder files.
        /// </summary>
        private static string templateEtic="";

        private static string eticSupervisor;
        private static string eticUser;
        private static string eticSN;
        private static string eticCodice;

        /// <summary>
        /// ScSep ends the records and lines of the production lists (paths use "\"). The label
        /// placeholders stand in the label template and in the lists' label texts.
        /// </summary>
        static Produzione()
        {
            ScSep = "\u00A7"; // section sign
            spazi = " ";
            tokenUpLoadNonEffettuato = "Upload non effettuato\r\n";
            tokenUpLoadEffettuato = "Upload effettuato\r\n";
            TimeFormat = "yyyy-MM-dd HH:mm:ss";
            eticSN = "#SN#";
            eticUser = "#USER#";
            eticCodice = "#CODE#";
            eticSupervisor = "#SUPERVISOR#";
            arrSeparatori[0] = "\r\n";
            templateEtic = @"Etichette\Etichetta.txt";
        }

        /// <summary>
        /// Static field initializers run before the static constructor body, so the array exists
        /// when the constructor stores "\r\n" in it.
        /// </summary>
        private static string[] arrSeparatori = new string[1];

        /// <summary>
        /// Created by ProduciEtichetteLotto or ProduciListaPwd; the getters and AddToElencoPwd,
        /// UpdateList and CancelImpostazioniLotto dereference it without a null check.
        /// </summary>
        private WB1Pwd workingPwd;

        /// <summary>
        /// Null until ResetGenInfo allocates its numGenInfoLines entries.
        /// </summary>
        private string[] strGInfo;

        /// <summary>
        /// ExistAlreadySerialNumber overwrites this public static on every block it scans, so other
        /// readers see the last computed end.
        /// </summary>
        public static int maxSN = 9999999;

        private static int numGenInfoLines = 18;

        private DateTime myDateTime;

        /// <summary>
        /// In a custom DateTime format ':' is the current culture's time separator, so the stored
        /// time text can differ between cultures.
        /// </summary>
        private static string TimeFormat;

        private static int widhtColonnaGI = 20;

        /// <summary>
        /// Chooses between the BatchUpload folder and the SimulatoUG\BatchUpload folder and selects
        /// the upload-state labels in SetActualGenInfo.
        /// </summary>
        public static bool uploadProduzione = false;

        private static string strUgolotti="";

        /// <summary>
        /// Set by ProduciEtichetteLotto to the per-lot folder; UpdateList writes its packet there,
        /// so that call has to come first.
        /// </summary>
        private static string folderTxt = "";
        
        Func<int, string> GetCompositeName;
        SetNamesDelegate SetCompositeName;

        public int lastSelectedIndex = 0;
        private SettingsObject refSettings;

        public Produzione(NamesContainer refNC, IniManager refIM, SettingsObject refSo)
        {
            // GetCompositeName maps a numeric text id to display text. All user-visible labels
            // here go through it. The ids reach NamesContainer as tNames values, which have no
            // text there, so these labels come out empty.
            GetCompositeName = id => refNC.GetCompositeName((tNames)id);
            SetCompositeName = new SetNamesDelegate(refNC.SetCompositeName);
            refSettings = refSo;
        }

        /// <summary>
        /// Reads ListaProduzione.txt as iso-8859-15, keeps the text in listaProduzione and returns
        /// it split on ';', so the array also holds the fields of the ScSep sections.
        /// </summary>
        public string[] GetCodiciWELRAVIA()
        {
            string str="";
            try
            {
                // The configured folder path is joined to file names with plain concatenation, so
                // it has to end with a backslash.
                str = GetEtichettePathVariabile() + @"ListaProduzione.txt";
                sr = new StreamReader(str, Encoding.GetEncoding("iso-8859-15"));
                str = sr.ReadToEnd();
                sr.Close();
            }
            catch
            {
                // On any read failure the method returns null and listaProduzione keeps its
                // previous text.
                return null;
            }
            listaProduzione = str;

            return str.Split(';');
        }
        /// <summary>
        /// This is a linear lookup in the parallel arrays codiciWelravia and pathDaRicercare. An
        /// unknown code leaves the path "".
        /// </summary>
        private string GetEtichettePathVariabile(string codice)
        {
            string pathRet="";
            Etichette.EtichetteConfig etCfg;
            bool found=false;
            int i=0;

            etCfg= Etichette.GetSettings();
            
            while((!found)&&(i<etCfg.codiciWelravia.Length)){
                if(codice==etCfg.codiciWelravia[i])
                {
                    found=true;
                    pathRet=etCfg.pathDaRicercare[i];
                }
                i++;
            }
            // Each "#Name" token, Name being an Environment.SpecialFolder member, becomes that
            // folder's path; for example "#Desktop\Etic\" becomes the desktop path followed by
            // "\Etic\". Unmatched '#' text stays as written.
            Type folderType = typeof(Environment.SpecialFolder);
            foreach (string val in Enum.GetNames(folderType))
            {
                string result = Environment.GetFolderPath((Environment.SpecialFolder)Enum.Parse(folderType, val));
                pathRet=pathRet.Replace("#" + val,result);
            }
            
            return pathRet;
        }
        /// <summary>
        /// Gives the default label folder from the first pathDaRicercare entry, with the same
        /// special-folder token replacement as the code-keyed overload.
        /// </summary>
        private string GetEtichettePathVariabile()
        {
            string pathRet = "";
            Etichette.EtichetteConfig etCfg;

            etCfg = Etichette.GetSettings();

            // An empty pathDaRicercare array throws here.
            pathRet = etCfg.pathDaRicercare[0];

            Type folderType = typeof(Environment.SpecialFolder);
            foreach (string val in Enum.GetNames(folderType))
            {
                string result = Environment.GetFolderPath((Environment.SpecialFolder)Enum.Parse(folderType, val));
                pathRet = pathRet.Replace("#" + val, result);
            }
            
            return pathRet;
        }
        /// <summary>
        /// Loads listaTXT from the settings file recorded as last used, falling back to
        /// ListaImpostazioni.txt in the label folder; with neither readable listaTXT becomes "".
        /// </summary>
        private void RetrieveListaImpostazioni()
        {
            string str="";

            List<string> listaPath = new List<string>();

            listaPath.Add(GetEtichettePathVariabile() + @"ListaImpostazioni.txt");

            #region carica il file caricato all'ultimo avvio del programma
            // Putting the remembered file at index 0 makes it win over the default whenever it can
            // be read.
            if (this.refSettings.WB1pathUltimoFileImpostazioni != "")
            {
                try
                {
                    listaPath.Insert(0, this.refSettings.WB1pathUltimoFileImpostazioni);
                   
                }
                catch { }
            }
            #endregion
            

            // The loop stops at the first file read without an exception.
            foreach(string tmpStr in listaPath)
            {
                try
                {
                    sr = new StreamReader(tmpStr);
                    str = sr.ReadToEnd();
                    sr.Close();
                    break;
                }
                catch
                {
                    str = "";
                }
            }

            listaTXT = str;           
        }
        /// <summary>
        /// Loads ListaHeader.txt into listaHeader, or "" when it cannot be read.
        /// </summary>
        private void RetrieveListaHeader()
        {
            string str = "";
            
            try
            {
                sr = new StreamReader(GetEtichettePathVariabile() + @"ListaHeader.txt");
                str = sr.ReadToEnd();
                sr.Close();
            }
            catch
            {
                str = "";
            }

            listaHeader = str;
        }
        /// <summary>
        /// Resolves the file name paired with codice in the production list and loads it from the
        /// Impostazioni folder; a failed read stores and returns "".
        /// </summary>
        private string RetrieveListaTXT(string codice)
        {
            string str = "";
            string position;
            string fileName;

            fileName=RetrieveHeaderLocation(codice);

            // RetrieveHeaderLocation also reloads listaProduzione from disk as a side effect.
            position = GetEtichettePathVariabile() + @"Impostazioni" + @"\" + fileName;
   
            try
            {
                str=RetrieveTxtFile(position);
            }
            catch
            {
                str = "";
            }

            listaTXT = str;

            return str;
        }

        /// <summary>
        /// Returns the full paths of the *.txt files in Impostazioni\codice, or null when the
        /// folder cannot be listed.
        /// </summary>
        public string[] RetrieveArrPathFilesTXT(string codice)
        {
            string position;
            string[] files;
            string[] retFiles;

            position = GetEtichettePathVariabile() + @"Impostazioni" + @"\" + codice;

            try
            {
                // Directory.GetFiles gives no ordering guarantee, and the per-piece files list the
                // settings lines in the order returned here.
                files = Directory.GetFiles(position, @"*.txt");

                retFiles = new string[files.Length];

                for (int i = 0; i < files.Length; i++)
                {
                    retFiles[i] = files[i];
                }


            }
            catch
            {
                retFiles = null;
            }

            

            return retFiles;
        }

        /// <summary>
        /// Same folder as RetrieveArrPathFilesTXT, but returns each file's iso-8859-15 text; any
        /// unreadable file makes the whole result null.
        /// </summary>
        public string[] RetrieveArrFilesTXT(string codice)
        {
            string position;
            string[] files;
            string[] retFiles;

            position = GetEtichettePathVariabile() + @"Impostazioni" + @"\" + codice;

            try
            {
                files = Directory.GetFiles(position, @"*.txt");

                retFiles = new string[files.Length];

                for (int i = 0; i < files.Length; i++)
                {
                    retFiles[i] = RetrieveTxtFile(files[i]);
                }


            }
            catch
            {
                retFiles = null;
            }



            return retFiles;
        }

        /// <summary>
        /// Rebuilds listaSnPwd for serials s through s+N-1 from workingPwd. listaProduzione must
        /// already contain a ScSep section or the [1] index throws.
        /// </summary>
        private void GeneraListaPwdLotto()
        {
            // A non-numeric s or N throws FormatException before listaSnPwd is cleared.
            inizioLottoSN = UInt64.Parse(workingPwd.s, System.Globalization.NumberStyles.Integer);
            listaSnPwd = "";
            uint i;
            
            numPezziLotto = int.Parse(workingPwd.N, System.Globalization.NumberStyles.Integer);

            // For s="1000" and N="2" the loop yields serials 1000 and 1001, each with a heading
            // line and its record or an empty record.
            for (i = 0; i < numPezziLotto; i++)
            {
                actualSN = (int)(inizioLottoSN + i);
                listaSnPwd += codiceWELRAVIALotto + ScSep+ "Serial Numbers Information" + ScSep+
                              "NAME    S/N       PWD-1  PWD-2" + ScSep + "WB1 SN:" + actualSN.ToString() + ScSep+ "\r\n";
                // The record source is the password list, the ScSep part of listaProduzione after
                // the codes; each lot saved adds a part after it (SalvaNelFilePwd). GetRecord
                // returns "" when the serial is absent, and the line then holds only ScSep.
                listaSnPwd += GetRecord(actualSN.ToString(), listaProduzione.Split(ScSep[0])[1]) + ScSep + "\r\n" + "\r\n";
            }
        }
        /// <summary>
        /// Appends the lot record to listaProduzione and rewrites ListaProduzione.txt whole, then
        /// writes listaSnPwd to LottoUltimo.txt and to an archive file named by code, start and
        /// count.
        /// </summary>
        private void SalvaNelFilePwd()
        {
            string position;
            StreamWriter sw;
            UInt64 iInizioLottoSN = UInt64.Parse(workingPwd.s, System.Globalization.NumberStyles.Integer);

            // For code 217, s "1000" and N "005" this appends "§217;<time>;1000;5;0\r\n"; N is
            // normalized through UInt64, and the trailing 0 is the status that AddToElencoPwd
            // later rewrites.
            listaProduzione +=ScSep+ codiceWELRAVIALotto + ";" +DateTime.Now.ToString(TimeFormat)+";" + iInizioLottoSN.ToString() + ";" + UInt64.Parse(this.workingPwd.N.ToString()).ToString()+";0\r\n";

            position = GetEtichettePathVariabile() + @"ListaProduzione.txt";

            sw = new StreamWriter(position, false, Encoding.GetEncoding("iso-8859-15") );
            sw.Write(listaProduzione);
            sw.Close();

            // LottoUltimo.txt is overwritten on every lot, so it only holds the most recent one.
            position = GetEtichettePathVariabile() + @"LottoUltimo.txt";

            sw = new StreamWriter(position, false, Encoding.GetEncoding("iso-8859-15"));
            sw.Write(listaSnPwd);
            sw.Close();

            position = GetEtichettePathVariabile()+ @"Allegato" + @"\" + @"Lotto" + @"\";

            System.IO.Directory.CreateDirectory(position);

            position = position + @"Lotto" + codiceWELRAVIALotto + "-" + iInizioLottoSN.ToString() + "-" + UInt64.Parse(this.workingPwd.N.ToString()).ToString() + ".txt";  
            
            sw = new StreamWriter(position, false, Encoding.GetEncoding("iso-8859-15"));
            sw.Write(listaSnPwd);
            sw.Close();
        }
        /// <summary>
        /// Overwrites LottoUltimo.txt in the label folder with the given text.
        /// </summary>
        public void SalvaNelFileUltimoLotto(string list)
        {
            string position;
            StreamWriter sw;

            position = GetEtichettePathVariabile() + @"LottoUltimo.txt";

            sw = new StreamWriter(position, false, Encoding.GetEncoding("iso-8859-15"));
            sw.Write(list);
            sw.Close();
        }
        /// <summary>
        /// Overwrites the file at path with str as iso-8859-15.
        /// </summary>
        public void SalvaFileTesto(string str, string path)
        {
            StreamWriter sw;

            sw = new StreamWriter(path, false, Encoding.GetEncoding("iso-8859-15"));
            sw.Write(str);
            sw.Close();
        }

        /// <summary>
        /// Prints labels from the saved last-lot file, three lines per label.
        /// </summary>
        public void StampaEtichetteUltimoLotto()
        {
            string position;

            position = GetEtichettePathVariabile() + @"LottoUltimo.txt";


            StampaEtichette(position, templateEtic);
        }
        /// <summary>
        /// Writes the text to TempPrint.txt in the label folder, prints from it and deletes it. The
        /// deletion is skipped when printing throws.
        /// </summary>
        public void StampaEtichetteLista(string str)
        {
            StreamWriter sw;

            sw = new StreamWriter(GetEtichettePathVariabile() + "TempPrint.txt", false, Encoding.GetEncoding("iso-8859-15"));
            sw.Write(str);
            sw.Close();

            StampaEtichette(GetEtichettePathVariabile() + "TempPrint.txt", templateEtic);
            File.Delete(GetEtichettePathVariabile() + "TempPrint.txt");
        }
        /// <summary>
        /// Reads the list split on '\r' and treats each three consecutive pieces as one label:
        /// fields 2 and 0 of the first give serial and code, the next two give the passwords.
        /// </summary>
        private void StampaEtichette(string listaDaStampare, string pathTemplateEtic)
        {
            string[] strEtic;
            string position;

            position = pathTemplateEtic;

            sr = new StreamReader(listaDaStampare);
            strEtic = sr.ReadToEnd().Split('\r');
            sr.Close();

            // Seven pieces, as from six lines with a trailing break, give i = 0 and 3, so two
            // labels; a trailing partial group is ignored.
            for (int i = 0; i < strEtic.Length - 2; i= i+3)
            {
                PrintEtichetta(strEtic[i].Split(';')[2], strEtic[i + 1], strEtic[i + 2], strEtic[i].Split(';')[0]);
            }
        }

        /// <summary>
        /// Fills a copy of the template and prints it: Pwd2 replaces the user placeholder, and Pwd1
        /// replaces both the code and supervisor placeholders.
        /// </summary>
        private void PrintEtichetta(string SN, string Pwd1, string Pwd2, string Codice)
        {
            string position;

            position = GetEtichettePathVariabile() + @"Runtime.txt";
            // The template is copied to Runtime.txt for each label so the replacements never touch
            // the template itself.
            File.Copy(templateEtic, position, true);
            TextEditor te = new TextEditor();
            
            te.SetNewWorkingFileDefault(position);

            // When TextEditor cannot load the copy the label is silently skipped.
            if (!te.Load()) return;

            te.Replace(eticSN, SN);
            te.Replace(eticUser, Pwd2);
            te.Replace(eticCodice, Pwd1);
            if (true) te.Replace(eticSupervisor, Pwd1);
            te.PrintCopy();

            te.Quit();
        }

        /// <summary>
        /// Unlike most readers here it uses StreamReader's default UTF-8 decoding, and exceptions
        /// propagate to the caller.
        /// </summary>
        public string RetrieveFileTesto(string path)
        {
            string result = "";

            sr = new StreamReader(path);
            result = sr.ReadToEnd();
            sr.Close();

            return result;
        }
        
        /// <summary>
        /// Creates a lot for codice: builds listaSnPwd, writes one text file per piece into the lot
        /// folder and an upload packet, then records the lot through SalvaNelFilePwd.
        /// </summary>
        public void ProduciEtichetteLotto(string codice, UInt64 snInizio, int numPezzi)
        {
            string pathEtic;
            string[] arrPath;
            string position="";
            string file="";
            string tmpFile="";
            string strtmpFile;
            string tmpList = "";
            string eticheta;
            string[] arrStr;
            DateTime dt = DateTime.Now;
            int k;
            StreamWriter swPwdList;
            StreamWriter sw;
            int iEtic;

            // Null means the Impostazioni folder for codice is missing; a message is shown and
            // nothing is written.
            arrPath=RetrieveArrPathFilesTXT(codice);

            if (arrPath == null)
            {
                MessageBox.Show(GetCompositeName(105285)+heap.file_selected+GetCompositeName(105257));
                return;
            }
            position = GetEtichettePathVariabile() + @"Allegato" + @"\" + @"Lotto" + @"\";

            System.IO.Directory.CreateDirectory(position);

            // A fresh WB1Pwd carries only s and N here, so GetWorkingPwd returns null user and
            // code afterwards.
            workingPwd = new WB1Pwd();
            workingPwd.s = snInizio.ToString();
            workingPwd.N = numPezzi.ToString();

            GeneraListaPwdLotto();

            // For codice "217", start 1000 and 5 pieces this is
            // ...\Allegato\Lotto\Lotto217-1000-5; UpdateList later writes into it.
            folderTxt = position+@"Lotto" + codice + "-" + workingPwd.s + "-" + workingPwd.N;
            Directory.CreateDirectory(folderTxt);

            for (iEtic = 0; iEtic < numPezzi; iEtic++)
            {
                // Piece files are named code-serial.txt, for example "217-1002.txt" for the third
                // piece of a lot starting at 1000.
                file = codice + "-" + (snInizio + (ulong)iEtic).ToString() + ".txt";
                
                swPwdList = new StreamWriter(folderTxt + @"\" + file, false, Encoding.GetEncoding("iso-8859-15"));
                tmpFile = "";

                // arrStr is reused for the settings lines below, so it is split again from
                // listaSnPwd for every piece.
                arrStr=listaSnPwd.Split('\r');
                k=0;
                // The piece's record is the line holding its serial as a ';' field (the heading
                // line above it holds the serial too, with no ';'). If no line does, k runs past
                // the array and the indexing throws.
                while(arrStr[k++].IndexOf(";" + (snInizio + (ulong)iEtic).ToString() + ";",StringComparison.InvariantCulture) < 0)
                {
                
                }

                // Field 3 is the label text; for a record "217;x;1000;#SN#/#USER#;c1;u1" the
                // result is "1000/u1" plus a line break.
                eticheta =arrStr[k-1].Split(';')[3].Trim()+"\r\n";
                eticheta = eticheta.Replace(eticSN, arrStr[k - 1].Split(';')[2].Trim());
                eticheta = eticheta.Replace(eticUser, arrStr[k - 1].Split(';')[5].Trim());
                eticheta = eticheta.Replace(eticCodice, arrStr[k - 1].Split(';')[4].Trim());
                eticheta = eticheta.Replace(eticSupervisor, arrStr[k - 1].Split(';')[3].Trim());

                // Each settings file becomes one line: the timestamp, then the file's lines joined
                // by spaces, with the last line trimmed.
                for (int i = 0; i < arrPath.Length; i++)
                {
                    pathEtic = arrPath[i];
                    strtmpFile = RetrieveTxtFile(pathEtic);

                    arrStr = strtmpFile.Split(arrSeparatori,StringSplitOptions.None);
                    
                    // dt is taken once at the start, so every line of every piece in the lot shows
                    // the same time.
                    tmpFile += heap.Incolonna(dt.ToString() + "     ", 6, spazi);
                    
                    for (int j = 0; j < arrStr.Length-1; j++)
                    {
                        tmpFile = tmpFile + arrStr[j] + spazi;
                    }
                    tmpFile +=arrStr[arrStr.Length-1].Trim()+"\r\n";
                    
                }

                tmpList += eticheta.Replace(ScSep, "\r\n");
                tmpList += "\r\n";
                tmpList += "\r\n";
                tmpFile +="\r\n"+ eticheta;
                swPwdList.Write(tmpFile);
                swPwdList.Close();
            }

            // The packet folder is looked up by codiceWELRAVIALotto rather than by the codice
            // argument.
            if(uploadProduzione)
                position = GetEtichettePathVariabile(codiceWELRAVIALotto) + @"BatchUpload" + @"\" + @"Lotto" + @"\";
            else
                position = GetEtichettePathVariabile(codiceWELRAVIALotto) +@"SimulatoUG"+@"\"+@"BatchUpload" + @"\" + @"Lotto" + @"\";
            if (Directory.Exists(position)==false)
                Directory.CreateDirectory(position);

            position = position + @"Lotto" + codiceWELRAVIALotto + "-" + workingPwd.s + "-" + workingPwd.N+".pkt";


            sw = new StreamWriter(position, false, Encoding.GetEncoding("iso-8859-15"));
            // Written before SalvaNelFilePwd appends the new lot, so the packet carries the last
            // ';' field of the list as it stood, with ScSep turned into line breaks.
            sw.Write(tokenUpLoadNonEffettuato + listaProduzione.Split(';')[listaProduzione.Split(';').Length-1].Replace(ScSep,"\r\n"));
            sw.Close();


            
            // Runs last because it writes the listaSnPwd built above and extends listaProduzione.
            SalvaNelFilePwd();

        }
        public void CancelImpostazioniLotto()
        {
            uint start, end;

            start = uint.Parse(workingPwd.s);
            end = start + uint.Parse(workingPwd.N);

            end = end - 1;

        }

        /// <summary>
        /// True when some header line, excluding the final split piece, has exactly two ';' fields
        /// and the first equals codice.
        /// </summary>
        public bool ExistEntry(string codice)
        {
            bool result=false;
            string[] arr=new string[2];
            
            for (int i = 0; i < listaHeader.Split('\r').Length-1; i++)
            {
                arr = listaHeader.Split('\r')[i].Split(';');

                if ((arr[0] == codice)&(arr.Length==2))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the ';' fields of the first non-empty header line whose first field is codice,
        /// after removing ScSep; with no match it returns a three-element array of nulls.
        /// </summary>
        public string[] GetListaTXT(string codice)
        {
            
            string[] arr = new string[3];
            string[] tmpStr=listaHeader.Replace(ScSep,"").Split('\r');

            for (int i = 0; i < tmpStr.Length;i++ )
            {
                if ((tmpStr[i] !="")&(tmpStr[i].Split(';')[0] == codice))
                {
                    arr = new string[0];
                    arr = tmpStr[i].Split(';');
                    break;
                }
            }
            return arr;
        }

        /// <summary>
        /// Decides whether tmpSn already appears in a stored record; the block scan below only
        /// chooses which text the record scan reads.
        /// </summary>
        public bool ExistAlreadySerialNumber(UInt64 tmpSn)
        {
            bool result=false;
            string str="";
            string[] arr = new string[8];
            string[] tmpStr;
            UInt64 inizioSN;
            
            // Blocks are read as six ';' fields: field i+2 is the start serial and i+3 the count,
            // so start 1000 and count 5 cover 1000 to 1004.
            for (int i = 0; i < listaProduzione.Split(';').Length - 1; i = i + 6)
            {
                str = listaProduzione.Split(';')[i + 2];
                inizioSN = UInt64.Parse(str);
                str = listaProduzione.Split(';')[i + 3];
                maxSN = (int)inizioSN + (int)UInt32.Parse(str);

                if ((tmpSn >= inizioSN) && (tmpSn < (UInt64)maxSN))
                {
                    result = true;
                    str = listaProduzione.Split(';')[i+5];
                    break;
                }
            }

            // The verdict is reset and comes only from this scan, which skips the first and last
            // lines; with no block matched str holds the last count field read.
            tmpStr = str.Replace("\r","").Split('\n');
            result = false;

            for (int i = 1; i < tmpStr.Length-1; i++)
            {
                arr = tmpStr[i].Split(';');


                // Serials are read from field 8 and every fifth field after it, stopping before
                // the last four fields.
                for (int j = 8; j < arr.Length-4; j=j+5)
                {

                    if (Convert.ToUInt64(arr[j])==tmpSn)
                    {
                        result=true;
                        break;
                    }
                }
                if (result == true) break;
            }

            return result;
        }
        
        public void CaricaDati(UInt64 tmpSn)
        {
            string tmpStr;
            string str;
            UInt64 counter;
            string[] arr = new string[8];
            string[] tmpArr;
                        
            for (int i = 0; i < listaSnPwd.Split('\r').Length-1; i++)
            {
                tmpStr=listaSnPwd.Split('\r')[i];
                tmpArr = tmpStr.Split(';');
                str = tmpArr[2];
                counter = UInt64.Parse(str);
                if (counter == (tmpSn))
                {
                    arr[0] = UInt32.Parse(tmpStr.Split(';')[2]).ToString();
                    arr[1] = tmpStr.Split(';')[3];
                    arr[2] = listaHeader.Split('\r')[0]+"1";
                    arr[1] = tmpArr[3];
                    arr[2] = tmpArr[4];
                    arr[3] = tmpArr[5];
                    break;
                }
            }
            
        }
        /// <summary>
        /// Level 1 gives the user password, 2 the code; 3 and any other value give "".
        /// </summary>
        public string GetWorkingPwd(int level)
        {
            string[] arr = new string[2];
            string str="";

            switch (level)
            {
                case 1:
                    str = workingPwd.USER;
                    break;
                case 2:
                    str = workingPwd.CODE;
                    break;
                case 3:
                    break;
            }

            return str;
        }

        public WB1Pwd GetActualWB1Pwd()
        {
            return this.workingPwd;
        }


        /// <summary>
        /// Allocates strGInfo and fills it with placeholder labels, each line ended by ScSep; this
        /// must precede SetActualGenInfo and GetStringGI.
        /// </summary>
        public void ResetGenInfo()
        {
            strGInfo = new string[numGenInfoLines];
            
            strGInfo[0] = GetCompositeName(23076)+heap.Incolonna(GetCompositeName(23080), 5, spazi) + ScSep;
            strGInfo[1] = GetCompositeName(23077) + heap.Incolonna(GetCompositeName(23081), 6, spazi) + ScSep;
            strGInfo[2] = GetCompositeName(23078) + heap.Incolonna(GetCompositeName(23082), 7, spazi) + ScSep;
            strGInfo[3] = GetCompositeName(23079) + heap.Incolonna(GetCompositeName(23083), 8, spazi) + ScSep;
            strGInfo[4] = GetCompositeName(23084) + ScSep;
            strGInfo[5] = GetCompositeName(23085) + ScSep;
            strGInfo[6] = GetCompositeName(23086) + ScSep;
            strGInfo[7] = GetCompositeName(23087) + ScSep;
            strGInfo[8] = GetCompositeName(23088) + ScSep;
            strGInfo[9] = GetCompositeName(23089) + ScSep;
            strGInfo[10] = GetCompositeName(23090) + ScSep;
            strGInfo[11] = GetCompositeName(23091) + ScSep;
            strGInfo[12] = GetCompositeName(23092) + ScSep;
            strGInfo[13] = GetCompositeName(23093) + ScSep;
            strGInfo[14] = GetCompositeName(23094) + ScSep;
            strGInfo[15] = GetCompositeName(23095) + ScSep;
            strGInfo[16] = GetCompositeName(23096) + ScSep;
            strGInfo[17] = GetCompositeName(23097) + ScSep;
        }
        /// <summary>
        /// Fills the info block from the record for Sn; strGInfo must already exist from
        /// ResetGenInfo.
        /// </summary>
        public void SetActualGenInfo(UInt64 Sn, string codice)
        {
            string user;
            string supervisor;
            string speciale;
            string str;
            uint code;

            // Searches the second-to-last ScSep section; for "A;B§s1§s2" that is "s1". With no
            // ScSep in the list the index is -1 and throws.
            workingRecord =GetRecord(Sn.ToString(), listaProduzione.Split(ScSep[0])[listaProduzione.Split(ScSep[0]).Length-2]);
            // An unknown serial yields an empty record, and the arr[1] access below then throws.
            string[] arr = workingRecord.Split(';');
            workingRecord = workingRecord.Replace(ScSep, "; ");

            strGInfo[0] = GetCompositeName(23098) + heap.Incolonna(codiceWELRAVIALotto, 5, spazi) + ScSep;
            strGInfo[1] = GetCompositeName(23099) + heap.Incolonna(arr[1], 6, spazi) + ScSep;

            switch (uploadProduzione)
            {
                case true:
                    strGInfo[2] = GetCompositeName(23100) + heap.Incolonna(GetCompositeName(23101), 7, spazi) + ScSep;
                    break;
                case false:
                    strGInfo[2] = GetCompositeName(23102) + heap.Incolonna(GetCompositeName(23103), 7, spazi) + ScSep;
                    break;
            }

            // Field 1 must parse as an unsigned 32-bit number or this throws.
            code = UInt32.Parse(arr[1]);
            user = "";
            supervisor = "";
            speciale = "";

            // For 217, 218 and CF1C user is fields 3 and 4 joined and supervisor is field 4; BF70
            // to BF72 join 4 then 3 with supervisor 3; 217C and 217S use fields 6 and 7.
            switch (codice)
            {
                case "217":
                case "218":
                case "CF1C":
                    user = arr[3] + arr[4];
                    supervisor = arr[4];
                    break;
                case "BF70":
                case "BF71":
                case "BF72":
                    user = arr[4] + arr[3];
                    supervisor = arr[3];
                    break;
                case "217C":
                case "217S":
                    user = arr[6] + arr[7];
                    supervisor = arr[7];
                    break;


                // Any other code joins fields 7 then 6, takes 6 as supervisor and is the only case
                // that fills speciale from field 5; this and the 217C/217S case need at least
                // eight fields.
                default:
                    user = arr[7] + arr[6];
                    supervisor = arr[6];
                    speciale = heap.Incolonna( arr[5],2,spazi);
                    break;
            }
            strGInfo[3] = GetCompositeName(23104) + heap.Incolonna(arr[2 + 3], 8, spazi) + ScSep;
            strGInfo[4] = GetCompositeName(23105) + ScSep;
            strGInfo[5] = GetCompositeName(23106) +heap.Incolonna( codice, 8, spazi) + ScSep;
            strGInfo[6] = GetCompositeName(23107)+heap.Incolonna( speciale, 11, spazi) + ScSep;
            strGInfo[7] = GetCompositeName(23108) +heap.Incolonna( user, 11, spazi) + ScSep;
            strGInfo[8] = GetCompositeName(23109) +heap.Incolonna( supervisor, 11, spazi) + ScSep;
            strGInfo[9] = GetCompositeName(23110) + ScSep;
            strGInfo[10] = GetCompositeName(23111) + ScSep;
            strGInfo[11] = GetCompositeName(23112) + ScSep;
            strGInfo[12] = GetCompositeName(23113) + ScSep;
            strGInfo[13] = GetCompositeName(23114) + ScSep;
            strGInfo[14] = GetCompositeName(23115) + ScSep;
            strGInfo[15] = GetCompositeName(23116) + ScSep;
            strGInfo[16] = GetCompositeName(23117) + ScSep;
            strGInfo[17] = GetCompositeName(23118) + ScSep;


        }

        /// <summary>
        /// Returns "" before ResetGenInfo has run, instead of throwing.
        /// </summary>
        public string GetIntestazioneGI()
        {
            string str="";

            if (strGInfo != null)
            {
                str= strGInfo[0];
            }
            return str;
        }
        /// <summary>
        /// Throws before ResetGenInfo, or for col outside 0 to 17.
        /// </summary>
        public string GetStringGI(int col)
        {
            string path;
            
            path = strGInfo[col];

            return path;
        }
        /// <summary>
        /// Rebuilds listaTXT from the settings list as aligned "name§value" lines and returns it
        /// split on '\r'.
        /// </summary>
        public string[] GetStrArrayGI()
        {
            string path;

            path = GetEtichettePathVariabile() + @"Dettagli.txt";

            RetrieveListaImpostazioni();
            string[] arr=listaTXT.Split(new char[] {'\n'}, StringSplitOptions.RemoveEmptyEntries);
            int i;
            listaTXT = "";
            
            for(i = 0; i < arr.Length; i++)
            {
                // Each "name;value" line becomes a padded name, ScSep and the value. Empty lines
                // are skipped; another line without ';' throws.
                listaTXT += heap.Incolonna(arr[i].Split(';')[0],widhtColonnaGI,spazi) + ScSep + arr[i].Split(';')[1] + "\r\n";
            }
            path = path.Replace("" + (char)13, "").Replace("" + (char)10, "");
            return listaTXT.Split('\r');
        }
        
        /// <summary>
        /// Returns the entry after codice in the production list; for "A;a.txt;B;b.txt" and codice
        /// B it gives "b.txt".
        /// </summary>
        public string RetrieveHeaderLocation(string codice)
        {
            string str="";
            string position;
            string result="";
            string[] listaCodici;

            // Reloads listaProduzione from disk; a failed read returns "".
            listaCodici = GetCodiciWELRAVIA();
            if (listaCodici == null)
                return result;

            for (int j = 0; j < listaCodici.Length; j++)
            {
                if (listaCodici[j] == codice)
                {
                    // Throws if the code is the last entry.
                    result = listaCodici[j + 1];
                    break;
                }
            }

            // An unknown code, or one followed by an empty entry, falls back to the first entry,
            // "A" in the example above.
            if (result == "") 
                result = listaCodici[0];

            return result;
        }
        
        /// <summary>
        /// True only when both the code flag and the serial flag are set.
        /// </summary>
        public bool CampiInserimentoCaricati()
        {
            bool result=false;

            if((codiceWELRAVIACaricato==true)&(snInserimentoCaricato==true))
            {
                result=true;
            }
            return result;
        }

        /// <summary>
        /// An empty list is replaced by " ;" and kept, so later AddUgolotti calls append after it.
        /// </summary>
        public string GetUgolotti()
        {
            if (strUgolotti == "") strUgolotti = " ;";
            return strUgolotti;
        }
        public void ResetUgolotti()
        {
            strUgolotti = "";
        }
        /// <summary>
        /// Entries are separated by a trailing '\r'.
        /// </summary>
        public void AddUgolotti(string str)
        {
            strUgolotti = strUgolotti + str + "\r";
        }

        /// <summary>
        /// Marks a packet text as uploaded: when its second-to-last line, with ScSep removed, is
        /// the not-uploaded status, the lines are re-ended with ScSep and the status becomes
        /// "Upload effettuato"; otherwise the result is "Non caricato".
        /// </summary>
        public string UpdateList(string list)
        {
            string[] arrStr = list.Replace(ScSep,"").Split('\r');
            string result="";

            if (arrStr[arrStr.Length - 2] == tokenUpLoadNonEffettuato.Replace("\r\n",""))
            {
                for (int i = 0; i < arrStr.Length-1; i++)
                {
                    result = result + arrStr[i] + ScSep + "\r\n";
                }

                result = result + tokenUpLoadEffettuato + ScSep;
            }
            else
            {
                result = "Non caricato";
            }

            // Written into folderTxt, so a ProduciEtichetteLotto call in the same run must precede
            // it; the packet is rewritten even in the not-loaded case.
            File.WriteAllText(folderTxt+@"\"+codiceWELRAVIALotto + "-" + this.workingPwd.s + "-" + this.workingPwd.N+".pkt", result,Encoding.GetEncoding("iso-8859-15"));

            return result;
        }
        public string ShowListUltimoLotto()
        {
            return listaSnPwd;
        }
        public string ShowCodiceUltimoLotto()
        {
            return codiceWELRAVIALotto;
        }

        /// <summary>
        /// Reads lot groups of five ';' fields from the first line of listSN, starting at field 1,
        /// with start at i+1 and count at i+2.
        /// </summary>
        public bool ExistAlreadySN(UInt64 tmpSn, string listSN)
        {
            bool result = false;
            string[] arr = new string[8];
            string tmpStr;

            tmpStr = listSN.Replace("\r", "").Split('\n')[0].Replace(ScSep, "");
            result = false;

            for (int i = 1; i < tmpStr.Split(';').Length-1; i = i+5)
            {
                arr = tmpStr.Split(';');

                // True when tmpSn is at most the start and tmpSn plus that count reaches it: start
                // 1000 with count 5 gives true for 998 and false for 1001.
                if(!(
                    (tmpSn > UInt64.Parse(arr[i + 1]))||
                    ((tmpSn + UInt64.Parse(arr[i+2])) < UInt64.Parse(arr[i + 1]))
                    )){
                        result = true;
                        break;
                    }
            }

            return result;
        }
        /// <summary>
        /// Returns the first record, with ScSep removed, whose field 2 equals tmpSn as a number, or
        /// "" when none does.
        /// </summary>
        public string GetRecord(string tmpSn, string listSN)
        {
            bool result = false;
            string[] arr = new string[8];
            string sTes;
            string tmpStr = "123;123;123;";

            sTes = listSN.Replace("\r", "");

            result = false;

            // The first and last lines are skipped; for "hdr\n217;x;1000;a\n" only "217;x;1000;a"
            // is checked.
            for (int i = 1; i < sTes.Split('\n').Length-1; i++)
            {
                tmpStr = sTes.Split('\n')[i];
                tmpStr = tmpStr.Replace(ScSep, "");
                if ((tmpStr != "")&(!string.IsNullOrEmpty(tmpStr.Split(';')[2])))
                {
                    arr = tmpStr.Split(';');
                    // Serials compare as numbers, so "01000" matches 1000; a non-empty line with
                    // fewer than three fields, or non-numeric serials, throws.
                    if (UInt64.Parse(arr[2]) == UInt64.Parse(tmpSn))
                    {
                        result = true;
                        break;
                    }
                }

            }
            if (result)
                return tmpStr;
            else
                return "";
        }

        /// <summary>
        /// Opens with FileShare.ReadWrite so the file can be read while another process keeps it
        /// open for writing; open failures propagate.
        /// </summary>
        public string RetrieveTxtFile(string path)
        {
            StreamReader sr;
            string str = "";
            FileStream fStream = new FileStream(path, FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
            sr = new StreamReader(fStream, Encoding.GetEncoding("iso-8859-15"));
            str=sr.ReadToEnd();
            sr.Close();

            return str;
        }

        /// <summary>
        /// Replaces listaSnPwd with a lot header and the given list's lines, marks the last
        /// production record as done and rewrites ListaProduzione.txt.
        /// </summary>
        public void AddToElencoPwd(string list)
        {
            string str;
            StreamWriter sw;
            string position;

            str = list.Replace(ScSep, "");

            string[] strArr=str.Split('\r');
            str = "";
            // The date field is field 1 of the second line of the list, so the list needs at least
            // two lines.
            str = ScSep + codiceWELRAVIALotto + ";" + strArr[1].Split(';')[1] + ";" + workingPwd.s + ";" + workingPwd.N + ";1\r\n";


            // Every piece but the last is prefixed by ScSep and a line break, and the final ScSep
            // closes the text.
            for (int i = 0; i < strArr.Length - 1;i++ ) str += ScSep + "\r\n" + strArr[i];

            str += ScSep;

            listaSnPwd = str;

            // Cuts the last two characters of listaProduzione and appends "1;\r\n" as the status.
            str = listaProduzione.Substring(0, listaProduzione.Length - 2) + "1" + ";\r\n";

            listaProduzione = str;

            SaveFileUltimoLottoPostazione(list);

            position = GetEtichettePathVariabile() + @"ListaProduzione.txt";

            sw = new StreamWriter(position, false, Encoding.GetEncoding("iso-8859-15"));
            sw.Write(listaProduzione);
            sw.Close();


        }

        /// <summary>
        /// Saves the same header-plus-lines text to LastBatch\LottoUltimo.txt and to a per-lot file
        /// in LastBatch\Lotto.
        /// </summary>
        private void SaveFileUltimoLottoPostazione(string list)
        {
            string str;
            StreamWriter sw;
            string position;

            position = GetEtichettePathVariabile() + @"LastBatch" + @"\" + @"Lotto" + @"\";

            System.IO.Directory.CreateDirectory(position);

            str = list.Replace(ScSep, "");

            string[] strArr = str.Split('\r');
            str = "";
            str = ScSep + codiceWELRAVIALotto + ";" + strArr[1].Split(';')[1] + ";" + workingPwd.s + ";" + workingPwd.N + ";1\r\n";


            for (int i = 0; i < strArr.Length - 1; i++) str += ScSep + "\r\n" + strArr[i];

            str += ScSep;

            // File.WriteAllText uses its default UTF-8 encoding here, while the per-lot copy below
            // is iso-8859-15.
            File.WriteAllText(GetEtichettePathVariabile() + @"LastBatch" + @"\" + @"LottoUltimo.txt", str);


            
                position = position + @"Lotto" + codiceWELRAVIALotto + "-" + workingPwd.s + "-" + UInt64.Parse(this.workingPwd.N.ToString()).ToString() +  ".txt";

            sw = new StreamWriter(position, false, Encoding.GetEncoding("iso-8859-15"));
            sw.Write(str);
            sw.Close();
        }

        /// <summary>
        /// Returns one record line per requested serial, each found by building a one-piece lot for
        /// it.
        /// </summary>
        public string ProduciListaPwd(string codice, string[] arrSN)
        {
            string[] arr;
            UInt64 result;
            StringBuilder tmpList = new StringBuilder("");
            string pathEtic;
            string[] files;
            string[] arrStr;
            string[] eticheta;
            string strtmpFile;
            int j;
            DateTime dt = DateTime.Now;
            int maxLen;
            uint col;
            
            maxLen = 0;
            
            arrStr = RetrieveArrFilesTXT(codice);

            if (arrStr == null)
            {
                MessageBox.Show(GetCompositeName(105285) + heap.file_selected + GetCompositeName(105257));
                return null;
            }

            for (int i = 0; i < arrStr.Length; i++)
            {
                strtmpFile = arrStr[i];               
                arrStr = strtmpFile.Split('\r');
                
                for (j = 0; j < arrStr.Length; j++)
                {
                    col=(uint)arrStr[j].Length;
                    if (col > maxLen) maxLen = (int)col;
                }
            }

            // arrSN is read as groups of serial, code and user starting at index 1;
            // {x,"1000","c","u"} gives one lot for 1000, and the length has to be one plus a
            // multiple of three or the indexing throws.
            for (int i = 0; i < arrSN.Length-1; i+=3)
            {

                workingPwd = new WB1Pwd();
                workingPwd.s = arrSN[1+i];
                workingPwd.CODE=arrSN[2 + i];
                workingPwd.USER=arrSN[3 + i];
                // With N "1" listaSnPwd holds only this serial's heading and record.
                workingPwd.N = "1";

                GeneraListaPwdLotto();

                eticheta = listaSnPwd.Split('\r');
                j = 0;
                // The comparison uses s normalized through UInt64, so s must parse; the record is
                // the line holding it as a ';' field, as in ProduciEtichetteLotto. If no line
                // matches, j runs past the array and throws.
                while (listaSnPwd.Split('\r')[j].IndexOf(";" + UInt64.Parse(this.workingPwd.s.ToString()).ToString() + ";") < 0)
                {
                    j++;
                }

                tmpList.Append(listaSnPwd.Split('\r')[j] + "\r\n");

            }

            return tmpList.ToString();
    }

        /// <summary>
        /// The text passes through StampaEtichette, so it needs a label's three lines; a single
        /// line without '\r' prints nothing.
        /// </summary>
        private void StampaEtichettaSingola(string rigaDellaListaDaStampare)
        {
            StreamWriter sw;

            string position = GetEtichettePathVariabile() + "TempPrint.txt";
            sw = new StreamWriter(position, false, Encoding.GetEncoding("iso-8859-15"));
            sw.Write(rigaDellaListaDaStampare);
            sw.Close();

            StampaEtichette(position, templateEtic);
            File.Delete(position);
        }

        
    }
}
