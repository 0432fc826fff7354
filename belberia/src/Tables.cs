using System;
using System.Windows.Forms;

namespace belberia
{
	/// <summary>
	/// enumLen is 11, the count of the members before it. New types go above it.
	/// </summary>
	public enum tItemType
	{
    Unknown,
		TimeDate,   
		Uchar,
		Schar,    // Number of 1 byte signed char
		Uint,			// nr. of --- STANDARD unsigned integer
		Sint,			// nr. of --- STANDARD   signed integer
    Ulong,
    NullInput,
		String20,  // Number of 20 Byte char
		String7,  // Number of 7 byte char
    Slong,
    enumLen,
		bits, real, integer, text, utime,
	};


	/// <summary>
	/// The values follow declaration order, not the version in the name. Appending new entries
	/// keeps earlier values unchanged.
	/// </summary>
	public enum tPeer
	{ 
		Unknown,
		Ver_1_1_00,
		Ver_1_1_01,
		Ver_1_1_03, 
		Ver_1_1_05, 
    Ver_1_1_07,
    Ver_1_1_09,
		Ver_ATG_1_1_07,
		Ver_ATG_1_1_09,
    Ver_ATG_1_1_11,
    Ver_ATG_1_1_13, 
		Ver_MID_W3_1_1_07,
    Ver_GC_1_1_09, 
    Ver_GC_1_1_11, 
    Ver_Sole_1_0_01,
		Ver_M92_1_1_13, 
    Ver_M93_ATG_1_0_01,
    Ver_M93_BL_1_0_01,
		DL,
	}
}
