using System.Diagnostics;

namespace belberia
{
    /// <summary>
    /// Which board the serial board routes the link to.
    /// </summary>
    public enum tSerBoardMode
    {
        MAINBOARD,
        DATALOGGER
    }

    public partial class ConnectLink
    {
        private static class log
        {
            public static void Write(string str)
            {
                Debug.WriteLine("ConnectLink: " + str);
            }
        }

        private CommonSerial myCS;
        private tSerBoardMode boardMode;

        /// <summary>
        /// The GSM/BLE module's settings Open sends: the datalogger type, the APN line and the
        /// init-packet-size line (the last two only for GSM_GPRS_BASIC).
        /// </summary>
        public tDataloggerType dataloggerType;
        public string apn = "";
        public string dbInitPacketSizeCommand = "";

        /// <summary>
        /// The login form's debug switch and debug file.
        /// </summary>
        public bool dbBool;
        public string dbStr = "";

        /// <summary>
        /// Folders and extension of the local command scripts, under the root folder.
        /// </summary>
        public string dirLocalSource = "";
        public string dirLocalScript = "";
        public string dirLocalResult = "";
        public string dirLocalImages = "";
        public string extScript = "";

        /// <summary>
        /// What the link is on (the port), set by GetMyInfo.
        /// </summary>
        public string MyInfo = "";

        public bool GetMyInfo()
        {
            MyInfo = myCS.GetPortName();
            return MyInfo != null;
        }

        /// <summary>
        /// True while the GSM call of the link is up.
        /// </summary>
        public bool brdIsCodeSupported()
        {
            return gsmIsRunning;
        }

        private void SetBoardMode(tSerBoardMode mode)
        {
            boardMode = mode;
        }
    }
}
