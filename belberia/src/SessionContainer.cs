/*
 * Holds the state of a datalogger session: the connected peer, its serial number, the downloaded
 * header and body, and feature flags. All fields are static, so every instance reads and writes
 * the same values. The static constructor and each instance constructor reset the flags and
 * strings, so creating a new instance clears that state for holders of older ones. Header and body
 * are not touched by any constructor. Callers fill the state through setters and read it through
 * the Is and Get methods.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace belberia
{
    public class SessionContainer
    {
        /// <summary>
        /// SetConnectedPeerString yields only DL or Unknown; SetConnectedPeer stores whatever value
        /// it is given.
        /// </summary>
        static private tPeer connectedPeer;
        static private string SerialNumber;

        /// <summary>
        /// Held by reference to the caller's array.
        /// </summary>
        static private byte[] header;
        static private byte[] body;
        static private int sizeHeader;

        static private bool flexDLplus;

        static private bool bodyDownloaded;
        static private bool headerRepairReset;

        static private string lastConnectUsername;

        static private bool longHeaderPacket;

        static private bool flowHeaderPacket;
        static private bool isConnected;

        static private string versionStr;

        static private bool remoteDisplay;
        static private bool remoteMonitor;
        static private bool flowDump;
        static private bool fakeHeader;

        static private bool readParamMD83;
        static private bool readParamM92;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static SessionContainer()
        {
            connectedPeer = tPeer.Unknown;

            SerialNumber = "";
            sizeHeader = 0;
            flexDLplus = false;
            bodyDownloaded = false;
            headerRepairReset = false;

            lastConnectUsername = "";

            longHeaderPacket = false;

            flowHeaderPacket = false;
            isConnected = false;

            versionStr = "";

            remoteDisplay = false;
            remoteMonitor = false;
            flowDump = false;
            fakeHeader = false;

            readParamMD83 = false;
            readParamM92 = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SessionContainer(tPeer peer)
        {
            // The peer given here replaces the shared peer for every instance.
            connectedPeer = peer;

            SerialNumber = "";
            sizeHeader = 0;
            flexDLplus = false;
            bodyDownloaded = false;
            headerRepairReset = false;

            lastConnectUsername = "";

            longHeaderPacket = false;

            flowHeaderPacket = false;
            isConnected = false;

            versionStr = "";

            remoteDisplay = false;
            remoteMonitor = false;
            flowDump = false;
            fakeHeader = false;

            readParamMD83 = false;
            readParamM92 = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SessionContainer()
        {
            connectedPeer = tPeer.Unknown;

            SerialNumber = "";
            sizeHeader = 0;
            flexDLplus = false;
            bodyDownloaded = false;
            headerRepairReset = false;

            lastConnectUsername = "";

            longHeaderPacket = false;

            flowHeaderPacket = false;
            isConnected = false;

            versionStr = "";

            remoteDisplay = false;
            remoteMonitor = false;
            flowDump = false;
            fakeHeader = false;

            readParamMD83 = false;
            readParamM92 = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLastConnectUsername(string str)
        {
            lastConnectUsername = str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLastConnectUsername()
        {
            return lastConnectUsername;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetConnectedPeerString(string str)
        {
            // Exact, case-sensitive match, so "dl" or null gives Unknown.
            if (str == "DL")
                connectedPeer = tPeer.DL;
            else
                connectedPeer = tPeer.Unknown;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetConnectedPeer(tPeer peer)
        {
            connectedPeer = peer;
        }

        /// <summary>
        /// U1 marshals the bool result as a single byte to native callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsFeatureEnabled(tFeatureDL feature)
        {
            // The feature argument is not looked at: every feature counts as enabled exactly when
            // the peer is DL.
            if ((connectedPeer != tPeer.DL))
                return false;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public tPeer GetConnectedPeer()
        {
            return connectedPeer;
        }

        // *** LongHeaderPacket START ***

        [MethodImpl(MethodImplOptions.NoInlining)]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEnabledLongHeaderPacket()
        {
            // Returns true whatever longHeaderPacket holds.
            return true;
        }
        // *** LongHeaderPacket END ***

        [MethodImpl(MethodImplOptions.NoInlining)]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsRecognisedDL()
        {
            // A DL counts as recognised only with a serial number other than "" and "------". A
            // null serial number passes both tests.
            if ((connectedPeer != tPeer.DL))
                return false;
            if (SerialNumber == "")
                return false;
            if (SerialNumber == "------")
                return false;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetStringConnectedPeer()
        {
            // Any value other than DL maps to "Unknown", the text SetConnectedPeerString turns
            // back into Unknown.
            switch (connectedPeer)
            {
                case tPeer.DL:
                    return "DL";
                case tPeer.Unknown:
                    return "Unknown";
            }
            return "Unknown";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSerialNumber()
        {
            return SerialNumber;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSerialNumber(string sn)
        {
            SerialNumber = sn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHeader(byte[] arr, int size)
        {
            // The size is stored as given and not checked against arr.Length; GetSizeHeader
            // returns it.
            header = arr;
            sizeHeader = size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GetHeader()
        {
            return header;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBody(byte[] arr, int begin, int len)
        {
            // Keeps the caller's array itself when the range covers all of it; otherwise keeps a
            // copy of the given range.
            body = arr;
            // For a 10-byte arr, begin 2 and len 5 keep a new 5-byte copy of arr[2] to arr[6].
            // Begin 0 and len 10 keep arr itself, so later writes to arr show in GetBody. A null
            // arr stores null.
            if (arr != null && (begin != 0 || len != arr.Length))
            {
                body = new byte[len];
                System.Array.Copy(arr, begin, body, 0, len);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GetBody()
        {
            return body;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsFlex()
        {
            // This flag and the ones read below are set to false by every constructor.
            return flexDLplus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetSizeHeader()
        {
            return sizeHeader;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBodyDownloaded([MarshalAs(UnmanagedType.U1)] bool val)
        {
            // Stored as given; the constructors reset it to false.
            bodyDownloaded = val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsBodyDownloaded()
        {
            return bodyDownloaded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHeaderRepairReset([MarshalAs(UnmanagedType.U1)] bool val)
        {
            headerRepairReset = val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetHeaderRepairReset()
        {
            return headerRepairReset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsFlowHeader()
        {
            return flowHeaderPacket;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsAvailableRemoteDisplay()
        {
            return remoteDisplay;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsAvailableRemoteMonitor()
        {
            return remoteMonitor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsAvailableFlowDump()
        {
            return flowDump;
        }
    }
}
