/*
 * Drives the datalogger classes through a Board from Kit, each test with its own number, taking
 * its CommonSerial for login, general info, header upload and read, and the clock. Until is used
 * to wait wherever the Connect form works in the background. Through the Collection attribute,
 * xUnit runs these tests one after another with the others in the CommonSerial collection. The
 * DLplus compiler test needs no board. The last test only checks which PageDLboolValues items each
 * user level turns on, and it sets the level back to Unknown in finally even when an assert fails.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	[Collection("CommonSerial")]
	public class DataloggerOneTests
	{
		[Fact]
		public void LoginFillsTheSession()
		{
			Here();
			using (Board board = new Board(20))
			{
				CommonSerial cs = board.Serial();
				SessionContainer sc = new SessionContainer();
				VersionContainer vc = new VersionContainer();
				NamesContainer nc = new NamesContainer("", "", "", "", "", vc);
				User user = new User(vc);
				GeneralInfoDue gi = new GeneralInfoDue(cs);
				using (Connect connect = new Connect(cs, null, null, sc, vc, nc, user, new AuxFormIcon { formIcon = SystemIcons.Application },
					new ConnectLink(cs, null), gi, null, new SettingsObject()))
				{
					connect.Show();
					ListBox identities = (ListBox)connect.Controls.Find("listBox2", true)[0];
					// Four identities are listed; index 1 is the supervisor, which GetLevel
					// confirms after the second login.
					Assert.Equal(4, identities.Items.Count);
					// The supervisor without a password: refused, the form ready again.
					Button login = (Button)connect.AcceptButton;
					identities.SelectedIndex = 1;
					login.PerformClick();
					// The click only starts the login, so the test waits for the button to be
					// enabled again before it reads the access status.
					Until(() => login.Enabled);
					Assert.Equal(tAccessStatus.Denied, user.GetAccessStatus());

					identities.SelectedIndex = 1;
					// The password box is found as the only text box masked with '*'; Single
					// throws if the form has none or more than one.
					connect.Controls.OfType<TextBox>().Single(t => t.PasswordChar == '*').Text = "super";
					login.PerformClick();
					Until(() => sc.GetHeader() != null);

					Assert.True(sc.IsRecognisedDL());
					Assert.Equal("004711", sc.GetSerialNumber());
					Assert.Equal(50, sc.GetSizeHeader());
					// Header byte i is i*7 mod 256: index 36 gives 252, and index 37 gives 259,
					// which wraps to 3.
					Assert.Equal(Enumerable.Range(0, 50).Select(i => (byte)(i * 7 % 256)), sc.GetHeader());
					Assert.Equal("004711", vc.GetSN());
					Assert.Equal(tUserLevel.Supervisor, user.GetLevel());
					Assert.Equal(tAccessStatus.AccesCompleted, user.GetAccessStatus());
					Assert.True(gi.GetLoadCompleted());
					Assert.Equal("SIM 1.0", gi.LoadLine(2));
					Assert.True(connect.IsUpConnection());
					// The form ends the login by itself (OK) once its workers are done; none
					// may outlive the test.
					Until(() => connect.DialogResult == DialogResult.OK);
					Assert.Equal(DialogResult.OK, connect.DialogResult);
				}
			}
		}

		[Fact]
		public void GeneralInfoIsLoadedChangedStoredAndReadBack()
		{
			using (Board board = new Board(21))
			{
				CommonSerial cs = board.Serial();
				GeneralInfoDue gi = new GeneralInfoDue(cs);
				gi.Load();
				Assert.True(gi.GetLoadCompleted());
				Assert.Equal("Crane AX-200", gi.LoadLine(3));

				gi.StoreLine(3, "Crane AX-300");
				Assert.True(gi.Store());
				gi.SetArrConnect(new string[8]);
				gi.Load();
				Assert.Equal("Crane AX-300", gi.LoadLine(3));
				Assert.Equal("004711", gi.LoadLine(1));
			}
		}

		[Fact]
		public void HeaderIsUploadedReadBackAndACompareFindsAChangedByte()
		{
			using (Board board = new Board(22))
			{
				CommonSerial cs = board.Serial();
				// One hundred bytes counting down from 255 to 156, so no byte equals its own
				// index.
				byte[] header = Enumerable.Range(0, 100).Select(i => (byte)(255 - i)).ToArray();
				HeaderDLDue hd = new HeaderDLDue(cs);
				hd.Open(header);
				hd.StartUpload();
				while (hd.IsRunning())
					hd.UploadNextPacket();
				Assert.True(hd.IsUploadCompleted());
				// 13 packets for 100 bytes matches 8 bytes a packet: 12 full ones hold 96 and the
				// 13th holds the last 4.
				Assert.Equal(13, hd.GetNumPackets());

				hd.StartRead();
				while (hd.IsRunning())
					hd.ReadNextPacket();
				Assert.True(hd.IsReadCompleted());
				Assert.Equal(header, hd.GetReadBuffer());
				Assert.True(hd.Verify());

				// Byte 37 is 218; flipping bit 4 makes it 202. Only the local copy is reopened, so
				// the board keeps the uploaded header and Verify must find the difference.
				header[37] ^= 0x10;
				hd.Open(header);
				hd.StartRead();
				while (hd.IsRunning())
					hd.ReadNextPacket();
				Assert.False(hd.Verify());
				// Shows that the false Verify comes from the changed byte and not from a read that
				// ran out of time.
				Assert.False(hd.TimedOut());
			}
		}

		[Fact]
		public void DLplusTextCompilesToItsImageAndCheck()
		{
			DLplusCompiler compiler = new DLplusCompiler();
			string source = "// table layout\r\nTA(1;1;7;3;2), TS(3;3;7;3;2;9)\r\n";
			byte[] check = compiler.CompileAndAddCheck(source);
			// Only the TS item's six values reach the image; the comment line and the TA item add
			// no bytes.
			Assert.Equal(new byte[] { 3, 3, 7, 3, 2, 9 }, compiler.GetCompiled());
			// (27 mod 256) + TS (4) + 256 * 6 = 1567
			Assert.Equal(new byte[] { 0x1F, 0x06, 0, 0 }, check);
			Assert.Equal(1567, compiler.CompileAndAddCheckDue(source));
			Assert.Contains("1, 1, 7, 3, 2", compiler.GetStructure());

			NTException ex = Assert.Throws<NTException>(() => compiler.Compile("CD(1;2;3)"));
			Assert.Equal(30007, ex.code);
			Assert.Equal(30008, Assert.Throws<NTException>(() => compiler.Compile("TS(3;3;7;3;9)")).code);
		}

		[Fact]
		public void ClockIsSetAndReadBackToTheSecond()
		{
			using (Board board = new Board(23))
			{
				CommonSerial cs = board.Serial();
				BlackBoxInitDue bb = new BlackBoxInitDue(cs, CultureInfo.InvariantCulture);
				// The time goes out as whole seconds counted from BlackBoxInitDue.epochWB1 and
				// must come back unchanged, which is what "to the second" means.
				uint seconds = (uint)(new DateTime(2031, 5, 6, 7, 8, 9) - BlackBoxInitDue.epochWB1).TotalSeconds;
				bb.ExecCommandWithEndOperation(SerialParser.GetKeyCommand(tCommand.TimeSetter), 1000);
				bb.SetAnyTimeDate(seconds);
				Assert.Equal(seconds, (uint)bb.GetAnyTimeDate());

				bb.SetCalib(-5);
				Assert.Equal("-5", bb.GetCalib());
				bb.ExecCommandWithEndOperation(SerialParser.GetKeyCommand(tCommand.Reset), 1000);
				// A command the datalogger does not know gets no "OK".
				Exception ex = Assert.Throws<Exception>(() => bb.ExecCommandWithEndOperation("nosuch", 200));
				// Assert.Throws demands exactly Exception, not a subclass, so a more specific
				// exception type here would fail the test.
				Assert.Contains("not connected", ex.Message);
			}
		}

		[Fact]
		public void DataloggerTabShowsLessToALowerLevel()
		{
			User user = new User();
			PageDLboolValues vis = new PageDLboolValues();
			try
			{
				user.SetLevel(tUserLevel.Guest);
				vis.SetLevel(user.GetLevel());
				// At Guest only the convert group is on; each higher level adds items, and reset
				// and setting any time need Root.
				Assert.True(vis.groupBoxConvertBDL);
				Assert.False(vis.groupBoxGenInfo || vis.groupBoxDump || vis.groupBoxClockDL || vis.groupBoxHeaderOp || vis.groupBoxResetDL);

				user.SetLevel(tUserLevel.User);
				vis.SetLevel(user.GetLevel());
				Assert.True(vis.groupBoxGenInfo && vis.clockButtonRead);
				Assert.False(vis.groupBoxHeaderOp || vis.clockButtonSet);

				user.SetLevel(tUserLevel.Supervisor);
				vis.SetLevel(user.GetLevel());
				Assert.True(vis.groupBoxHeaderOp && vis.clockButtonSet && vis.remoteDisplay);
				Assert.False(vis.groupBoxResetDL || vis.clockButtonSetAny);

				user.SetLevel(tUserLevel.Root);
				vis.SetLevel(user.GetLevel());
				Assert.True(vis.groupBoxResetDL && vis.clockButtonSetAny);
			}
			finally
			{
				user.SetLevel(tUserLevel.Unknown);
			}
		}
	}
}
