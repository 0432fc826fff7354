namespace belberia
{
	#region Using directives

	using System.Timers;

	using System.Collections;
	using System.Collections.Generic;

	using System.Runtime.InteropServices;

	using System.Drawing.Drawing2D;

	using System.Windows.Forms;

	using System.Management;



	#endregion

	/// <summary>
	/// Digit runs compare by numeric value, so "COM2" sorts before "COM10".
	/// </summary>
	public class NaturalSortComparer : IComparer
	{
		[DllImport("shlwapi.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
		private static extern int StrCmpLogicalW(string x, string y);

		public virtual int Compare(object x, object y)
		{
			// A non-string argument throws InvalidCastException here.
			return StrCmpLogicalW((string)x, (string)y);
		}
	}
}
