/*
 * Drives the main window's Datalogger tab and its GSM toolbar buttons from end to end. Each test
 * opens Form1 on that tab, binds a simulated board to the window's shared serial link, clicks the
 * window's own controls, and checks the labels, pickers and status texts they fill. Form1's serial
 * link, phone-book statics and the user level are shared by every test, so the class runs in the
 * CommonSerial collection. Each test puts back the level or the statics it changed in a finally
 * block, so the next test never starts logged in or in the middle of a call.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	// The Datalogger tab and the GSM buttons of the main window, driven through Form1's own
	// controls against the simulated board.
	[Collection("CommonSerial")]
	public class DataloggerTabTests
	{
		/// <summary>
		/// The window on the Datalogger tab.
		/// </summary>
		static Form1 Tab()
		{
			Form1 form = Window();
			// Index 1 is the Datalogger page; every test below relies on this selection to reach
			// that page's controls.
			Field<TabControl>(form, "tabControl1").SelectedIndex = 1;
			return form;
		}

		[Fact]
		public void ConnectFromTheWindowFillsTheSessionTheGeneralInfoAndTheClock()
		{
			using (Form1 form = Tab())
			using (Board board = new Board(65))
			{
				// From here on, every click on the window talks to this board through the static
				// Form1.myCommonSerial.
				board.Serial(Form1.myCommonSerial, false);
				try
				{
					// The login form, once open: the second identity (a supervisor), its password,
					// Login; closed when it has not ended in 30 s.
					Stopwatch clicked = null;
					// A WinForms timer ticks on the UI thread, so it keeps running while the click
					// below waits on the login form and can fill that form in.
					System.Windows.Forms.Timer login = new System.Windows.Forms.Timer { Interval = 100 };
					login.Tick += delegate
					{
						Connect connect = Application.OpenForms.OfType<Connect>().FirstOrDefault();
						// Ticks that come before the login form is shown do nothing.
						if (connect == null || !connect.Visible)
							return;
						// clicked stays null until the first tick that finds the form, so the
						// login is submitted only once; later ticks only watch the 30 s limit.
						if (clicked == null)
						{
							clicked = Stopwatch.StartNew();
							((ListBox)connect.Controls.Find("listBox2", true)[0]).SelectedIndex = 1;
							// The password box is the one TextBox masked with '*'; a second masked
							// box would make Single throw.
							connect.Controls.OfType<TextBox>().Single(t => t.PasswordChar == '*').Text = "super";
							((Button)connect.AcceptButton).PerformClick();
						}
						else if (clicked.ElapsedMilliseconds > 30000)
							connect.Close();
					};
					login.Start();
					Field<ToolStripButton>(form, "connectToolStripButton").PerformClick();
					// Disposed as soon as the click returns, so no tick fires into the steps that
					// follow.
					login.Dispose();

					// The connection is judged by the session container recognising a datalogger,
					// not by the label alone.
					Assert.True(Field<SessionContainer>(form, "mySC").IsRecognisedDL());
					// The label is built from the localised word given by W, so the check holds in
					// any language.
					Assert.Equal("DL " + W("Connect_SN") + "004711", Field<ToolStripLabel>(form, "connectToolStripLabel").Text);
					TextBox line3 = Field<TextBox>(form, "genInfoTextBox3");
					Assert.Equal("Crane AX-200", line3.Text);
					Assert.Equal(new DateTime(2024, 1, 1), Field<DateTimePicker>(form, "genInfoDateTimePicker1").Value);

					// General info: a line changed and stored, then loaded back.
					Button modify = Field<Button>(form, "genInfoModifyButton");
					// Modify unlocks the lines for editing. After Store and after Load, the test
					// waits for Modify to be enabled again as the sign that the board operation
					// has ended.
					modify.PerformClick();
					Assert.False(line3.ReadOnly);
					line3.Text = "Crane AX-300";
					Field<Button>(form, "genInfoStoreButton").PerformClick();
					Until(() => modify.Enabled);
					// Cleared so the load that follows must refill the line from the board; text
					// merely left in the box would prove nothing.
					line3.Text = "";
					Field<Button>(form, "genInfoLoadButton").PerformClick();
					Until(() => modify.Enabled);
					Assert.Equal("Crane AX-300", line3.Text);
					// Loading also puts the line back to read-only.
					Assert.True(line3.ReadOnly);

					// The clock set to the PC's time and read back into the picker.
					Field<Button>(form, "clockButtonSet").PerformClick();
					// Reading right after setting fills the picker with the time the board now
					// holds.
					Field<Button>(form, "clockButtonRead").PerformClick();
					// Now minus the picker's value must lie between -2 and 3 seconds.
					Assert.InRange((DateTime.Now - Field<DateTimePicker>(form, "clockDateTimePicker").Value).TotalSeconds, -2, 3);
				}
				finally
				{
					// The supervisor login changed the global user level; resetting it to Unknown
					// keeps the next test from inheriting it.
					new User().SetLevel(tUserLevel.Unknown);
				}
			}
		}

		[Fact]
		public void GsmCallIsStartedFromThePhoneBookButtonAndStopped()
		{
			using (Form1 form = Tab())
			using (Board board = new Board(66, "BOARD_SIM_PIN="))
			{
				board.Serial(Form1.myCommonSerial, false);
				// phoneList is a static field reached by reflection, so the test can fill the
				// phone book and empty it again without a settings file.
				FieldInfo phoneList = typeof(Form1).GetField("phoneList", Any);
				try
				{
					// One entry in number;description form, ended by CRLF.
					phoneList.SetValue(null, "0456123;Logger north\r\n");
					// The drop-down is rebuilt from phoneList only when this method runs, so it
					// must be called after the field is set.
					Call(form, "RefreshPhoneBookDropDown");
					ToolStripItem start = Field<ToolStripItem>(form, "gsmCallStartToolStripDropDownButton");
					ToolStripItem stop = Field<ToolStripItem>(form, "gsmCallStopToolStripButton");
					// With no call running, Stop starts disabled.
					Assert.False(stop.Enabled);

					Field<ToolStripDropDown>(form, "myPhoneBookDropDown").Items[0].PerformClick();
					// The label shows the number and the description, with the semicolon replaced
					// by a space.
					Assert.Equal("0456123 Logger north", Field<ToolStripLabel>(form, "gsmToolStripLabel").Text);
					Assert.True(Form1.myCommonSerial.IsGsmRunning());
					Assert.Equal(W("GsmMessage_ConnectedTo") + " 0456123", Field<ToolStripStatusLabel>(form, "statusMessage").Text);
					// Online: a line reaches the board behind the modem.
					Assert.Equal("SIM 1.0", Form1.myCommonSerial.WriteAndGetLineTimer("stat", tStatusReceive.WaitLineCrNl, 2000));
					// While a call is online Start and Stop swap their enabled states; ending the
					// call swaps them back.
					Assert.True(stop.Enabled);
					Assert.False(start.Enabled);

					stop.PerformClick();
					Assert.False(Form1.myCommonSerial.IsGsmRunning());
					Assert.Equal(W("GsmMessage_ClosedConnectionWith"), Field<ToolStripStatusLabel>(form, "statusMessage").Text);
					Assert.False(stop.Enabled);
					Assert.True(start.Enabled);

					// The port closed meanwhile (as the terminal's Close does): the call opens it again.
					Form1.myCommonSerial.ReleaseSerialPort();
					Field<ToolStripDropDown>(form, "myPhoneBookDropDown").Items[0].PerformClick();
					Assert.True(Form1.myCommonSerial.IsGsmRunning());
					// Stopped so the call does not outlive the test.
					stop.PerformClick();
				}
				finally
				{
					// phoneList, phoneNum and gsmConnection are statics on Form1, so they are
					// reset to empty, null and Undefined for the next test.
					phoneList.SetValue(null, "");
					typeof(Form1).GetField("phoneNum", Any).SetValue(null, null);
					typeof(Form1).GetField("gsmConnection", Any).SetValue(null, tGsmConnection.Undefined);
				}
			}
		}

		[Fact]
		public void DataloggerTabHidesItsBoxesFromALowerLevelAndDisablesThemWithoutADatalogger()
		{
			using (Form1 form = Tab())
			{
				// After each level change, RefreshTabPageDL must be called again for the tab to
				// follow the new level.
				User user = new User();
				try
				{
					user.SetLevel(tUserLevel.Guest);
					Call(form, "RefreshTabPageDL");
					// A guest sees only the convert box.
					Assert.True(Field<GroupBox>(form, "groupBoxConvertBDL").Visible);
					Assert.False(new[] { "groupBoxGenInfo", "groupBoxHeaderOp", "groupBoxClockDL", "groupBoxResetDL" }.Any(name => Field<GroupBox>(form, name).Visible));

					user.SetLevel(tUserLevel.User);
					Call(form, "RefreshTabPageDL");
					// A user sees the general info and the clock's Read button, but not the header
					// operations or the clock's Set button.
					Assert.True(Field<GroupBox>(form, "groupBoxGenInfo").Visible && Field<Button>(form, "clockButtonRead").Visible);
					Assert.False(Field<GroupBox>(form, "groupBoxHeaderOp").Visible || Field<Button>(form, "clockButtonSet").Visible);
					// No datalogger connected: the boxes that talk to it stay disabled.
					Assert.False(Field<GroupBox>(form, "groupBoxGenInfo").Enabled);
					// Converting needs no datalogger, so that box stays enabled.
					Assert.True(Field<GroupBox>(form, "groupBoxConvertBDL").Enabled);
				}
				finally
				{
					// The level is reset even when an assert fails.
					user.SetLevel(tUserLevel.Unknown);
				}
			}
		}
	}
}
