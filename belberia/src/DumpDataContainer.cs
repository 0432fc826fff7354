/*
 * Keeps a dump source and logical and physical pointers in static fields, so all instances share
 * them and each constructor resets them, the logical pointer to 1 and the physical one to 0;
 * TotalDataLen alone is per instance.
 */
namespace belberia
{
	public class DumpDataContainer
	{
		private static tGenTableSource actualDump;
		private static int logicalPointer;
		private static int physicalPointer;

		public DumpDataContainer(tGenTableSource source)
		{
			actualDump = source;
			logicalPointer = 1;
			physicalPointer = 0;
		}

		public DumpDataContainer()
		{
			actualDump = tGenTableSource.None;
			logicalPointer = 1;
			physicalPointer = 0;
		}

		public void SetActualDump(tGenTableSource val)
		{
			actualDump = val;
		}
		
		public tGenTableSource GetActualDump()
		{
			return actualDump;
		}
		
		public void SetPP(int val)
		{
			physicalPointer = val;
		}

		public void SetLP(int val)
		{
			logicalPointer = val;
		}
		public int GetLP()
		{
			return logicalPointer;
		}
		public int GetPP()
		{
			return physicalPointer;
		}

		/// <summary>
		/// A flow of numPackets packets of lenPacket bytes: TotalDataLen is its length in bytes.
		/// </summary>
		public void FillArraysForFlow(int numPackets, int lenPacket)
		{
			// Casting to long before multiplying keeps 100000 packets of 65536 bytes at 6553600000
			// instead of overflowing int.
			TotalDataLen = (long)numPackets * lenPacket;
		}

		public long TotalDataLen;
	}
}
