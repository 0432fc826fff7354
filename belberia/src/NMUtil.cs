using System;

namespace belberia
{
	/// <summary>
	/// Helpers for the byte records of the datalogger descriptors.
	/// </summary>
	public static class NMUtil
	{
		/// <summary>
		/// Length of a NUL-terminated byte string; the whole array when it holds no NUL.
		/// </summary>
		public static int StrLen(byte[] arr)
		{
			int len = Array.IndexOf(arr, (byte)0);
			return len < 0 ? arr.Length : len;
		}

		/// <summary>
		/// Four bytes from p, least significant first.
		/// </summary>
		public static uint pb2U32_LE(byte[] arr, int p)
		{
			return (uint)(arr[p] | (arr[p + 1] << 8) | (arr[p + 2] << 16) | (arr[p + 3] << 24));
		}
	}
}
