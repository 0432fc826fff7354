using System.Diagnostics;

namespace belberia
{
	/// <summary>
	/// The program's trace log.
	/// </summary>
	public static class Log4Norvato
	{
		/// <summary>
		/// Writes message to the trace log when condition is false; the caller goes on.
		/// </summary>
		public static void Assert(bool condition, string message)
		{
			if (!condition)
				Trace.WriteLine("Assert: " + message);
		}
	}
}
