using System.Diagnostics;

namespace belberia
{
	/// <summary>
	/// Times a step of the DL+ compiler; Stop(true) writes the elapsed time to the debug output.
	/// </summary>
	public class SBStopWatch
	{
		private Stopwatch sw = new Stopwatch();

		public void Start()
		{
			sw.Reset();
			sw.Start();
		}

		public void Stop(bool print)
		{
			sw.Stop();
			if (print)
				Debug.WriteLine("DL+ step: " + sw.Elapsed.TotalMilliseconds + " ms");
		}
	}
}
