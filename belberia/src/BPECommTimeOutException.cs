using System;

namespace belberia
{
	/// <summary>
	/// The BPEh board did not answer (BPEhLink.CheckIsReady, SendAndWaitAnsWarning).
	/// </summary>
	public class BPECommTimeOutException : Exception
	{
		public BPECommTimeOutException(string msg) : base(msg)
		{
		}
	}
}
