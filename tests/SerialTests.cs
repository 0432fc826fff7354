using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using Peak.Can.Basic;
using Xunit;

namespace belberia.Tests
{
	// The runner must run with LD_PRELOAD=stubs/ptyfix.so (stubs/build.sh builds it).
	[Collection("SerialPort")]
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

		[Fact]
		public void PortListsHoldTheBoardsPort()
		{
			using (Board board = new Board())
			{
				CommonSerial cs = new CommonSerial(null);
				string[] names = cs.CheckAvailablePorts().Split(';');
				Assert.Contains(board.port, names);
				// The board is no modem: AT gets no OK.
				Assert.Equal(tPortStatusGsm.NOTmodemGSM, cs.CheckGSM(board.port, Array.IndexOf(names, board.port)));
				Assert.False(cs.IsGSM());
				cs.ReleaseSerialPort();
				Assert.Equal(tPortStatusGsm.Undefined, cs.CheckGSM("/dev/ttyUSB_none", 0));
				SerialPortMgmt mgmt = new SerialPortMgmt();
				ComPortDescriptor port = mgmt.GetComPortScope().Single(p => p.name == board.port);
				Assert.Equal(tPortType.True_Serial, port.type);
				mgmt.SetPortName(board.port);
				Assert.Equal(board.port, mgmt.GetPortName());
				mgmt.SetPortName("/dev/ttyUSB_none");
				Assert.Null(mgmt.GetPortName());
			}
		}

		[Fact]
		public void PCANLinkWritesAFrameAndReadsTheAnswerFromTheBus()
		{
			PCANLink link = new PCANLink();
			link.Init(250);
			link.Write(0x123, 2, new byte[] { 0x0A, 0xBB });
			Assert.Equal("291,PCAN_MESSAGE_EXTENDED,2,0A,BB,00,00,00,00,00,00;", link.ReadFrameTimeout(100));
			Assert.Null(link.ReadFrameTimeout(50));

			PCANBasic.Peer = m => new[] { new TPCANMsg { ID = m.ID + 1, MSGTYPE = TPCANMessageType.PCAN_MESSAGE_STANDARD, LEN = 1, DATA = new byte[] { (byte)(m.DATA[0] + 1), 0, 0, 0, 0, 0, 0, 0 } } };
			try
			{
				link.Write(0x10, 1, new byte[] { 0x41 });
				MessageStatus answer = link.ReadMessagesTimeout(100).Single();
				Assert.Equal(0x11u, answer.id);
				Assert.Equal(0x42, answer.data[0]);
			}
			finally
			{
				PCANBasic.Peer = null;
				link.Release();
			}
		}
	}
}
