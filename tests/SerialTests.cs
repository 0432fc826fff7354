/*
 * Drives a CommonSerial taken from a Board and checks the answers it reads, once through the
 * terminal-mode event and once through the blocking timed reads. The timed reads also set the
 * timeout flag that TimeOutCheck reports.
 */
using System.Diagnostics;
using System.Text;
using System.Threading;
using Xunit;

namespace belberia.Tests
{
	[Collection("CommonSerial")]
	public class SerialTests
	{
		[Fact]
		public void TerminalLineGetsTheBoardsAnswerLine()
		{
			using (Board board = new Board(90))
			{
				CommonSerial cs = board.Serial();
				StringBuilder received = new StringBuilder();
				// The event can be raised away from the test's thread, so Append is done under a
				// lock on the builder.
				cs.CommonSerialDataTerminal += (s, e) => { lock (received) received.Append(e.GetLine()); };
				cs.SetMode(tSerialMode.Terminal);
				cs.Write("stat");
				// Polls at most 100 times 20 ms, about two seconds, until the line's CR LF has
				// arrived.
				for (int i = 0; i < 100 && !received.ToString().EndsWith("\r\n"); i++)
					Thread.Sleep(20);
				cs.ReleaseSerialPort();
				Assert.Equal("SIM 1.0\r\n", received.ToString());
			}
		}

		[Fact]
		public void TimedReadsGiveTheAnswerOrNullAndTimeOutCheckThrows()
		{
			using (Board board = new Board(91))
			{
				CommonSerial cs = board.Serial();
				cs.SetTerminatorSend(tTerminatorSend.ReturnOnly);
				Assert.Equal("Unknown command: ping", cs.WriteAndGetLineTimer("ping", tStatusReceive.WaitLineCrNl, 2000));
				cs.TimeOutCheck();
				string[] lines = cs.WriteAndGetLinesTimer("stat\rx", tStatusReceive.WaitLines, 2000, 2);
				Assert.Equal(new[] { "SIM 1.0", "Unknown command: x" }, lines);

				Stopwatch sw = Stopwatch.StartNew();
				// Nothing is pending, so the read waits out its 300 ms and gives null. That
				// expired wait makes the next TimeOutCheck throw, while the earlier check passed.
				Assert.Null(cs.ReadLineTimer(300));
				Assert.InRange(sw.ElapsedMilliseconds, 250, 2000);
				Assert.Throws<CommonSerialTimeoutException>(() => cs.TimeOutCheck());
				// 9 bytes come ("SIM 1.0" CR LF): a 20-byte packet times out.
				Assert.Null(cs.WriteAndGetBytesPacketTimer("stat", tStatusReceive.WaitBinaryPacketSingle, 20));
			}
		}
	}
}
