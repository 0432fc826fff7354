using belberia;

namespace Melsatra
{
    /// <summary>
    /// The central database settings, from the print server's common.ini
    /// (GlobalStatic.melsatraIniDictionary, read from GlobalStatic.melsatraCommonIniPath).
    /// </summary>
    public static class DBconfCentral
    {
        /// <summary>
        /// "host|;|database|;|user|;|password|;|port" of the production database.
        /// </summary>
        public static string connectionParameter
        {
            get { return GlobalStatic.melsatraIniDictionary["connectionParameter"].Trim(); }
        }

        public static string IP_PostgreSQL_Production
        {
            get { return GlobalStatic.melsatraIniDictionary["IP_PostgreSQL_Production"].Trim(); }
        }
    }
}
