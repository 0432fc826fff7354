// Stands in for the unit under test on the bench's CAN bus (the bus itself is PCANBasic.cs):
// the frames written on the bus that are the node's get its answer; any other frame comes back
// as it was (the bus's echo). What the node speaks:
// - text frames on 0x100 (up to 8 ASCII bytes each, CR ends a command): "?GS" (is the link
//   there) -> "OK".
// - CANopen node Node: NMT reset (0x000: 0x81, node or 0) -> boot-up (0x700 + Node: 0); NMT start
//   (0x01) makes it operational, and then it sends its PDO (0x180 + Node: X and Y, 16 bits little
//   endian, in 0.01 degrees), and again at each SYNC (0x080). An SDO write of its zero (0x600 + Node:
//   22 11 61 01, then 0 or "cali") -> 0x580 + Node: 60 11 61 01; its angles read from there on as
//   they are now less the angles at the zero, until its next NMT reset.
// - J1939 node at Address: a request (PF 0xEA) for the address claim (PGN 0xEE00) -> its address
//   claim (NAME with identity number Identity); for the slope group (PGN 0xF029) -> the group
//   (X and Y as above).
// Present false takes the node off the bus (every frame comes back as it was).
namespace Peak.Can.Basic
{
    using System.Collections.Generic;
    using System.Text;

    public static class CanNode
    {
        public static bool Present = true;
        public static int Node = 1;
        public static byte Address = 0x80;
        public static int Identity = 123456;
        public static short AngleX = 3;
        public static short AngleY = -2;

        static bool operational;
        static short zeroX, zeroY;

        const uint textId = 0x100;
        static readonly StringBuilder text = new StringBuilder();

        public static TPCANMsg[] Answer(TPCANMsg m)
        {
            if (!Present)
                return new[] { m };
            if (m.ID == textId)
                return Text(Encoding.ASCII.GetString(m.DATA, 0, m.LEN));
            if (m.ID == 0x000 && m.LEN == 2 && (m.DATA[1] == 0 || m.DATA[1] == Node))
            {
                if (m.DATA[0] == 0x81)
                {
                    operational = false;
                    zeroX = zeroY = 0;
                    return new[] { Frame((uint)(0x700 + Node), 0) };
                }
                if (m.DATA[0] == 0x01)
                {
                    operational = true;
                    return new[] { Angles((uint)(0x180 + Node)) };
                }
            }
            if (m.ID == 0x080 && operational)
                return new[] { Angles((uint)(0x180 + Node)) };
            if (m.ID == 0x600 + Node && m.LEN == 8 && m.DATA[0] == 0x22 && m.DATA[1] == 0x11 && m.DATA[2] == 0x61 && m.DATA[3] == 0x01)
            {
                zeroX = AngleX;
                zeroY = AngleY;
                return new[] { Frame((uint)(0x580 + Node), 0x60, 0x11, 0x61, 0x01, 0, 0, 0, 0) };
            }
            if (((m.ID >> 16) & 0xFF) == 0xEA && m.LEN == 3)
            {
                int pgn = m.DATA[0] | m.DATA[1] << 8 | m.DATA[2] << 16;
                if (pgn == 0xEE00)
                    return new[] { Frame(0x18EEFF00u | Address, (byte)Identity, (byte)(Identity >> 8), (byte)((Identity >> 16) & 0x1F), 0, 0, 0, 0, 0) };
                if (pgn == 0xF029)
                    return new[] { Angles(0x0CF02900u | Address) };
            }
            return new[] { m };
        }

        static TPCANMsg Frame(uint id, params byte[] data)
        {
            byte[] d = new byte[8];
            System.Array.Copy(data, d, data.Length);
            return new TPCANMsg { ID = id, MSGTYPE = TPCANMessageType.PCAN_MESSAGE_EXTENDED, LEN = (byte)data.Length, DATA = d };
        }

        static TPCANMsg Angles(uint id)
        {
            short x = (short)(AngleX - zeroX), y = (short)(AngleY - zeroY);
            return Frame(id, (byte)x, (byte)(x >> 8), (byte)y, (byte)(y >> 8));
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
