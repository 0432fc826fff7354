using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace belberia
{
	/// <summary>
	/// ASCII control characters the datalogger frames use.
	/// </summary>
	public enum eSymbol
	{
		SOH = 0x01,
		STX = 0x02,
		ETX = 0x03
	}

	/// <summary>
	/// Named control sequences sent to the datalogger, by name.
	/// </summary>
	public static class StrEncode
	{
		public static Dictionary<string, byte[]> map = new Dictionary<string, byte[]>
		{
			{ "ESC", new byte[] { 0x1B } },
			{ "STXNUL", new byte[] { (byte)eSymbol.STX, 0x00 } }
		};

		/// <summary>
		/// The virtual keys, in the order of their codes; ByteScan turns an entry's number into
		/// the code of the key at that place.
		/// </summary>
		public static Keys[] VKEY = Enum.GetValues(typeof(Keys)).Cast<Keys>().Where(k => k <= Keys.OemClear).Distinct().ToArray();
	}
}
