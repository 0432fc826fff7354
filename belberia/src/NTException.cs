using System;

namespace belberia
{
	/// <summary>
	/// An error of the DL+ compiler: its number (30003 unknown chunk, 30007 wrong item count,
	/// 30008-30012 wrong table layout or declaration) and, where given, the text naming the place.
	/// </summary>
	public class NTException : Exception
	{
		public readonly int code;

		public NTException(int code) : this(code, "")
		{
		}

		public NTException(int code, string text) : base("DL+ error " + code + (text == "" ? "" : ": " + text))
		{
			this.code = code;
		}
	}
}
