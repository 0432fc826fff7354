// Stands in for the CAN adapter driver API that PCANLink calls: the rest of the PCANBasic.cs
// header (beside src/Peak and src/Melsatra) and its native library, not on this host. It is a
// loopback bus: channel USBBUS1 is available; a frame written is handed to Peer (set by a test
// or a simulated board) and the frames Peer returns are queued for Read; with no Peer the
// bench's node (CanNode.cs) answers, and a frame not its own comes back.
namespace Peak.Can.Basic
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using TPCANHandle = System.UInt16;

    public enum TPCANStatus : uint
    {
        PCAN_ERROR_OK = 0x00000,
        PCAN_ERROR_XMTFULL = 0x00001,
        PCAN_ERROR_BUSOFF = 0x00010,
        PCAN_ERROR_QRCVEMPTY = 0x00020,
        PCAN_ERROR_ILLDATA = 0x20000,
        PCAN_ERROR_NODRIVER = 0x40000,
        PCAN_ERROR_ILLOPERATION = 0x80000,
        PCAN_ERROR_ILLMODE = 0x100000,
        PCAN_ERROR_ILLPARAMTYPE = 0x200000,
        PCAN_ERROR_ILLPARAMVAL = 0x400000,
    }

    /// <summary>
    /// The members here are plain 0 to 9, unlike PCAN-Basic, where each carries its BTR0/BTR1
    /// register value; Initialize ignores the rate anyway.
    /// </summary>
    public enum TPCANBaudrate : ushort
    {
        PCAN_BAUD_1M, PCAN_BAUD_800K, PCAN_BAUD_500K, PCAN_BAUD_250K, PCAN_BAUD_125K,
        PCAN_BAUD_100K, PCAN_BAUD_50K, PCAN_BAUD_20K, PCAN_BAUD_10K, PCAN_BAUD_5K,
    }

    public enum TPCANParameter : byte
    {
        PCAN_CHANNEL_CONDITION,
        PCAN_MESSAGE_FILTER,
    }

    public static class PCANBasic
    {
        public const TPCANHandle PCAN_USBBUS1 = 0x51;
        public const TPCANHandle PCAN_USBBUS2 = 0x52;
        public const TPCANHandle PCAN_USBBUS3 = 0x53;
        public const TPCANHandle PCAN_USBBUS4 = 0x54;
        public const TPCANHandle PCAN_USBBUS5 = 0x55;
        public const TPCANHandle PCAN_USBBUS6 = 0x56;
        public const TPCANHandle PCAN_USBBUS7 = 0x57;
        public const TPCANHandle PCAN_USBBUS8 = 0x58;
        public const uint PCAN_CHANNEL_AVAILABLE = 0x01;
        public const uint PCAN_FILTER_OPEN = 0x01;

        /// <summary>The other end of the bus: gets each written frame, returns the frames it sends back.</summary>
        public static Func<TPCANMsg, TPCANMsg[]> Peer;

        static readonly HashSet<TPCANHandle> initialized = new HashSet<TPCANHandle>();
        static readonly Queue<TPCANMsg> received = new Queue<TPCANMsg>();
        static readonly Stopwatch clock = Stopwatch.StartNew();

        public static TPCANStatus Initialize(TPCANHandle channel, TPCANBaudrate btr0btr1)
        {
            if (channel != PCAN_USBBUS1) return TPCANStatus.PCAN_ERROR_NODRIVER;
            lock (received) { initialized.Add(channel); received.Clear(); }
            return TPCANStatus.PCAN_ERROR_OK;
        }

        public static TPCANStatus Uninitialize(TPCANHandle channel)
        {
            lock (received)
                return initialized.Remove(channel) ? TPCANStatus.PCAN_ERROR_OK : TPCANStatus.PCAN_ERROR_ILLOPERATION;
        }

        public static TPCANStatus Reset(TPCANHandle channel)
        {
            lock (received)
            {
                if (!initialized.Contains(channel)) return TPCANStatus.PCAN_ERROR_ILLOPERATION;
                received.Clear();
            }
            return TPCANStatus.PCAN_ERROR_OK;
        }

        public static TPCANStatus Read(TPCANHandle channel, out TPCANMsg message, out TPCANTimestamp timestamp)
        {
            message = new TPCANMsg();
            timestamp = new TPCANTimestamp();
            lock (received)
            {
                if (!initialized.Contains(channel)) return TPCANStatus.PCAN_ERROR_ILLOPERATION;
                if (received.Count == 0) return TPCANStatus.PCAN_ERROR_QRCVEMPTY;
                message = received.Dequeue();
            }
            // The timestamp comes from a host stopwatch at read time, not from the adapter's
            // receive time as in PCAN-Basic.
            long us = clock.ElapsedTicks * 1000000 / Stopwatch.Frequency;
            timestamp.millis = (uint)(us / 1000);
            timestamp.micros = (ushort)(us % 1000);
            return TPCANStatus.PCAN_ERROR_OK;
        }

        public static TPCANStatus Write(TPCANHandle channel, ref TPCANMsg message)
        {
            if (message.DATA == null || message.DATA.Length < message.LEN || message.LEN > 8)
                return TPCANStatus.PCAN_ERROR_ILLDATA;
            TPCANMsg sent = message;
            sent.DATA = (byte[])message.DATA.Clone();
            lock (received)
                if (!initialized.Contains(channel)) return TPCANStatus.PCAN_ERROR_ILLOPERATION;
            Func<TPCANMsg, TPCANMsg[]> peer = Peer;
            TPCANMsg[] answer = peer != null ? peer(sent) : CanNode.Answer(sent);
            lock (received)
                foreach (TPCANMsg m in answer ?? new TPCANMsg[0])
                    received.Enqueue(m);
            return TPCANStatus.PCAN_ERROR_OK;
        }

        public static TPCANStatus GetValue(TPCANHandle channel, TPCANParameter parameter, out uint buffer, uint bufferLength)
        {
            buffer = 0;
            if (parameter != TPCANParameter.PCAN_CHANNEL_CONDITION) return TPCANStatus.PCAN_ERROR_ILLPARAMTYPE;
            buffer = channel == PCAN_USBBUS1 ? PCAN_CHANNEL_AVAILABLE : 0;
            return TPCANStatus.PCAN_ERROR_OK;
        }

        public static TPCANStatus SetValue(TPCANHandle channel, TPCANParameter parameter, ref uint buffer, uint bufferLength)
        {
            if (parameter != TPCANParameter.PCAN_MESSAGE_FILTER) return TPCANStatus.PCAN_ERROR_ILLPARAMTYPE;
            lock (received)
                return initialized.Contains(channel) ? TPCANStatus.PCAN_ERROR_OK : TPCANStatus.PCAN_ERROR_ILLOPERATION;
        }

        public static TPCANStatus GetErrorText(TPCANStatus error, ushort language, StringBuilder buffer)
        {
            // Writes the enum member's name and ignores the language, unlike PCAN-Basic, which
            // gives a descriptive message.
            buffer.Clear().Append(error.ToString());
            return TPCANStatus.PCAN_ERROR_OK;
        }
    }
}
