/*
 * Works the main window's tables page through Kit's reflection helpers. The tests load the shipped
 * tab file into the grids, edit a cell and upload it to a Board, and check the board against a
 * changed grid. They also save plain and .tablex files and load them back, refuse spoiled files,
 * and build a three-dimension layout from a device description. State is read by private field
 * name, so renaming those fields in Form1 makes these tests fail rather than compile-break.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	[Collection("CommonSerial")]
	public class TablesTests
	{
		/// <summary>
		/// The shipped tables file, under the root path imported from Kit.
		/// </summary>
		static readonly string tab = Path.Combine(root, "belberia", "Devices", "tables.tab");

		/// <summary>
		/// The shipped device opened from the main window, its Tables page shown.
		/// </summary>
		static Form1 OpenDevice()
		{
			Form1 f = Window("tables.dvj");
			// Selects the page whose first control the first test expects to be the tables object.
			Field<TabControl>(f, "tabControlH2").SelectedTab = Field<TabPage>(f, "tabPageH24");
			return f;
		}

		static TablesObject Tables(Form1 f)
		{
			return Field<DeviceObject>(f, "deviceObject").tablesObj;
		}

		static tBPEhTablesStatus Status(Form1 f)
		{
			return Field<tBPEhTablesStatus>(f, "bpehTablesStatus");
		}

		/// <summary>
		/// Clicks the button and waits for the tables' operation it starts to end.
		/// </summary>
		static void Run(Form1 f, string button)
		{
			// Kit.Run clicks and waits for the worker. The condition also waits until the
			// operation field is back to Unknown, which ends the tables' job.
			Kit.Run(f, button, "backgroundWorkerBPEhTable", () => Field<tBPEhTableOperation>(f, "bpehTableOpRunning") == tBPEhTableOperation.Unknown);
		}

		static object Cell(TablesObject t, int table, int row, int col)
		{
			// The DataGridView indexer takes the column first, so row and col swap here, and the
			// outer [0] picks the first group. For example, Cell(t, 0, 3, 1) reads row 3, column 1
			// of table 0.
			return t.arrArrDataGridView[0][table][col, row].Value;
		}

		[Fact]
		public void TabFileLoadedIntoTheGridWithItsValues()
		{
			using (Form1 f = OpenDevice())
			{
				TablesObject t = Tables(f);
				Assert.Same(t, Field<TabPage>(f, "tabPageH24").Controls[0]);
				Assert.Equal("Curves", t.TabPages[0].Text);
				Assert.Equal(new[] { "Gain", "Limit" }, new[] { t.arrArrTabPage[0][0].Text, t.arrArrTabPage[0][1].Text });
				Assert.Equal("Output", t.arrArrDataGridView[0][1].Columns[1].HeaderText);
				// Before any file is read the cell holds 0. The load below puts 75 and 30 in row
				// 3.
				Assert.Equal(0, Cell(t, 0, 3, 0));

				Call(f, "TablesLoad", tab);
				Assert.Equal(tBPEhTablesStatus.LoadedFromFile, Status(f));
				Assert.Equal(75, Cell(t, 0, 3, 0));
				Assert.Equal(30, Cell(t, 0, 3, 1));
				Assert.Equal(70, Cell(t, 1, 4, 1));
				Assert.Equal("Output rises with input", t.arrArrTabRTB[0][0].Text);
				// A load changes every cell yet leaves the table unmodified.
				Assert.False(Field<bool>(f, "BPEh_isTableModified"));
			}
		}

		[Fact]
		public void CellEditedAndSentIsHeldByTheBoard()
		{
			using (Form1 f = OpenDevice())
			using (Board board = new Board(85))
			{
				Form1.myCommonSerial = board.Serial();
				TablesObject t = Tables(f);
				Call(f, "TablesLoad", tab);
				DataGridView dgv = t.arrArrDataGridView[0][0];
				// "7x" is typed first and refused, so the cell keeps the loaded 20 and the flag
				// stays false. "77" is then taken and sets it.
				foreach (string text in new[] { "7x", "77" })
				{
					dgv.CurrentCell = dgv[1, 2];
					dgv.BeginEdit(true);
					dgv.EditingControl.Text = text;
					dgv.EndEdit();
					// only an integer is taken
					Assert.Equal(text == "7x" ? 20 : 77, Cell(t, 0, 2, 1));
					Assert.Equal(text == "77", Field<bool>(f, "BPEh_isTableModified"));
				}
				Assert.Equal(tBPEhTablesStatus.Modified, Status(f));

				Run(f, "buttonT222");
				Assert.Equal(tBPEhTablesStatus.UploadedToBoard, Status(f));
				Assert.True(t.VerifiedOK());
				// A raw query of the row answers with the query echoed and the row as sent, 77 in
				// the edited column.
				Assert.Equal("rtab 1,2=50,77", new BPEhLink(Form1.myCommonSerial, null).SendAndWaitAnsBPE("rtab 1,2", -1));
			}
		}

		[Fact]
		public void CheckFindsOneChangedCell()
		{
			using (Form1 f = OpenDevice())
			using (Board board = new Board(86))
			{
				Form1.myCommonSerial = board.Serial();
				TablesObject t = Tables(f);
				Call(f, "TablesLoad", tab);
				// Only the grid changes, so the board still holds the file's 70 and the check
				// finds this single cell.
				t.arrArrDataGridView[0][1][1, 4].Value = 71;

				Run(f, "buttonT223");
				Assert.Equal(tBPEhTablesStatus.Checked, Status(f));
				string line = "A discrepancy has been found at Table.Limit[4].Output = 70 but it should be =71";
				Assert.Equal("<b>** " + line + "</b><br>", t.GetCheckReport());
				// The differing cell is painted as well as listed in the report and the difference
				// box.
				Assert.Equal(Color.LightSalmon, t.arrArrDataGridView[0][1][1, 4].Style.BackColor);
				Assert.Contains(line, Field<DifferenceBox>(f, "myBPEhDiffBox").Controls["textBox1"].Text);
			}
		}

		[Fact]
		public void TablesSavedAndLoadedBackAreEqual()
		{
			string plain = Path.Combine(Path.GetTempPath(), "tables87.tab");
			string encrypted = Path.Combine(Path.GetTempPath(), "tables87.tablex");
			using (Form1 f = OpenDevice())
			{
				TablesObject t = Tables(f);
				Call(f, "TablesLoad", tab);
				t.arrArrDataGridView[0][1][0, 2].Value = -5;
				t.arrArrTabRTB[0][1].Text = "Lowered (test) curve";
				// Marshall gives the text form of all tables. The plain file must match it
				// exactly, and the .tablex file must not contain CREATE.
				string saved = t.Marshall();
				Call(f, "TablesSave", plain);
				Call(f, "TablesSave", encrypted);
				Assert.Equal(tBPEhTablesStatus.SavedToFile, Status(f));
				Assert.Equal(saved, File.ReadAllText(plain));
				Assert.DoesNotContain("CREATE", File.ReadAllText(encrypted));

				foreach (string file in new[] { plain, encrypted })
				{
					// Reloading the shipped file first undoes the edits, so the equality after the
					// next load proves the saved file was really read.
					Call(f, "TablesLoad", tab);
					Assert.NotEqual(saved, t.Marshall());
					Call(f, "TablesLoad", file);
					Assert.Equal(tBPEhTablesStatus.LoadedFromFile, Status(f));
					Assert.Equal(saved, t.Marshall());
				}
			}
			File.Delete(plain);
			File.Delete(encrypted);
		}

		/// <summary>
		/// A value that is not an integer, a row of another number of values, a table of another
		/// number of rows or a table the device has not: the file is refused, the reason told,
		/// the table kept.
		/// </summary>
		[Fact]
		public void MalformedTableLineIsRefused()
		{
			string file = Path.Combine(Path.GetTempPath(), "tables88.tab");
			string text = File.ReadAllText(tab);
			using (Form1 f = OpenDevice())
			{
				TablesObject t = Tables(f);
				Call(f, "TablesLoad", tab);
				string loaded = t.Marshall();
				// Each row holds the text to find, its replacement and part of the expected
				// message. The third row drops row 3's line, leaving 4 rows, and the fourth
				// renames a table.
				string[,] cases = {
					{ "\r\n50,20\r\n", "\r\n50,2x\r\n", "row 2: \"2x\" is not an integer" },
					{ "\r\n50,20\r\n", "\r\n50,20,1\r\n", "row 2: 3 values, the device's table has 2 columns" },
					{ "\r\n75,30\r\n", "\r\n", "4 rows, the device's has 5" },
					{ "'Limit'", "'Slope'", "table 'Slope': the device has no such table" } };
				for (int i = 0; i < cases.GetLength(0); i++)
				{
					// Replaces only the first match, so a single line or name of the shipped file
					// is spoiled.
					File.WriteAllText(file, new Regex(Regex.Escape(cases[i, 0])).Replace(text, cases[i, 1], 1));
					Call(f, "TablesLoad", file);
					Assert.Equal(tBPEhTablesStatus.LoadError, Status(f));
					Assert.Contains(cases[i, 2], Field<ToolStripStatusLabel>(f, "statusMessage").Text);
					// A refused file leaves the grids exactly as the good load left them.
					Assert.Equal(loaded, t.Marshall());
				}
			}
			File.Delete(file);
		}

		/// <summary>
		/// Tables of three dimensions: the X grid over the columns, the Z grid over the rows
		/// (its name turned up beside them), and their own table file; a layout of another
		/// dimension is refused.
		/// </summary>
		[Fact]
		public void ThreeDimensionTablesAreLaidOverTheirGrids()
		{
			// The last two strings become the X headers 0, 1000, 2000 and the Z headers 0, 50,
			// giving tables of 2 rows by 3 columns.
			string device = "{ \"Device\": { \"Tables\": { \"TablesLayoutType\": \"3\", \"IntegerSettings\": \"2,1,0,10,2,10\","
				+ " \"StringSettings\": [ \"Map\", \"Speed\", \"Load\", \"rpm\", \"%\", \"\", \"\", \"\", \"\", \"\", \"\", \" \", \",\", \"=\", \",\", \"\", \"0,1000,2000\", \"0,50\" ] } } }";
			TablesObject t = Expand(device).tablesObj;
			DataGridView dgv = t.arrArrDataGridView[1][0];
			Assert.Equal(new[] { "Map10", "Map11" }, new[] { t.arrArrTabPage[0][0].Text, t.arrArrTabPage[1][0].Text });
			Assert.Equal(12, t.arrArrTabNum[1][0]);
			Assert.Equal("2000", dgv.Columns[2].HeaderText);
			Assert.Equal("50", dgv.Rows[1].HeaderCell.Value);
			// The Z label is the turned one; both labels join a name and its unit in brackets.
			Assert.Equal("Load [%]", t.arrArrTabZrotLabel[1][0].NewText);
			Assert.Equal("Speed [rpm]", t.arrArrTabXlabel[1][0].Text);

			dgv[2, 1].Value = 9;
			// The marshalled text carries the Z index's range. Parsing it back restores the 9 that
			// was zeroed in between.
			string text = t.Marshall();
			Assert.Contains("Table_idz_max INT(10),", text);
			dgv[2, 1].Value = 0;
			t.ParseTables(text);
			Assert.Equal(9, dgv[2, 1].Value);

			Assert.Throws<FormatException>(() => Expand(device.Replace("\"3\"", "\"4\"")));
		}
	}
}
