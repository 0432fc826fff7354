using System;
using System.Runtime.CompilerServices;

namespace belberia

{
    /// <summary>
    /// CRC-16 with the reflected polynomial 0xA001 (0x8005), starting from 0, table driven.
    /// ComputeChecksum* give the CRC of one buffer; Init, Add and GetResult keep a running CRC
    /// over several strings.
    /// </summary>
    [CLSCompliant(true)]
	public class Crc16CLS
	{
		static int polynomial = 0xA001;
		/// <summary>
		/// One entry for each of the 256 values a byte can take, so a byte can index it directly.
		/// </summary>
		static int[] table = new int[256];

		private int crc;

		private static int Update(int value, byte[] bytes)
		{
			for (int i = 0; i < bytes.Length; ++i)
				value = (value >> 8) ^ table[(value ^ bytes[i]) & 0xFF];
			return value;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ComputeChecksum(byte[] bytes)
        {
           return Update(0, bytes);
        }
        /// <summary>
        /// The CRC as two bytes, low byte first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ComputeChecksumBytes(byte[] bytes)
        {
           return BitConverter.GetBytes((ushort)ComputeChecksum(bytes));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ComputeChecksumFromString(string str)
        {
           return ComputeChecksum(System.Text.Encoding.UTF8.GetBytes(str));
        }

		public void Init()
		{
			crc = 0;
		}

		/// <summary>
		/// Carries the running CRC on over the UTF-8 bytes of str.
		/// </summary>
		public void Add(string str)
		{
			crc = Update(crc, System.Text.Encoding.UTF8.GetBytes(str));
		}

		public int GetResult()
		{
			return crc;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Crc16CLS()
        {
			for (int i = 0; i < table.Length; ++i)
			{
				int value = 0;
				int temp = i;
				for (int j = 0; j < 8; ++j)
				{
					if (((value ^ temp) & 0x0001) != 0)
						value = (value >> 1) ^ polynomial;
					else
						value >>= 1;
					temp >>= 1;
				}
				table[i] = value;
			}
        }
    }
}
