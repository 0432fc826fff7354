using System.Text;
using System.Windows.Forms;


namespace belberia
{
    // queste informazioni sono qui come in nessun altro posto nel codice si potrebbe usare la connessione seriale
    // per un accesso, deve comunque essere gestita al livello dell'applicazione
    public class User
    {
        private VersionContainer refVersionContainer;
        /// <summary>
        /// Static: level, id and access status are shared by all User instances, and level and
        /// status start as Unknown until set.
        /// </summary>
        private static tUserLevel userLevel = tUserLevel.Unknown;
        private static readonly tUserId idUser = new tUserId();
        private static tAccessStatus accessStatus = tAccessStatus.Unknown;
        private StringBuilder sb;
        private GetPeerDelegate GetConnectedPeer;
        /// <summary>
        /// How the user works: HITL and HITLhw take their trajectory files from exTraBase, every
        /// other modality from traBase.
        /// </summary>
        public static UserModality modality = UserModality.Unknown;
        public static string traBase = "";
        public static string exTraBase = "";

        /// <summary>
        /// Leaves refVersionContainer null.
        /// </summary>
        public User()
        {
        }

        public User(VersionContainer refVersionContainer)
        {
            this.refVersionContainer = refVersionContainer;
        }

        public void SetAccessStatus(tAccessStatus val)
        {
            accessStatus = val;
        }

        public tAccessStatus GetAccessStatus()
        {
            return accessStatus;
        }

        public tUserLevel GetLevel()
        {
            return userLevel;
        }

        public void SetLevel(tUserLevel level)
        {
            userLevel = level;
        }

        public void SetUser(tUserId id)
        {
            idUser.IdCode = id.IdCode;
            idUser.FirstName = id.FirstName;
            idUser.FamilyName = id.FamilyName;
            idUser.Company = id.Company;
        }

        /// <summary>
        /// The user's level by name, e.g. "Supervisor".
        /// </summary>
        public string extGetShortName()
        {
            return userLevel.ToString();
        }
    }

    public enum UserModality
    {
        Unknown,
        HITL,
        HITLhw,
    }
}
