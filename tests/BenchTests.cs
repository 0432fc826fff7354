/*
 * Drives the bench device's panels end to end through the main window. Each test opens
 * Devices/bench.dvj from a copy of the shipped settings, attaches a simulated board to the
 * program's serial object, then clicks the panels' buttons and checks their labels, fields and the
 * register's rows. OpenDevice, Panel and Run form the shared path: a window is opened with chosen
 * settings, a panel is found by control name across the configuration sections, and a sequence is
 * run by pumping the message loop. The tests change static state (CanNode's flags and angle,
 * Form1.myPiSerial), which later tests depend on, so each change is put back or closed before the
 * test ends.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Melsatra;
using Peak.Can.Basic;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	// Production and bench panels of Devices/bench.dvj, against the simulated board (stubs/board.py
	// with stubs/board_bench.py), the CAN node (stubs/CanNode.cs) and the register's database
	// (stubs/db.sh).
	[Collection("CommonSerial")]
	public class BenchTests
	{
		/// <summary>
		/// The simulated board on the program's port.
		/// </summary>
		static Board Bench(object name, params string[] env)
		{
			// The board is bound to Form1's shared serial object before it is returned; callers
			// hold it in a using block, so it ends with the block.
			Board board = new Board(name, env);
			board.Serial(Form1.myCommonSerial);
			return board;
		}

		/// <summary>
		/// The main window started with the shipped belberia.ini (the keys given changed), the
		/// bench opened.
		/// </summary>
		static Form1 OpenDevice(params string[] iniKeyValues)
		{
			// The settings file sits beside the executable only while Window() builds the form,
			// then it is deleted, so the next window copies a fresh one and no edited file is left
			// behind.
			string shipped = Path.Combine(Application.StartupPath, defs.INI_FILE_NAME);
			File.Copy(Path.Combine(root, "belberia", defs.INI_FILE_NAME), shipped, true);
			Form1 f = Window();
			File.Delete(shipped);
			// Keys come in pairs, name then value: an odd count throws on iniKeyValues[i + 1], and
			// a name that is not a tIniKeys member makes Enum.Parse throw. The values are set
			// after the form exists but before DeviceOpen, so the opened device sees them.
			IniManager ini = Field<IniManager>(f, "myIniManager");
			for (int i = 0; i < iniKeyValues.Length; i += 2)
				ini.SetValue((tIniKeys)Enum.Parse(typeof(tIniKeys), iniKeyValues[i]), iniKeyValues[i + 1]);
			Call(f, "DeviceOpen", Path.Combine(root, "belberia", "Devices", "bench.dvj"));
			return f;
		}

		static T Panel<T>(Form1 f, string name) where T : Control
		{
			// Find searches each section's nested controls; Single throws when the name is missing
			// or appears more than once, so a panel name must be unique across all sections.
			return (T)Field<DeviceObject>(f, "deviceObject").tabControlCfg.arrCfgSectionObject.SelectMany(s => s.Controls.Find(name, true)).Single();
		}

		static DataTable Query(string conn, string sql, params string[] values)
		{
			// ODBC placeholders are positional: the values are added in order with empty names, so
			// they must follow the order of the "?" marks in sql. Fill opens and closes the
			// connection itself.
			using (OdbcConnection c = new OdbcConnection(conn))
			using (OdbcDataAdapter a = new OdbcDataAdapter(new OdbcCommand(sql, c)))
			{
				foreach (string v in values)
					a.SelectCommand.Parameters.Add(new OdbcParameter("", v));
				DataTable dt = new DataTable();
				a.Fill(dt);
				return dt;
			}
		}

		[Fact]
		public void TestRecordInsertedFoundThroughFindAndUpdated()
		{
			string conn = Register();
			// The tick count gives a serial number not seen in earlier runs, so the first
			// registration is always a new insert.
			string sn = "SN" + DateTime.Now.Ticks;
			// the register named by the shipped settings
			using (Form1 f = OpenDevice())
			{
				CollaudoPanel cp = Panel<CollaudoPanel>(f, "registration");
				// the product picked in Find (F2 on its row), the customer and tester typed
				Field<Button>(cp, "buttonC1").PerformClick();
				Find find = Field<Find>(cp, "myFind");
				DataGridView grid = Field<DataGridView>(find, "dataGridViewRicerca");
				// The Find grid lists the product codes in this order, so row 1 is TS-1X90, which
				// the F2 key on the selected row copies into textBoxC1.
				Assert.Equal(new[] { "LAB3-CTRL", "TS-1X90", "TS-2X45" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
				grid.ClearSelection();
				grid.Rows[1].Selected = true;
				Call(find, "DataGridViewRicerca_KeyDown", grid, new KeyEventArgs(Keys.F2));
				Assert.Equal("TS-1X90", Field<TextBox>(cp, "textBoxC1").Text);
				Field<TextBox>(cp, "textBoxC2").Text = "C002";
				Field<TextBox>(cp, "textBoxC3").Text = "T02";
				Field<TextBox>(cp, "textBoxSN").Text = sn;
				Assert.Equal(tRegistrazioneType.NuovoInserimento, Field<tRegistrazioneType>(cp, "tipoRegistrazione"));

				cp.Feed_DataReceived(this, new FeedEventArgs(new[] { sn, "2.1" }, tRegistrazioneType.NuovoInserimento));
				DataTable rows = Query(conn, "SELECT descrizione, cliente, collaudatore, versione_sw, first_collaudo, data_collaudo FROM collaudi WHERE num_seriale = ? AND cod_prodotto = ?", sn, "TS-1X90");
				// Only the first four columns are compared; the two timestamps are read separately
				// below.
				Assert.Equal(new object[] { "Tilt sensor, one axis, 90 degrees, J1939", "C002", "T02", "2.1" }, rows.Rows.Cast<DataRow>().Single().ItemArray.Take(4));
				string first = (string)rows.Rows[0]["first_collaudo"];

				// the same unit passed again (the sequence leaves the kind to the panel): its record is updated
				Thread.Sleep(1100);
				cp.Feed_DataReceived(this, new FeedEventArgs(new[] { sn, "2.2" }, tRegistrazioneType.Unknown));
				rows = Query(conn, "SELECT versione_sw, first_collaudo, data_collaudo FROM collaudi WHERE num_seriale = ?", sn);
				Assert.Equal("2.2", rows.Rows.Cast<DataRow>().Single()[0]);
				Assert.Equal(first, rows.Rows[0][1]);
				// The update keeps first_collaudo and moves data_collaudo on.
				Assert.NotEqual(first, rows.Rows[0][2]);
				// typed again after a reset, the register finds it
				cp.Reset();
				Field<TextBox>(cp, "textBoxSN").Text = sn;
				Assert.Equal(tRegistrazioneType.Aggiornamento, Field<tRegistrazioneType>(cp, "tipoRegistrazione"));
			}

			// simulated registration writes nothing; a register that can't be reached is told
			using (Form1 f = OpenDevice("simulazioneRegistrazioneCollaudi", "1"))
			{
				CollaudoPanel cp = Panel<CollaudoPanel>(f, "registration");
				Field<TextBox>(cp, "textBoxC1").Text = "TS-2X45";
				cp.Feed_DataReceived(this, new FeedEventArgs(new[] { sn + "S", "2.1" }, tRegistrazioneType.NuovoInserimento));
				Assert.Equal(0, Query(conn, "SELECT * FROM collaudi WHERE num_seriale = ?", sn + "S").Rows.Count);
				// arrLabel[4] carries the panel's status text.
				Assert.StartsWith("Registrazione completata", Field<Label[]>(cp, "arrLabel")[4].Text);
			}
			using (Form1 f = OpenDevice("collaudiDsn", "nessuno"))
			{
				CollaudoPanel cp = Panel<CollaudoPanel>(f, "registration");
				Field<TextBox>(cp, "textBoxC1").Text = "TS-2X45";
				Field<TextBox>(cp, "textBoxSN").Text = sn;
				// The failure shows as soon as the serial is typed, before any result is fed in.
				Assert.StartsWith("Verifica del numero seriale non riuscita", Field<Label[]>(cp, "arrLabel")[4].Text);
			}
		}

		[Fact]
		public void PlausibilityCheckPassesAndFailsOnTheCanStandIn()
		{
			using (Form1 f = OpenDevice())
			using (Bench(95))
			{
				// the result shown on the panel; a failed check is confirmed, then checked again
				PlausibilityPanel pp = Panel<PlausibilityPanel>(f, "plausibility");
				// A passed check shows okButton; clicking it records the result in checkOK.
				pp.goButton.PerformClick();
				Assert.Equal("Starte Busüberwachung", pp.resultLabel.Text);
				Assert.True(pp.okButton.Visible);
				pp.okButton.PerformClick();
				Assert.True(pp.checkOK);

				// no answer on the bus: the board is not read
				CanNode.Present = false;
				// The bus node is absent only for this click; the finally restores it even if the
				// click throws, since later tests rely on it.
				try
				{
					pp.goButton.PerformClick();
				}
				finally
				{
					CanNode.Present = true;
				}
				Assert.Equal("Plausibilität erfolglos: ( PCAN Link nicht vorhanden )", pp.resultLabel.Text);
				// Rejecting the result clears checkOK and shows goButton again, so the check can
				// be retried at once.
				pp.notOkButton.PerformClick();
				Assert.False(pp.checkOK);
				Assert.True(pp.goButton.Visible);
				pp.goButton.PerformClick();
				Assert.Equal("Starte Busüberwachung", pp.resultLabel.Text);
				pp.okButton.PerformClick();
			}
			using (Form1 f = OpenDevice())
			using (Bench(96, "BOARD_BENCH_PLAUSI=errors=2,status=OK"))
			{
				PlausibilityPanel pp = Panel<PlausibilityPanel>(f, "plausibility");
				pp.goButton.PerformClick();
				Assert.Equal("Plausibilität erfolglos: ('board : errors' nicht erfüllt; Board antwortet mit: 2)", pp.resultLabel.Text);
			}
		}
	

		/// <summary>
		/// Shows the pages the panel is on: only a shown button can be clicked.
		/// </summary>
		static void Show(Control dp)
		{
			// Every TabPage on the way up is selected in its parent, which is cast to TabControl.
			for (Control c = dp; c != null; c = c.Parent)
				if (c is TabPage)
					((TabControl)c.Parent).SelectedTab = (TabPage)c;
		}

		/// <summary>
		/// Starts the sequence and runs the message loop until it ends or waits on a failed
		/// step; the operator acks each step that waits for it.
		/// </summary>
		static void Run(DoPanel dp, Button button = null)
		{
			// The loop stops when EndedOK is nonzero (1 passed, -1 failed), when repeatBtn is
			// enabled because a step failed, or after 15 seconds; a timeout is not reported here,
			// so the caller's assertions catch it. DoEvents lets the form's handlers run on this
			// thread, and every enabled ackButton is clicked in the operator's place.
			Show(dp);
			(button ?? dp.goButton).PerformClick();
			Stopwatch sw = Stopwatch.StartNew();
			while (dp.EndedOK() == 0 && !dp.repeatBtn.Enabled && sw.ElapsedMilliseconds < 15000)
			{
				if (dp.ackButton.Enabled)
					dp.ackButton.PerformClick();
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		[Fact]
		public void ProductionSequenceRunsToItsPassAndAStepFailsOnAWrongAnswer()
		{
			string conn = Register();
			string sn = "SN" + DateTime.Now.Ticks;
			// Cleared before the window opens with piReservedSerialPort set; after the PI sequence
			// it is non-null, and Close below releases the port.
			Form1.myPiSerial = null;
			using (Form1 f = OpenDevice("piReservedSerialPort", Board.Port(96)))
			using (Bench(97, "BOARD_BENCH_SN=" + sn))
			{
				DoPanel lin = Panel<DoPanel>(f, "linearize");
				Run(lin);
				Assert.Equal(1, lin.EndedOK());
				// label2 shows the last command sent and the board's answer.
				Assert.Equal("$linstore; -> $", Field<Label>(lin, "label2").Text);
				// the same with the PI table moving the sensor (a board on the PI's port)
				DoPanel pi = Panel<DoPanel>(f, "pilinearize");
				// The board on the PI's port exists only while the PI sequence runs.
				using (new Board(96))
				{
					Run(pi);
					Assert.Equal(1, pi.EndedOK());
				}
				Form1.myPiSerial.Close();

				DoPanel can = Panel<DoPanel>(f, "cancheck");
				Run(can);
				Assert.Equal(1, can.EndedOK());
				Assert.Equal("nodo 1: X 3 Y -2  ", Field<Label>(can, "label2").Text);
				DoPanel j1939 = Panel<DoPanel>(f, "j1939check");
				Run(j1939);
				Assert.Equal(1, j1939.EndedOK());
				Assert.Equal("SN 123456: X 3 Y -2", Field<Label>(j1939, "label2").Text);

				// the unit that passes the firmware check goes to the register
				Field<TextBox>(Panel<CollaudoPanel>(f, "registration"), "textBoxC1").Text = "TS-2X45";
				DoPanel fw = Panel<DoPanel>(f, "fwcheck");
				Run(fw);
				Assert.Equal(1, fw.EndedOK());
				Assert.Equal("SIM 1.0", Query(conn, "SELECT versione_sw FROM collaudi WHERE num_seriale = ? AND cod_prodotto = ?", sn, "TS-2X45").Rows.Cast<DataRow>().Single()[0]);

				// an angle out of tolerance, a node that is not there
				CanNode.AngleX = 300;
				Run(can);
				Assert.True(can.repeatBtn.Enabled);
				CanNode.AngleX = 3;
				Run(can, can.repeatBtn);
				Assert.Equal(1, can.EndedOK());
				CanNode.Present = false;
				try
				{
					Run(j1939);
				}
				finally
				{
					CanNode.Present = true;
				}
				Assert.Equal("address claim?", Field<Label>(j1939, "label2").Text);
				// Ending a failed sequence sets EndedOK to -1.
				j1939.endButton.PerformClick();
				Assert.Equal(-1, j1939.EndedOK());
			}

			// a wrong answer fails its step: repeated it fails again, and ended the sequence failed
			using (Form1 f = OpenDevice())
			using (Board board = Bench(98, "BOARD_BENCH_FAIL=$lin 2 0;"))
			{
				DoPanel lin = Panel<DoPanel>(f, "linearize");
				Run(lin);
				Assert.Equal("$lin 2 0; -> ERR", Field<Label>(lin, "label2").Text);
				Run(lin, lin.repeatBtn);
				Assert.True(lin.repeatBtn.Enabled);
				lin.endButton.PerformClick();
				Assert.Equal(-1, lin.EndedOK());
				Assert.Equal("NON OK", Field<Label>(lin, "label").Text);

				// the board stopped: the step fails with the port's reason; restarted, Avvio runs again
				board.Signal("TERM");
				Run(lin);
				Assert.Equal("The operation has timed-out", Field<Label>(lin, "label2").Text);
				lin.endButton.PerformClick();
				using (new Host(Stub("board.py") + " --port " + board.port, "board on"))
				{
					Run(lin);
					Assert.Equal(1, lin.EndedOK());
				}
			}
		}
	

		[Fact]
		public void ChecksReadTheAnglesAtThePointsAndMidpointsAndFailOutOfTolerance()
		{
			using (Form1 f = OpenDevice())
			using (Bench(91))
			{
				// All three checks run one after another against the same board.
				foreach (string name in new[] { "lincheck", "midcheck", "midcheck2" })
				{
					Run(Panel<DoPanel>(f, name));
					Assert.Equal(1, Panel<DoPanel>(f, name).EndedOK());
				}
				Assert.Equal("$ang 1500; -> 1503", Field<Label>(Panel<DoPanel>(f, "midcheck2"), "label2").Text);
			}
			using (Form1 f = OpenDevice())
			using (Bench(92, "BOARD_BENCH_DEVIATION=80"))
			{
				DoPanel dp = Panel<DoPanel>(f, "lincheck");
				Run(dp);
				// With the deviation set to 80 the reading at -3000 is -2920, outside ±50, so the
				// check fails and the label adds the expected value.
				Assert.Equal("$ang -3000; -> -2920 (-3000 ± 50?)", Field<Label>(dp, "label2").Text);
				Assert.StartsWith("NON OK: Sensore a -30 gradi", Field<Label>(dp, "label").Text);
			}
		}

		[Fact]
		public void LinearisationVariantsSendTheirPointsAtEachTurnOrAck()
		{
			using (Form1 f = OpenDevice())
			using (Bench(93))
			{
				// The four variants run one after another against the same board, each to a pass.
				foreach (string name in new[] { "linsp", "linacksp", "pinco", "pincofast" })
				{
					Run(Panel<DoPanel>(f, name));
					Assert.Equal(1, Panel<DoPanel>(f, name).EndedOK());
				}
				Assert.Equal("$ang 3000; -> 3003", Field<Label>(Panel<DoPanel>(f, "linacksp"), "label2").Text);
			}
			// a point refused: repeated from its turn (the operator's ack) it is refused again
			using (Form1 f = OpenDevice())
			using (Bench(94, "BOARD_BENCH_FAIL=$lin 2 3000;"))
			{
				// The refused point fails again when the step is repeated, so repeatBtn stays
				// enabled.
				DoPanel dp = Panel<DoPanel>(f, "pinco");
				Run(dp);
				Assert.Equal("$lin 2 3000; -> ERR", Field<Label>(dp, "label2").Text);
				Run(dp, dp.repeatBtn);
				Assert.True(dp.repeatBtn.Enabled);
				dp.endButton.PerformClick();
				Assert.Equal(-1, dp.EndedOK());
			}
		}

		[Fact]
		public void CanVariantsWaitForTheOperatorOrZeroTheNode()
		{
			using (Form1 f = OpenDevice())
			{
				DoPanel sp = Panel<DoPanel>(f, "canchecksp");
				Show(sp);
				// This variant waits for the operator right after Go, so ackButton is already
				// enabled; Run then starts by clicking it.
				sp.goButton.PerformClick();
				Assert.True(sp.ackButton.Enabled);
				Run(sp, sp.ackButton);
				Assert.Equal(1, sp.EndedOK());
				// a node 3 degrees off level fails the check, and reads level once zeroed
				CanNode.AngleX = 300;
				// The finally puts AngleX back to 3 even when an assertion fails, since other
				// tests read it.
				try
				{
					Run(sp);
					Assert.Equal("nodo 1: X 300 Y -2  ", Field<Label>(sp, "label2").Text);
					Assert.True(sp.repeatBtn.Enabled);
					DoPanel zero = Panel<DoPanel>(f, "canzero");
					Run(zero);
					Assert.Equal(1, zero.EndedOK());
					// Zeroing the node makes it report 0 on both axes.
					Assert.Equal("nodo 1: X 0 Y 0  ", Field<Label>(zero, "label2").Text);
				}
				finally
				{
					CanNode.AngleX = 3;
				}
			}
		}

		[Fact]
		public void PiTableMovesLinearisationsAndInterventionSweeps()
		{
			Form1.myPiSerial = null;
			using (Form1 f = OpenDevice("piReservedSerialPort", Board.Port(88)))
			using (Bench(89))
			{
				// The PI-table board is there only for these four sequences; Close below frees the
				// PI port before the next board takes it.
				using (new Board(88))
					foreach (string name in new[] { "linackpi", "idxylin", "idxyint", "shortint" })
					{
						Run(Panel<DoPanel>(f, name));
						Assert.Equal(1, Panel<DoPanel>(f, name).EndedOK());
					}
				Assert.Equal("TI -> I:1 a -15000", Field<Label>(Panel<DoPanel>(f, "idxyint"), "label2").Text);
				Form1.myPiSerial.Close();
				// a switch that trips past the tolerance
				using (new Board(88, "BOARD_BENCH_INTERVENTION=18000"))
				{
					DoPanel dp = Panel<DoPanel>(f, "shortint");
					Run(dp);
					// The label shows the reading and the expected value with its tolerance.
					Assert.Equal("TI a 16000 -> I:0 (15000 ± 1000?)", Field<Label>(dp, "label2").Text);
				}
				Form1.myPiSerial.Close();
			}
		}

		[Fact]
		public void SenseResetDropsThePointsAndTxtUploadSendsAndChecksTheTxt()
		{
			using (Form1 f = OpenDevice())
			using (Bench(87))
			{
				// Linearising first gives the board points, so sensereset has something to drop;
				// the count then reads 0.
				Run(Panel<DoPanel>(f, "linearize"));
				DoPanel reset = Panel<DoPanel>(f, "sensereset");
				Run(reset);
				Assert.Equal(1, reset.EndedOK());
				Assert.Equal("$db points; -> 0", Field<Label>(reset, "label2").Text);
				DoPanel txt = Panel<DoPanel>(f, "txtupload");
				Run(txt);
				Assert.Equal(1, txt.EndedOK());
				Assert.Equal("3: bench[1].filter=4", Field<Label>(txt, "label2").Text);
			}
			// a line the board does not keep fails the check
			using (Form1 f = OpenDevice())
			using (Bench(71, "BOARD_BENCH_FAIL=bench[0].offset=-2"))
			{
				DoPanel txt = Panel<DoPanel>(f, "txtupload");
				Run(txt);
				// The board refuses the line given in BOARD_BENCH_FAIL, so the upload check fails
				// and repeatBtn is enabled.
				Assert.Contains("SYNTAXERROR", Field<Label>(txt, "label2").Text);
				Assert.True(txt.repeatBtn.Enabled);
			}
		}

		[Fact]
		public void Lab3ReadsAndSendsParametersAndZeroesTheTilt()
		{
			using (Form1 f = OpenDevice())
			using (Bench(99))
			{
				TabControl tabs = Field<TabControl>(f, "tabControlH2");
				// The first tab page is skipped; the Lab3 pages follow it, and index 2 is
				// Lab3Manual.
				Assert.Equal(new[] { "Lab3Auto", "Lab3Manual", "Lab3Load" }, tabs.TabPages.Cast<TabPage>().Skip(1).Select(t => t.Text));
				tabs.SelectedIndex = 2;
				DeviceObject dev = Field<DeviceObject>(f, "deviceObject");
				Lab3Generic manual = dev.lab3manual;
				string said = null;
				// DeviceData is captured so each button's outcome message can be checked.
				manual.DeviceData += (s, e) => said = e.message;
				CfgSectionObject sec = manual.manualCfgSection;
				// Single throws if GAIN is missing or appears twice.
				int gain = Enumerable.Range(0, sec.GetParNumber()).Single(j => sec.GetParName(j) == "GAIN");
				sec.SetParValue(gain, "33");
				// Reading overwrites the local 33 with the board's 10; sending 42 and then reading
				// again over 7 shows the board kept it.
				manual.readButton.PerformClick();
				Assert.Equal("10", sec.GetParValue(gain));
				sec.SetParValue(gain, "42");
				manual.sendButton.PerformClick();
				Assert.Equal("SEND: OK", said);
				sec.SetParValue(gain, "7");
				manual.readButton.PerformClick();
				Assert.Equal("42", sec.GetParValue(gain));

				// the zero-level step: the tilt read by the automatic page goes to 0
				Lab3Generic auto = dev.lab3auto;
				tabs.SelectedIndex = 1;
				auto.startButton.PerformClick();
				// Until waits for the automatic page's reading to arrive.
				Until(() => auto.labelAngValori.Text == "2.35");
				Assert.Equal("2.35", auto.labelAngValori.Text);
				tabs.SelectedIndex = 2;
				manual.zeroLevelButton.PerformClick();
				Assert.Equal("Zero tilt: OK", said);
				Until(() => Field<TextBox>(manual.dgnPanel, "textBox").Text.Contains("Zero tilt"));
				Assert.Contains("SEND: OK", Field<TextBox>(manual.dgnPanel, "textBox").Text);
				Assert.Contains("Zero tilt", Field<TextBox>(manual.dgnPanel, "textBox").Text);
				// After the zero-level step the tilt reads 0.00, while the current stays at 0.40.
				Until(() => auto.labelAngValori.Text == "0.00");
				Assert.Equal("0.00", auto.labelAngValori.Text);
				Assert.Equal("0.40", auto.labelCurValori.Text);
				tabs.SelectedIndex = 1;
				// A second Start click stops the automatic page, and its button text returns to
				// START.
				auto.startButton.PerformClick();
				Assert.Equal("START", auto.startButton.Text);
			}
		}
	}
}
