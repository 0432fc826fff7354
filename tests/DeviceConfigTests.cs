using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace belberia.Tests
{
	// The runner must run with LD_PRELOAD=stubs/ptyfix.so (stubs/build.sh builds it) and under
	// xvfb-run. CommonSerial's port is static: the classes that open it share a collection.
	[Collection("CommonSerial")]
	public class DeviceConfigTests
	{
		/// <summary>
		/// The simulated board (stubs/board.py, with stubs/board_bpeh.py) on /dev/ttyUSB<n>,
		/// stopped by Dispose.
		/// </summary>
		class Board : IDisposable
		{
			public readonly string port;
			Process process;

			public Board(int n)
			{
				port = "/dev/ttyUSB" + n;
				string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
				process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs", "board.py") + "\" --port " + port) { UseShellExecute = false });
				for (int i = 0; i < 100 && !File.Exists(port); i++)
					Thread.Sleep(50);
			}

			public CommonSerial Open()
			{
				CommonSerial cs = new CommonSerial(null);
				cs.UpdatePort(tPortStatusGsm.standard, port, 19200, Parity.Even, 8, StopBits.One);
				cs.Open();
				return cs;
			}

			public void Dispose()
			{
				process.Kill();
				process.WaitForExit(5000);
				if (File.Exists(port))
					File.Delete(port);
			}
		}

		[Fact]
		public void LinkSpeaksTheConsole()
		{
			using (Board board = new Board(60))
			{
				CommonSerial cs = board.Open();
				try
				{
					BPEhLink link = new BPEhLink(cs, null);
					link.CheckIsReady("Unknown command", 0);
					link.SendLineCfg("GAIN=33\r", 0);
					Assert.Equal("GAIN=33", Encoding.Default.GetString(link.GetReadBuffer()));
					Assert.Equal("GAIN=33", link.SendAndWaitAnsBPE("GAIN=", -1));
					Assert.Equal("$", link.SendAndWaitAns("$reset;", 200));
				}
				finally
				{
					cs.ReleaseSerialPort();
				}
			}
		}
	}
}
