using System;
using System.Runtime.CompilerServices;

namespace belberia
{
	public class mem_cMemRow
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public mem_cMemRow(eType Type, int StartAddr, int RowNumber, eFamily Family)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int SendBufferDim()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool InsertData(int Address, string strHexVal)
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FormatData()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool PacketIsNotVoid()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] PacketToSend()
		{
			return null;
		}


		byte[] m_pBuffer;
		bool m_bEmpty;
		eType m_eType;
		int m_RowNumber;
		eFamily m_eFamily;
		int m_RowSize;

		/// <summary>
		/// Public, so callers can change the address and data directly, bypassing InsertData and
		/// FormatData.
		/// </summary>
		public int m_Address;
		public uint[] m_Data;
	}
}
