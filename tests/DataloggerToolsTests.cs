using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace belberia.Tests
{
	// The runner must run with LD_PRELOAD=stubs/ptyfix.so, MONO_IOMAP=all and under xvfb-run. The
	// datalogger's tools, driven through Form1's own controls and methods against the simulated board.
	[Collection("CommonSerial")]
	public class DataloggerToolsTests
	{
		/// <summary>
		/// The simulated board (stubs/board.py with stubs/board_dump.py) on /dev/ttyUSB10n, with its
		/// memories in the folder dir; stopped by Dispose.
		/// </summary>
		class Board : IDisposable
		{
			public readonly string port;
			public readonly string dir = Path.Combine(Path.GetTempPath(), "dltools" + Guid.NewGuid().ToString("N"));
			Process process;

			public Board(int n, Action<string> prepare = null)
			{
				port = "/dev/ttyUSB10" + n;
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

		/// <summary>
		/// Posts to the window's thread, as under Application.Run (see TerminalPageTests).
		/// </summary>
		class FormContext : SynchronizationContext
		{
			Control control;

			public FormContext(Control c)
			{
				control = c;
			}

			public override void Post(SendOrPostCallback d, object state)
			{
				control.BeginInvoke(d, state);
			}

			public override SynchronizationContext CreateCopy()
			{
				return this;
			}
		}

		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		static T Get<T>(Form1 form, string field)
		{
			return (T)typeof(Form1).GetField(field, Any).GetValue(form);
		}

		static object Call(Form1 form, string method, params object[] args)
		{
			return typeof(Form1).GetMethod(method, Any).Invoke(form, args);
		}

		static bool Until(Func<bool> done)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!done() && sw.ElapsedMilliseconds < 10000)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return done();
		}

		/// <summary>
		/// A shown main window whose port is the board's.
		/// </summary>
		static Form1 Start(Board board)
		{
			Form1 form = new Form1();
			form.Show();
			SynchronizationContext.SetSynchronizationContext(new FormContext(form));
			Get<SettingsObject>(form, "mySettings").portName = board.port;
			return form;
		}

		static string Status(Form1 form)
		{
			return Get<ToolStripStatusLabel>(form, "statusMessage").Text;
		}

		[Fact]
		public void DumpStartedFromTheDataloggerTabWritesItsFiles()
		{
			// The board's EEPROM dump: 8192 bytes in packets of 256.
			byte[] memory = Enumerable.Range(0, 8192).Select(i => (byte)(i * 7 + 3)).ToArray();
			using (Board board = new Board(0))
			{
				// The dump is a user's.
				new User().SetLevel(tUserLevel.User);
				Form1 form = Start(board);
				// A dump folder chosen after the start is used at once.
				IoSettings.PathDump = board.dir + "/";
				string file = board.dir + "/Dump_EEprom.";
				try
				{
					Get<TabControl>(form, "tabControl1").SelectedTab = Get<TabPage>(form, "tabPage3");
					Get<ComboBox>(form, "comboBoxDumpChoice").SelectedItem = BlackBoxDumpMachineDue.tDMChoice.DumpEEprom;
					Get<CheckBox>(form, "checkBoxCsv").Checked = true;
					Button dump = Get<Button>(form, "dumpButton");
					dump.PerformClick();
					Assert.False(dump.Enabled);
					Assert.True(Until(() => dump.Enabled), Status(form));
					Assert.Contains("completed", Status(form));
					string[] hex = File.ReadAllText(file + "txt").Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
					Assert.Equal(memory, hex.Select(h => Convert.ToByte(h, 16)).ToArray());
					// The .csv: a line a packet, its bytes comma-separated.
					string[] csv = File.ReadAllLines(file + "csv");
					Assert.Equal(32, csv.Length);
					Assert.Equal(memory, csv.SelectMany(line => line.Split(',')).Select(h => Convert.ToByte(h, 16)).ToArray());
					Assert.False(Get<Button>(form, "cancelDumpButton").Enabled);
					Assert.False(CommonSerial.serialPort.IsOpen);

					dump.PerformClick();
					Get<Button>(form, "cancelDumpButton").PerformClick();
					Assert.Equal("Dump cancelled: DumpEEprom", Status(form));
					// A dump the board refuses writes no file.
					Get<ComboBox>(form, "comboBoxDumpChoice").SelectedItem = BlackBoxDumpMachineDue.tDMChoice.DumpCnt;
					dump.PerformClick();
					Assert.True(Until(() => dump.Enabled));
					Assert.False(File.Exists(board.dir + "/Dump_Cnt.txt"));
				}
				finally
				{
					form.Close();
					new User().SetLevel(tUserLevel.Unknown);
				}
			}
		}

		[Fact]
		public void RemoteDisplayShowsTheBoardsLinesAndSendsItsKeys()
		{
			using (Board board = new Board(1))
			{
				Form1 form = Start(board);
				try
				{
					ToolStripButton open = Get<ToolStripButton>(form, "remoteDisplayToolStripButton");
					TextBox display = Get<TextBox>(form, "rdTextBox1");
					open.PerformClick();
					Assert.True(open.Checked);
					Assert.True(Until(() => display.Text.Contains("VALUE 0")), Status(form));
					Get<Button>(form, "rdPlusButton").PerformClick();
					Assert.True(Until(() => display.Text.Contains("VALUE 1")));
					Assert.Equal(new[] { "TEMP", "VALUE 1" }, display.Lines);

					Get<Button>(form, "rdCloseButton").PerformClick();
					Assert.False(open.Checked);
					Assert.False(Get<Button>(form, "rdPlusButton").Enabled);
					Assert.True(Get<SplitContainer>(form, "splitContainer1").Panel2Collapsed);
				}
				finally
				{
					form.Close();
				}
			}
		}

		[Fact]
		public void RemoteMonitorKeepsWaitingForCallsUntilClosed()
		{
			using (Board board = new Board(5))
			{
				// The monitor is a supervisor's.
				new User().SetLevel(tUserLevel.Supervisor);
				Form1 form = Start(board);
				typeof(NamesContainer).GetField("genPath", Any).SetValue(Get<NamesContainer>(form, "myNC"), board.dir + "\\Z");
				RemoteMonitor monitor = Get<RemoteMonitor>(form, "myRemoteMonitor");
				try
				{
					Get<TabControl>(form, "tabControl1").SelectedTab = Get<TabPage>(form, "tabPage3");
					Get<Button>(form, "rMonitorOpenButton").PerformClick();
					// Each call ends its session; the monitor opens again for the next one.
					for (int call = 0; call < 2; call++)
					{
						Assert.True(Until(() => monitor.IsOpen() && Form1.myCommonSerial.GetMode() == tSerialMode.RemoteMonitor));
						board.Signal("USR1");
						Assert.True(Until(() => !monitor.IsOpen()));
						Assert.True(Until(() => Get<TextBox>(form, "rMonitorTB2").Text == "@1;LEVEL 42"));
						Get<TextBox>(form, "rMonitorTB2").Text = "";
					}
					Assert.True(Until(() => monitor.IsOpen()));
					Get<Button>(form, "rMonitorCloseButton").PerformClick();
					Assert.True(Get<Button>(form, "rMonitorOpenButton").Enabled);
				}
				finally
				{
					form.Close();
					new User().SetLevel(tUserLevel.Unknown);
				}
			}
		}

		[Fact]
		public void AutodetectFindsTheBoardsVersion()
		{
			using (Board board = new Board(2))
			{
				Form1 form = Start(board);
				try
				{
					Get<SettingsObject>(form, "mySettings").portName = null;
					Get<ToolStripMenuItem>(form, "startAutodetectToolStripMenuItem").PerformClick();
					BackgroundWorker worker = Get<BackgroundWorker>(form, "backgroundWorkerAutodetect");
					Assert.True(Until(() => !worker.IsBusy && Get<PortDetection[]>(form, "arrPortDetection") != null));
					PortDetection found = Get<PortDetection[]>(form, "arrPortDetection").Single(pd => pd.portName == board.port);
					Assert.True(found.isActive);
					Assert.Equal("SIM 1.0", found.firmwareVer);
					Assert.Contains(board.port + ": SIM 1.0", Get<ToolStripDropDownButton>(form, "toolStripDropDownButtonAutodetect").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
					// A port that answered becomes the program's port.
					Assert.False(string.IsNullOrEmpty(Get<SettingsObject>(form, "mySettings").portName));
				}
				finally
				{
					form.Close();
				}
			}
		}

		[Fact]
		public void EepromClonedDownFromTheBoardIntoAFile()
		{
			byte[] eeprom = Enumerable.Range(0, 1256).Select(i => (byte)(i * 7 + 1)).ToArray();
			using (Board board = new Board(3, dir => File.WriteAllBytes(Path.Combine(dir, "eeprom.bin"), eeprom)))
			{
				Form1 form = Start(board);
				try
				{
					string image = Path.Combine(board.dir, "image.bin");
					Call(form, "CloneEEStart", tActivityUploader.CloneEEdown, image);
					Assert.True(Until(() => Status(form).StartsWith("Clone ")));
					Assert.Equal("Clone completed: EEPROM read", Status(form));
					Assert.Equal(eeprom, File.ReadAllBytes(image).Skip(8));
					Assert.True(Get<ToolStripMenuItem>(form, "cloneEEToolStripMenuItem").Enabled);

					// An image cloned up reaches the board; one of another size is refused.
					byte[] up = File.ReadAllBytes(image);
					up[20] ^= 0xFF;
					File.WriteAllBytes(image, up);
					Call(form, "CloneEEStart", tActivityUploader.CloneEEup, image);
					Assert.True(Until(() => Status(form) == "Clone completed: EEPROM written"), Status(form));
					Assert.Equal(up.Skip(8), File.ReadAllBytes(Path.Combine(board.dir, "eeprom.bin")));
					File.WriteAllBytes(image, new byte[100]);
					Call(form, "CloneEEStart", tActivityUploader.CloneEEup, image);
					Assert.True(Until(() => Status(form) == "Clone failed: The image does not fit this board"), Status(form));
				}
				finally
				{
					form.Close();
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
		public void HexUploadedFromTheBootloaderMenuReachesTheBoard()
		{
			using (Board board = new Board(4))
			{
				Form1 form = Start(board);
				try
				{
					string path = Path.Combine(board.dir, "fw.hex");
					File.WriteAllLines(path, new[] { Record(0, 4, 0, 0), Record(0x0000, 0, 0xAA, 0xBB, 0xCC, 0x00), Record(0, 1) });
					// The item's own upload, with the file its dialog would give.
					UploaderInit menu = (UploaderInit)Get<ToolStripMenuItem>(form, "bootloaderGP200ToolStripMenuItem").Tag;
					Call(form, "BootloaderStart", new UploaderInit(menu.uploaderActivity, path));
					ToolStripMenuItem boot = Get<ToolStripMenuItem>(form, "bootloaderToolStripMenuItem");
					Assert.False(boot.Enabled);
					Assert.True(Until(() => boot.Enabled), Status(form));
					string flash = Path.Combine(board.dir, "flash.txt");
					Assert.True(Until(() => File.Exists(flash)));
					Assert.Contains("000000 CCBBAA", File.ReadAllLines(flash));
					Assert.Equal(100, Get<ToolStripProgressBar>(form, "StatusProgressBar").Value);

					// An Aux item's upload: refused for a corrupt file, then reaching the board; the
					// menu comes back after each.
					File.Delete(flash);
					string bad = Path.Combine(board.dir, "bad.hex");
					File.WriteAllLines(bad, new[] { ":04000000AABBCC0000" });
					menu = (UploaderInit)Get<ToolStripMenuItem>(form, "bootBMS20AuxToolStripMenuItem").Tag;
					foreach (string hex in new[] { bad, path })
					{
						Call(form, "BootloaderStart", new UploaderInit(menu.uploaderActivity, hex, menu.isAux, null));
						Assert.True(Until(() => boot.Enabled), Status(form));
						if (hex == bad)
							Assert.Equal("HEX line 1 is corrupt: nothing uploaded", Status(form));
					}
					Assert.True(Until(() => File.Exists(flash)), Status(form));
					Assert.Contains("000000 CCBBAA", File.ReadAllLines(flash));
				}
				finally
				{
					form.Close();
				}
			}
		}
	}
}
