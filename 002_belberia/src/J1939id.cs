using System.Runtime.CompilerServices;

namespace belberia
{
	/// <summary>
	/// CANid holds a 29-bit J1939 identifier: priority and data-page bits, then format, specific
	/// and source fields of 8 bits each.
	/// </summary>
	public struct J1939id
	{
		public int CANid;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte GetPrioRDP()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte GetPF()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte GetPS()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte GetSA()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int SetId(int priordpPgn, byte sa)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int SetId(byte priordp, int pgn, byte sa)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int SetId(byte priordp, byte pf, byte ps, byte sa)
		{
			return 0;
		}

		/// <summary>
		/// In J1939, a format below 240 makes the specific field a destination address, outside the
		/// group number.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetPGN()
		{
			return 0;
		}
	}
}
