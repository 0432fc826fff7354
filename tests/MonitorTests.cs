/*
 * Checks the monitor page that simboard.dvj gives the main window. Live board readings go to a
 * gauge and LED panel and into a CSV log, and answers go to panels by their commands' line counts.
 * It also covers plot curves, a command button's round trip, and a draw panel computing its curves
 * from expressions. Tests that talk to the board set Form1's static myCommonSerial to a port
 * opened by Board.Serial, which is why the class is in the CommonSerial collection.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	[Collection("CommonSerial")]
	public class MonitorTests
	{
		/// <summary>
		/// Looks a section up by its tab text; First throws if none matches.
		/// </summary>
		static MonitorSectionObject Section(Form1 f, string name)
		{
			return Field<DeviceObject>(f, "deviceObject").tabControlMonitor.arrMonitorSection.First(s => s.Text == name);
		}

		[Fact]
		public void MonitorShowsTheBoardsReadingsOnItsGaugeAndLogsThemUntilStopped()
		{
			// The test switches the working folder to collect the log, so the original is kept to
			// restore.
			string cwd = Environment.CurrentDirectory;
			// The board is disposed first, releasing the port Serial opened, and the window after
			// it.
			using (Form1 f = Window("simboard.dvj"))
			using (Board board = new Board(80))
			{
				Form1.myCommonSerial = board.Serial();
				try
				{
					MonitorObject mo = Field<DeviceObject>(f, "deviceObject").tabControlMonitor;
					Assert.Contains(mo.Parent, Field<TabControl>(f, "tabControlH2").TabPages.Cast<TabPage>());
					Assert.Equal(new[] { "1", "vin", "leds", "wave" }, mo.GetArrCommandsSelected());
					LinearGaugePanel vin = (LinearGaugePanel)Section(f, "Live").GetObjectFromName("VIN");
					LedDisplayPanel leds = (LedDisplayPanel)Section(f, "Live").GetObjectFromName("LEDS");
					Field<TabControl>(f, "tabControlH2").SelectedTab = (TabPage)mo.Parent;
					Button start = Field<Button>(f, "cmdBPEhMonitorStart");
					DateTime began = DateTime.Now;
					// the log goes under the working folder
					Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "monitortest" + Process.GetCurrentProcess().Id)).FullName;

					start.PerformClick();
					BackgroundWorker bw = Field<BackgroundWorker>(f, "backgroundWorkerMonitor");
					string first = null;
					// first holds the first non-null gauge value; the wait ends once a later
					// reading differs, so at least two readings arrived.
					Until(() => (first = first ?? vin.strValue) != null && vin.strValue != first);
					Assert.NotNull(first);
					Assert.NotEqual(first, vin.strValue);
					Assert.InRange(int.Parse(vin.strValue), 1500, 3500);
					// At least one of LEDs 0 to 6 is on.
					Assert.Contains(Enumerable.Range(0, 7), i => leds.GetLedState(i) == tLed.On);
					// A second click on the same button stops the monitor.
					start.PerformClick();
					Until(() => !bw.IsBusy);
					Assert.False(bw.IsBusy);
					Assert.False(mo.isRunning);

					// log/<year>/<MM> <month>/<dd>_<HH>/<dd>_<HH>_<time since the monitor was made>.csv
					string dir = Path.Combine("log", began.ToString("yyyy"), began.ToString("MM") + " " + (BPMonths)began.Month, began.ToString("dd_HH"));
					// The newest CSV in the folder for the start hour.
					string csv = Directory.GetFiles(dir, "*.csv").OrderBy(File.GetLastWriteTime).Last();
					string[] lines = File.ReadAllLines(csv);
					// a column a section (the last first; the first once more), its value the answers
					// to the commands it shows
					Assert.Equal("TUBE[];WAVE[%];UPTIME[s];UPTIME[s];Total(s);Monitor(ms);", lines[0]);
					string[] row = lines[1].Split(';');
					// TUBE's cell is empty, WAVE holds the plot answer, and each UPTIME cell holds
					// three answers joined by '|'.
					Assert.Equal("", row[0]);
					Assert.StartsWith("Valori ", row[1]);
					Assert.Equal(3, row[2].Split('|').Length);
					Assert.Equal(row[2], row[3]);
					// At least one more data row follows.
					Assert.True(lines.Length > 2);
				}
				finally
				{
					// Cancels a worker still running and gives it half a second, then deletes the
					// temporary working folder and restores the original one.
					BackgroundWorker w = Field<BackgroundWorker>(f, "backgroundWorkerMonitor");
					if (w != null && w.IsBusy)
					{
						w.CancelAsync();
						Thread.Sleep(500);
					}
					if (Environment.CurrentDirectory != cwd)
						Directory.Delete(Environment.CurrentDirectory, true);
					Environment.CurrentDirectory = cwd;
				}
			}
		}

		/// <summary>
		/// A section's commands feed their lines of panels in turn: one line the whole answer,
		/// several its values (split by the demultiplexer); a value a panel cannot read shows as
		/// unknown; a monitor not running shows nothing; a section hidden from the user is left out.
		/// </summary>
		[Fact]
		public void AnswersGoToThePanelsOfTheirCommandsLines()
		{
			// Section S has command a answering on two lines and command b on one, a ';'
			// demultiplexer and three panels; the second section has HideSection set.
			MonitorObject mo = Expand(@"{ ""Device"": { ""Monitors"": { ""MonitorSection"": [
				{ ""SectionName"": ""S"", ""SectionId"": ""S_tc1"", ""MonitoredCommands"": [ ""a"", ""b"" ], ""MonitoredCommandsLines"": [ 2, 1 ],
				  ""Demultiplexers"": [ { ""Separator"": "";"" } ],
				  ""Panels"": [ { ""HistoPanel"": { ""Name"": ""H1"" } }, { ""HistoPanel"": { ""Name"": ""H2"" } },
				                { ""LinearGaugePanel"": { ""Name"": ""G"", ""IntegerSettings"": ""0,100"" } } ] },
				{ ""SectionName"": ""Hidden"", ""SectionId"": ""Hidden_tc2"", ""HideSection"": ""Welravia"", ""Panels"": [ ] } ] } } }").tabControlMonitor;
			Assert.Equal(new[] { "S" }, mo.arrMonitorSection.Select(s => s.Text));
			MonitorSectionObject section = mo.arrMonitorSection[0];
			ActivePanel h1 = (ActivePanel)section.GetObjectFromName("H1"), h2 = (ActivePanel)section.GetObjectFromName("H2"), g = (ActivePanel)section.GetObjectFromName("G");

			// Sent before isRunning is set, so H1 stays empty.
			mo.SetValue(0, "10;20\r\n", 200, 1);
			Assert.Null(h1.strValue);
			mo.isRunning = true;
			// Command 0's answer "10;20" is split by ';' into H1 and H2, and command 1's "55"
			// feeds G.
			mo.SetValue(0, "10;20\r\n", 200, 1);
			mo.SetValue(1, "55", 200, 1);
			Assert.Equal(new[] { "10", "20", "55" }, new[] { h1.strValue, h2.strValue, g.strValue });
			// G cannot read "??" and shows its name followed by ---.
			mo.SetValue(1, "??", 200, 1);
			Assert.Equal("G ---", g.Controls.OfType<Label>().First().Text);
			// The section's last answers joined by '|', with the line break removed.
			Assert.Equal("10;20|??", section.GetMonitorValue());
		}

		[Fact]
		public void PlotCurvesTakeTheValuesOfEachAnswerAsTheirNewestPoint()
		{
			using (Form1 f = Window("simboard.dvj"))
			{
				PlotPanel plot = (PlotPanel)Section(f, "Plot").GetObjectFromName("WAVE");
				plot.SetPlotValori("Valori 30,70\r\n", 200, 1);
				plot.SetPlotValori("Valori 40,60\r\n", 200, 1);
				// an answer that is no plot line repeats the last values
				plot.SetPlotValori("17\r\n", 200, 1);

				ZedGraph.CurveList curves = Field<GraphLib.PlotterDisplayEx>(plot, "compatPan").GraphPane.CurveList;
				Assert.Equal(2, curves.Count);
				// Point 0 is the newest: the third answer repeats 40 and 60, then come the
				// second's 40 and 60 and the first's 30 and 70.
				Assert.Equal(new double[] { 40, 40, 30 }, Enumerable.Range(0, 3).Select(i => curves[0].Points[i].Y));
				Assert.Equal(new double[] { 60, 60, 70 }, Enumerable.Range(0, 3).Select(i => curves[1].Points[i].Y));
			}
		}

		[Fact]
		public void CommandButtonSendsItsCommandToTheBoardAndShowsTheAnswer()
		{
			using (Form1 f = Window("simboard.dvj"))
			using (Board board = new Board(81))
			{
				Form1.myCommonSerial = board.Serial();
				CommandsObject co = Field<DeviceObject>(f, "deviceObject").tabControlCmd;
				Assert.Equal("Board", co.TabPages[0].Text);
				Field<TabControl>(f, "tabControlH2").SelectedTab = (TabPage)co.Parent;
				CommandPanel version = co.GetObjectCommandPanelName("VERSION");
				Assert.Same(version.button, co.arrCommandsGroup[0].GetButton("Version"));

				// The answer is checked straight after the click, without Until; the status shows
				// the command name before it.
				version.button.PerformClick();
				Assert.Equal("SIM 1.0$", version.answer.Text);
				Assert.Equal("VERSION: SIM 1.0$", Field<ToolStripStatusLabel>(f, "statusMessage").Text);
				Assert.True(version.IsActive);
			}
		}

		[Fact]
		public void DrawingComputesItsCurvesFromTheExpressionsOfItsDefinition()
		{
			using (Form1 f = Window("simboard.dvj"))
			{
				DrawPanel tube = (DrawPanel)Section(f, "Curve").GetObjectFromName("TUBE");
				// definition 2 3 4 5 6 7 250 4 10 20 . . 2 ...: ((2*3 + 4*5 + 6*7)/4)/1000,
				// ((250 + 2*10)/(250 + 2*20))/10, (250 + 2*10)/(4 + 2*10)
				Assert.Equal(0.017f, Field<float>(tube, "cm1"), 5);
				Assert.Equal(270f / 290f / 10f, Field<float>(tube, "zm1"), 5);
				// Traced: (6 + 20 + 42) / 4 = 17, giving 0.017; 270 / 290 / 10; 270 / 24 = 11.25.
				Assert.Equal(11.25f, Field<float>(tube, "kc1"), 5);

				// its ellipses are drawn again on each paint
				for (int k = 0; k < 2; k++)
					using (Bitmap bmp = new Bitmap(tube.Width, tube.Height))
					{
						// Each of the two paints must leave at least one pure red pixel.
						tube.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
						Color red = Color.Red;
						Assert.Contains(Enumerable.Range(0, bmp.Width * bmp.Height), i => bmp.GetPixel(i % bmp.Width, i / bmp.Width).ToArgb() == red.ToArgb());
					}

				// a meter shows its range's ends and unit as the values give them
				DrawPanel meter = new DrawPanel(false, "meter", "", ContentAlignment.MiddleLeft, 0, 0, 400, 200, new Bitmap(400, 200), "M", "", "Arial", 8f, FontStyle.Regular,
					null, null, null, false, 0, 0, new string[0], new System.Collections.ArrayList { tDrawType.meter, 0, 50, 100 }, new int[4], 1, new string[0], new string[0], 0, 0, false);
				string[] values = Enumerable.Repeat("0", 20).ToArray();
				// Entry 17 of the values is the unit, which must appear as a child control's text.
				values[17] = "bar";
				meter.RefreshValues(values);
				Assert.Contains(meter.Controls.Cast<Control>(), c => c.Text == "bar");
				// With a=1, b=2, c=4, d=2: 1 + 8 - 4/2 = 7, with ^ as power.
				Assert.Throws<FormatException>(() => ParserMathNet.SimpleExpressionEvaluator.Evaluate("(a+b", "1", "2"));
				Assert.Equal(7f, ParserMathNet.SimpleExpressionEvaluator.Evaluate("a+b*c-2^b/d", "1", "2", "4", "2"));
			}
		}
	}
}
