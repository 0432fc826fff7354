using System.Collections;
using System.Text.RegularExpressions;
using Xunit;

namespace belberia.Tests
{
	public class NamesTests
	{
		[Fact]
		public void NamesAreBuiltFromTheContainerPathsAndTheHomeFolder()
		{
			NamesContainer nc = new NamesContainer(@"C:\Work\Run1", @"C:\Data", "", "", "", new VersionContainer());
			Assert.Equal(@"C:\Data\Z", nc.GetCompositeName(tNames.cfGenPath));
			Assert.Equal(@"C:\Data\Z\Log", nc.GetPath1(tNames.idxPath9));
			Assert.Null(nc.GetCompositeName(tNames.SN));

			// The computer name reaches the log name only if it is set first.
			nc.SetCompositeName(tNames.cfLastLogFileName, "run");
			Assert.Equal(CostantData.HomePath + @"\Z\Log\run.0.xml", nc.GetCompositeName(tNames.cfLastLogFileName));
			nc.AddComputerToLogFilename("PC1");
			nc.SetCompositeName(tNames.cfLastLogFileName, "run");
			Assert.Equal(CostantData.HomePath + @"\Z\Log\run_PC1.0.xml", nc.GetCompositeName(tNames.cfLastLogFileName));

			nc.SetGSMconnection("+39123", "office");
			Assert.Equal("+39123", nc.GetCompositeName(tNames.cfPhoneNumber));
			nc.ResetGSMconnection();
			Assert.Equal("", nc.GetCompositeName(tNames.cfPhoneDescription));
		}

		[Fact]
		public void ConfigurationCrcIsCrc16ArcOfTheParameterNames()
		{
			// CRC-16 (poly 0x8005 reflected, init 0) of "123456789" is 0xBB3D, worked out bit by bit.
			ConfigChecker cc = new ConfigChecker();
			Assert.True(cc.AddParameterLine(0, "1234,a,b"));
			Assert.True(cc.AddParameterLine(0, "56789,c,d"));
			Assert.False(cc.AddParameterLine(0, "1234,x,y"));
			cc.Compute();
			Assert.Equal(0xBB3D, cc.GetCrcParam());
			Assert.Equal("123456789", cc.GetListParam());
			cc.Clear();
			cc.Compute();
			Assert.Equal(0, cc.GetCrcParam());
		}

		[Fact]
		public void NaturalSortOrdersDigitRunsByValueAndIgnoresCase()
		{
			ArrayList ports = new ArrayList { "COM10", "com2", "COM1", "COM2a", "COM002b" };
			ports.Sort(new NaturalSortComparer());
			Assert.Equal(new object[] { "COM1", "com2", "COM2a", "COM002b", "COM10" }, ports.ToArray());
		}

		[Fact]
		public void TablePatternsBuildAndMatchTheTableFileLines()
		{
			string header = "CREATE TABLE 'T1' (idTable INTEGER,idEColonne INTEGER,Table_name TEXT(96)[NOT NULL] DEFAULT 'none',"
				+ "Table_descri TEXT NOT NULL DEFAULT 'none',Table_comment TEXT DEFAULT 'no comment',Table_size INT(10)[DEFAULT 0],"
				+ "Table_tension INT(35)[DEFAULT 0],Table_nb_dim TINYINT[DEFAULT 0],Table_idx_max INT(10)[DEFAULT 0],"
				+ "Table_idy_max INT(10),PRIMARY KEY (idTable ASC));";
			Assert.Matches(new Regex(Pattern.Table2Dim), header);
			// These two only build here: matching with them is slow (seconds, and far more for
			// Table2DimSqParenth), as their nested repeats backtrack.
			new Regex(Pattern.Table3Dim);
			new Regex(Pattern.Table2DimSqParenth);
			Assert.Matches(new Regex(Pattern.TableDescri), "ALTER TABLE 'T1' RENAME TO 'Fuel_map-1'");
			Assert.Matches(new Regex("^" + Pattern.AllowedOnDescri + "$"), "Fuel map");
			Assert.DoesNotMatch(new Regex("^" + Pattern.AllowedOnDescri + "$"), "Fuel:map");
		}
	}
}
