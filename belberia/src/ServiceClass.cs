namespace belberia
{
	/// <summary>
	/// Small text services.
	/// </summary>
	public static class ServiceClass
	{
		/// <summary>
		/// prefix followed by the part of str between its first sep and the next one (or its end);
		/// all of str when it holds no sep. StrMiddle("$acq;:delay=5", ":", "in: ") is "in: delay=5".
		/// </summary>
		public static string StrMiddle(string str, string sep, string prefix)
		{
			int i = str.IndexOf(sep);
			if (i < 0)
				return prefix + str;
			int j = str.IndexOf(sep, i + sep.Length);
			return prefix + (j < 0 ? str.Substring(i + sep.Length) : str.Substring(i + sep.Length, j - i - sep.Length));
		}
	}
}
