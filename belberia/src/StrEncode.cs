using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace belberia
{
	/// <summary>
	/// Named control sequences sent to the board, by name. The remote monitor acknowledges a data
	/// packet with ACK and "R1" or "R0" (its sequence).
	/// </summary>
	public static class StrEncode
	{
		public static Dictionary<string, byte[]> map = new Dictionary<string, byte[]>
		{
			{ "ESC", new byte[] { 0x1B } },
			{ "STXNUL", new byte[] { (byte)eSymbol.STX, 0x00 } },
			{ "ack_R1_Modo_RM", new byte[] { 0x06, (byte)'R', (byte)'1' } },
			{ "ack_R0_Modo_RM", new byte[] { 0x06, (byte)'R', (byte)'0' } }
		};

		/// <summary>
		/// The virtual keys, in the order of their codes; ByteScan turns an entry's number into
		/// the code of the key at that place.
		/// </summary>
		public static Keys[] VKEY = Enum.GetValues(typeof(Keys)).Cast<Keys>().Where(k => k <= Keys.OemClear).Distinct().ToArray();
	}
}
