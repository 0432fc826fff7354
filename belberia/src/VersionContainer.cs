using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace belberia {
    public partial class VersionContainer {
        /// <summary>
        /// These fields are static, so every VersionContainer instance shares them. Each
        /// constructor reassigns the static version, separator and directory fields, so creating a
        /// new instance clears rootDir, deviceDir and deviceListDir set earlier through any
        /// instance. customSetup, programEnv and connectedPeer are never touched by the
        /// constructors and keep their last value.
        /// </summary>
        private static tCustomSetup customSetup;
        private static tProgramEnvironment programEnv;
        private static tPeer connectedPeer;
        /// <summary>
        /// oggetto della classe Version .NET che astrae il numero di versione
        /// </summary>
        private Version myVersion = typeof(VersionContainer).Assembly.GetName().Version;
        private static tDLplusVersion dlPlusVersion = tDLplusVersion.DLP_1_12;
        private static string nomeApplicativo = "BPEserialProgrammer"; // tipo "name+DLplus"
        private static string versione = ""; // tipo x.xx
        private static string MajorMinorBuild = "";
        private static string MajorMinorBuildRevision = "";
        private static string verWB1 = ""; //è il versionamento del paquetto WB1
        private static string separatore_spazio = " ";
        private static string separatore1 = " V ";
        private static string rootDir = "";
        private static string deviceDir = "";
        private static string deviceListDir = "";
        private static char[] separatorComma = new char[] { ',' };

        private ImageList imageList16x16;
        private ImageList imageList32x32;

        private string detectedFirmareVersion;
        private string detectedSerialNumber;

        private bool verbose;

        private bool superuser;
        private bool elevated;
        private bool consoleElevation;

        public Image imgWarning32;

        private bool licensed;
        private string licenseDataStr;
        private string licHid;
        private SortedList licenseList;
        private string overrideUserLevel;
        private DateTime licExpireDateTime;
        private bool licTemporaryIsExpired;
        private int expireDays;
        private string salt;
        public string showStr;

        //serial registration
        private bool registrationGo; //flag per forzare la prima apertura del template di registrazione di serial
        private bool emailClientCall; //flag per aprire il mail client
        private string registrationForm;   //string to be passed registering serial

        System.Globalization.CultureInfo ci;
        System.Globalization.NumberFormatInfo ni;

        public ActivationRequestContainer activationRequestContainer;

        //constructor
        public VersionContainer(tPeer peer) {
            //**************Customer Name**************↓
            nomeApplicativo = "BPEallinclusive"; // tipo name+DLplus
                                                 //**************Customer Name**************↑


            versione = "2.0.0+51754c7";   //versione principale (maggiore-minore)
            MajorMinorBuild = "";        //Major.Minor.Build
            MajorMinorBuildRevision = ""; //Major.Minor.Build.Revision
            // This gives "BPEallinclusive2.0.0+51754c7". SetVerWB1 can replace it, but only until
            // the next instance is constructed.
            verWB1 = "BPEallinclusive" + versione;     //verione software WB1 visualizzabile a seconda del flag

            // These overwrite the field initializers " " and " V ". With them, NameVer gives
            // "BPEallinclusive2.0.0+51754c7" and NameVerVer gives
            // "BPEallinclusive2.0.0+51754c7-2.0.0+51754c7".
            separatore_spazio = "";    //non devo cambiarli
            separatore1 = "-";   //non devo cambiarli

            rootDir = "";
            deviceDir = "";
            deviceListDir = "";

            separatorComma = new char[] { ',' };


            dlPlusVersion = tDLplusVersion.DLP_1_12;
            this.detectedFirmareVersion = string.Empty;
            this.detectedSerialNumber = string.Empty;
            this.verbose = true;
            this.superuser = false;
            this.elevated = false;
            this.consoleElevation = false;
            this.licensed = false;
            this.licenseDataStr = string.Empty;
            this.licHid = string.Empty;
            this.showStr = string.Empty;
            this.registrationGo = false;
            this.emailClientCall = false;
            this.registrationForm = String.Empty;
            this.salt = "";

            // The culture is read once here and kept for CheckGlobalizationNumberDecimalSeparator.
            ci = System.Globalization.CultureInfo.CurrentCulture;
            ni = ci.NumberFormat;

        }

        public VersionContainer() {
            //**************Customer Name**************↓
            nomeApplicativo = "BPEallinclusive"; // tipo name+DLplus
                                                 //**************Customer Name**************↑


            versione = "2.0.0+51754c7";   //versione principale (maggiore-minore)
            MajorMinorBuild = "";        //Major.Minor.Build
            MajorMinorBuildRevision = ""; //Major.Minor.Build.Revision
            verWB1 = "BPEallinclusive" + versione;     //verione software WB1 visualizzabile a seconda del flag

            separatore_spazio = "";    //non devo cambiarli
            separatore1 = "-";   //non devo cambiarli

            rootDir = "";
            deviceDir = "";
            deviceListDir = "";

            separatorComma = new char[] { ',' };


            dlPlusVersion = tDLplusVersion.DLP_1_12;
            this.detectedFirmareVersion = string.Empty;
            this.detectedSerialNumber = string.Empty;
            this.verbose = true;
            this.superuser = false;
            this.elevated = false;
            this.consoleElevation = false;
            this.licensed = false;
            this.licenseDataStr = string.Empty;
            this.licHid = string.Empty;
            this.showStr = string.Empty;
            this.registrationGo = false;
            this.emailClientCall = false;
            this.registrationForm = String.Empty;
            this.salt = "";

            ci = System.Globalization.CultureInfo.CurrentCulture;
            ni = ci.NumberFormat;
        }

        //    versione applicativa bpeserial==bpeinterface per develop
        public VersionContainer(int n1, int n2, int n3, int n4, tPeer peer) {
            //**************Customer Name**************↓
            nomeApplicativo =
                "BPEallinclusive"; // tipo name+DLplus
                                   //**************Customer Name**************↑


            versione = "" + n1 + n2
                + n3 + "." + n4;   //versione principale (maggiore-minore-revisione-build)
            // The digits are joined with no dots, because "" + n1 makes every + a string
            // concatenation. For (2, 0, 3, 45) this gives versione "203.45", MajorMinorBuild "203"
            // and MajorMinorBuildRevision "20345". Multi-digit parts can collide: (1, 12, 3) and
            // (11, 2, 3) both give "1123".
            MajorMinorBuild = "" + n1 + n2 + n3 + "";        //Major.Minor.Build
            MajorMinorBuildRevision = "" + n1 + n2
                + n3 + "" + n4;                               //Major.Minor.Revision.Build
            // Only the first three numbers are used here, so the value ends in "203" for (2, 0, 3,
            // 45).
            verWB1 = "BPEallinclusive" + MajorMinorBuild;      //verione software WB1 visualizzabile in caso di versione con B diverso da 0

            separatore_spazio = "";    //non devo cambiarli
            separatore1 = "-";   //non devo cambiarli

            rootDir = "";
            deviceDir = "";
            deviceListDir = "";

            separatorComma = new char[] { ',' };


            dlPlusVersion = tDLplusVersion.DLP_1_12;
            this.detectedFirmareVersion = string.Empty;
            this.detectedSerialNumber = string.Empty;
            this.verbose = true;
            this.superuser = false;
            this.elevated = false;
            this.consoleElevation = false;
            this.licensed = false;
            this.licenseDataStr = string.Empty;
            this.licHid = string.Empty;
            this.showStr = string.Empty;
            this.registrationGo = false;
            this.emailClientCall = false;
            this.registrationForm = String.Empty;
            this.salt = "";

            ci = System.Globalization.CultureInfo.CurrentCulture;
            ni = ci.NumberFormat;
        }

        /// <summary>
        /// ni is captured in the constructor, so a culture change made after construction is not
        /// seen here. Only a separator other than "." triggers ShowVersionInfo, for example ","
        /// under an Italian culture.
        /// </summary>
        public void CheckGlobalizationNumberDecimalSeparator() {
            if(ni.NumberDecimalSeparator != ".") {
                ShowVersionInfo();
            }
        }




        //Un po' di setting e getting...

        ////
        /// ↓ Setting and Gettin Verbose ↓
        ////

        public void SetVerbose(bool en) {
            verbose = en;
        }

        public bool GetVerbose() {
            return verbose;
        }

        ////
        /// ↓ Setting and Gettin FW version ↓
        ////

        public void SetVerFW(string str) {
            detectedFirmareVersion = str;
        }

        public string GetVerFW() {
            return detectedFirmareVersion;
        }


        ////
        /// ↓ Setting and Gettin Root Dir ↓
        ////
        public void SetRootDir(string str) {
            rootDir = str;
        }

        public string GetRootDir() {
            return rootDir;
        }
        ////
        ///  ↑  Setting and Gettin Root Dir ↑
        ////

        ////
        /// ↓ Setting and Gettin Device File Dir ↓
        ////
        public void SetDeviceDir(string str) {
            deviceDir = str;
        }

        public string GetDeviceDir() {
            return deviceDir;
        }

        ////
        ///  ↑ Setting and Gettin Device File Dir ↑
        ////

        ////
        /// ↓ Setting and Gettin Device List Dir ↓
        ////
        public void SetDeviceListDir(string str) {
            deviceListDir = str;
        }

        public string GetDeviceListDir() {
            return deviceListDir;
        }

        public void SetImageList16(ImageList imgList) {
            this.imageList16x16 = imgList;
        }

        public ImageList GetImageList16() {
            return this.imageList16x16;
        }
        ////
        ///  ↑ Setting and Gettin Device List Dir ↑
        ////


        ////
        /// ↓ Serial Number ↓
        ////
        public void SetSN(string str) {
            detectedSerialNumber = str;
        }

        public string GetSN() {
            return detectedSerialNumber;
        }
        ////
        ///  ↑ Serial Number ↑
        ////

        ////
        /// ↓ Program Environment ↓
        ////
        public void SetStartEnv(string str) {
            // Only the exact, case-sensitive arguments "-fromWB1" and "-fromWB2" change the
            // environment. Any other text leaves programEnv as it was, and since it is static that
            // can be a value set by an earlier instance.
            switch(str) {
                case "-fromWB1":
                    SetProgramEnv(tProgramEnvironment.WELRAVIA);
                    break;
                case "-fromWB2":
                    SetProgramEnv(tProgramEnvironment.WB2);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Definisce il com di Setup
        /// </summary>
        /// <param name="cs"></param>
        public void SetCustomSetup(tCustomSetup cs) {
            customSetup = cs;
        }
        /// <summary>
        /// Restituisce true se siamo in presenza del setup
        /// di Miberex 
        /// </summary>
        /// <returns></returns>
        public bool __IsMiberexSetup() {
            return customSetup == tCustomSetup.CS_MIBEREX;
        }

        public bool IsCalmelorSetup() {
            return customSetup == tCustomSetup.CS_CALMELOR;
        }

        public void SetProgramEnv(tProgramEnvironment pe) {
            programEnv = pe;
        }

        public bool IsCliente() { //Serve per il cliente Solvitix non è InUso
            return (programEnv == tProgramEnvironment.CLIENT);
        }

        public bool IsWELRAVIA() {
            return (programEnv == tProgramEnvironment.WELRAVIA);
        }

        /// <summary>
        /// This tests the same environment as IsWELRAVIA, so the two always agree.
        /// </summary>
        public bool IsProduzione() {
            return (programEnv == tProgramEnvironment.WELRAVIA);
        }


        public bool IsBPEexternal() {
            return (programEnv == tProgramEnvironment.WELRAVIA_EXTERNAL);
        }


        public bool IsBPEinternal() {
            return (programEnv == tProgramEnvironment.WELRAVIA_INTERNAL);
        }

        public bool IsBPEdevelopment() {
            return (programEnv == tProgramEnvironment.WELRAVIA_DEVELOP);
        }
        ////
        ///  ↑ Program Environment ↑
        ////


        ////
        /// ↓ Superuser and Elevation ↓
        ////
        public void SetSuperuser(bool en) {
            superuser = en;
        }

        public bool IsSuperuser() {
            return superuser;
        }

        public void SetElevation(bool en) {
            elevated = en;
        }

        public bool IsElevated() {
            return elevated;
        }

        public void SetConsoleElevation(bool en) {
            consoleElevation = en;
        }

        public bool IsConsoleElevated() {
            return consoleElevation;
        }
        ////
        ///  ↑ Superuser and Elevation ↑
        ////


        //peer connection
        public void SetConnectedPeer(tPeer peer) {
            connectedPeer = peer;
        }

        public tPeer GetConnectedPeer() {
            return connectedPeer;
        }





        //verifica
        public string Ver() {
            // The assembly version, written as in the About text, e.g. "ver. 1.0.9630.17462".
            return "ver. " + myVersion;
        }

        public string VerBMm() { //restuisce la versione B.mm In develop equivale a MMB

            return MMB();
        }

        public string Name() {
            return nomeApplicativo;
        }

        public string VerMmbr() {  //restituisce la versione mm.B.revision

            return ("WELRAVIA " + versione);
        }

        public string NameVer() { //restituisce nome ed m.xx
            return (nomeApplicativo + separatore_spazio + versione);
        }

        public string NameVerProduzio() {

            return nomeApplicativo + separatore_spazio + versione;

        }

        public string NameVersion_MMB_Build_R() { // Restituisce la stringa:
                                                  //       Nome + Versione Completa MM.B.Build.Revision  es: BPEinputbox 2.02.6000.45

            return nomeApplicativo + separatore_spazio + MajorMinorBuildRevision;
        }

        public string NameVerMMBR() { // Restituisce la stringa:
                                      //       Nome + Versione troncata MM.B + ".DLpX

            if(IsCliente() || IsWELRAVIA()) {
                return nomeApplicativo + separatore_spazio + versione;
            } else {
                return nomeApplicativo + separatore_spazio + versione;
            }
        }

        public string MMB() {

            if(IsCliente() || IsWELRAVIA()) {
                return versione;
            } else {
                return versione;
            }
        }



        public string NameVerVer() {

            if(IsCliente() || IsWELRAVIA()) {
                return nomeApplicativo + separatore_spazio
                    + versione + separatore1 + versione;
            } else {
                return nomeApplicativo + separatore_spazio
                    + versione + separatore1 + versione;
            }


        }

        public string NameVerDate() {
            // There is no separator, so the name is joined directly to the executable's last write
            // time. The time is formatted with the current culture.
            return nomeApplicativo + separatore_spazio + System.IO.File.GetLastWriteTime(System.Reflection.Assembly.GetExecutingAssembly().Location);
        }



        public void SetVerWB1(string str) {
            verWB1 = str;
        }

        public string GetVerWB1() {
            return verWB1;
        }

        /// <summary>
        /// Restituisce la versione del linguaggio DLplus
        /// </summary>
        /// <returns></returns>
        public string ShowDLplusVersion() {
            // This returns the enum member name, for example "DLP_1_12". Every constructor resets
            // it to that member.
            return (dlPlusVersion.ToString());
        }





        ////
        ///  ↓ License Data ↓
        ////
        public void SetLicenseList(SortedList list) {
            licenseList = list;
        }

        /// <summary>
        /// Setta la data di scadenza della licenza
        /// </summary>
        public void SetExpireDate() {
            string licExpDateStr;

            expireDays = 0;
            licExpireDateTime = DateTime.Now;

            // if license no termporary returns true
            // if license is active returns false
            // if license is expired returns true
            licTemporaryIsExpired = true;

            // The defaults above are set before the lookup, so a failure leaves the license marked
            // expired with expiry date now. If licenseList was never set, the indexer throws and
            // the exception is swallowed here, as is an invalid cast when the stored value is not
            // a string. A missing key gives null, which is not "never", so it goes to
            // inLicenseValidate.
            try {
                licExpDateStr = (string)licenseList[tLicenseDataKeys.ExpirationDate.ToString()];

                // Only the exact, case-sensitive text "never" marks a permanent license. Its
                // expiry is set to now so that IsExpiring, which needs a date before today,
                // returns false.
                if(licExpDateStr != "never") {
                    inLicenseValidate(licExpDateStr);
                } else {
                    licExpireDateTime = DateTime.Now;
                    licTemporaryIsExpired = false;
                }
            }
            catch(Exception e) {
                licExpDateStr = "";
            }


        }


        ////
        /// ↑ License Data ↑
        ////




        /// <summary>
        /// Restituisce true se la licenza temporanea è scaduta
        /// false se la licenza è attiva 
        /// </summary>
        /// <returns></returns>
        public bool IsExpired() {
            // Before SetExpireDate has run, this field holds its default false, so an unchecked
            // license does not read as expired.
            return this.licTemporaryIsExpired;
        }


        /// <summary>
        /// Restituisce true se la licenza è attiva ma scaduta da meno di 5 giorni 
        /// </summary>
        /// <returns></returns>
        public bool IsExpiring() {
            // se trattasi di licenza non temporanea restituisce sempre falso
            bool lcExpiring = false;
            // Dates are compared without the time of day. The window is today minus 5 days up to
            // yesterday, inclusive. With today the 10th, an expiry on the 5th to the 9th returns
            // true, while the 4th or the 10th returns false. Before SetExpireDate has run, the
            // expiry is DateTime.MinValue and this returns false.
            if(licExpireDateTime.Date >= DateTime.Now.AddDays(-5).Date
                && licExpireDateTime.Date < DateTime.Now.Date) {
                lcExpiring = true;
            } else {
                lcExpiring = false;
            }
            return lcExpiring;
        }

        ////
        /// ↓ Grants or Denials ↓
        ////
        public void SetDemoGrants() {
            // The level is stored as the enum's integer written in decimal, not as its name.
            // licensed is set before SetFixed is called.
            overrideUserLevel = ((int)GrantedProperties.tDvjLevel.DEMO).ToString();
            licensed = true;
            SetFixed();
        }


        public void SetAllGrants(GrantedProperties.tDvjLevel level) {
            overrideUserLevel = ((int)level).ToString();
            licensed = true;
            SetFixed();
        }


        /// <summary>
        /// The grants in force, one "key = value" line each ("0" where none is given), the level
        /// by name and the boards allowed.
        /// </summary>
        public string ShowGrants() {
            string str = "";
            foreach(GrantedProperties.tGrantedKeys key in Enum.GetValues(typeof(GrantedProperties.tGrantedKeys))) {
                str += key + " = " + GetGrant(key) + "\r\n";
            }
            str += "Level = " + GetGrantedLevel() + "\r\n";
            return str + "Boards = " + GrantedProperties.AllowedSetFun.ShowListAS(GetAllowedSet());
        }
        ////
        /// ↑ Grants or Denials ↑
        ////
        public void OverrideUserLevel(string level) {
            this.overrideUserLevel = level;
        }


        public void SetLicensed(bool en) {
            licensed = en;
        }

        public bool IsLicensed() {
            return licensed;
        }

        // passa in licHID il seriale dell'explorer Hid
        public void SetLicenseHID(string str) {
            // null is stored as an empty string, so GetLicenseHID never returns null.
            licHid = (str == null) ? "" : str;
        }

        public string GetLicenseHID() {
            return licHid;
        }

        public string GetSalt() {
            return salt;
        }

        public void SetSalt(string str) {
            salt = str;
        }

        public GrantedProperties.tDvjLevel GetGrantedLevel() {
            // The override (demo, all grants, elevation) wins over the licence's own level. With no
            // licence in force there is no level.
            string level = string.IsNullOrEmpty(overrideUserLevel) ? GetGrant(GrantedProperties.tGrantedKeys.UserLevel) : overrideUserLevel;
            GrantedProperties.tDvjLevel lv;
            if(IsLicenseInForce() && Enum.TryParse(level, true, out lv) && Enum.IsDefined(typeof(GrantedProperties.tDvjLevel), lv)) {
                return lv;
            }
            return GrantedProperties.tDvjLevel.None;
        }

        public string GetGrant(GrantedProperties.tGrantedKeys key) {
            // Read from the fixed grants once SetFixed has run, else from the licence; "0" when the
            // licence is not in force or the key is absent.
            SortedList list = fixedGrants ? fixedGrantList : licenseList;
            if(!IsLicenseInForce() || list == null || !list.ContainsKey(key.ToString())) {
                return "0";
            }
            return list[key.ToString()] as string ?? "0";
        }

        public string GetOverrideUserLevel() {
            return this.overrideUserLevel;
        }
        ////
        ///  ↓ Register Serial ↓
        ////
        public void SetRegistrationGo(bool en, bool enMail) {
            this.registrationGo = en;
            this.emailClientCall = enMail;
        }

        public void SetRegistrationForm(string str) {
            this.registrationForm = str;
        }

        public bool GetRegistrationGo() {
            return this.registrationGo;
        }
        public bool GetEmailClientCall() {

            return this.emailClientCall;
        }


        public string GetRegistrationForm() {
            return this.registrationForm;
        }


        ////
        ///  ↑ Register Serial ↑
        ////

        public bool Grant(GrantedProperties.tGrantedKeys key) {
            GrantedProperties.tGrantedValues v = GetGrantedValue(key);
            return v == GrantedProperties.tGrantedValues.True || v == GrantedProperties.tGrantedValues.Write;
        }

        public bool GrantRead(GrantedProperties.tGrantedKeys key) {
            GrantedProperties.tGrantedValues v = GetGrantedValue(key);
            return v == GrantedProperties.tGrantedValues.True || v == GrantedProperties.tGrantedValues.Write
                || v == GrantedProperties.tGrantedValues.Read;
        }

        public bool GrantWrite(GrantedProperties.tGrantedKeys key) {
            return Grant(key);
        }

        public string GetRegisteredCustomerAndSurnameName() {
            if(licenseList != null) {
                // A missing or non-string entry becomes null through "as", and null concatenates
                // as empty. With neither name present, the result is a single space, not an empty
                // string.
                return (licenseList[tLicenseDataKeys.CustomerName.ToString()] as string) + " "
                    + (licenseList[tLicenseDataKeys.CustomerSurname.ToString()] as string);
            } else {
                return "";
            }
        }

        public string GetUserlevelCompact() {
            return null;
        }

        public string[] GetAllowedPN() {
            string pn = GetGrant(GrantedProperties.tGrantedKeys.PartNumbers);
            return pn == "0" ? null : pn.Split(separatorComma, StringSplitOptions.RemoveEmptyEntries);
        }

        public GrantedProperties.tAllowedSetDue GetAllowedSet() {
            // The set is stored as a number or as names ("MAV, LAB3"); anything else allows none.
            GrantedProperties.tAllowedSetDue set;
            if(Enum.TryParse(GetGrant(GrantedProperties.tGrantedKeys.AllowedSet), true, out set)) {
                return set & GrantedProperties.tAllowedSetDue.AllBoards;
            }
            return GrantedProperties.tAllowedSetDue.None;
        }

        /// <summary>
        /// True unless verLatest names a version newer than this program's. A text with no version
        /// number in it says nothing newer, so it gives true.
        /// </summary>
        public bool IsUpToDateVersion(string verLatest) {
            Version latest = ParseVersion(verLatest);
            return latest == null || myVersion.CompareTo(latest) >= 0;
        }

        /// <summary>
        /// A device interface runs only under a licence in force (or the demo grants) and only if
        /// it asks for no newer program than this one; one with no readable version is refused.
        /// </summary>
        public bool IsExecutable(string verInterface) {
            Version needed = ParseVersion(verInterface);
            return IsLicenseInForce() && needed != null && myVersion.CompareTo(needed) >= 0;
        }

        /// <summary>
        /// 1) recupera la password del superuser fornita da CryptoHelper (crypto.h crypto.c): passa per CryptoService del 
        /// WELRAVIA_API_PROXY.dll
        /// 2) recupera una stringa fissa da confrontare con "superuserPwd VER 6.x" (crypto.h crypto.c) 
        /// 3) la concatena in modo da creare la versione criptata dinamica
        /// </summary>
        public string GetSuperuserPwd(CryptoService refCS) {
            // The password is the hash of a fixed prefix followed by the decrypted H_SUPERUSER
            // value, keyed with the decrypted KH_SUPERUSER value. Both parts come from refCS, so
            // the result depends on that service.
            string enc = "<SUPERUSER_SEED_HEX>"
                          + refCS.Decrypt(tCryptoHash.H_SUPERUSER);
            // recupero la stringa fissa dal crypto.cs in formato esadecimale
            string key = refCS.Decrypt(tCryptoHash.KH_SUPERUSER);
            // creo la la stringa criptata che diventerà la password
            return GetHash(enc, key);
        }

        /// <summary>
        /// 
        /// Viene utilizzato 
        /// - a richiesta di ELevazione (clic quadrato schermo elevazione privilegi)
        /// - si attiva solo se non attiva il superuser
        /// - richiede la stessa password del superuser quindi chiama di GetSuperuserPwd
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public bool VerifySuperuserPwd(string pwd, CryptoService refCS) {
            bool ret;
            // Plain string equality is ordinal and case-sensitive, with no trimming of the entered
            // text.
            ret = pwd == GetSuperuserPwd(refCS);
            return ret;
        }
        /// <summary>
        /// 1) recupera la password del superuser fornita da CryptoHelper (crypto.h crypto.c): passa per CryptoService del 
        /// WELRAVIA_API_PROXY.dll
        /// 2) recupera una stringa fissa da confrontare con "elevationPwd VER 5.x" (crypto.h crypto.c) 
        /// 3) la concatena in modo da creare la versione criptata dinamica
        /// </summary>
        public string GetElevationPwd(CryptoService refCS) {
            // stringa fissa
            string enc = "<ELEVATION_SEED_HEX>"
                         + refCS.Decrypt(tCryptoHash.H_ELEVATION);
            // recupero la stringa fissa dal crypto.cs in formato esadecimale
            string key = GetSuperuserPwd(refCS) + refCS.Decrypt(tCryptoHash.KH_ELEVATION);
            return GetHash(enc, key);
        }

        /// <summary>
        ///  verifica password di elevazione nella GUI
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public bool VerifyElevationPwd(string pwd, CryptoService refCS) {
            return pwd == GetElevationPwd(refCS);
        }

        /// <summary>
        ///  verifica password di elevazione nelle applicazionia console 
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public bool VerifyElevationPwdConsole(string pwd, CryptoService refCS) {
            // Same check as VerifyElevationPwd; only the caller differs.
            return pwd == GetElevationPwd(refCS);
        }
    }
}
