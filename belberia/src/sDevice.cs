/*
 * Holds one device's name, id, process id and family, set by the constructor.
 */
using System.Runtime.CompilerServices;

namespace belberia
{
	public class sDevice
	{
		public string Name;
		public int Id;
		public int ProcessId;
		public eFamily Family;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sDevice(string str, int i, int p, eFamily ef)
		{
			Name = str;
			Id = i;
			ProcessId = p;
			Family = ef;
		}
	}
}
