using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Xunit;

namespace belberia.Tests
{
	// The runner must run with LD_PRELOAD=stubs/ptyfix.so and MONO_IOMAP=all. CommonSerial's port
	// is static: every test class opening it belongs to the "SerialPort" collection.
	[Collection("CommonSerial")]
	public class DataloggerTwoTests
	{
		/// <summary>
		/// The simulated board (stubs/board.py with stubs/board_dump.py) on /dev/ttyUSB3n<pid>, with
		/// its memories in the folder dir; stopped by Dispose. The runner's pid keeps apart the
		/// boards of runs on one machine.
		/// </summary>
		class Board : IDisposable
		{
			public readonly string port;
			public readonly string dir = Path.Combine(Path.GetTempPath(), "dl2board" + Guid.NewGuid().ToString("N"));
			Process process;

			public Board(int n, Action<string> prepare = null)
			{
				port = "/dev/ttyUSB3" + n + Process.GetCurrentProcess().Id;
				Directory.CreateDirectory(dir);
				if (prepare != null)
					prepare(dir);
				string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
				// BOARD_DIR is set through env: reading this process's environment while another test
				// sets a variable can crash Mono.
				process = Process.Start(new ProcessStartInfo("env", "BOARD_DIR=\"" + dir + "\" python3 \"" + Path.Combine(root, "stubs", "board.py") + "\" --port " + port) { UseShellExecute = false });
				for (int i = 0; i < 100 && !File.Exists(port); i++)
					Thread.Sleep(50);
			}

			public void Signal(string name)
			{
				Process.Start(new ProcessStartInfo("kill", "-" + name + " " + process.Id) { UseShellExecute = false }).WaitForExit(5000);
			}

			public void Dispose()
			{
				if (!process.HasExited)
					process.Kill();
				process.WaitForExit(5000);
				if (File.Exists(port))
					File.Delete(port);
				Directory.Delete(dir, true);
			}
		}

		static CommonSerial OpenOn(Board board)
		{
			CommonSerial cs = new CommonSerial(null);
			cs.UpdatePort(tPortStatusGsm.standard, board.port, 19200, Parity.Even, 8, StopBits.One);
			cs.Open();
			return cs;
		}

		static void WaitFor(Func<bool> done, int ms)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!done() && sw.ElapsedMilliseconds < ms)
				Thread.Sleep(20);
		}

		static NamesContainer Names(string dir)
		{
			return new NamesContainer(dir, dir, "user", dir, dir, new VersionContainer());
		}

		[Fact]
		public void RemoteMonitorSessionIsAcknowledgedAndLogged()
		{
			using (Board board = new Board(2, dir =>
			{
				Directory.CreateDirectory(Path.Combine(dir, "Z"));
				File.WriteAllText(Path.Combine(dir, "Z", "RemoteMonitorHeader.txt"), "MONITOR\r\n");
				File.WriteAllText(Path.Combine(dir, "Z", "RemoteMonitorLegend.txt"), "T\r\nP\r\n");
			}))
			{
				CommonSerial cs = OpenOn(board);
				try
				{
					RemoteMonitor rm = new RemoteMonitor(cs, new SessionContainer(), Names(board.dir), new VersionContainer());
					List<string> shown = new List<string>();
					// The session's last event comes once it is closed and its log written.
					bool ended = false;
					rm.RemoteMonitorData += (s, e) => { lock (shown) { shown.Add(e.GetLine2()); ended = !rm.IsOpen(); } };
					rm.Open(tGsmConnection.GSM_CONNECTED);
					board.Signal("USR1");
					WaitFor(() => { lock (shown) return ended; }, 8000);
					rm.timer.Stop();
					Assert.False(rm.IsOpen());
					lock (shown)
						Assert.Equal(new[] { "@1;TEMP 21.5", "@2;PRESS 1013", "@1;LEVEL 42" }, shown.Distinct());
					string log = File.ReadAllText(Directory.GetFiles(Path.Combine(board.dir, "Z", "Log"), "RemoteMonitor_*.txt").Single());
					Assert.Contains("MONITOR", log);
					Assert.Contains(" T P ", log);
					Assert.Contains("@2;PRESS 1013", log);
				}
				finally
				{
					cs.ReleaseSerialPort();
				}
			}
		}
	}
}
