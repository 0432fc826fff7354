/*
 * Holds the result of a serial operation: status and text belong to each instance, while the byte
 * buffer and packet array are static and shared by every instance.
 */
using System.Windows.Forms;

namespace belberia
{
    public class SerialResult
    {
        tStatusSerialResult status;
        string str;
        /// <summary>
        /// Static, so a buffer set through one instance is read and replaced through all others.
        /// </summary>
        static byte[] buffer;
        static byte[][] arrPack;

        public SerialResult()
        {            
        }
        public void SetStatus(tStatusSerialResult st)
        {
            status = st;
        }
        public tStatusSerialResult GetStatus()
        {
            return status;
        }
        public void SetString(string s)
        {
            str = s;
        }
        public string GetString()
        {
            return str;
        }
        public void SetBuffer(byte[] arr)
        {
            buffer = arr;
        }
        public byte[] GetBuffer()
        {
            return buffer;
        }
        public void SetPackets(byte[][] packets)
        {
            arrPack = packets;
        }
        /// <summary>
        /// Needs InitPackets or SetPackets first, and id must be below the packet count or the
        /// indexing throws.
        /// </summary>
        public void CopyPacketSingle(int id, byte[] packet)
        {
            arrPack[id] = packet;
        }
        public byte[][] GetPackets()
        {
            return arrPack;
        }
        public void InitPackets(int numPackets, int lenPacket)
        {
            //initialize the array of packets
            arrPack = new byte[numPackets][];
            for (int i = 0; i < numPackets; i++)
            {
                arrPack[i] = new byte[lenPacket];
            }
        }
        /// <summary>
        /// Clears the shared buffer and packets for every instance, not just this one, and leaves
        /// the status unchanged.
        /// </summary>
        public void TimedOut()
        {
            buffer = null;
            str = null;
            arrPack = null;
        }
    }
}
