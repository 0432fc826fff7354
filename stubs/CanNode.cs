// Stands in for the unit under test on the bench's CAN bus (the bus itself is PCANBasic.cs):
// the frames written on the bus that are the node's get its answer; any other frame comes back
// as it was (the bus's echo). What the node speaks:
// - text frames on 0x100 (up to 8 ASCII bytes each, CR ends a command): "?GS" (is the link
//   there) -> "OK".
// Present false takes the node off the bus (every frame comes back as it was).
namespace Peak.Can.Basic
{
    using System.Collections.Generic;
    using System.Text;

    public static class CanNode
    {
        public static bool Present = true;

        const uint textId = 0x100;
        static readonly StringBuilder text = new StringBuilder();

        public static TPCANMsg[] Answer(TPCANMsg m)
        {
            if (!Present)
                return new[] { m };
            if (m.ID == textId)
                return Text(Encoding.ASCII.GetString(m.DATA, 0, m.LEN));
            return new[] { m };
        }

        static TPCANMsg[] Text(string part)
        {
            text.Append(part);
            string all = text.ToString();
            int cr = all.IndexOf('\r');
            if (cr < 0)
                return new TPCANMsg[0];
            text.Clear();
            string cmd = all.Substring(0, cr);
            string answer = cmd == "?GS" ? "OK" : "?";
            List<TPCANMsg> frames = new List<TPCANMsg>();
            byte[] bytes = Encoding.ASCII.GetBytes(answer + "\r");
            for (int i = 0; i < bytes.Length; i += 8)
            {
                TPCANMsg f = new TPCANMsg { ID = textId, MSGTYPE = TPCANMessageType.PCAN_MESSAGE_EXTENDED, DATA = new byte[8] };
                f.LEN = (byte)System.Math.Min(8, bytes.Length - i);
                System.Array.Copy(bytes, i, f.DATA, 0, f.LEN);
                frames.Add(f);
            }
            return frames.ToArray();
        }
    }
}
