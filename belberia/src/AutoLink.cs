/*
 * Runs command exchanges over a CommonSerial. The constructor binds its read, write, mode and
 * receive-clearing methods to delegate fields and sets console mode. Setup configures the port,
 * and GetVer sends a status query and screens the reply.
 */
using System;
using System.IO.Ports;

namespace belberia
{
	public class AutoLink
	{
		private CommonSerial myCommonSerial;
		private WriteAndGetLineTimeoutCharDelayDelegate WriteAndGetLineTimeoutCharDelay;
		private ReadLineTimerDelegate FlowPeeker;

		public DoSomethingDelegate TimeOutCheck;
		private SetModeDelegate SetMode;
		public GetModeDelegate GetMode;
		public ClearRQDelegate ClearRX;

		public AutoLink(CommonSerial refSerial, BoardFamilyContainer refBFC)
		{
		   	myCommonSerial = refSerial;
		   	WriteAndGetLineTimeoutCharDelay = myCommonSerial.WriteAndGetLineTimeoutCharDelay;
		   	FlowPeeker = myCommonSerial.ReadLineTimer;
		   	TimeOutCheck = myCommonSerial.TimeOutCheck;
		   	GetMode = myCommonSerial.GetMode;
		   	SetMode = myCommonSerial.SetMode;
		   	ClearRX = myCommonSerial.ClearRQ;
		   	// Every AutoLink therefore starts in console mode before Setup or Open is called.
		   	SetMode(tSerialMode.CONSOLE);
		   	return;
		}
		
		public void Open()
		{
			myCommonSerial.Open();
		}
			
		public void Close()
		{
			myCommonSerial.ReleaseSerialPort();
		}
		
		public void Setup(string portname, int baudrate)
		{
			// Framing is fixed at no parity, 8 data bits and one stop bit; only the port name and
			// baud rate vary.
			myCommonSerial.UpdatePort(tPortStatusGsm.standard, portname, baudrate, Parity.None, 8, StopBits.One);
		}
		
		public string ReadAnsStr(string str, tStatusReceive strec, int timeout, int chardelay)
		{
			// No answer within the timeout reads as an empty answer.
			return WriteAndGetLineTimeoutCharDelay(str, strec, timeout, chardelay) ?? "";
		}
		
		public void StopFlow(int time)
		{
			FlowPeeker(0);
			return;
		}
		
		public string GetVer(string bf)
		{
			string ans = ReadAnsStr("stat", tStatusReceive.IS_STATUS_COMMAND, 50, 0);
			// A reply that contains Unknown command, in any letter case, yields an empty string.
			return (ans.IndexOf("Unknown command", StringComparison.CurrentCultureIgnoreCase) < 0) ? ans : "";
		}
		
		
	}
}
