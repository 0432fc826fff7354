using System;
using System.Runtime.CompilerServices;

namespace belberia
{
	public class mem_cMemRow
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public mem_cMemRow(eType Type, int StartAddr, int RowNumber, eFamily Family)
		{
			m_eType = Type;
			m_RowNumber = RowNumber;
			m_eFamily = Family;
			m_bEmpty = true;

			// Row sizes: program rows of 32 instructions (dsPIC30F) or 64 (the other families),
			// EEPROM rows of 16 words, configuration rows of one word. Every instruction or word
			// takes two addresses.
			if (m_eType == eType.Program)
				m_RowSize = (m_eFamily == eFamily.dsPIC30F) ? 32 : 64;
			else if (m_eType == eType.EEProm)
				m_RowSize = 16;
			else
				m_RowSize = 1;
			m_Address = StartAddr + RowNumber * m_RowSize * 2;

			// Unprogrammed words read 0xFFFF.
			m_Data = new uint[m_RowSize * 2];
			for (int i = 0; i < m_Data.Length; i++)
				m_Data[i] = 0xFFFF;
			// A program instruction is sent in 3 bytes, an EEPROM or configuration word in 2.
			m_pBuffer = new byte[m_RowSize * (m_eType == eType.Program ? 3 : 2)];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int SendBufferDim()
		{
			// Command byte, 3 address bytes, the row.
			return 4 + m_pBuffer.Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool InsertData(int Address, string strHexVal)
		{
			if (Address < m_Address || Address >= m_Address + m_RowSize * 2)
				return false;
			m_Data[Address - m_Address] = Convert.ToUInt32(strHexVal, 16);
			m_bEmpty = false;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FormatData()
		{
			// Little endian: an instruction's low word, then the low byte of its high word.
			for (int i = 0; i < m_RowSize; i++)
			{
				if (m_eType == eType.Program)
				{
					m_pBuffer[3 * i] = (byte)(m_Data[2 * i] & 0xFF);
					m_pBuffer[3 * i + 1] = (byte)((m_Data[2 * i] >> 8) & 0xFF);
					m_pBuffer[3 * i + 2] = (byte)(m_Data[2 * i + 1] & 0xFF);
				}
				else
				{
					m_pBuffer[2 * i] = (byte)(m_Data[2 * i] & 0xFF);
					m_pBuffer[2 * i + 1] = (byte)((m_Data[2 * i] >> 8) & 0xFF);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool PacketIsNotVoid()
		{
			return !m_bEmpty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] PacketToSend()
		{
			byte[] packet = new byte[SendBufferDim()];
			switch (m_eType)
			{
				case eType.Program: packet[0] = COMMAND_WRITE_PM; break;
				case eType.EEProm: packet[0] = COMMAND_WRITE_EE; break;
				default: packet[0] = COMMAND_WRITE_CM; break;
			}
			packet[1] = (byte)(m_Address & 0xFF);
			packet[2] = (byte)((m_Address >> 8) & 0xFF);
			packet[3] = (byte)((m_Address >> 16) & 0xFF);
			Array.Copy(m_pBuffer, 0, packet, 4, m_pBuffer.Length);
			return packet;
		}

		/// <summary>
		/// Bootloader commands: write a program, EEPROM or configuration row.
		/// </summary>
		public const byte COMMAND_WRITE_PM = 0x03;
		public const byte COMMAND_WRITE_EE = 0x05;
		public const byte COMMAND_WRITE_CM = 0x07;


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
