using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace belberia
{
	//-------------------------------------------------------------------------
	/// <summary>
	/// 
	/// This class is used by fetching a Data Base Name at boot and processed to store
	/// the dictionary structure
	/// 
	/// It is also used to describe the same dictionary structure present on thermocouples.
	/// 
	/// </summary>
	//-------------------------------------------------------------------------
	public partial class FlexTableDescriptor : IDisposable
	{
		public tTableName name;
		public int numByte;
		public int numItems;
		public tTableMask mask;
		public int numLines;

		public uint ppBegin;
		public uint ppLogicalPointerAdd;
		private void nn()
		{
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// From a section descriptor define inherited class
		/// </summary>
		/// <param name="arrUC"></param>
		//-------------------------------------------------------------------------
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FlexTableDescriptor(byte[] arrUC)
		{
			// Fixed 41-byte header: a 24-byte name, then numByte, numItems, a one-byte mask,
			// numLines and ppBegin, integers least significant byte first.
			int p = 0;

			name = new tTableName();
			for (int i = 0; i < 24; ++i, ++p)
				name.Nm[i] = arrUC[p];
			// Trimmed to exactly the reported length, with no extra byte as the item unit keeps.
			Array.Resize(ref name.Nm, NMUtil.StrLen(name.Nm));
			
			// A top byte of 0x80 or more yields a negative count.
			numByte = (int)(arrUC[p] | (arrUC[p + 1] << 8) | (arrUC[p + 2] << 16) | (arrUC[p + 3] << 24));
			p += 4;
			
			numItems = (int)(arrUC[p] | (arrUC[p + 1] << 8) | (arrUC[p + 2] << 16) | (arrUC[p + 3] << 24));
			p += 4;
			
			mask = (tTableMask)arrUC[p];
			++p;
			
			numLines = (int)(arrUC[p] | (arrUC[p + 1] << 8) | (arrUC[p + 2] << 16) | (arrUC[p + 3] << 24));
			p += 4;
			
			ppBegin = (uint)(arrUC[p] | (arrUC[p + 1] << 8) | (arrUC[p + 2] << 16) | (arrUC[p + 3] << 24));
			// ppLogicalPointerAdd is not read from the record and stays 0 for this constructor.
			p += 4;
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// From a section descriptor define inherited class
		/// </summary>
		//-------------------------------------------------------------------------
		public FlexTableDescriptor(
			tTableName nm,
			int nb,
			int ni,
			tTableMask mk,
			int nl,
			int pb
		)
		{
			name = nm;
			numByte = nb;
			numItems = ni;
			mask = mk;
			numLines = nl;
			// A negative pb wraps around, so -1 becomes 0xFFFFFFFF.
			ppBegin = (uint)pb;
			// Adds no offset when dblmask(6) holds, otherwise 0x100.
			ppLogicalPointerAdd = (uint)(dblmask(6) ? 0x0 : 0x100);
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// From a section descriptor define inherited class
		/// </summary>
		//-------------------------------------------------------------------------
		public FlexTableDescriptor(
			tTableName nm,
			int nb,
			int ni,
			tTableMask mk,
			int nl, 
			uint pb,
			uint pl
		)
		{
			name = nm;
			numByte = nb;
			numItems = ni;
			mask = mk;
			numLines = nl;
			ppBegin = (uint)pb;
			ppLogicalPointerAdd = (uint)pl;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// True when bit n of the table mask is set.
		/// </summary>
		private bool dblmask(int n)
		{
			return (((int)mask >> n) & 1) != 0;
		}

		// Inside this class the name is the 24-byte name field of the record, not the code list
		// of the same name in General.cs.
		public class tTableName
		{
			public byte[] Nm = new byte[24];
		}
	}
}
