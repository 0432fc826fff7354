/*
 * Keeps its text in its own field, read through GetMessage; the constructors leave the base
 * Message unset.
 */
using System;

namespace belberia
{
	public class CommonSerialTimeoutException : Exception
	{
	   	string  myMessage;
		public CommonSerialTimeoutException(string msg)
		{
		    myMessage = msg;
		}
		public CommonSerialTimeoutException()
		{
		}

		public string GetMessage()
		{
			return(myMessage);
		}
		public void SetMessage(string msg)
		{
			myMessage = msg;
		}
	}
}
