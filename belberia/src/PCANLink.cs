using System;
using System.Text;

namespace belberia
{
    public partial class PCANLink
    {
        /// <summary>
        /// CAN identifier of the text frames: a command goes out and its answer comes back in
        /// frames of up to 8 ASCII bytes on it, the last one ending with CR.
        /// </summary>
        private const uint textFrameId = 0x100;

        private bool background;
        private BoardFamilyContainer boardFamily;

        /// <summary>
        /// A link for a device page on the channel and bit rate of refPCAN, the program's
        /// link (USBBUS1 when there is none).
        /// </summary>
        public PCANLink(bool bck, PCANLink refPCAN, BoardFamilyContainer refBFC) : this()
        {
            background = bck;
            boardFamily = refBFC;
            if (refPCAN != null)
            {
                m_PcanHandle = refPCAN.m_PcanHandle;
                m_Baudrate = refPCAN.m_Baudrate;
                m_HandlesArray = refPCAN.m_HandlesArray;
            }
        }

        /// <summary>
        /// Sends str and CR as text frames and returns the answer text (without CR), also left
        /// in reader.recbuf and reader.recsiz; null when no answer ends within timeOut ms.
        /// </summary>
        public string WriteStrNOPOLL(string str, BPEhReader reader, int timeOut)
        {
            byte[] arr = Encoding.ASCII.GetBytes(str + "\r");
            for (int i = 0; i < arr.Length; i += 8)
            {
                byte[] data = new byte[8];
                int len = Math.Min(8, arr.Length - i);
                Array.Copy(arr, i, data, 0, len);
                Write(textFrameId, (byte)len, data);
            }

            StringBuilder answer = new StringBuilder();
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeOut);
            while (DateTime.UtcNow < end)
            {
                MessageStatus[] frames = ReadMessagesTimeout(Math.Max(5, (int)(end - DateTime.UtcNow).TotalMilliseconds));
                if (frames == null)
                    break;
                foreach (MessageStatus frame in frames)
                {
                    if (frame.id != textFrameId)
                        continue;
                    answer.Append(Encoding.ASCII.GetString(frame.data, 0, Math.Min((int)frame.len, 8)));
                    int cr = answer.ToString().IndexOf('\r');
                    if (cr >= 0)
                    {
                        reader.recbuf = answer.ToString(0, cr);
                        reader.recsiz = cr;
                        return reader.recbuf;
                    }
                }
            }
            reader.recbuf = "";
            reader.recsiz = 0;
            return null;
        }
    }
}
