using System;

namespace belberia
{
    /// <summary>
    /// One CAN frame as PCANLink hands it on: identifier, length, the 8 data bytes and when it
    /// was taken.
    /// </summary>
    public class MessageStatus
    {
        public uint id;
        public byte len;
        public byte[] data;
        public DateTime time;

        public MessageStatus(uint id, byte len, byte[] data, DateTime time)
        {
            this.id = id;
            this.len = len;
            this.data = data;
            this.time = time;
        }
    }
}
