using System;
using System.Collections.Concurrent;
using System.ComponentModel;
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
	// The runner must run with LD_PRELOAD=stubs/ptyfix.so (stubs/build.sh builds it) and under
	// xvfb-run. CommonSerial's port is static: the classes that open it share a collection.
	[Collection("CommonSerial")]
	public class DeviceConfigTests
	{
		static readonly string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
		static readonly string dvj = Path.Combine(root, "002_belberia", "Devices", "simboard.dvj");

		/// <summary>
		/// The simulated board (stubs/board.py, with stubs/board_bpeh.py) on /dev/ttyUSB<n>,
		/// stopped by Dispose; params, when given, is its parameter table.
		/// </summary>
		class Board : IDisposable
		{
			public readonly string port;
			Process process;

			public Board(int n, string parameters = null)
			{
				port = "/dev/ttyUSB" + n;
				ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs", "board.py") + "\" --port " + port) { UseShellExecute = false };
				if (parameters != null)
					psi.EnvironmentVariables["BOARD_BPEH_PARAMS"] = parameters;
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

		static CommonSerial OpenPort(string port)
		{
			CommonSerial cs = new CommonSerial(null);
			cs.UpdatePort(tPortStatusGsm.standard, port, 19200, Parity.Even, 8, StopBits.One);
			cs.Open();
			return cs;
		}

		static T Field<T>(Form1 f, string name)
		{
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public).GetValue(f);
		}

		static void Call(Form1 f, string name, params object[] args)
		{
			typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, args);
		}

		static Form1 OpenDevice()
		{
			Form1 f = new Form1();
			f.Show();
			Call(f, "DeviceOpen", dvj);
			return f;
		}

		static ParameterPanel Par(Form1 f, string name)
		{
			return Field<DeviceObject>(f, "deviceObject").tabControlCfg.GetSections().SelectMany(s => s.arrParPanel).First(p => p.Name == name);
		}

		/// <summary>
		/// Clicks the button and waits for the configuration operation it starts to end.
		/// </summary>
		static void Run(Form1 f, string button)
		{
			PumpContext ctx = new PumpContext();
			SynchronizationContext.SetSynchronizationContext(ctx);
			Field<Button>(f, button).PerformClick();
			BackgroundWorker bw = Field<BackgroundWorker>(f, "backgroundWorkerBPEh");
			Stopwatch sw = Stopwatch.StartNew();
			while ((bw.IsBusy || Field<tBPEhOperation>(f, "bpehOpRunning") != tBPEhOperation.Idle) && sw.ElapsedMilliseconds < 30000)
			{
				ctx.Pump();
				Application.DoEvents();
				Thread.Sleep(10);
			}
			ctx.Pump();
			Application.DoEvents();
		}

		/// <summary>
		/// Holds what the worker posts (its progress and end) until Pump runs it on the test's
		/// thread. (Mono's WinForms context posts to the thread that used WinForms first, which
		/// another test class may have ended.)
		/// </summary>
		class PumpContext : SynchronizationContext
		{
			readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> posted = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

			public override void Post(SendOrPostCallback d, object state)
			{
				posted.Enqueue(Tuple.Create(d, state));
			}

			public void Pump()
			{
				Tuple<SendOrPostCallback, object> t;
				while (posted.TryDequeue(out t))
					t.Item1(t.Item2);
			}
		}

		[Fact]
		public void DeviceOpenedFromTheMainWindowShowsItsConfigTab()
		{
			using (Form1 f = OpenDevice())
			{
				TabPage device = Field<TabPage>(f, "tabPageDevice");
				Assert.Same(device, Field<TabControl>(f, "tabControl1").SelectedTab);
				Assert.Same(Field<TabPage>(f, "tabPageH21"), Field<TabControl>(f, "tabControlH2").TabPages[0]);
				CfgObject cfg = Field<DeviceObject>(f, "deviceObject").tabControlCfg;
				Assert.Same(cfg, Field<Panel>(f, "panelConfig").Controls[0]);
				Assert.Equal(new[] { "MODE", "GAIN", "OFFSET", "LABEL", "ALARM", "LEDS", "IP1", "IP2", "IP3", "IP4" }, cfg.GetSections().SelectMany(s => s.arrParPanel).Select(p => p.Name));
				Assert.True(Field<Button>(f, "buttonH42").Enabled);
			}
		}

		[Fact]
		public void DeviceClosedAndOpenedAfterADeviceTabWasClicked()
		{
			using (Form1 f = OpenDevice())
			{
				TabControl tabs = Field<TabControl>(f, "tabControl1"), h2 = Field<TabControl>(f, "tabControlH2");
				int n = tabs.TabPages.Count;
				// a click on the device's Monitor tab selects it and takes the focus
				h2.SelectedIndex = 1;
				f.ActiveControl = h2;
				Field<ToolStripMenuItem>(f, "deviceCloseItem").PerformClick();
				Assert.Equal(n - 1, tabs.TabPages.Count);
				Assert.DoesNotContain(Field<TabPage>(f, "tabPageDevice"), tabs.TabPages.Cast<TabPage>());
				Assert.NotNull(tabs.SelectedTab);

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
			using (Board board = new Board(61))
			using (Form1 f = OpenDevice())
			{
				Form1.myCommonSerial = OpenPort(board.port);
				try
				{
					ParameterPanel gain = Par(f, "GAIN");
					((NumericUpDown)gain.parValue).Value = 42;
					Run(f, "buttonH42");
					Assert.Equal(tBPEhConfigStatus.UploadedToBoard, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
					Assert.Equal("GAIN=42", new BPEhLink(Form1.myCommonSerial, null).SendAndWaitAnsBPE("GAIN", -1));

					((NumericUpDown)gain.parValue).Value = 7;
					Run(f, "buttonH41");
					Assert.Equal(tBPEhConfigStatus.RetrievedFromBoard, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
					Assert.Equal("42", gain.strValue);
					Assert.Equal(42m, ((NumericUpDown)gain.parValue).Value);

					Run(f, "buttonH43");
					Assert.Equal(tBPEhConfigStatus.Checked, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
					Assert.Equal("", Field<DeviceObject>(f, "deviceObject").tabControlCfg.deviceDataEventArgs.checkResultStr);
				}
				finally
				{
					Form1.myCommonSerial.ReleaseSerialPort();
				}
			}
		}

		/// <summary>
		/// The composed parameter ADDRESS goes to the board as its parts joined, and a value read
		/// comes back into its parts.
		/// </summary>
		[Fact]
		public void ComposedValueIsSentJoinedAndReadIntoItsParts()
		{
			using (Board board = new Board(64))
			using (Form1 f = OpenDevice())
			{
				Form1.myCommonSerial = OpenPort(board.port);
				try
				{
					((NumericUpDown)Par(f, "IP4").parValue).Value = 77;
					Run(f, "buttonH42");
					BPEhLink link = new BPEhLink(Form1.myCommonSerial, null);
					Assert.Equal("ADDRESS=192.168.1.77", link.SendAndWaitAnsBPE("ADDRESS", -1));

					link.SendAndWaitAnsBPE("ADDRESS=10.0.0.7", -1);
					Run(f, "buttonH41");
					Assert.Equal(new[] { "10", "0", "0", "7" }, new[] { "IP1", "IP2", "IP3", "IP4" }.Select(n => Par(f, n).strValue));
				}
				finally
				{
					Form1.myCommonSerial.ReleaseSerialPort();
				}
			}
		}

		/// <summary>
		/// The shipped inhibit (mode Off with the alarm on): the value is refused with the rule's
		/// message, the rule's defaults come back and they are what the board gets.
		/// </summary>
		[Fact]
		public void InhibitedValueIsRefusedWithTheRulesMessageAndNotSent()
		{
			using (Board board = new Board(64))
			using (Form1 f = OpenDevice())
			{
				Form1.myCommonSerial = OpenPort(board.port);
				string shown = null;
				System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer { Interval = 100 };
				ok.Tick += (s, e) =>
				{
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x != f && x.Modal);
					if (box == null)
						return;
					shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
					box.Close();
				};
				try
				{
					ok.Start();
					((ComboBox)Par(f, "MODE").parValue).SelectedItem = "Off";
					((BinaryBox)Par(f, "ALARM").parValue).radioOn.Checked = true;
					Assert.Equal("The alarm output works only while the board works (mode not Off)", shown);
					Assert.Equal(new[] { "1", "0" }, new[] { Par(f, "MODE").strValue, Par(f, "ALARM").strValue });

					Run(f, "buttonH42");
					Assert.Equal(tBPEhConfigStatus.UploadedToBoard, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
					BPEhLink link = new BPEhLink(Form1.myCommonSerial, null);
					Assert.Equal("MODE=1 ALARM=0", link.SendAndWaitAnsBPE("MODE", -1) + " " + link.SendAndWaitAnsBPE("ALARM", -1));

					// A value read from the board passes through no inhibited step: Off comes before the alarm.
					link.SendAndWaitAnsBPE("MODE=0", -1);
					((BinaryBox)Par(f, "ALARM").parValue).radioOn.Checked = true;
					shown = null;
					Run(f, "buttonH41");
					Assert.Null(shown);
					Assert.Equal(new[] { "0", "0" }, new[] { Par(f, "MODE").strValue, Par(f, "ALARM").strValue });
				}
				finally
				{
					ok.Dispose();
					Form1.myCommonSerial.ReleaseSerialPort();
				}
			}
		}

		[Fact]
		public void CfgSavedAndLoadedBackIsEqual()
		{
			string file = Path.Combine(Path.GetTempPath(), "devicecfg63.cfg");
			using (Form1 f = OpenDevice())
			{
				DeviceObject device = Field<DeviceObject>(f, "deviceObject");
				((NumericUpDown)Par(f, "GAIN").parValue).Value = 33;
				Par(f, "LABEL").parValue.Text = "north";
				Call(f, "CfgSave", file);
				string saved = device.SaveCfgJson();
				((NumericUpDown)Par(f, "GAIN").parValue).Value = 5;
				Par(f, "LABEL").parValue.Text = "south";

				Call(f, "CfgLoad", file);
				Assert.Equal(tBPEhConfigStatus.LoadedFromFile, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
				Assert.Equal("33", Par(f, "GAIN").strValue);
				Assert.Equal("north", Par(f, "LABEL").strValue);
				Assert.Equal(saved, device.SaveCfgJson());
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
			using (Form1 f = OpenDevice())
			{
				using (Board board = new Board(62, "MODE=2,GAIN=12,OFFSET=5,LABEL=east,ALARM=1"))
				{
					Form1.myCommonSerial = OpenPort(board.port);
					try
					{
						Run(f, "buttonH41");
						CfgObject cfg = Field<DeviceObject>(f, "deviceObject").tabControlCfg;
						Assert.Equal(tBPEhConfigStatus.RetrievedFromBoard, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
						Assert.Equal("12", Par(f, "GAIN").strValue);
						Assert.Equal("east", Par(f, "LABEL").strValue);
						Assert.StartsWith("LEDS: ", cfg.deviceDataEventArgs.fullReport);

						((NumericUpDown)Par(f, "GAIN").parValue).Value = 13;
						Run(f, "buttonH43");
						Assert.Contains("GAIN: 12 <> 13", cfg.deviceDataEventArgs.checkResultStr);
					}
					finally
					{
						Form1.myCommonSerial.ReleaseSerialPort();
					}
				}

				// a port with nothing answering on it
				Process silent = Process.Start(new ProcessStartInfo("python3", "-c \"import os,time; m,s=os.openpty(); os.symlink(os.ttyname(s), '/dev/ttyUSB63'); time.sleep(60)\"") { UseShellExecute = false });
				try
				{
					for (int i = 0; i < 100 && !File.Exists("/dev/ttyUSB63"); i++)
						Thread.Sleep(50);
					Form1.myCommonSerial = OpenPort("/dev/ttyUSB63");
					Run(f, "buttonH41");
					Assert.Equal(tBPEhConfigStatus.RetrieveError, Field<tBPEhConfigStatus>(f, "bpehConfigStatus"));
					Assert.Contains(LanguageCenter.ApplicationResource.getString("StringBPECommTimeoutCheckCable"), Field<ToolStripStatusLabel>(f, "statusMessage").Text);
				}
				finally
				{
					Form1.myCommonSerial.ReleaseSerialPort();
					silent.Kill();
					silent.WaitForExit(5000);
					File.Delete("/dev/ttyUSB63");
				}
			}
		}
	}
}
