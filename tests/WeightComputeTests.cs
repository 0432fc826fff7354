/*
 * Computes coefficients on the scale device from known inputs. One test writes a weight log whose
 * sums follow 1250 and -400, loads it and reads the coefficients back from the grid in
 * thousandths. Another gives the deflection computation three points built from 1500, -250 and 700
 * and solves for them. The board test acquires from the stub board and checks the same values
 * within tolerances.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	// The device is belberia/Devices/scale.dvj: weight acqSamples 4, coefficients
	// read in columns 0 and 1, sum in column 2; deflection headers Vpc,Push,G1,G2,G3, acqPoints 2,
	// acqSamples 3. The board's coefficients (stubs/board_acq.py): weight 1250,-400, deflection
	// 1500,-250,700.
	[Collection("CommonSerial")]
	public class WeightComputeTests
	{
		static Form1 OpenDevice()
		{
			// Each test opens its own window with the device loaded and logs kept in a temporary
			// folder.
			Form1 f = Window();
			Field<SettingsObject>(f, "mySettings").logFolder = Path.Combine(Path.GetTempPath(), "weightcompute-logs");
			Call(f, "DeviceOpen", Path.Combine(root, "belberia", "Devices", "scale.dvj"));
			return f;
		}

		/// <summary>
		/// The solution X of the computation, in thousandths.
		/// </summary>
		static double[] X(object computation)
		{
			// Reads the private solution matrix; its column 0 holds one value per coefficient.
			DotNumerics.LinearAlgebra.Matrix x = Field<DotNumerics.LinearAlgebra.Matrix>(computation, "X");
			return Enumerable.Range(0, x.RowCount).Select(i => x[i, 0]).ToArray();
		}

		static double Cell(DataGridView grid, int row, int col)
		{
			// The grid writes its cells in the current culture, so they are parsed the same way.
			return double.Parse((string)grid.Rows[row].Cells[col].Value, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Two coils of readings r0, r1, their sum r2 = 1.250·r0 − 0.400·r1, a temperature.
		/// </summary>
		static string WeightLine(double c0r0, double c0r1, double c1r0, double c1r1)
		{
			// Invariant culture keeps '.' as the log's decimal point; 21000 is the fixed
			// temperature field.
			Func<double, double, string> coil = (r0, r1) => string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}\t21000", r0, r1, 1250 * r0 - 400 * r1);
			return coil(c0r0, c0r1) + "\t" + coil(c1r0, c1r1);
		}

		[Fact]
		public void WeightCoefficientsComputedFromALoadedLogAreTheKnownOnes()
		{
			string log = Path.Combine(Path.GetTempPath(), "weightcompute91.log");
			// two points of four lines each
			File.WriteAllLines(log, Enumerable.Range(0, 4).Select(k => WeightLine(1000 + k, 200 - k, 300, 900 + 2 * k))
				.Concat(Enumerable.Range(0, 4).Select(k => WeightLine(500, 700 + k, 900 - k, 100))));
			using (Form1 f = OpenDevice())
			{
				Assert.Contains(Field<CustomPage>(f, "tabAcqMom"), Field<TabControl>(f, "tabControlH2").TabPages.Cast<TabPage>());
				Call(f, "WeightComputeLogLoad", log);
				Field<ToolStripMenuItem>(f, "computeFromLoadedFileToolStripMenuItem").PerformClick();

				DataGridView grid = Field<DataGridView>(f, "BPEhAcqMomData");
				Assert.Equal(2, grid.Rows.Count);
				Assert.Equal("P1", grid.Columns[1].HeaderText);
				for (int row = 0; row < 2; row++)
				{
					// Columns 9 and 10 hold the computed coefficients in thousandths: 1250 shows
					// as 1.250.
					Assert.Equal(1.250, Cell(grid, row, 9), 3);
					Assert.Equal(-0.400, Cell(grid, row, 10), 3);
				}
				// The second point's first reading of 500 shows as 0.500.
				Assert.Equal(0.500, Cell(grid, 1, 1), 3);
				string report = Field<Label>(f, "labelAcqMonitorResult").Text;
				Assert.StartsWith("XpCoil NEG =\t" + 1.25.ToString("f3"), report);
				Assert.Contains("XnCoil NEG =\t" + (-0.4).ToString("f3"), report);
				// The computation switches the view to the acquisition tab.
				Assert.Same(Field<CustomPage>(f, "tabAcqMom"), Field<TabControl>(f, "tabControlH2").SelectedTab);
			}
			File.Delete(log);
		}

		[Fact]
		public void DeflectionComputedFromKnownPoints()
		{
			double[] known = { 1500, -250, 700 };
			int[][] g = { new[] { 400, 120, 60 }, new[] { 90, 380, 150 }, new[] { 70, 110, 420 } };
			// command, repeat, then column-major: applied values, pushes, each variable
			int[][] columns = new[] { g.Select(p => (int)(known[0] * p[0] + known[1] * p[1] + known[2] * p[2])).ToArray(), new[] { 5, 5, 5 } }
				.Concat(Enumerable.Range(0, 3).Select(j => g.Select(p => p[j]).ToArray())).ToArray();
			string[] line = new[] { "1", "1" }.Concat(columns.SelectMany(c => c.Select(v => v.ToString(CultureInfo.InvariantCulture)))).ToArray();
			using (Form1 f = OpenDevice())
			{
				DeflectionCompute dc = Field<DeviceObject>(f, "deviceObject").dc;
				dc.AddPoint(line);
				double[] x = X(dc);
				for (int i = 0; i < 3; i++)
					Assert.Equal(known[i], x[i], 3);
				// a row: its index, each variable's pushes, the applied value, Svpn
				string[] row = dc.GetStrPointForView(0, false);
				// The 5 pushes show in thousandths as 0.005, and the applied value as 612000.
				Assert.Equal(new[] { "0", 0.005.ToString("f3"), 0.005.ToString("f3"), 0.005.ToString("f3"), 612000.0.ToString("f3") }, row.Take(5));
				// the bar maps X from -17500..17500 onto 0..100 %
				Assert.StartsWith("[" + 54.3.ToString("f1") + "% " + 49.3.ToString("f1") + "%]", dc.PrintComputed());

				// an acquired line, then a short one that is no acquisition: the point holds the first alone
				dc.ResetAvgCounter();
				Call(f, "BPEhAcqLine", tDeviceTab.DeflectionCompute, string.Join("\t", line));
				// With only three fields this line is dropped, so the average keeps 612000 and the
				// point stays incomplete: it needs 3 lines.
				Call(f, "BPEhAcqLine", tDeviceTab.DeflectionCompute, "1\t1\t7");
				Assert.Equal((float)columns[0][0], dc.arrArrAvgAcq[0][0]);
				Assert.False(dc.IsStorePointCompleted());
			}
		}

		[Fact]
		public void WeightLogWithTooFewLinesIsRefused()
		{
			string log = Path.Combine(Path.GetTempPath(), "weightcompute92.log");
			File.WriteAllLines(log, Enumerable.Range(0, 3).Select(k => WeightLine(1000, 200, 300, 900)));
			using (Form1 f = OpenDevice())
			{
				Call(f, "WeightComputeLogLoad", log);
				Call(f, "WeightComputeFromLoadedFile");
				Assert.Equal("weightcompute92.log: 3 lines, a point needs 4", Field<Label>(f, "labelAcqMonitorResult").Text);
				Assert.Equal(0, Field<DataGridView>(f, "BPEhAcqMomData").Rows.Count);
			}
			File.Delete(log);
		}

		[Fact]
		public void AcquisitionsFromTheBoardGiveItsCoefficients()
		{
			using (Form1 f = OpenDevice())
			using (Board board = new Board(90))
			{
				// The window's static serial is pointed at the stub board before acquiring.
				Form1.myCommonSerial = board.Serial(null, false);
				DeviceObject device = Field<DeviceObject>(f, "deviceObject");
				Run(f, "cmdBPEhAcqMom", "backgroundWorkerAcq");
				DataGridView grid = Field<DataGridView>(f, "BPEhAcqMomData");
				// Four samples make one point and one row; its log holds those 4 lines.
				Assert.Equal(1, grid.Rows.Count);
				Assert.Equal(1.250, Cell(grid, 0, 9), 2);
				Assert.Equal(-0.400, Cell(grid, 0, 10), 2);
				Assert.Equal(4, File.ReadAllLines(Field<string>(f, "acqWorkLogPath")).Length);
				Assert.NotEqual(tWinColors.Red, new WinColors(Field<Label>(f, "statusBPEhAcqMom").BackColor).WinColor);

				// two points of three lines: the table holds the rows of the last
				Field<TabControl>(f, "tabControlH2").SelectedTab = Field<CustomPage>(f, "tabDeflection");
				Run(f, "cmdBPEhDeflection", "backgroundWorkerAcq");
				Assert.Equal(3, Field<DataGridView>(f, "BPEhDeflectionData").Rows.Count);
				// The log at acqWorkLogPath holds 2 × 3 = 6 lines, not 4 + 6.
				Assert.Equal(6, File.ReadAllLines(Field<string>(f, "acqWorkLogPath")).Length);
				double[] x = X(device.dc);
				// Board readings give the coefficients only within ±10 of 1500, -250 and 700.
				Assert.InRange(x[0], 1490, 1510);
				Assert.InRange(x[1], -260, -240);
				Assert.InRange(x[2], 690, 710);
				Assert.Equal(device.dc.PrintComputed(), Field<Label>(f, "labelDeflectionMonitorResult").Text);
			}
		}
	}
}
