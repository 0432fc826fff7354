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
	/// Digit runs compare by numeric value, so "COM2" sorts before "COM10"; other characters
	/// compare without regard to case, as the Windows shell orders file names.
	/// </summary>
	public class NaturalSortComparer : IComparer
	{
		public virtual int Compare(object x, object y)
		{
			// A non-string argument throws InvalidCastException here.
			string a = (string)x;
			string b = (string)y;
			int i = 0, j = 0;
			while (i < a.Length && j < b.Length)
			{
				int c;
				if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
				{
					int ei = i, ej = j;
					while (ei < a.Length && char.IsDigit(a[ei])) ei++;
					while (ej < b.Length && char.IsDigit(b[ej])) ej++;
					// Leading zeros don't count; then the longer number is the bigger one.
					string na = a.Substring(i, ei - i).TrimStart('0');
					string nb = b.Substring(j, ej - j).TrimStart('0');
					c = (na.Length != nb.Length) ? na.Length - nb.Length : string.CompareOrdinal(na, nb);
					i = ei;
					j = ej;
				}
				else
				{
					c = string.Compare(a, i, b, j, 1, System.StringComparison.CurrentCultureIgnoreCase);
					i++;
					j++;
				}
				if (c != 0)
					return System.Math.Sign(c);
			}
			return System.Math.Sign((a.Length - i) - (b.Length - j));
		}
	}
}
