/*
 * Works Form1's tool strip menus and drop-downs as a user would, and checks that each choice
 * reaches CommonSerial, the status bar and the SettingsObject: serial port, board family, device
 * list, language, dump folder, start-up folders and the log zip. The collection below runs this
 * class alone, because the serial port is static and the settings file is shared. Tests that
 * change the saved settings put them back in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	// These tests open serial ports (CommonSerial's port is static) and save the settings file:
	// they run alone, after the tests that run in parallel.
	[CollectionDefinition("Form1 menus", DisableParallelization = true)]
	public class MenusCollection
	{
	}

	[Collection("Form1 menus")]
	public class MenusTests
	{
		/// <summary>
		/// Returns a fresh, uniquely named folder under the temporary path; the caller deletes it.
		/// </summary>
		static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "menus-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void PortListShowsTheBoardsPortAndTheChosenPortGoesToSerialSettingsAndStatusBar()
		{
			using (Board board = new Board(55))
			using (Form1 form = new Form1())
			{
				ToolStripDropDownButton button = Field<ToolStripDropDownButton>(form, "toolStripDropDownButtonSerialPort");
				// The list is opened as a user opens it before the board's port is looked for;
				// Single fails if that port is missing or listed twice.
				button.ShowDropDown();
				ToolStripMenuItem item = button.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == board.port);
				item.PerformClick();
				button.HideDropDown();
				Assert.True(item.Checked);
				Assert.Equal(board.port, button.Text);
				// One choice must reach four places: the menu check, the button text, the static
				// serial port and the settings, and the status bar must show the port's baud rate
				// followed by " bps".
				Assert.Equal(board.port, CommonSerial.serialPort.PortName);
				Assert.Equal(board.port, Field<SettingsObject>(form, "mySettings").portName);
				Assert.Equal(CommonSerial.serialPort.BaudRate + " bps", Field<ToolStripStatusLabel>(form, "toolStripStatusLabelBaudRate").Text);

				// A forced name no port answers to is refused as missing, and not kept; while the port
				// is open no other is taken.
				Call(form, "ChangeSerialPort", "/dev/ttyUSB_none");
				Assert.Equal(board.port, CommonSerial.serialPort.PortName);
				Assert.EndsWith("missing", Field<ToolStripStatusLabel>(form, "statusMessage").Text);
				Assert.Equal("", Field<SettingsObject>(form, "mySettings").forcedPortName);
				// With the port open, a later change must be refused and the board's port kept.
				Form1.myCommonSerial.Open();
				try
				{
					Call(form, "ChangeSerialPort", "/dev/ttyS0", false);
					Assert.Equal(board.port, CommonSerial.serialPort.PortName);
				}
				finally
				{
					// Released in finally so the next test finds the port free.
					Form1.myCommonSerial.ReleaseSerialPort();
				}
			}
		}

		[Fact]
		public void ChosenBoardFamilyIsRaisedKeptInSettingsAndSetsThePortsLine()
		{
			using (Board board = new Board(56))
			using (Form1 form = new Form1())
			{
				BoardPropertiesObject raised = null;
				// Captures the family the form raises; if the event never fires, raised stays null
				// and the check on its name throws.
				form.fromForm1BoardFamily += (s, e) => raised = e.GetBoardFamily();
				// The board's port is chosen first, so the family's serial settings land on an
				// open-able port.
				Call(form, "ChangeSerialPort", board.port, false);
				ToolStripDropDownButton button = Field<ToolStripDropDownButton>(form, "toolStripDropDownButtonBoard");
				// Items are looked up by their Name, Ax33Mob, while the button shows the display
				// text AX33 Mobile.
				ToolStripMenuItem item = (ToolStripMenuItem)button.DropDownItems["Ax33Mob"];
				item.PerformClick();
				Assert.Equal("Ax33Mob", raised.name);
				Assert.Equal("AX33 Mobile", button.Text);
				Assert.True(item.Checked);
				Assert.Equal("Ax33Mob", Field<SettingsObject>(form, "mySettings").boardFamilyName);
				// The family sets the line: 19200 baud with even parity, and the status bar
				// follows.
				Assert.Equal(19200, CommonSerial.serialPort.BaudRate);
				Assert.Equal(System.IO.Ports.Parity.Even, CommonSerial.serialPort.Parity);
				Assert.Equal("19200 bps", Field<ToolStripStatusLabel>(form, "toolStripStatusLabelBaudRate").Text);
			}
		}

		[Fact]
		public void DeviceListLoadedAtStartOffersTheShippedDevice()
		{
			using (Form1 form = new Form1())
			{
				ToolStripMenuItem select = Field<ToolStripMenuItem>(form, "deviceSelectionItem");
				Assert.True(select.Enabled);
				ToolStripItem device = select.DropDownItems[0];
				Assert.Equal("simboard", device.Text);
				// The device item keeps its file as a relative path in Tag.
				Assert.Equal("Devices/simboard.dvj", device.Tag);
			}
		}

		[Fact]
		public void LanguageSwitchedIsCheckedSavedAndFallsBackToTheNeutralTexts()
		{
			using (Form1 form = new Form1())
			{
				ToolStripMenuItem italian = Field<ToolStripMenuItem>(form, "italianToolStripMenuItem");
				ToolStripMenuItem english = Field<ToolStripMenuItem>(form, "englishToolStripMenuItem");
				// The click switches the thread's UI culture, checks only the Italian item and
				// saves it as the language.
				italian.PerformClick();
				try
				{
					Assert.Equal("it-IT", Thread.CurrentThread.CurrentUICulture.Name);
					Assert.True(italian.Checked);
					Assert.False(english.Checked);
					Assert.Equal("it-IT", Field<ToolStripDropDownButton>(form, "toolStripDropDownButtonLang").Text);
					Assert.Equal("it-IT", SettingsManager.Load().language);
					// No Italian resources: the neutral (English) texts stay.
					Assert.Equal("Language", Field<ToolStripMenuItem>(form, "setLanguageToolStripMenuItem").Text);
				}
				finally
				{
					// English is clicked back in finally so no later test runs in Italian; it
					// saves an empty language, checked after.
					english.PerformClick();
				}
				Assert.Equal("", SettingsManager.Load().language);
			}
		}

		[Fact]
		public void DumpFolderChosenInTheDialogIsKeptInSettings()
		{
			string dir = NewFolder();
			using (Form1 form = new Form1())
			{
				FolderBrowserDialog dialog = Field<FolderBrowserDialog>(form, "myfolderBrowserDialog");
				// Answers the dialog once it shows: the folder picked, then OK.
				System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 200 };
				answer.Tick += (s, e) =>
				{
					Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Modal);
					if (shown == null)
						return;
					answer.Stop();
					dialog.SelectedPath = dir;
					shown.DialogResult = DialogResult.OK;
				};
				answer.Start();
				// PerformClick returns only after the dialog closes, by which time the timer has
				// answered it.
				Field<ToolStripMenuItem>(form, "setFoldertoolStripMenuItem").PerformClick();
				answer.Dispose();
				Assert.Equal(dir, Field<SettingsObject>(form, "mySettings").savePathDLdump);
			}
			Directory.Delete(dir, true);
		}

		[Fact]
		public void UserAndLogFoldersMissingAtStartAreMade()
		{
			// The settings as they were, written back in finally; a second Load gives a separate
			// object to change.
			SettingsObject saved = SettingsManager.Load();
			string dir = NewFolder();
			SettingsObject so = SettingsManager.Load();
			so.savePath = Path.Combine(dir, "user");
			so.logFolder = Path.Combine(dir, "log");
			SettingsManager.Save(so);
			try
			{
				// Building Form1 must create both folders named in the saved settings.
				using (new Form1())
					Assert.True(Directory.Exists(so.savePath) && Directory.Exists(so.logFolder));
			}
			finally
			{
				SettingsManager.Save(saved);
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void LogFolderZippedHoldsItsFilesAndAMissingFolderIsReported()
		{
			string dir = NewFolder();
			File.WriteAllText(Path.Combine(dir, "a.log"), "first");
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			File.WriteAllText(Path.Combine(dir, "sub", "b.log"), "second");
			using (Form1 form = new Form1())
			{
				Field<SettingsObject>(form, "mySettings").logFolder = dir;
				Field<ToolStripMenuItem>(form, "zipLogFolderToolStripMenuItem").PerformClick();
				// The zip lands beside the folder, named after it with an underscore suffix;
				// Single demands exactly one.
				string zipPath = Directory.GetFiles(Path.GetDirectoryName(dir), Path.GetFileName(dir) + "_*.zip").Single();
				using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipPath))
				{
					// Entry names are relative to the folder, with '/' for the subfolder;
					// directory entries are left out.
					Assert.Equal(new[] { "a.log", "sub/b.log" }, zip.Entries.Where(z => !z.IsDirectory).Select(z => z.FileName).OrderBy(n => n).ToArray());
					MemoryStream content = new MemoryStream();
					zip["sub/b.log"].Extract(content);
					Assert.Equal("second", System.Text.Encoding.ASCII.GetString(content.ToArray()));
				}
				Assert.EndsWith(zipPath, Field<ToolStripStatusLabel>(form, "statusMessage").Text);
				File.Delete(zipPath);

				Directory.Delete(dir, true);
				// With the folder gone ZipLogFolder returns null and leaves no zip behind.
				Assert.Null(Call(form, "ZipLogFolder"));
				Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(dir), Path.GetFileName(dir) + "_*.zip"));
			}
		}
	}
}
