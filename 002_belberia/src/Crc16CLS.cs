using System;
using System.Runtime.CompilerServices;

namespace belberia

{
    [CLSCompliant(true)]
	public class Crc16CLS
	{
		static int polynomial = 0xA001;
		/// <summary>
		/// One entry for each of the 256 values a byte can take, so a byte can index it directly.
		/// </summary>
		static int[] table = new int[256];

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ComputeChecksum(byte[] bytes)
        {
           return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ComputeChecksumBytes(byte[] bytes)
        {
           return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ComputeChecksumFromString(string str)
        {
           return 0;
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Crc16CLS()
        {
        }
    }
}
