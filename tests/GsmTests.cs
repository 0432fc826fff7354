/*
 * Tests the GSM side with no main window. A GsmController on a board's port is given display-mode
 * orders directly, and the messages it raises are collected into a list for comparison. The
 * PinManager and PhoneBook forms are shown and driven through their own controls, found by name.
 * Each board's SIM PIN and busy numbers are set through the settings passed to Board.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	[Collection("CommonSerial")]
	public class GsmTests
	{
		/// <summary>
		/// A GsmController on the board's port; its messages to Form1 go to messages.
		/// </summary>
		static GsmController ControllerOn(Board board, PinManager pinManager, List<tGsmConnectionMessage> messages, out CommonSerial cs)
		{
			cs = board.Serial(null, true, tPortStatusGsm.activeGSM);
			GsmController gc = new GsmController(cs, pinManager);
			// Messages are kept in the order they are raised.
			gc.GsmControllerData += (s, e) => messages.Add(e.Message);
			return gc;
		}

		static void Order(GsmController gc, tDisplayMode order, string line = "")
		{
			// Calls the controller's data handler directly, as the link would; the display mode is
			// the order and line carries any argument.
			gc.GsmController_DataReceived(null, new CommonSerialDataEventArgs(line, order));
		}

		static T Find<T>(Form form, string name) where T : Control
		{
			// Searches nested controls too; the name must exist, or indexing the result throws.
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void PinManagerGetsAWrongPinRefusedAndTheRightOneAccepted()
		{
			using (Board board = new Board(40, "BOARD_SIM_PIN=2468"))
			using (PinManager pinManager = new PinManager())
			{
				// Shown because a button's PerformClick does nothing while its form is not shown.
				pinManager.Show();
				List<tGsmConnectionMessage> messages = new List<tGsmConnectionMessage>();
				CommonSerial cs;
				GsmController gc = ControllerOn(board, pinManager, messages, out cs);
				Label result = Find<Label>(pinManager, "labelResult");
				TextBox pin = Find<TextBox>(pinManager, "textBoxPin");
				Order(gc, tDisplayMode.GsmControllerWakeUp);
				Assert.Equal(new[] { tGsmConnectionMessage.CheckingPIN, tGsmConnectionMessage.PinManagerStart }, messages.ToArray());
				// The number in parentheses is the tries left: 3 at first, then 2 after one wrong
				// PIN.
				Assert.Equal(W("GsmMessage_PinRequired") + " (3)", result.Text);

				messages.Clear();
				pin.Text = "1357";
				Find<Button>(pinManager, "buttonPin").PerformClick();
				Assert.Equal(W("GsmMessage_PinBad") + " (2)", result.Text);
				// A wrong PIN raises no message.
				Assert.Empty(messages);

				pin.Text = "2468";
				Find<Button>(pinManager, "buttonPin").PerformClick();
				Assert.Equal(W("GsmMessage_PinOk"), result.Text);
				// The right PIN leads on to network registration and ready.
				Assert.Equal(new[] { tGsmConnectionMessage.PinInsertedOk, tGsmConnectionMessage.NetRegistered, tGsmConnectionMessage.IsReady }, messages.ToArray());

				// The SIM lock: its state, a change refused with a wrong PIN, then done.
				Find<Button>(pinManager, "buttonStatus").PerformClick();
				Assert.Equal(W("GsmMessage_PinEnabledAgain"), result.Text);
				pin.Text = "1357";
				Find<Button>(pinManager, "buttonChange").PerformClick();
				// Changing the lock with a wrong PIN fails and leaves it as it was.
				Assert.Equal(W("GsmMessage_PinStateChangeFailed"), result.Text);
				pin.Text = "2468";
				Find<Button>(pinManager, "buttonChange").PerformClick();
				Assert.Equal(W("GsmMessage_PinDisabled"), result.Text);
				// Disabling the lock raises PinDisabled last.
				Assert.Equal(tGsmConnectionMessage.PinDisabled, messages[messages.Count - 1]);
			}
		}

		[Fact]
		public void PhoneBookEntryAddedIsSavedAndReadBack()
		{
			string path = Path.GetTempFileName();
			// One entry plus an unrelated language setting, which saving must keep.
			File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<BELBERIASettings><language>it</language><phongroup><phonedescr number=\"0111\">Logger south</phonedescr></phongroup></BELBERIASettings>");
			try
			{
				// Opened with 0111 as the current number.
				using (PhoneBook phoneBook = new PhoneBook(PhoneBook.ReadPhoneList(path), "0111", path))
				{
					phoneBook.Show();
					DataGridView grid = Find<DataGridView>(phoneBook, "dataGridView1");
					grid.Rows.Add("0222", "Logger east");
					// The current number edited stays the current one.
					grid.Rows[0].Cells[0].Value = "0333";
					// Save closes the form with OK.
					Find<Button>(phoneBook, "buttonSave").PerformClick();
					Assert.Equal(DialogResult.OK, phoneBook.DialogResult);
					Assert.Equal(new[] { "0333", "Logger south" }, phoneBook.GetCurrentRecord());
				}
				// Saved in grid order, as number;description lines: the edited first row, then the
				// added one.
				Assert.Equal("0333;Logger south\r\n0222;Logger east\r\n", PhoneBook.ReadPhoneList(path));
				Assert.Contains("<language>it</language>", File.ReadAllText(path));
			}
			finally
			{
				File.Delete(path);
			}
			// A file that no longer exists reads as an empty list.
			Assert.Equal("", PhoneBook.ReadPhoneList(path));
		}

		[Fact]
		public void BusyNumberAndMissingModemAreReported()
		{
			// An empty BOARD_SIM_PIN means no PIN is asked for; 0999 answers as busy.
			using (Board board = new Board(41, "BOARD_SIM_PIN=", "BOARD_BUSY_NUMBERS=0999"))
			using (PinManager pinManager = new PinManager())
			{
				List<tGsmConnectionMessage> messages = new List<tGsmConnectionMessage>();
				CommonSerial cs;
				GsmController gc = ControllerOn(board, pinManager, messages, out cs);
				Order(gc, tDisplayMode.GsmControllerWakeUp);
				messages.Clear();
				// The call line is number;description.
				Order(gc, tDisplayMode.GsmControllerBeginCall, "0999;Busy logger");
				// A busy number ends with NoCarrierFromPC and the controller ready again, with no
				// call left running.
				Assert.Equal(new[] { tGsmConnectionMessage.StartingConnection, tGsmConnectionMessage.NoCarrierFromPC, tGsmConnectionMessage.IsReady }, messages.ToArray());
				Assert.False(cs.IsGsmRunning());
			}
			using (Board board = new Board(42))
			using (PinManager pinManager = new PinManager())
			{
				List<tGsmConnectionMessage> messages = new List<tGsmConnectionMessage>();
				CommonSerial cs;
				GsmController gc = ControllerOn(board, pinManager, messages, out cs);
				Order(gc, tDisplayMode.GsmControllerWakeUp);
				// Without those settings, the wake-up raises IsNotActive and nothing else.
				Assert.Equal(new[] { tGsmConnectionMessage.IsNotActive }, messages.ToArray());
			}
		}
	}
}
