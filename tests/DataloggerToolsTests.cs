/*
 * Drives the main window's datalogger tools against the simulated board that Board starts as a
 * python process: the EEPROM dump, the remote display, the remote monitor, port autodetection,
 * EEPROM cloning and HEX upload. Each test gives its Board its own name, so it gets its own port
 * and folder, and opens Form1 on that port through board.Window. The test then works the window's
 * private controls and methods through Kit.Field and Kit.Call. Kit.Until pumps the message loop,
 * so the background workers' posts reach the window while the test waits. Tests that raise the
 * user level set it back to Unknown in finally, and the class runs in the CommonSerial collection,
 * so no other test replaces Form1's static serial helpers meanwhile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	// The datalogger's tools, driven through Form1's own controls and methods against the simulated board.
	[Collection("CommonSerial")]
	public class DataloggerToolsTests
	{
		/// <summary>
		/// The status bar label is where the tools report start, completion, denial, cancellation
		/// and failure; tests assert on it and also pass it to Until as the failure message.
		/// </summary>
		static string Status(Form1 form)
		{
			return Field<ToolStripStatusLabel>(form, "statusMessage").Text;
		}

		/// <summary>
		/// memory is what the dump must yield: byte i is (i*7+3) mod 256, e.g. 3, 10, 17, and i=37
		/// gives 262, which wraps to 6.
		/// </summary>
		[Fact]
		public void DumpStartedFromTheDataloggerTabWritesItsFiles()
		{
			// The board's EEPROM dump: 8192 bytes in packets of 256.
			byte[] memory = Enumerable.Range(0, 8192).Select(i => (byte)(i * 7 + 3)).ToArray();
			using (Board board = new Board(0))
			{
				// The dump is a user's.
				new User().SetLevel(tUserLevel.User);
				// The window is built after the level is set.
				Form1 form = board.Window();
				// A dump folder chosen after the start is used at once.
				IoSettings.PathDump = board.dir + "/";
				// Base name of the dump's output; the .txt and .csv extensions are appended below.
				string file = board.dir + "/Dump_EEprom.";
				try
				{
					// The dump is started with the datalogger's tab page selected and the EEPROM
					// choice and CSV output set on its controls.
					Field<TabControl>(form, "tabControl1").SelectedTab = Field<TabPage>(form, "tabPage3");
					Field<ComboBox>(form, "comboBoxDumpChoice").SelectedItem = BlackBoxDumpMachineDue.tDMChoice.DumpEEprom;
					Field<CheckBox>(form, "checkBoxCsv").Checked = true;
					Button dump = Field<Button>(form, "dumpButton");
					// The click disables the button while the dump runs; its coming back enabled
					// is what marks the end.
					dump.PerformClick();
					Assert.False(dump.Enabled);
					Assert.True(Until(() => dump.Enabled), Status(form));
					Assert.Contains("completed", Status(form));
					Assert.True(Form1.myBlackBoxDumpMachineDue.WellDone());
					// The text file is split on spaces and line breaks, and each token is parsed
					// as a hex byte; all 8192 must match memory in order.
					string[] hex = File.ReadAllText(file + "txt").Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
					Assert.Equal(memory, hex.Select(h => Convert.ToByte(h, 16)).ToArray());
					// The .csv: a line a packet, its bytes comma-separated.
					string[] csv = File.ReadAllLines(file + "csv");
					// 8192 bytes in packets of 256 gives 32 lines.
					Assert.Equal(32, csv.Length);
					Assert.Equal(memory, csv.SelectMany(line => line.Split(',')).Select(h => Convert.ToByte(h, 16)).ToArray());
					Assert.False(Field<Button>(form, "cancelDumpButton").Enabled);
					// The port is closed again once the dump has ended.
					Assert.False(CommonSerial.serialPort.IsOpen);

					// A dump the board refuses is told and writes no file.
					Field<ComboBox>(form, "comboBoxDumpChoice").SelectedItem = BlackBoxDumpMachineDue.tDMChoice.DumpCnt;
					// The board answers this choice with a denial, which the status reports with
					// the choice's name.
					dump.PerformClick();
					Assert.True(Until(() => dump.Enabled), Status(form));
					Assert.StartsWith("Dump denied for: DumpCnt", Status(form));
					Assert.False(Form1.myBlackBoxDumpMachineDue.WellDone());
					Assert.False(File.Exists(board.dir + "/Dump_Cnt.txt"));

					// The cancel click comes straight after the start, with no Until between, so
					// it hits a dump that has only just begun.
					dump.PerformClick();
					Field<Button>(form, "cancelDumpButton").PerformClick();
					Assert.Equal("Dump cancelled: DumpCnt", Status(form));
				}
				finally
				{
					// Restores the level so later tests start from Unknown.
					new User().SetLevel(tUserLevel.Unknown);
				}
			}
		}

		/// <summary>
		/// Opening the remote display checks its toolbar button, and the board's lines appear in
		/// rdTextBox1. The plus key changes the board's value from 0 to 1, and closing hides the
		/// panel and disables the keys.
		/// </summary>
		[Fact]
		public void RemoteDisplayShowsTheBoardsLinesAndSendsItsKeys()
		{
			using (Board board = new Board(1))
			{
				Form1 form = board.Window();
				ToolStripButton open = Field<ToolStripButton>(form, "remoteDisplayToolStripButton");
				TextBox display = Field<TextBox>(form, "rdTextBox1");
				open.PerformClick();
				Assert.True(open.Checked);
				Assert.True(Until(() => display.Text.Contains("VALUE 0")), Status(form));
				Field<Button>(form, "rdPlusButton").PerformClick();
				Assert.True(Until(() => display.Text.Contains("VALUE 1")));
				// The display holds exactly the board's two lines, with the old value replaced and
				// not appended.
				Assert.Equal(new[] { "TEMP", "VALUE 1" }, display.Lines);

				Field<Button>(form, "rdCloseButton").PerformClick();
				Assert.False(open.Checked);
				Assert.False(Field<Button>(form, "rdPlusButton").Enabled);
				Assert.True(Field<SplitContainer>(form, "splitContainer1").Panel2Collapsed);
			}
		}

		/// <summary>
		/// Sends the board's process SIGUSR1 twice, through kill, while the remote monitor is open.
		/// After each signal the monitor closes, then opens again, and rMonitorTB2 shows the line
		/// the session left.
		/// </summary>
		[Fact]
		public void RemoteMonitorKeepsWaitingForCallsUntilClosed()
		{
			using (Board board = new Board(5))
			{
				// The monitor is a supervisor's.
				new User().SetLevel(tUserLevel.Supervisor);
				Form1 form = board.Window();
				// Sets the private genPath field of the window's NamesContainer before the monitor
				// is opened.
				typeof(NamesContainer).GetField("genPath", Any).SetValue(Field<NamesContainer>(form, "myNC"), board.dir + "\\Z");
				RemoteMonitor monitor = Field<RemoteMonitor>(form, "myRemoteMonitor");
				try
				{
					Field<TabControl>(form, "tabControl1").SelectedTab = Field<TabPage>(form, "tabPage3");
					Field<Button>(form, "rMonitorOpenButton").PerformClick();
					// Each call ends its session; the monitor opens again for the next one.
					for (int call = 0; call < 2; call++)
					{
						// Each pass first waits for the monitor to be open and the shared serial
						// port to be in RemoteMonitor mode.
						Assert.True(Until(() => monitor.IsOpen() && Form1.myCommonSerial.GetMode() == tSerialMode.RemoteMonitor));
						board.Signal("USR1");
						Assert.True(Until(() => !monitor.IsOpen()));
						Assert.True(Until(() => Field<TextBox>(form, "rMonitorTB2").Text == "@1;LEVEL 42"));
						// The box is cleared so that the next pass waits for a line of its own.
						Field<TextBox>(form, "rMonitorTB2").Text = "";
					}
					Assert.True(Until(() => monitor.IsOpen()));
					Field<Button>(form, "rMonitorCloseButton").PerformClick();
					Assert.True(Field<Button>(form, "rMonitorOpenButton").Enabled);
				}
				finally
				{
					new User().SetLevel(tUserLevel.Unknown);
				}
			}
		}

		[Fact]
		public void AutodetectFindsTheBoardsVersion()
		{
			using (Board board = new Board(2))
			{
				Form1 form = board.Window();
				// With no port name set, a non-empty one after the run can only come from
				// autodetection.
				Field<SettingsObject>(form, "mySettings").portName = null;
				Field<ToolStripMenuItem>(form, "startAutodetectToolStripMenuItem").PerformClick();
				BackgroundWorker worker = Field<BackgroundWorker>(form, "backgroundWorkerAutodetect");
				// Waits for the worker to finish and the detection array to be filled.
				Assert.True(Until(() => !worker.IsBusy && Field<PortDetection[]>(form, "arrPortDetection") != null));
				// Single also fails if the board's port is listed twice or not at all.
				PortDetection found = Field<PortDetection[]>(form, "arrPortDetection").Single(pd => pd.portName == board.port);
				Assert.True(found.isActive);
				Assert.Equal("SIM 1.0", found.firmwareVer);
				Assert.Contains(board.port + ": SIM 1.0", Field<ToolStripDropDownButton>(form, "toolStripDropDownButtonAutodetect").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
				// A port that answered becomes the program's port.
				Assert.False(string.IsNullOrEmpty(Field<SettingsObject>(form, "mySettings").portName));
			}
		}

		[Fact]
		public void EepromClonedDownFromTheBoardIntoAFile()
		{
			// The board's EEPROM is 1256 bytes, byte i being (i*7+1) mod 256. It is written into
			// the board's folder, which Dir creates, before the board starts and reads it.
			byte[] eeprom = Enumerable.Range(0, 1256).Select(i => (byte)(i * 7 + 1)).ToArray();
			File.WriteAllBytes(Path.Combine(Board.Dir(3), "eeprom.bin"), eeprom);
			using (Board board = new Board(3))
			{
				Form1 form = board.Window();
				string image = Path.Combine(board.dir, "image.bin");
				Call(form, "CloneEEStart", tActivityUploader.CloneEEdown, image);
				Assert.True(Until(() => Status(form).StartsWith("Clone ")));
				Assert.Equal("Clone completed: EEPROM read", Status(form));
				// The image file is an 8-byte header followed by the board's memory.
				Assert.Equal(eeprom, File.ReadAllBytes(image).Skip(8));
				Assert.True(Field<ToolStripMenuItem>(form, "cloneEEToolStripMenuItem").Enabled);

				// An image cloned up reaches the board; one of another size is refused.
				byte[] up = File.ReadAllBytes(image);
				// Inverting image byte 20, which is memory byte 12, makes the upload differ from
				// what the board already holds.
				up[20] ^= 0xFF;
				File.WriteAllBytes(image, up);
				Call(form, "CloneEEStart", tActivityUploader.CloneEEup, image);
				Assert.True(Until(() => Status(form) == "Clone completed: EEPROM written"), Status(form));
				// The board's eeprom.bin must equal the changed image without its header.
				Assert.Equal(up.Skip(8), File.ReadAllBytes(Path.Combine(board.dir, "eeprom.bin")));
				// A 100-byte image is not the 8-byte header plus 1256 bytes, so the upload is
				// refused with a failure status.
				File.WriteAllBytes(image, new byte[100]);
				Call(form, "CloneEEStart", tActivityUploader.CloneEEup, image);
				Assert.True(Until(() => Status(form) == "Clone failed: The image does not fit this board"), Status(form));
			}
		}

		/// <summary>
		/// An Intel-HEX record with its checksum.
		/// </summary>
		static string Record(int address, int type, params byte[] data)
		{
			// Fields in record order: data count, address high then low byte, record type, then
			// the data.
			List<byte> rec = new List<byte> { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type };
			rec.AddRange(data);
			// The checksum is the two's complement of the low byte of the sum; e.g. Record(0, 1)
			// sums to 1, giving FF and ":00000001FF".
			rec.Add((byte)(-rec.Sum(b => b) & 0xFF));
			return ":" + string.Concat(rec.Select(b => b.ToString("X2")));
		}

		[Fact]
		public void HexUploadedFromTheBootloaderMenuReachesTheBoard()
		{
			using (Board board = new Board(4))
			{
				Form1 form = board.Window();
				string path = Path.Combine(board.dir, "fw.hex");
				// The file has an extended linear address record with upper address 0, two
				// four-byte data records at byte addresses 0x0000 and 0x0100, and the end-of-file
				// record.
				File.WriteAllLines(path, new[] { Record(0, 4, 0, 0), Record(0x0000, 0, 0xAA, 0xBB, 0xCC, 0x00), Record(0x0100, 0, 0x44, 0x55, 0x66, 0x00), Record(0, 1) });
				// The item's own upload, with the file its dialog would give.
				UploaderInit menu = (UploaderInit)Field<ToolStripMenuItem>(form, "bootloaderGP200ToolStripMenuItem").Tag;
				// Takes the activity from the GP200 menu item's Tag, with the test's file as the
				// path.
				Call(form, "BootloaderStart", new UploaderInit(menu.uploaderActivity, path));
				ToolStripMenuItem boot = Field<ToolStripMenuItem>(form, "bootloaderToolStripMenuItem");
				// The bootloader menu stays disabled while the upload runs and is enabled again
				// when it ends.
				Assert.False(boot.Enabled);
				Assert.True(Until(() => boot.Enabled), Status(form));
				string flash = Path.Combine(board.dir, "flash.txt");
				Assert.True(Until(() => File.Exists(flash)));
				// byte address 0x100 is instruction 0x80
				Assert.Contains("000080 665544", File.ReadAllLines(flash));
				// Each four-byte group shows as its first three bytes from high to low, with the
				// zero fourth byte left out: AA BB CC 00 becomes CCBBAA.
				Assert.Contains("000000 CCBBAA", File.ReadAllLines(flash));
				// The progress bar is left at 100 once the upload has ended.
				Assert.Equal(100, Field<ToolStripProgressBar>(form, "StatusProgressBar").Value);

				// An Aux item's upload: refused for a corrupt file, then reaching the board; the
				// menu comes back after each.
				File.Delete(flash);
				string bad = Path.Combine(board.dir, "bad.hex");
				// The last byte 00 of this record is not its checksum: 04+AA+BB+CC+00 = 0x235,
				// whose checksum would be CB.
				File.WriteAllLines(bad, new[] { ":04000000AABBCC0000" });
				menu = (UploaderInit)Field<ToolStripMenuItem>(form, "bootBMS20AuxToolStripMenuItem").Tag;
				foreach (string hex in new[] { bad, path })
				{
					// The Aux item's activity and isAux flag are kept, with null passed as the
					// last argument.
					Call(form, "BootloaderStart", new UploaderInit(menu.uploaderActivity, hex, menu.isAux, null));
					Assert.True(Until(() => boot.Enabled), Status(form));
					if (hex == bad)
						Assert.Equal("HEX line 1 is corrupt: nothing uploaded", Status(form));
				}
				// The corrupt file wrote nothing, since flash.txt was deleted; only the later good
				// file creates it again.
				Assert.True(Until(() => File.Exists(flash)), Status(form));
				Assert.Contains("000000 CCBBAA", File.ReadAllLines(flash));
			}
		}
	}
}
