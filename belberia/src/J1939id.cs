/*
 * Packs and unpacks a J1939-style CAN identifier held in one int. Bits 24-28 hold priority with
 * the reserved and data-page bits; below them, one byte each, are the PDU format PF, the PDU
 * specific PS and the source address SA.
 */
using System.Runtime.CompilerServices;

namespace belberia
{
	public struct J1939id
	{
		public int CANid;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte GetPrioRDP()
		{
			return (byte)((CANid >> 24) & 0x1F);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte GetPF()
		{
			return (byte)((CANid >> 16) & 0xFF);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte GetPS()
		{
			return (byte)((CANid >> 8) & 0xFF);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte GetSA()
		{
			return (byte)(CANid & 0xFF);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int SetId(int priordpPgn, byte sa)
		{
			// priority, data page and group number above the source address
			CANid = (priordpPgn << 8) | sa;
			return CANid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int SetId(byte priordp, int pgn, byte sa)
		{
			// Example: priordp 0x18, pgn 0xFEF1 and sa 0x00 give 0x18FEF100.
			CANid = (priordp << 24) | (pgn << 8) | sa;
			return CANid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int SetId(byte priordp, byte pf, byte ps, byte sa)
		{
			CANid = (priordp << 24) | (pf << 16) | (ps << 8) | sa;
			return CANid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetPGN()
		{
			// The low two bits of the top byte become PGN bits 16-17.
			int pgn = ((GetPrioRDP() & 0x03) << 16) | (GetPF() << 8);
			// PF below 240 makes PS a destination address, so PS is left out of the PGN. For
			// example, 0x18FEF100 has PF 254 and PGN 0xFEF1, while 0x18EA00F9 has PF 234 and PGN
			// 0xEA00.
			return GetPF() < 240 ? pgn : pgn | GetPS();
		}
	}
}
