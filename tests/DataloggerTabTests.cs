using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace belberia.Tests
{
	/// <summary>
	/// The tests that open CommonSerial's static port or drive a main window on it (Form1 keeps its
	/// CommonSerial and the helpers on it in static fields, which a window built by a test running
	/// beside would replace): they run one at a time, with no other test beside them.
	/// </summary>
	[CollectionDefinition("CommonSerial", DisableParallelization = true)]
	public class CommonSerialCollection
	{
	}

	/// <summary>
	/// Mono's WindowsFormsSynchronizationContext hands everything posted to one control, made on
	/// the first thread that used it (in a test run, the UI thread of an earlier test, gone since):
	/// Here points it at a control of this thread, as under a program's one Application.Run.
	/// </summary>
	static class WinFormsThread
	{
		public static void Here()
		{
			FieldInfo invokeControl = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			if (invokeControl == null)
				return;
			Control control = new Control();
			control.CreateControl();
			invokeControl.SetValue(null, control);
		}
	}

	// The Datalogger tab and the GSM buttons of the main window, driven through Form1's own
	// controls against the simulated board. The runner must run with LD_PRELOAD=stubs/ptyfix.so and
	// under xvfb-run. CommonSerial's port is static: the classes that open it share a collection.
	[Collection("CommonSerial")]
	public class DataloggerTabTests
	{
		/// <summary>
		/// The simulated board on /dev/ttyUSB<n>, with the modem when simPin is not null; stopped by
		/// Dispose.
		/// </summary>
		class Board : IDisposable
		{
			public readonly string port;
			Process process;

			public Board(int n, string simPin)
			{
				port = "/dev/ttyUSB" + n;
				string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
				ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs", "board.py") + "\" --port " + port) { UseShellExecute = false };
				if (simPin != null)
					psi.EnvironmentVariables["BOARD_SIM_PIN"] = simPin;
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

		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		static T Field<T>(Form1 form, string name)
		{
			return (T)typeof(Form1).GetField(name, Any).GetValue(form);
		}

		static string Text(string name)
		{
			return new System.Resources.ResourceManager("belberia.Woerter", typeof(Form1).Assembly).GetString(name);
		}

		static void Call(Form1 form, string name)
		{
			typeof(Form1).GetMethod(name, Any).Invoke(form, null);
		}

		/// <summary>
		/// The window on the Datalogger tab, its port set to the board's as the serial port menu
		/// does. Its background workers end on this thread.
		/// </summary>
		static Form1 Window(Board board)
		{
			WinFormsThread.Here();
			Form1 form = new Form1();
			form.Show();
			Field<TabControl>(form, "tabControl1").SelectedIndex = 1;
			if (board != null)
				Form1.myCommonSerial.UpdatePort(tPortStatusGsm.standard, board.port, 19200, Parity.Even, 8, StopBits.One);
			return form;
		}

		static void WaitFor(Func<bool> condition)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!condition() && sw.ElapsedMilliseconds < 10000)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		[Fact]
		public void ConnectFromTheWindowFillsTheSessionTheGeneralInfoAndTheClock()
		{
			using (Board board = new Board(65, null))
			using (Form1 form = Window(board))
			{
				try
				{
					// The login form, once open: the second identity (a supervisor), its password,
					// Login; closed when it has not ended in 30 s.
					Stopwatch clicked = null;
					System.Windows.Forms.Timer login = new System.Windows.Forms.Timer { Interval = 100 };
					login.Tick += delegate
					{
						Connect connect = Application.OpenForms.OfType<Connect>().FirstOrDefault();
						if (connect == null || !connect.Visible)
							return;
						if (clicked == null)
						{
							clicked = Stopwatch.StartNew();
							((ListBox)connect.Controls.Find("listBox2", true)[0]).SelectedIndex = 1;
							connect.Controls.OfType<TextBox>().Single(t => t.PasswordChar == '*').Text = "super";
							((Button)connect.AcceptButton).PerformClick();
						}
						else if (clicked.ElapsedMilliseconds > 30000)
							connect.Close();
					};
					login.Start();
					Field<ToolStripButton>(form, "connectToolStripButton").PerformClick();
					login.Dispose();

					Assert.True(Field<SessionContainer>(form, "mySC").IsRecognisedDL());
					Assert.Equal("DL " + Text("Connect_SN") + "004711", Field<ToolStripLabel>(form, "connectToolStripLabel").Text);
					TextBox line3 = Field<TextBox>(form, "genInfoTextBox3");
					Assert.Equal("Crane AX-200", line3.Text);
					Assert.Equal(new DateTime(2024, 1, 1), Field<DateTimePicker>(form, "genInfoDateTimePicker1").Value);

					// General info: a line changed and stored, then loaded back.
					Button modify = Field<Button>(form, "genInfoModifyButton");
					modify.PerformClick();
					Assert.False(line3.ReadOnly);
					line3.Text = "Crane AX-300";
					Field<Button>(form, "genInfoStoreButton").PerformClick();
					WaitFor(() => modify.Enabled);
					line3.Text = "";
					Field<Button>(form, "genInfoLoadButton").PerformClick();
					WaitFor(() => modify.Enabled);
					Assert.Equal("Crane AX-300", line3.Text);
					Assert.True(line3.ReadOnly);

					// The clock set to the PC's time and read back into the picker.
					Field<Button>(form, "clockButtonSet").PerformClick();
					Field<Button>(form, "clockButtonRead").PerformClick();
					Assert.InRange((DateTime.Now - Field<DateTimePicker>(form, "clockDateTimePicker").Value).TotalSeconds, -2, 3);
				}
				finally
				{
					Form1.myCommonSerial.ReleaseSerialPort();
					new User().SetLevel(tUserLevel.Unknown);
				}
			}
		}

		[Fact]
		public void GsmCallIsStartedFromThePhoneBookButtonAndStopped()
		{
			using (Board board = new Board(66, ""))
			using (Form1 form = Window(board))
			{
				try
				{
					typeof(Form1).GetField("phoneList", Any).SetValue(null, "0456123;Logger north\r\n");
					Call(form, "RefreshPhoneBookDropDown");
					ToolStripItem start = Field<ToolStripItem>(form, "gsmCallStartToolStripDropDownButton");
					ToolStripItem stop = Field<ToolStripItem>(form, "gsmCallStopToolStripButton");
					Assert.False(stop.Enabled);

					Field<ToolStripDropDown>(form, "myPhoneBookDropDown").Items[0].PerformClick();
					Assert.Equal("0456123 Logger north", Field<ToolStripLabel>(form, "gsmToolStripLabel").Text);
					Assert.True(Form1.myCommonSerial.IsGsmRunning());
					Assert.Equal(Text("GsmMessage_ConnectedTo") + " 0456123", Field<ToolStripStatusLabel>(form, "statusMessage").Text);
					// Online: a line reaches the board behind the modem.
					Assert.Equal("SIM 1.0", Form1.myCommonSerial.WriteAndGetLineTimer("stat", tStatusReceive.WaitLineCrNl, 2000));
					Assert.True(stop.Enabled);
					Assert.False(start.Enabled);

					stop.PerformClick();
					Assert.False(Form1.myCommonSerial.IsGsmRunning());
					Assert.Equal(Text("GsmMessage_ClosedConnectionWith"), Field<ToolStripStatusLabel>(form, "statusMessage").Text);
					Assert.False(stop.Enabled);
					Assert.True(start.Enabled);

					// The port closed meanwhile (as the terminal's Close does): the call opens it again.
					Form1.myCommonSerial.ReleaseSerialPort();
					Field<ToolStripDropDown>(form, "myPhoneBookDropDown").Items[0].PerformClick();
					Assert.True(Form1.myCommonSerial.IsGsmRunning());
					stop.PerformClick();
				}
				finally
				{
					Form1.myCommonSerial.ReleaseSerialPort();
					typeof(Form1).GetField("phoneList", Any).SetValue(null, "");
					typeof(Form1).GetField("phoneNum", Any).SetValue(null, null);
					typeof(Form1).GetField("gsmConnection", Any).SetValue(null, tGsmConnection.Undefined);
				}
			}
		}

		[Fact]
		public void DataloggerTabHidesItsBoxesFromALowerLevelAndDisablesThemWithoutADatalogger()
		{
			using (Form1 form = Window(null))
			{
				User user = new User();
				try
				{
					user.SetLevel(tUserLevel.Guest);
					Call(form, "RefreshTabPageDL");
					Assert.True(Field<GroupBox>(form, "groupBoxConvertBDL").Visible);
					Assert.False(new[] { "groupBoxGenInfo", "groupBoxHeaderOp", "groupBoxClockDL", "groupBoxResetDL" }.Any(name => Field<GroupBox>(form, name).Visible));

					user.SetLevel(tUserLevel.User);
					Call(form, "RefreshTabPageDL");
					Assert.True(Field<GroupBox>(form, "groupBoxGenInfo").Visible && Field<Button>(form, "clockButtonRead").Visible);
					Assert.False(Field<GroupBox>(form, "groupBoxHeaderOp").Visible || Field<Button>(form, "clockButtonSet").Visible);
					// No datalogger connected: the boxes that talk to it stay disabled.
					Assert.False(Field<GroupBox>(form, "groupBoxGenInfo").Enabled);
					Assert.True(Field<GroupBox>(form, "groupBoxConvertBDL").Enabled);
				}
				finally
				{
					user.SetLevel(tUserLevel.Unknown);
				}
			}
		}
	}
}
