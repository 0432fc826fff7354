/*
 * Checks board configuration loading. BoardFamilyContainer reads the shipped properties file from
 * the test output folder, and selecting a board key gives that board's serial settings, terminator
 * and table style; a special hardware key maps to another board. The second test feeds a CRLF text
 * straight to BoardPropertiesObject, then lets PropertiesObject read a comma-separated link line,
 * a gmdss flag and an M93 store line from it.
 */
using System.Collections;
using System.IO.Ports;
using Xunit;

namespace belberia.Tests
{
	public class BoardsTests
	{
		[Fact]
		public void BoardFamiliesLoadFromTheShippedFileAndGiveTheSelectedSerialSettings()
		{
			// The container reads Flash/BoardProperties.txt from the working directory (the test output).
			BoardFamilyContainer bfc = new BoardFamilyContainer();
			Assert.Equal("XML: scan board properties", bfc.foundBoard);
			Assert.Equal(2, bfc.boardTree.GetLength());
			Assert.Equal("AX33 B", bfc.boardTree.GetBoardName(0));

			bfc.SetCurrentBoardPropertiesInit("Ax33Mob");
			Assert.Equal(19200, bfc.currentBoard.baudRate);
			Assert.Equal(Parity.Even, bfc.currentBoard.parity);
			Assert.Equal(StopBits.One, bfc.currentBoard.stopBits);
			Assert.Equal("\r\n", bfc.currentBoard.GetTerminatorSendStr());
			Assert.Equal(tDataloggerType.Wireless, bfc.currentBoard.typeDL);

			// The special key takes Ax33B while it is visible or audible.
			bfc.SetCurrentBoardPropertiesInit("AX33_HardwareOption_Special1");
			Assert.Equal("Ax33B", bfc.currentBoard.name);
			Assert.Equal(115200, bfc.currentBoard.baudRate);
			Assert.Equal(tTablesStyle.Mem1000, bfc.currentBoard.tablesStyle);
			Assert.Equal(":=", new string(bfc.currentBoard.GetArrayStopChar()));
		}

		[Fact]
		public void CrlfBoardTextSplitsOnLinesAndItsCommaLinesSetTheLinkProperties()
		{
			BoardPropertiesObject bp = new BoardPropertiesObject();
			bp.Load("name:MF20\r\nparity:ODD\r\nparity: EVEN\r\nlink,5,5000,0,2000\r\ngmdss,YES\r\n");
			// A value is not trimmed, so the second parity line falls back to None.
			Assert.Equal(Parity.None, bp.parity);
			Assert.Equal("MF20", bp.name);
			// Five lines give five parameters, the repeated parity line included, so a duplicate
			// key is kept rather than merged.
			Assert.Equal(5, bp.parameters.Count);

			PropertiesObject po = new PropertiesObject();
			po.boardProperties__ = bp;
			ArrayList m93 = new ArrayList { "M93STORE,st,ps,crr,crf,10,20,30,40,50" };
			po.Load("link", new string[] { "gmdss", "gmdssOnly" }, m93, bp);
			Assert.Equal(5, po.charDelay);
			// The expected 1000 appears nowhere in the link line, whose third field is 0, so
			// PropertiesObject defaults or derives it.
			Assert.Equal(1000, po.lineDelay);
			Assert.Equal(2000, po.timeOut_);
			Assert.True(Ctx.gmdssOnly);
			Assert.Equal(tTablesStyle.STRINGSONLY, po.tablesStyle);
			Assert.True(po.isStyleEEpromM93);
			Assert.Equal("crf", po.m93CrcFlashDone);
			Assert.Equal(50, po.m93ClearTableTimeout);
		}
	}
}
