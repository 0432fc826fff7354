/*
 * Tests the device configuration page that Form1 builds from simboard.dvj. It covers opening and
 * closing the device tab, sending edited parameters to a simulated board, reading them back,
 * checking for differences, saving and loading .cfg files, and the inhibit rule. Par finds a
 * parameter panel by name across every section. Run clicks one of the buttonH4x buttons and waits
 * until bpehOpRunning is back to Idle. Each board test points Form1's static myCommonSerial at its
 * board first, because these operations go through that link.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	[Collection("CommonSerial")]
	public class DeviceConfigTests
	{
		static ParameterPanel Par(Form1 f, string name)
		{
			// Takes the first panel with that name in any section; a missing name makes First
			// throw.
			return Field<DeviceObject>(f, "deviceObject").tabControlCfg.GetSections().SelectMany(s => s.arrParPanel).First(p => p.Name == name);
		}

		/// <summary>
		/// Clicks the button and waits for the configuration operation it starts to end.
		/// </summary>
		static void Run(Form1 f, string button)
		{
			Kit.Run(f, button, "backgroundWorkerBPEh", () => Field<tBPEhOperation>(f, "bpehOpRunning") == tBPEhOperation.Idle);
		}

		[Fact]
		public void DeviceOpenedFromTheMainWindowShowsItsConfigTab()
		{
			using (Form1 f = Window("simboard.dvj"))
			{
				TabPage device = Field<TabPage>(f, "tabPageDevice");
				// Opening a device selects its tab and puts the Config page first in tabControlH2.
				Assert.Same(device, Field<TabControl>(f, "tabControl1").SelectedTab);
				Assert.Same(Field<TabPage>(f, "tabPageH21"), Field<TabControl>(f, "tabControlH2").TabPages[0]);
				CfgObject cfg = Field<DeviceObject>(f, "deviceObject").tabControlCfg;
				// The config control is hosted as panelConfig's first control.
				Assert.Same(cfg, Field<Panel>(f, "panelConfig").Controls[0]);
				Assert.Equal(new[] { "MODE", "GAIN", "OFFSET", "LABEL", "ALARM", "LEDS", "IP1", "IP2", "IP3", "IP4" }, cfg.GetSections().SelectMany(s => s.arrParPanel).Select(p => p.Name));
				Assert.True(Field<Button>(f, "buttonH42").Enabled);
			}
		}

		[Fact]
		public void DeviceClosedAndOpenedAfterADeviceTabWasClicked()
		{
			using (Form1 f = Window("simboard.dvj"))
			{
				TabControl tabs = Field<TabControl>(f, "tabControl1"), h2 = Field<TabControl>(f, "tabControlH2");
				int n = tabs.TabPages.Count;
				// a click on the device's Monitor tab selects it and takes the focus
				h2.SelectedIndex = 1;
				f.ActiveControl = h2;
				// Closing removes exactly the device's page and still leaves a page selected.
				Field<ToolStripMenuItem>(f, "deviceCloseItem").PerformClick();
				Assert.Equal(n - 1, tabs.TabPages.Count);
				Assert.DoesNotContain(Field<TabPage>(f, "tabPageDevice"), tabs.TabPages.Cast<TabPage>());
				Assert.NotNull(tabs.SelectedTab);

				string dvj = Path.Combine(root, "belberia", "Devices", "simboard.dvj");
				// Opened twice, the second time with the Command tab focused; reopening must not
				// add pages, so tabControlH2 still has three.
				Call(f, "DeviceOpen", dvj);
				h2.SelectedIndex = 2;
				f.ActiveControl = h2;
				Call(f, "DeviceOpen", dvj);
				Assert.Same(Field<TabPage>(f, "tabPageDevice"), tabs.SelectedTab);
				Assert.Equal(3, h2.TabPages.Count);
			}
		}

		[Fact]
		public void ParameterEditedAndSentIsHeldByTheBoardAndReadBack()
		{
			using (Form1 f = Window("simboard.dvj"))
			using (Board board = new Board(61))
			{
				// Assigned rather than attached, because the configuration operations read this
				// static field.
				Form1.myCommonSerial = board.Serial();
				ParameterPanel gain = Par(f, "GAIN");
				((NumericUpDown)gain.parValue).Value = 42;
				// buttonH42 sends the form's values to the board; the status then becomes
				// UploadedToBoard.
				Run(f, "buttonH42");
				Assert.Equal(tBPEhConfigStatus.UploadedToBoard, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
				// Asking for a name returns the board's "name=value" answer.
				Assert.Equal("GAIN=42", new BPEhLink(Form1.myCommonSerial, null).SendAndWaitAnsBPE("GAIN", -1));

				((NumericUpDown)gain.parValue).Value = 7;
				// The local 7 is replaced by the read (buttonH41), so getting 42 back proves the
				// board kept the value it was sent.
				Run(f, "buttonH41");
				Assert.Equal(tBPEhConfigStatus.RetrievedFromBoard, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
				Assert.Equal("42", gain.strValue);
				Assert.Equal(42m, ((NumericUpDown)gain.parValue).Value);

				Run(f, "buttonH43");
				// A check (buttonH43) that finds no difference leaves checkResultStr empty.
				Assert.Equal(tBPEhConfigStatus.Checked, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
				Assert.Equal("", Field<DeviceObject>(f, "deviceObject").tabControlCfg.deviceDataEventArgs.checkResultStr);
			}
		}

		/// <summary>
		/// The composed parameter ADDRESS goes to the board as its parts joined, and a value read
		/// comes back into its parts.
		/// </summary>
		[Fact]
		public void ComposedValueIsSentJoinedAndReadIntoItsParts()
		{
			using (Form1 f = Window("simboard.dvj"))
			using (Board board = new Board(64))
			{
				Form1.myCommonSerial = board.Serial();
				((NumericUpDown)Par(f, "IP4").parValue).Value = 77;
				Run(f, "buttonH42");
				BPEhLink link = new BPEhLink(Form1.myCommonSerial, null);
				// IP1 to IP3 keep their defaults 192, 168 and 1; the board gets all four parts
				// joined with dots.
				Assert.Equal("ADDRESS=192.168.1.77", link.SendAndWaitAnsBPE("ADDRESS", -1));

				// A value written straight to the board, which the read must then split into its
				// parts.
				link.SendAndWaitAnsBPE("ADDRESS=10.0.0.7", -1);
				Run(f, "buttonH41");
				Assert.Equal(new[] { "10", "0", "0", "7" }, new[] { "IP1", "IP2", "IP3", "IP4" }.Select(n => Par(f, n).strValue));
			}
		}

		/// <summary>
		/// The shipped inhibit (mode Off with the alarm on): the value is refused with the rule's
		/// message, the rule's defaults come back and they are what the board gets.
		/// </summary>
		[Fact]
		public void InhibitedValueIsRefusedWithTheRulesMessageAndNotSent()
		{
			using (Form1 f = Window("simboard.dvj"))
			using (Board board = new Board(64))
			using (System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer { Interval = 100 })
			{
				Form1.myCommonSerial = board.Serial();
				string shown = null;
				// A modal box blocks the thread that changes the value. This tick runs inside that
				// box's loop, records the text of any modal form other than the window, and closes
				// it.
				ok.Tick += (s, e) =>
				{
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x != f && x.Modal);
					if (box == null)
						return;
					shown = Field<string>(box, "msgbox_text");
					box.Close();
				};
				ok.Start();
				((ComboBox)Par(f, "MODE").parValue).SelectedItem = "Off";
				((BinaryBox)Par(f, "ALARM").parValue).radioOn.Checked = true;
				// Turning the alarm on while the mode is Off raises the rule's message.
				Assert.Equal("The alarm output works only while the board works (mode not Off)", shown);
				// The rule's defaults come back: mode 1 and alarm 0.
				Assert.Equal(new[] { "1", "0" }, new[] { Par(f, "MODE").strValue, Par(f, "ALARM").strValue });

				Run(f, "buttonH42");
				Assert.Equal(tBPEhConfigStatus.UploadedToBoard, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
				BPEhLink link = new BPEhLink(Form1.myCommonSerial, null);
				// Both values read from the board are joined for a single comparison.
				Assert.Equal("MODE=1 ALARM=0", link.SendAndWaitAnsBPE("MODE", -1) + " " + link.SendAndWaitAnsBPE("ALARM", -1));

				// A value read from the board passes through no inhibited step: Off comes before the alarm.
				link.SendAndWaitAnsBPE("MODE=0", -1);
				((BinaryBox)Par(f, "ALARM").parValue).radioOn.Checked = true;
				shown = null;
				Run(f, "buttonH41");
				// No message box appears during the read.
				Assert.Null(shown);
				// Both values come from the board: the mode 0 just written, and the alarm 0 sent
				// earlier, which replaces the local On.
				Assert.Equal(new[] { "0", "0" }, new[] { Par(f, "MODE").strValue, Par(f, "ALARM").strValue });
			}
		}

		[Fact]
		public void CfgSavedAndLoadedBackIsEqual()
		{
			string file = Path.Combine(Path.GetTempPath(), "devicecfg63.cfg");
			using (Form1 f = Window("simboard.dvj"))
			{
				DeviceObject device = Field<DeviceObject>(f, "deviceObject");
				((NumericUpDown)Par(f, "GAIN").parValue).Value = 33;
				Par(f, "LABEL").parValue.Text = "north";
				Call(f, "CfgSave", file);
				// JSON of the values just saved, kept to compare after the load.
				string saved = device.SaveCfgJson();
				((NumericUpDown)Par(f, "GAIN").parValue).Value = 5;
				// Both values are changed so the load must restore them.
				Par(f, "LABEL").parValue.Text = "south";

				Call(f, "CfgLoad", file);
				Assert.Equal(tBPEhConfigStatus.LoadedFromFile, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
				Assert.Equal("33", Par(f, "GAIN").strValue);
				Assert.Equal("north", Par(f, "LABEL").strValue);
				Assert.Equal(saved, device.SaveCfgJson());
				// The file holds exactly the JSON that SaveCfgJson produces.
				Assert.Equal(saved, File.ReadAllText(file));
			}
			File.Delete(file);
		}

		/// <summary>
		/// A parameter the board does not have is listed (its syntax error answer) and the others
		/// are read; a check lists a value that differs; a silent board fails the operation.
		/// </summary>
		[Fact]
		public void RefusedParameterDifferenceAndSilentBoardAreReported()
		{
			using (Form1 f = Window("simboard.dvj"))
			using (Board board = new Board(62, "BOARD_BPEH_PARAMS=MODE=2,GAIN=12,OFFSET=5,LABEL=east,ALARM=1"))
			{
				Form1.myCommonSerial = board.Serial();
				// The board holds only the parameters listed in BOARD_BPEH_PARAMS; LEDS is not
				// among them, so the read reports it and still reads the others.
				Run(f, "buttonH41");
				CfgObject cfg = Field<DeviceObject>(f, "deviceObject").tabControlCfg;
				Assert.Equal(tBPEhConfigStatus.RetrievedFromBoard, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
				Assert.Equal("12", Par(f, "GAIN").strValue);
				Assert.Equal("east", Par(f, "LABEL").strValue);
				// The full report starts with the parameter the board refused.
				Assert.StartsWith("LEDS: ", cfg.deviceDataEventArgs.fullReport);

				((NumericUpDown)Par(f, "GAIN").parValue).Value = 13;
				Run(f, "buttonH43");
				// A difference is listed as "name: board value <> form value".
				Assert.Contains("GAIN: 12 <> 13", cfg.deviceDataEventArgs.checkResultStr);

				// the board stopped: nothing answers on its port
				board.Signal("STOP");
				// STOP halts the board, so this read gets no answer.
				Run(f, "buttonH41");
				Assert.Equal(tBPEhConfigStatus.RetrieveError, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
				// The status carries the localised timeout text from the application's resources.
				Assert.Contains(LanguageCenter.ApplicationResource.getString("StringBPECommTimeoutCheckCable"), Field<ToolStripStatusLabel>(f, "statusMessage").Text);
			}
		}
	}
}
