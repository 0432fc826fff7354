using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Xunit;

namespace belberia.Tests
{
	// The runner must run with LD_PRELOAD=stubs/ptyfix.so (stubs/build.sh builds it).
	// CommonSerial's port is static: the classes that open it share a collection, so they never run at once.
	[Collection("CommonSerial")]
	public class SerialTests
	{
		static int boards;

		/// <summary>
		/// The simulated board (stubs/board.py) on a port of its own, stopped by Dispose.
		/// </summary>
		class Board : IDisposable
		{
			public readonly string port = "/dev/ttyUSB9" + Process.GetCurrentProcess().Id + Interlocked.Increment(ref boards);
			Process process;

			public Board()
			{
				string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
				process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs", "board.py") + "\" --port " + port) { UseShellExecute = false });
				for (int i = 0; i < 100 && !File.Exists(port); i++)
					Thread.Sleep(50);
			}

			public void Dispose()
			{
				process.Kill();
				process.WaitForExit(5000);
				if (File.Exists(port))
					File.Delete(port);
			}
		}

		static CommonSerial OpenOn(Board board)
		{
			CommonSerial cs = new CommonSerial(null);
			cs.UpdatePort(tPortStatusGsm.standard, board.port, 19200, Parity.Even, 8, StopBits.One);
			cs.Open();
			return cs;
		}

		[Fact]
		public void TerminalLineGetsTheBoardsAnswerLine()
		{
			using (Board board = new Board())
			{
				CommonSerial cs = OpenOn(board);
				StringBuilder received = new StringBuilder();
				cs.CommonSerialDataTerminal += (s, e) => { lock (received) received.Append(e.GetLine()); };
				cs.SetMode(tSerialMode.Terminal);
				cs.Write("stat");
				for (int i = 0; i < 100 && !received.ToString().EndsWith("\r\n"); i++)
					Thread.Sleep(20);
				cs.ReleaseSerialPort();
				Assert.Equal("SIM 1.0\r\n", received.ToString());
			}
		}

		[Fact]
		public void TimedReadsGiveTheAnswerOrNullAndTimeOutCheckThrows()
		{
			using (Board board = new Board())
			{
				CommonSerial cs = OpenOn(board);
				try
				{
					cs.SetTerminatorSend(tTerminatorSend.ReturnOnly);
					Assert.Equal("Unknown command: ping", cs.WriteAndGetLineTimer("ping", tStatusReceive.WaitLineCrNl, 2000));
					cs.TimeOutCheck();
					string[] lines = cs.WriteAndGetLinesTimer("stat\rx", tStatusReceive.WaitLines, 2000, 2);
					Assert.Equal(new[] { "SIM 1.0", "Unknown command: x" }, lines);

					Stopwatch sw = Stopwatch.StartNew();
					Assert.Null(cs.ReadLineTimer(300));
					Assert.InRange(sw.ElapsedMilliseconds, 250, 2000);
					Assert.Throws<CommonSerialTimeoutException>(() => cs.TimeOutCheck());
					// 9 bytes come ("SIM 1.0" CR LF): a 20-byte packet times out.
					Assert.Null(cs.WriteAndGetBytesPacketTimer("stat", tStatusReceive.WaitBinaryPacketSingle, 20));
				}
				finally
				{
					cs.ReleaseSerialPort();
				}
			}
		}
	}
}
