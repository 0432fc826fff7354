using System;
using System.Windows.Forms;
using tItemPrintFormatType = belberia.tItemPrintFormat;

namespace belberia
{
	//-------------------------------------------------------------------------
	/// <summary>
	/// 
	/// This class is used by fetching a Data Base Name at boot and processed to store
	/// the Table and Item descriptor structure (FlexTableDescriptor and FlexItemDescriptor).
	/// 
	/// It is also used to describe the same table structure present on thermocouples.
	/// 
	/// </summary>
	//-------------------------------------------------------------------------

	public class FlexItemDescriptor
	{
		public tItemType type;
		public tItemName name;
		public tItemUnit unit;
		public tItemResol resol;
		public tItemPrintMask printMask;
		public tItemPrintFormat printFormat;
		public tItemColJust colJust;
		public int colWidth;
		public int linePos;
		public int numWorkingZones;
		
		public tItemQualifier qualifier_1;
		public tItemQualifier qualifier_2;

		//-------------------------------------------------------------------------
		/// <summary>
		/// Process a ITEM descriptor section
		/// </summary>
		/// <param name="arrUC"></param>
		/// <param name="numZ"></param>
		//-------------------------------------------------------------------------
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FlexItemDescriptor(byte[] arrUC, int numZ)
		{
			// p walks a packed record; a real or integer item spans 98 bytes, bits or text 99,
			// utime 103.
			int p = 0;
			numWorkingZones = numZ;

			// Item type
			// --------------------
			type = (tItemType)arrUC[p];
			++p;

			// Item name
			// --------------------
			name = new tItemName();
			for (int i = 0; i < 16; ++i, ++p)
				name.Nm[i] = arrUC[p];

			// Item unit
			// --------------------
			unit = new tItemUnit();
			for (int i = 0; i < 16; ++i, ++p)
				unit.Un[i] = arrUC[p];
			// Unit is cut to the reported length plus one byte, while name keeps all 16 bytes.
			Array.Resize(ref unit.Un, NMUtil.StrLen(unit.Un) + 1);

			// Item resolution
			// --------------------
			resol = new tItemResol();
			resol.type = (tItemResolType)arrUC[p];
			++p;
		
			// Four value bytes are always consumed, even for a resolution type no case handles, so
			// later offsets stay fixed.
			uint v = NMUtil.pb2U32_LE(arrUC, p);
			p += 4;

			switch (resol.type)
			{
				case tItemResolType.cardinal:
					// format 0 to 4, arm +1 to value before use
					resol.digits = (int)v;
					break;

				case tItemResolType.exponent:
					// 0...3 means 1e-0...1e-3
					resol.res = v;
					break;

				case tItemResolType.scientific:
					// format can be anything below 100 but only tens matter
					resol.digits = (int)(v / 10);
					break;
			}

			// Item print mask
			// --------------------
			printMask = new tItemPrintMask();
			// The mask width depends on the item type, which shifts every later offset by 1, 2 or
			// 6 bytes.
			switch (type)
			{
				case tItemType.bits:
					printMask.arr = new int[2];
					// mask made of four hexa digits
					printMask.arr[0] = arrUC[p];
					p++;
					printMask.arr[1] = arrUC[p];
					p++;
					break;

				case tItemType.real:
					// cardinal made of one byte
					printMask.digits = arrUC[p];
					++p;
					break;

				case tItemType.integer:
					// same as real
					printMask.digits = arrUC[p];
					++p;
					break;

				case tItemType.text:
					// text mask made of 2 monoction numbers
					printMask.arr = new int[2];
					printMask.arr[0] = arrUC[p];
					p++;
					printMask.arr[1] = arrUC[p];
					p++;
					break;

				case tItemType.utime:
					// identifier & year1 & second 1/100 checkboxes
					printMask.arr = new int[6];
					printMask.arr[0] = arrUC[p];
					p++;
					printMask.arr[1] = arrUC[p];
					p++;
					printMask.arr[2] = arrUC[p];
					p++;
					printMask.arr[3] = arrUC[p];
					p++;
					printMask.arr[4] = arrUC[p];
					p++;
					printMask.arr[5] = arrUC[p];
					p++;
					break;

				default:
					Dialog.Error("Item mask must not match this type\n", type.ToString());
					// An unknown type returns here, leaving printFormat, the column fields and
					// both qualifiers at their defaults.
					return;
			}

			// Item print format (takes only the first WZ into account)
			// --------------------
			printFormat = new tItemPrintFormat();
			printFormat.type = (tItemPrintFormatType)arrUC[p];
			++p;
			
			printFormat.numDigits = arrUC[p];
			++p;
			
			// w is a bit mask of x,width (not used)
			// l is a bit mask of y,length (not used)
			// pattern is a text that can contain characters from 0 to 8 not used,
			// as '^' and ';' are used as markers and multiple size field mask are forbidden
			for (int i = 0; i < 44; ++i, ++p)
				printFormat.pattern[i] = arrUC[p];

			// Item column type
			// --------------------
			colJust = (tItemColJust)arrUC[p];
			++p;

			// Item column width
			// --------------------
			colWidth = arrUC[p];
			++p;

			// Item position on line
			// --------------------
			linePos = arrUC[p];
			++p;

			// Item qualifiers
			// --------------------
			qualifier_1 = new tItemQualifier();
			qualifier_1.len = arrUC[p];
			++p;
			
			// Assembled least significant byte first, so bytes 01 02 00 00 give 0x201.
			qualifier_1.qualCode = (uint)(arrUC[p] |
											(arrUC[p + 1] << 8) |
											(arrUC[p + 2] << 16) |
											(arrUC[p + 3] << 24));
			p += 4;

			qualifier_2 = new tItemQualifier();
			qualifier_2.len = arrUC[p];
			++p;
			
			// This is the last field of the record, so p is not advanced afterwards.
			qualifier_2.qualCode = (uint)(arrUC[p] |
				(arrUC[p + 1] << 8) |
				(arrUC[p + 2] << 16) |
				(arrUC[p + 3] << 24));
		}

		// Fields of an item record. Inside this class these names stand for the record parts below,
		// not for the code lists of the same names in General.cs.
		public class tItemName
		{
			public byte[] Nm = new byte[16];
		}

		public class tItemUnit
		{
			public byte[] Un = new byte[16];
		}

		public class tItemResol
		{
			public tItemResolType type;
			public int digits;
			public uint res;
		}

		public class tItemPrintMask
		{
			public int[] arr;
			public int digits;
		}

		public class tItemPrintFormat
		{
			public tItemPrintFormatType type;
			public int numDigits;
			public byte[] pattern = new byte[44];
		}

		public class tItemQualifier
		{
			public int len;
			public uint qualCode;
		}
	}

	/// <summary>
	/// How the four value bytes of an item resolution are read.
	/// </summary>
	public enum tItemResolType
	{
		Unknown,
		cardinal,
		exponent,
		scientific,
	}
}
