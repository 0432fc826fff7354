using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace belberia {
    /// <summary>
    /// Keys of the licence list given to SetLicenseList, used by their names.
    /// </summary>
    public enum tLicenseDataKeys {
        ExpirationDate,
        CustomerName,
        CustomerSurname
    }

    /// <summary>
    /// The protected values CryptoService.Decrypt gives for the superuser and elevation passwords.
    /// </summary>
    public enum tCryptoHash {
        H_SUPERUSER,
        KH_SUPERUSER,
        H_ELEVATION,
        KH_ELEVATION
    }

    public partial class VersionContainer {
        /// <summary>
        /// Features a connected device may offer.
        /// </summary>
        public enum tFeature {
            BlackBoxLog
        }

        /// <summary>
        /// The program version, as NamesContainer asks it: the Is checks compare major and minor of
        /// the assembly version, IsRc and IsRework look at the version text.
        /// </summary>
        public class ProgramVersion {
            private Version ver;
            private string text;

            public ProgramVersion(Version ver, string text) {
                this.ver = ver;
                this.text = text.ToLowerInvariant();
            }

            private bool Is(int major, int minor) {
                return ver.Major == major && ver.Minor == minor;
            }

            public bool IsRc() { return text.Contains("rc"); }
            public bool IsRework() { return text.Contains("rework"); }
            public bool Is6_64() { return Is(6, 64); }
            public bool Is6_69() { return Is(6, 69); }
            public bool Is7_38() { return Is(7, 38); }
            public bool Is8_21() { return Is(8, 21); }
            public bool Is8_31() { return Is(8, 31); }
            public bool Is8_34() { return Is(8, 34); }
            public bool Is8_42() { return Is(8, 42); }
            public bool Is8_50() { return Is(8, 50); }
            public bool Is8_64() { return Is(8, 64); }
            public bool Is8_71() { return Is(8, 71); }
            public bool Is8_72() { return Is(8, 72); }
            public bool Is9_21() { return Is(9, 21); }
            public bool Is9_30() { return Is(9, 30); }
            public bool Is9_31() { return Is(9, 31); }
            public bool Is9_46() { return Is(9, 46); }
            public bool Is9_64() { return Is(9, 64); }
            public bool Is9_79() { return Is(9, 79); }
            public bool Is9_82() { return Is(9, 82); }
        }

        /// <summary>
        /// The SVD threshold WeightCompute hands to its least-squares solver.
        /// </summary>
        public float svdThreshold;

        /// <summary>
        /// Whether a composed parameter's parts are kept by the libraries of values (off: no
        /// library entry is told from the others).
        /// </summary>
        public bool manageOnLibStored_;

        /// <summary>
        /// SetFixed gives the grants from the override level instead of from a licence file.
        /// </summary>
        private bool fixedGrants;
        private SortedList fixedGrantList;
        private int sizeHeader;
        private int packetLenRM;

        /// <summary>Major number of the program version.</summary>
        public int major {
            get { return myVersion.Major; }
        }

        /// <summary>Minor number of the program version, as text.</summary>
        public string release {
            get { return myVersion.Minor.ToString(); }
        }

        public ProgramVersion GetVersion() {
            return new ProgramVersion(myVersion, versione);
        }

        public string GetNameVerDate() {
            return NameVer() + " " + File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location).ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Shows the program version together with the number format in use, since a decimal
        /// separator other than "." changes how numbers are read and written.
        /// </summary>
        public void ShowVersionInfo() {
            MessageBox.Show(NameVer() + "\r\n" + Ver() + "\r\n" + ci.Name + " : \"" + ni.NumberDecimalSeparator + "\"", Name());
        }

        /// <summary>
        /// The hash the service-user and elevation passwords are made with is not part of this
        /// build, so this always refuses.
        /// </summary>
        public string GetHash(string text, string key) {
            throw new CryptographicException("The password hash is not available.");
        }

        /// <summary>
        /// Reads the licence's expiry date (e.g. "2030-12-31"). The licence stays in force until 5
        /// days after that date, the window IsExpiring reports; expireDays counts the days left to
        /// the date. A text that is not a date throws, and SetExpireDate keeps the licence expired.
        /// </summary>
        private void inLicenseValidate(string expiry) {
            licExpireDateTime = DateTime.Parse(expiry, System.Globalization.CultureInfo.InvariantCulture);
            expireDays = (licExpireDateTime.Date - DateTime.Now.Date).Days;
            licTemporaryIsExpired = licExpireDateTime.Date < DateTime.Now.AddDays(-5).Date;
        }

        /// <summary>
        /// Fixes the grants from overrideUserLevel: the demo level has the terminal and reads the
        /// datalogger, nothing else; any other level (SetAllGrants) gets every grant and board.
        /// </summary>
        private void SetFixed() {
            bool demo = overrideUserLevel == ((int)GrantedProperties.tDvjLevel.DEMO).ToString();
            string full = GrantedProperties.tGrantedValues.Write.ToString();
            fixedGrantList = new SortedList();
            fixedGrantList[GrantedProperties.tGrantedKeys.UserLevel.ToString()] = overrideUserLevel;
            fixedGrantList[GrantedProperties.tGrantedKeys.Terminal.ToString()] = demo ? GrantedProperties.tGrantedValues.True.ToString() : full;
            fixedGrantList[GrantedProperties.tGrantedKeys.Datalogger.ToString()] = demo ? GrantedProperties.tGrantedValues.Read.ToString() : full;
            if(!demo) {
                fixedGrantList[GrantedProperties.tGrantedKeys.Bootloader.ToString()] = full;
                fixedGrantList[GrantedProperties.tGrantedKeys.PlainDvjIni.ToString()] = full;
                fixedGrantList[GrantedProperties.tGrantedKeys.AllowedSet.ToString()] = GrantedProperties.tAllowedSetDue.AllBoards.ToString();
            }
            fixedGrants = true;
        }

        /// <summary>
        /// Fixed grants need no licence file. A licence file counts only once SetExpireDate has
        /// found it not expired, and only while it is marked licensed.
        /// </summary>
        private bool IsLicenseInForce() {
            if(!licensed) {
                return false;
            }
            return fixedGrants || (licenseList != null && licExpireDateTime != default(DateTime) && !licTemporaryIsExpired);
        }

        private GrantedProperties.tGrantedValues GetGrantedValue(GrantedProperties.tGrantedKeys key) {
            GrantedProperties.tGrantedValues v;
            if(Enum.TryParse(GetGrant(key), true, out v) && Enum.IsDefined(typeof(GrantedProperties.tGrantedValues), v)) {
                return v;
            }
            return GrantedProperties.tGrantedValues.Undefined;
        }

        /// <summary>
        /// The first version number in str ("MyBoard[1.2]" gives 1.2, "3" gives 3.0), or null.
        /// </summary>
        private static Version ParseVersion(string str) {
            Match m = Regex.Match(str ?? "", @"\d+(\.\d+){0,3}");
            Version v;
            if(m.Success && Version.TryParse(m.Value.IndexOf('.') < 0 ? m.Value + ".0" : m.Value, out v)) {
                return v;
            }
            return null;
        }

        /// <summary>
        /// Connect stores the detected serial number here.
        /// </summary>
        public void SetSerialNumberSC(string sn) {
            SetSN(sn);
        }

        /// <summary>
        /// Keeps the header's length, which RemoteMonitor reads through SizeHeader.
        /// </summary>
        public void SetHeader(byte[] header, int len) {
            sizeHeader = len;
        }

        public int SizeHeader() {
            return sizeHeader;
        }

        public void SetPacketLenRM(int len) {
            packetLenRM = len;
        }

        /// <summary>
        /// A device feature is offered only by a connected DL.
        /// </summary>
        public bool IsFeatureEnabled(tFeature feature) {
            return connectedPeer == tPeer.DL;
        }
    }
}
