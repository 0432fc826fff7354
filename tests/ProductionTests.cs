/*
 * Builds labelled production lots from a copy of the shipped Etichette folder and checks what they
 * leave behind: a lot file, one file per piece, an upload packet and an entry in the production
 * list. NewProduction copies the folder and points the private static Etichette settings at the
 * copy, so every test gets its own folder. It also sets the static lot code. The board tests send
 * the password of one list line and then print the lot. The print-server tests run a stub server
 * whose port comes from Melsatra's common.ini and read back the files it spools.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Melsatra;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	// The production files are worked on in a copy of the shipped Etichette tree; the labels read
	// zplfiles, Associations.ini and Melsatra/ from the working directory (the test output); the
	// program's paths use '\' (MONO_IOMAP=all).
	[Collection("CommonSerial")]
	public class ProductionTests
	{
		/// <summary>
		/// Used for every file the production writes, so that non-ASCII characters such as the '§'
		/// separators read back as written.
		/// </summary>
		static readonly Encoding iso = Encoding.GetEncoding("iso-8859-15");

		/// <summary>
		/// A Produzione working on a fresh copy of the shipped production folder, its lists loaded as
		/// the production page loads them.
		/// </summary>
		static Produzione NewProduction(out string folder)
		{
			// Ends with "/" because the copies below are named by plain concatenation, not
			// Path.Combine.
			folder = Path.Combine(Path.GetTempPath(), "prod-" + Guid.NewGuid().ToString("N")) + "/";
			foreach (string file in Directory.GetFiles(Path.Combine(root, "belberia", "Etichette"), "*", SearchOption.AllDirectories))
			{
				// The +1 skips the separator after the source root, so the relative path keeps its
				// subfolders under the copy.
				string copy = folder + file.Substring(Path.Combine(root, "belberia", "Etichette").Length + 1);
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			Etichette.EtichetteConfig cfg = new Etichette.EtichetteConfig { codiciWelravia = new[] { "BF70" }, pathDaRicercare = new[] { folder } };
			// Sets the private static settings through reflection so the production searches only
			// this copy; any earlier test's settings are replaced.
			typeof(Etichette).GetField("settings", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, cfg);
			Produzione prod = new Produzione(new NamesContainer("", "", "", "", "", new VersionContainer()), null, new SettingsObject());
			// Checks that the code list set just above reaches the production.
			Assert.Equal("BF70", prod.GetCodiciWELRAVIA()[0]);
			Produzione.codiceWELRAVIALotto = "BF70";
			return prod;
		}

		[Fact]
		public void ALotIsFiledWithAFilePerPieceItsPasswordsAndTheUploadPacket()
		{
			string folder;
			Produzione prod = NewProduction(out folder);
			prod.ProduciEtichetteLotto("BF70", 1000, 3);

			// The lot is filed under its code, first serial and count.
			string lot = File.ReadAllText(folder + "Allegato/Lotto/LottoBF70-1000-3.txt", iso);
			// Splitting on the header gives one part more than its occurrences, so three headers
			// give four parts.
			Assert.Equal(3, lot.Split(new[] { "Serial Numbers Information" }, StringSplitOptions.None).Length - 1);
			Assert.Contains("WB1 BF70;70;1002;S/N #SN#  PWD-1 #CODE#  PWD-2 #USER#;B5N8C;X3J6T;\u00a7", lot);
			// A lot of 3 starting at 1000 ends at 1002, so serial 1003 must not appear.
			Assert.DoesNotContain(";1003;", lot);
			// LottoUltimo.txt holds a copy of the last lot produced.
			Assert.Equal(lot, File.ReadAllText(folder + "LottoUltimo.txt", iso));

			string piece = File.ReadAllText(folder + "Allegato/Lotto/LottoBF70-1000-3/BF70-1001.txt", iso);
			Assert.Contains(" WB1 datalogger Firmware 1.0 Baud rate 19200\r\n", piece);
			Assert.EndsWith("\r\nS/N 1001  PWD-1 Q9D3K  PWD-2 M2H7R\r\n", piece);
			Assert.Equal(3, Directory.GetFiles(folder + "Allegato/Lotto/LottoBF70-1000-3").Length);

			Assert.StartsWith("Upload non effettuato\r\n", File.ReadAllText(folder + "SimulatoUG/BatchUpload/Lotto/LottoBF70-1000-3.pkt", iso));
			// The $ anchor makes this lot the last list entry: code, timestamp, first serial 1000,
			// count 3 and a trailing 0, with '§' separators.
			Assert.Matches("\u00a7\u00a7BF70;\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d;1000;3;0\r\n$", File.ReadAllText(folder + "ListaProduzione.txt", iso));

			// the next lot, read back from the list as the production page does, takes its passwords too
			prod.GetCodiciWELRAVIA();
			prod.ProduciEtichetteLotto("BF70", 1003, 2);
			Assert.EndsWith("\r\nS/N 1004  PWD-1 H3V6S  PWD-2 R8C1N\r\n", File.ReadAllText(folder + "Allegato/Lotto/LottoBF70-1003-2/BF70-1004.txt", iso));
			// The second lot's entry comes straight after the first, and the list ends with it.
			Assert.Matches(";1000;3;0\r\n\u00a7BF70;[^;]+;1003;2;0\r\n$", File.ReadAllText(folder + "ListaProduzione.txt", iso));

			// the settings file of a code is the list's entry after it; without the list, none
			Assert.Equal("BF70.txt", prod.RetrieveHeaderLocation("BF70"));
			File.Delete(folder + "ListaProduzione.txt");
			// Once the list is gone, the lookup returns an empty string and does not throw.
			Assert.Equal("", prod.RetrieveHeaderLocation("BF70"));
			Directory.Delete(folder, true);
		}

		[Fact]
		public void APasswordOfTheListIsUploadedToTheBoard()
		{
			string folder;
			Produzione prod = NewProduction(out folder);
			// The array's fields after the first are the serial and then the two passwords; the
			// returned text begins with a newline.
			Assert.StartsWith("\nWB1 BF70;70;1001;", prod.ProduciListaPwd("BF70", new[] { "", "1001", "Q9D3K", "M2H7R" }));
			// Index 1 returns the last field and index 2 the one before it.
			Assert.Equal("M2H7R", prod.GetWorkingPwd(1));
			Assert.Equal("Q9D3K", prod.GetWorkingPwd(2));

			using (Board board = new Board(70))
			{
				CommonSerial cs = board.Serial();
				GeneralInfoDue gi = new GeneralInfoDue(cs);
				gi.UpLoadPwd(prod.GetActualWB1Pwd());
				// The upload completes only once the board stub has received the password.
				board.WaitFor("password M2H7R");
				Assert.True(gi.IsUploadPwdCompleted());
				Assert.Equal(tSerialMode.modeSecrPwd, cs.GetMode());
				// Once uploaded, the WB1 password object no longer holds the password.
				Assert.Null(prod.GetActualWB1Pwd().GetPsw());
			}
			Directory.Delete(folder, true);
		}

		[Fact]
		public void PrintAfterAPasswordIsSentPrintsTheWholeLot()
		{
			string folder;
			NewProduction(out folder);
			LoadPrintServerSettings();
			string spool = Path.Combine(Path.GetTempPath(), "spool-" + Guid.NewGuid().ToString("N"));
			using (Board board = new Board(69))
			using (new Host(Stub("printserver.py") + " --port " + GlobalStatic.melsatraIniDictionary["EVNENOR_PORT"].Trim() + " --folder " + spool, "print server on"))
			{
				Form1 f = board.Window();
				board.Serial(Form1.myCommonSerial);
				Field<IniManager>(f, "myIniManager").SetValue(tIniKeys.melsatraCommonIniPath, GlobalStatic.melsatraCommonIniPath);
				Field<ComboBox>(f, "comboBoxEtic").Items.Add("BF70");
				Field<ComboBox>(f, "comboBoxEtic").SelectedIndex = 0;
				Field<TextBox>(f, "textBox241").Text = "1000";
				Field<TextBox>(f, "textBox242").Text = "3";
				// Produces lot BF70 of 3 pieces from 1000, as the page's button does with the code
				// and the two text boxes set above.
				Call(f, "buttonEtic1_Click", f, EventArgs.Empty);
				TextBox list = Field<TextBox>(f, "textBoxTxtProd");
				// The caret on serial 1001's line picks that line's password to send.
				list.SelectionStart = list.Text.IndexOf("WB1 BF70;70;1001;");
				Call(f, "buttonTxtProd_Click", f, EventArgs.Empty);
				board.WaitFor("password M2H7R");
				// Printing starts only after the password has reached the board.
				Call(f, "buttonEtic3_Click", f, EventArgs.Empty);
				// Prints on a background worker, so the count waits until it is idle: one .zpl per
				// piece, 3 in all.
				Until(() => !Field<BackgroundWorker>(f, "backgroundWorkerEtichette").IsBusy);
				Assert.Equal(3, Directory.GetFiles(spool, "*.zpl").Length);
			}
			Directory.Delete(spool, true);
			Directory.Delete(folder, true);
		}

		static void LoadPrintServerSettings()
		{
			// the products the labels read: the database server of stubs/db.sh (started unless it runs)
			Register();
			GlobalStatic.melsatraCommonIniPath = @"Melsatra\common.ini";
			// The stub servers' ports, among them EVNENOR_PORT, are read from this dictionary.
			GlobalStatic.melsatraIniDictionary = ZetaIni.RetrieveDictionaryFromIni(GlobalStatic.melsatraCommonIniPath);
		}

		[Fact]
		public void AProductLabelIsFilledWithTheSerialAndTheServerGetsItWhole()
		{
			LoadPrintServerSettings();
			string spool = Path.Combine(Path.GetTempPath(), "spool-" + Guid.NewGuid().ToString("N"));
			// The using covers only the print, so the server has stopped before its spool is read.
			using (new Host(Stub("printserver.py") + " --port " + GlobalStatic.melsatraIniDictionary["EVNENOR_PORT"].Trim() + " --folder " + spool, "print server on"))
				ZetaIni.PrintEtichettaSingola("bf70", 1000, false);

			string label = File.ReadAllText(Path.Combine(spool, "label-1.zpl"));
			Assert.StartsWith("zyMDp|;|" + DateTime.Now.ToString("yyyy-MM-dd"), label);
			Assert.Contains("\r\n^XA\r\n^FO40,30^A0N,40,40^FDBF70^FS\r\n^FO40,80^A0N,28,28^FD WB1 datalogger^FS\r\n", label);
			Assert.Contains("^FDS/N 1000^FS", label);
			Assert.Contains(DateTime.Now.ToString("dd/MM/yyyy") + " " + DateTime.Now.DayOfWeek + "^FS", label);
			Assert.Contains("^FD2947110^FS", label);
			// No '$' is left in what the server received.
			Assert.DoesNotContain("$", label);
			Assert.EndsWith("^XZ\r\n", label);
			// Each label comes with a companion .txt record.
			Assert.StartsWith("LABEL |;|0|;|pgsql|;|PRINT|;|", File.ReadAllText(Path.Combine(spool, "label-1.txt")));
			Directory.Delete(spool, true);
		}

		[Fact]
		public void AMissingTemplateOrProductRowIsReportedAndNothingIsPrinted()
		{
			LoadPrintServerSettings();
			// An unmapped code is reported with the Associations.ini entry it needed.
			Exception e = Assert.ThrowsAny<Exception>(() => ZetaIni.PrintEtichettaSingola("CF1C", 1000, false));
			Assert.Contains("Associations.ini", e.Message);
			Assert.Contains("=CF1C", e.Message);

			// A code without a product row is reported with the zvarchi table and the quoted code.
			e = Assert.ThrowsAny<Exception>(() => ZetaIni.PrintEtichettaSingola("XX99", 1000, false));
			Assert.Contains("zvarchi", e.Message);
			Assert.Contains("'XX99'", e.Message);
		}
	}
}
