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
		public void DumpWritesTheBoardsMemoryToTheDumpFileAndARefusedDumpNone()
		{
			byte[] memory = Enumerable.Range(0, 300).Select(i => (byte)(i * 31 + 7)).ToArray();
			using (Board board = new Board(0, dir => File.WriteAllBytes(Path.Combine(dir, "dump_Stato.bin"), memory)))
			{
				CommonSerial cs = OpenOn(board);
				try
				{
					IoSettings.PathDump = board.dir + "/";
					BlackBoxDumpMachineDue dump = new BlackBoxDumpMachineDue(cs, new SessionContainer(), Names(board.dir));
					List<tStatusDumpCable> steps = new List<tStatusDumpCable>();
					dump.FlowProgressDataDumpCable += (s, e) => { lock (steps) steps.Add(e.GetStatus()); };
					string file = Path.Combine(board.dir, "Dump_Stato.txt");

					dump.DownloadRequest(BlackBoxDumpMachineDue.tDMChoice.DumpStato);
					WaitFor(() => { dump.Cycle(); return dump.WellDone(); }, 5000);
					Assert.True(dump.WellDone());
					string[] hex = File.ReadAllText(file).Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
					Assert.Equal(memory, hex.Select(h => Convert.ToByte(h, 16)).ToArray());
					Assert.Equal(19, File.ReadAllLines(file).Length);
					Assert.Contains(tStatusDumpCable.SetUploadOperationIdle, steps);

					// The board has no Cnt dump: it refuses, and no file is written.
					dump.DownloadRequest(BlackBoxDumpMachineDue.tDMChoice.DumpCnt);
					WaitFor(() => { dump.Cycle(); lock (steps) return steps.Contains(tStatusDumpCable.DeniedMsgToBeLogged); }, 5000);
					Assert.Contains(tStatusDumpCable.DeniedMsgToBeLogged, steps);
					Assert.False(File.Exists(Path.Combine(board.dir, "Dump_Cnt.txt")));
				}
				finally
				{
					IoSettings.PathDump = null;
					cs.ReleaseSerialPort();
				}
			}
		}

		[Fact]
		public void RemoteDisplayShowsTheBoardsLinesAndKeys()
		{
			using (Board board = new Board(1))
			{
				CommonSerial cs = OpenOn(board);
				try
				{
					RemoteDisplay rd = new RemoteDisplay(cs, Names(board.dir), new VersionContainer(), tDisplayLineTag.Terminal);
					List<string> lines = new List<string>();
					rd.RemoteDisplayData += (s, e) => { lock (lines) lines.Add(e.GetLine()); };
					rd.Open(tGsmConnection.Idle);
					WaitFor(() => { lock (lines) return lines.Contains("VALUE 0"); }, 3000);
					rd.SendCommand("+");
					WaitFor(() => { lock (lines) return lines.Contains("VALUE 1"); }, 3000);
					rd.Close();
					// The board's kind (PVST) is never shown; Close ends with a marker.
					Assert.Equal(new[] { "TEMP", "VALUE 0", "TEMP", "VALUE 1", null }, lines);
				}
				finally
				{
					cs.ReleaseSerialPort();
				}
			}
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

		[Fact]
		public void AutodetectFindsTheBoardsVersion()
		{
			using (Board board = new Board(3))
			{
				CommonSerial cs = new CommonSerial(null);
				AutoLink link = new AutoLink(cs, null);
				Assert.Contains(board.port, cs.CheckAvailablePorts().Split(';'));
				PortDetection found = new PortDetection { portName = board.port, baudRate = 19200 };
				link.Setup(found.portName, found.baudRate);
				link.Open();
				found.firmwareVer = link.GetVer(null);
				found.isActive = found.firmwareVer != "";
				link.Close();
				Assert.True(found.isActive);
				Assert.Equal("SIM 1.0", found.firmwareVer);
			}
		}

		[Fact]
		public void EepromImageClonedDownAndUpAgainIsEqualAndAWrongImageRefused()
		{
			using (Board source = new Board(4))
			using (Board target = new Board(5, dir => File.WriteAllBytes(Path.Combine(dir, "eeprom.bin"), new byte[1256])))
			{
				CommonSerial cs = OpenOn(source);
				try
				{
					CloneEE clone = new CloneEE(cs, null);
					string last = null;
					AutoResetEvent done = new AutoResetEvent(false);
					clone.ProgressChanged += (s, e) => { if (e.GetMessage().StartsWith("Clone ")) { last = e.GetMessage(); done.Set(); } };
					clone.Open();
					string image = Path.Combine(source.dir, "image.bin");
					clone.Download(image);
					Assert.True(done.WaitOne(10000));
					Assert.Equal("Clone completed: EEPROM read", last);
					byte[] read = File.ReadAllBytes(image);
					Assert.Equal(8 + 1256, read.Length);

					cs.UpdatePort(tPortStatusGsm.standard, target.port, 19200, Parity.Even, 8, StopBits.One);
					cs.Open();
					clone.Upload(read);
					Assert.True(done.WaitOne(10000));
					Assert.Equal("Clone completed: EEPROM written", last);
					string again = Path.Combine(target.dir, "again.bin");
					clone.Download(again);
					Assert.True(done.WaitOne(10000));
					Assert.Equal(read, File.ReadAllBytes(again));
					Assert.Equal(read.Skip(8), File.ReadAllBytes(Path.Combine(target.dir, "eeprom.bin")));

					clone.Upload(read.Take(100).ToArray());
					Assert.True(done.WaitOne(10000));
					Assert.Equal("Clone failed: The image does not fit this board", last);
					clone.Close();
				}
				finally
				{
					cs.ReleaseSerialPort();
				}
			}
		}

		/// <summary>
		/// An Intel-HEX record with its checksum.
		/// </summary>
		static string Record(int address, int type, params byte[] data)
		{
			List<byte> rec = new List<byte> { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type };
			rec.AddRange(data);
			rec.Add((byte)(-rec.Sum(b => b) & 0xFF));
			return ":" + string.Concat(rec.Select(b => b.ToString("X2")));
		}

		[Fact]
		public void HexFileUploadedToTheBoardAndACorruptLineRefused()
		{
			using (Board board = new Board(6))
			{
				CommonSerial cs = OpenOn(board);
				try
				{
					Bootloader boot = new Bootloader(cs, null, null, null);
					List<string> messages = new List<string>();
					AutoResetEvent done = new AutoResetEvent(false);
					boot.ProgressChanged += (s, e) => { lock (messages) messages.Add(e.GetMessage()); if (e.GetProgress() == 100) done.Set(); };
					string[] hex = {
						Record(0, 4, 0, 0),
						Record(0x0000, 0, 0xAA, 0xBB, 0xCC, 0x00, 0x11, 0x22, 0x33, 0x00),
						Record(0x0100, 0, 0x44, 0x55, 0x66, 0x00),
						Record(0, 1)
					};
					string path = Path.Combine(board.dir, "fw.hex");
					string flash = Path.Combine(board.dir, "flash.txt");

					string[] corrupt = (string[])hex.Clone();
					corrupt[2] = corrupt[2].Substring(0, 12) + "0" + corrupt[2].Substring(13);
					File.WriteAllLines(path, corrupt);
					boot.Start(new UploaderInit(tActivityUploader.BootloaderPIC, path));
					Assert.True(done.WaitOne(10000));
					Assert.Contains("HEX line 3 is corrupt: nothing uploaded", messages);

					File.WriteAllLines(path, hex);
					boot.Start(new UploaderInit(tActivityUploader.BootloaderPIC, path));
					Assert.True(done.WaitOne(10000));
					WaitFor(() => File.Exists(flash), 3000);
					string[] programmed = File.ReadAllLines(flash);
					Assert.Contains("000000 CCBBAA", programmed);
					Assert.Contains("000002 332211", programmed);
					Assert.Contains("000080 665544", programmed);
					Assert.Contains("000082 FFFFFF", programmed);
					Assert.Equal(128, programmed.Length);
				}
				finally
				{
					cs.ReleaseSerialPort();
				}
			}
		}
	}
}
