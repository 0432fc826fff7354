using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace belberia.Tests
{
	// The runner must run with LD_PRELOAD=stubs/ptyfix.so (stubs/build.sh builds it) and a display.
	// CommonSerial's port is static: the classes that open it share a collection, so they never run at once.
	[Collection("CommonSerial")]
	public class GsmTests
	{
		static int boards;

		/// <summary>
		/// The simulated board on a port of its own (/dev/ttyUSB4<process id><N>: runs at the same time
		/// on the machine never share a board), with the modem (stubs/board_modem.py) when simPin is
		/// not null; stopped by Dispose.
		/// </summary>
		class Board : IDisposable
		{
			public readonly string port = "/dev/ttyUSB4" + Process.GetCurrentProcess().Id + Interlocked.Increment(ref boards) % 10;
			Process process;

			public Board(string simPin, string busyNumbers = "")
			{
				string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
				ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs", "board.py") + "\" --port " + port) { UseShellExecute = false };
				if (simPin != null)
					psi.EnvironmentVariables["BOARD_SIM_PIN"] = simPin;
				psi.EnvironmentVariables["BOARD_BUSY_NUMBERS"] = busyNumbers;
				process = Process.Start(psi);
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

		/// <summary>
		/// A GsmController on the board's port; its messages to Form1 go to messages.
		/// </summary>
		static GsmController ControllerOn(Board board, PinManager pinManager, List<tGsmConnectionMessage> messages, out CommonSerial cs)
		{
			cs = new CommonSerial(null);
			cs.UpdatePort(tPortStatusGsm.activeGSM, board.port, 19200, Parity.Even, 8, StopBits.One);
			cs.Open();
			GsmController gc = new GsmController(cs, pinManager);
			gc.GsmControllerData += (s, e) => messages.Add(e.Message);
			return gc;
		}

		static void Order(GsmController gc, tDisplayMode order, string line = "")
		{
			gc.GsmController_DataReceived(null, new CommonSerialDataEventArgs(line, order));
		}

		static string Text(string name)
		{
			return new System.Resources.ResourceManager("belberia.Woerter", typeof(CommonSerial).Assembly).GetString(name);
		}

		static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void PinManagerGetsAWrongPinRefusedAndTheRightOneAccepted()
		{
			using (Board board = new Board("2468"))
			using (PinManager pinManager = new PinManager())
			{
				pinManager.Show();
				List<tGsmConnectionMessage> messages = new List<tGsmConnectionMessage>();
				CommonSerial cs;
				GsmController gc = ControllerOn(board, pinManager, messages, out cs);
				Label result = Find<Label>(pinManager, "labelResult");
				TextBox pin = Find<TextBox>(pinManager, "textBoxPin");
				try
				{
					Order(gc, tDisplayMode.GsmControllerWakeUp);
					Assert.Equal(new[] { tGsmConnectionMessage.CheckingPIN, tGsmConnectionMessage.PinManagerStart }, messages.ToArray());
					Assert.Equal(Text("GsmMessage_PinRequired") + " (3)", result.Text);

					messages.Clear();
					pin.Text = "1357";
					Find<Button>(pinManager, "buttonPin").PerformClick();
					Assert.Equal(Text("GsmMessage_PinBad") + " (2)", result.Text);
					Assert.Empty(messages);

					pin.Text = "2468";
					Find<Button>(pinManager, "buttonPin").PerformClick();
					Assert.Equal(Text("GsmMessage_PinOk"), result.Text);
					Assert.Equal(new[] { tGsmConnectionMessage.PinInsertedOk, tGsmConnectionMessage.NetRegistered, tGsmConnectionMessage.IsReady }, messages.ToArray());

					// The SIM lock: its state, a change refused with a wrong PIN, then done.
					Find<Button>(pinManager, "buttonStatus").PerformClick();
					Assert.Equal(Text("GsmMessage_PinEnabledAgain"), result.Text);
					pin.Text = "1357";
					Find<Button>(pinManager, "buttonChange").PerformClick();
					Assert.Equal(Text("GsmMessage_PinStateChangeFailed"), result.Text);
					pin.Text = "2468";
					Find<Button>(pinManager, "buttonChange").PerformClick();
					Assert.Equal(Text("GsmMessage_PinDisabled"), result.Text);
					Assert.Equal(tGsmConnectionMessage.PinDisabled, messages[messages.Count - 1]);
				}
				finally
				{
					cs.ReleaseSerialPort();
				}
			}
		}

		[Fact]
		public void PhoneBookEntryAddedIsSavedAndReadBack()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<BELBERIASettings><language>it</language><phongroup><phonedescr number=\"0111\">Logger south</phonedescr></phongroup></BELBERIASettings>");
			try
			{
				using (PhoneBook phoneBook = new PhoneBook(PhoneBook.ReadPhoneList(path), "0111", path))
				{
					phoneBook.Show();
					DataGridView grid = Find<DataGridView>(phoneBook, "dataGridView1");
					grid.Rows.Add("0222", "Logger east");
					// The current number edited stays the current one.
					grid.Rows[0].Cells[0].Value = "0333";
					Find<Button>(phoneBook, "buttonSave").PerformClick();
					Assert.Equal(DialogResult.OK, phoneBook.DialogResult);
					Assert.Equal(new[] { "0333", "Logger south" }, phoneBook.GetCurrentRecord());
				}
				Assert.Equal("0333;Logger south\r\n0222;Logger east\r\n", PhoneBook.ReadPhoneList(path));
				Assert.Contains("<language>it</language>", File.ReadAllText(path));
			}
			finally
			{
				File.Delete(path);
			}
			Assert.Equal("", PhoneBook.ReadPhoneList(path));
		}

		[Fact]
		public void BusyNumberAndMissingModemAreReported()
		{
			using (Board board = new Board("", "0999"))
			using (PinManager pinManager = new PinManager())
			{
				List<tGsmConnectionMessage> messages = new List<tGsmConnectionMessage>();
				CommonSerial cs;
				GsmController gc = ControllerOn(board, pinManager, messages, out cs);
				try
				{
					Order(gc, tDisplayMode.GsmControllerWakeUp);
					messages.Clear();
					Order(gc, tDisplayMode.GsmControllerBeginCall, "0999;Busy logger");
					Assert.Equal(new[] { tGsmConnectionMessage.StartingConnection, tGsmConnectionMessage.NoCarrierFromPC, tGsmConnectionMessage.IsReady }, messages.ToArray());
					Assert.False(cs.IsGsmRunning());
				}
				finally
				{
					cs.ReleaseSerialPort();
				}
			}
			using (Board board = new Board(null))
			using (PinManager pinManager = new PinManager())
			{
				List<tGsmConnectionMessage> messages = new List<tGsmConnectionMessage>();
				CommonSerial cs;
				GsmController gc = ControllerOn(board, pinManager, messages, out cs);
				try
				{
					Order(gc, tDisplayMode.GsmControllerWakeUp);
					Assert.Equal(new[] { tGsmConnectionMessage.IsNotActive }, messages.ToArray());
				}
				finally
				{
					cs.ReleaseSerialPort();
				}
			}
		}
	}
}
