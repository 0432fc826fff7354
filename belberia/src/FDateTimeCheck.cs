using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace belberia
{
	/// <summary>
	/// Neither constructor reads its buffer, so DT, Ok and e keep their default values.
	/// </summary>
	public class FDateTimeCheck
	{
		public ValueType DT;

		public bool Ok;

		/// <summary>
		/// A checker with no time stamp read yet, for a column to fill later.
		/// </summary>
		public FDateTimeCheck()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FDateTimeCheck(byte[] buffer)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FDateTimeCheck(byte[] buffer, int index)
		{
		}

		private bool isInit = false;

		public Exception e;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsInit()
		{
			return true;
		}
	}
}
