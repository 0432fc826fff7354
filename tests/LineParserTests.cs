using Xunit;

namespace belberia.Tests
{
	public class LineParserTests
	{
		[Fact]
		public void RecordsSplitOnMarkerOrSemicolonAndFieldsAreOneBased()
		{
			LineParser lp = new LineParser(";");
			Assert.Equal(" a;b ", lp.RetrieveRecord("// a;b // c"));
			Assert.Equal("b", lp.RetrieveRecord("// a;b // c", 2));
			Assert.Equal("x", lp.RetrieveRecord("x;y"));
			Assert.Equal("name", lp.RetrieveField("id;name;age", 2));
			Assert.Null(lp.RetrieveField("id;name", 3));
			Assert.Null(lp.RetrieveRecord("key;1", "other"));
		}

		[Fact]
		public void CsvToTxtPadsEveryFieldToTheHeaderWidthAndBlanksTheLineAfterIt()
		{
			LineParser lp = new LineParser(";");
			string txt = lp.FormatCSVtoTxt("id,name\nheader line\n1;ab", 0, 2, 1);
			Assert.Equal("    id  name\n\r\n     1    ab\n", txt);
		}
	}
}
