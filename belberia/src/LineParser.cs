/*
 * Reads and edits text lists whose entries and fields are separated by ';', and for lists starting
 * with "// " takes the first record as the text before the next "//" marker. Lookups such as
 * ExistEntry, RetrieveFirstMatch and BestFirstMatch use plain substring search, so a key also
 * matches inside a longer entry. Field access goes through RetrieveField, which counts positions
 * from 1 and returns null out of range. The separator arrays are static: the static constructor
 * fills the string and byte ones, and every instance constructor reassigns the shared char arrays.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace belberia
{
	public partial class LineParser
	{
		// Helpers
		private static char[] warrSepSc;
		private static char[] warrSepRt;
		private static char[] warrSepNl;
		/// <summary>
		/// Character codes of ';', '\r' and '\n'; AppendRecord and FormatCSVtoTxt cast them back to
		/// char to trim line ends.
		/// </summary>
		private static byte[] arrSepSemiColon = new byte[1];
		private static byte[] arrSepReturn = new byte[1];
		private static byte[] arrSepNewLine = new byte[1];
		/// <summary>
		/// str1 and str2 are per-instance scratch space for RetrieveKeysArray, so concurrent calls
		/// on one instance share them.
		/// </summary>
		private string str1;
		private string str2;
		private string str3;
		private string[] strArr;

		// Omogeneity
		private static string endMarker;
		private static string sepMarker;
		private static string newLine;
		private static string[] arrSep;
		private static string[] arrSepMarker;

		private Regex regex;
		private MatchCollection mc;
		
		static LineParser()
		{
			arrSepMarker = new string[1];
			LineParser.arrSepMarker[0] = "//";
			LineParser.sepMarker = "//";
			LineParser.newLine = "\n";
			arrSep = new string[3];
			LineParser.arrSep[0] = "\r";
			LineParser.arrSep[1] = "\n";
			LineParser.arrSep[2] = "//";
			LineParser.arrSepSemiColon[0] = 59;
			LineParser.arrSepReturn[0] = 13;
			LineParser.arrSepNewLine[0] = 10;
			LineParser.endMarker = "//";
		}
		
		public LineParser(string separator)
		{
			LineParser.warrSepSc = new char[] {';'};
			LineParser.warrSepRt = new char[] {'\r'};
			LineParser.warrSepNl = new char[] {'\n'};
		}
		
		public LineParser()
		{
			LineParser.warrSepSc = new char[] {';'};
			LineParser.warrSepRt = new char[] {'\r'};
			LineParser.warrSepNl = new char[] {'\n'};
		}
		
		/// <summary>
		/// Returns null when candidate is nowhere in list, and "" when it occurs only across a ';',
		/// so in no single entry.
		/// </summary>
		public string BestFirstMatch(string list, string candidate, string patternRegex)
		{
			if (!ExistEntry(list, candidate)) return(null);
				
			string recBest = "";

			// With no pattern, an entry qualifies when it starts with '!', '@' or '#' plus a short
			// alphanumeric tag, optionally with '_' and a suffix, then one whitespace character;
			// being anchored at ^, the regex yields at most one match per entry.
			regex = (patternRegex == null || patternRegex == ""? new Regex(@"^(\![0-9a-zA-Z]{1,3}\s{1}|\@[0-9a-zA-Z]{1,2}\s{1}|\#[0-9a-zA-Z]{1,2}\s{1}|\@[0-9a-zA-Z]{1,3}\s{1}|\@[0-9a-zA-Z]{1,3}_[0-9a-zA-Z]{1,4}\s{1}|\![0-9a-zA-Z]{1,3}_[0-9a-zA-Z]{1,4}\s{1}){1}.*$") : new Regex(patternRegex));

			// Empty entries from ";;" are dropped here, unlike in RetrieveFirstMatch.
			string[] recArray = list.Split(LineParser.warrSepSc,StringSplitOptions.RemoveEmptyEntries);
			int len = recArray.Length;
			
			for (int i=0; i<len;i++)
			{
				if (recArray[i].ToString().IndexOf(candidate) >= 0)
				{
					recBest = recArray[i];
					break;
				}
			}
			
			// This pass can override the first hit: at the first entry containing candidate whose
			// next entry matches, that next entry wins, so "k1;@A1 x;k2" with candidate "k1" gives
			// "@A1 x".
			for (int i=0; i<len-1;i++)
			{
				if (recArray[i].ToString().IndexOf(candidate) >= 0)
				{
					mc = regex.Matches(recArray[i+1].ToString());
					if (mc.Count == 1)
					{
						recBest = recArray[i+1];
						break;
					}
				}
			}
			return(recBest);
		}

		
		/// <summary>
		/// Substring test, so "ab" is found in "xab;c"; an empty strKey is found in any non-null
		/// list.
		/// </summary>
		public bool ExistEntry(string list, string strKey)
		{	
			bool found=false;
			
			if (list==null)
				return false;
			
			if (list.IndexOf(strKey) >= 0) found=true;
				
			return found;
		}

		/// <summary>
		/// Searches numKey's decimal text, so 12 is also found in "312;x".
		/// </summary>
		public bool ExistNumKey(string list, ulong numKey)
		{	
			bool found=false;
			
			if (list==null || list=="") return false;
				
			if (list.IndexOf(numKey.ToString()) >= 0) found=true;
				
			return found;
		}

		/// <summary>
		/// True when pos lies between 1 and the record's count of ';' fields.
		/// </summary>
		public bool ExistField(string record, int pos)
		{	
			bool found=false;
			
			if (record == null || record == "") return false;
			
			if (this.RetrieveField(record, pos) != null) found=true;
				
			return found;
		}
		
		/// <summary>
		/// Splits without dropping empties and returns the first entry containing strKey, or null.
		/// </summary>
		public string RetrieveFirstMatch(string list, string strKey)
		{
		  
		  if (this.ExistEntry(list, strKey)) {
			string[] recArray;
			recArray = list.Split(LineParser.warrSepSc);
			  int len = recArray.Length;
			  for (int i=0; i<len; i++) {
			    if (recArray[i].ToString().IndexOf(strKey) >=0 ) {
			      return(recArray[i].ToString());
			    }
			  }
		  }
			return(null);
		}

		/// <summary>
		/// With "// a;b // c" the first segment is " a;b ", and RetrieveField trims it, so pos 2
		/// gives "b".
		/// </summary>
		public string RetrieveRecord(string list, int pos)
		{
			string recArray;
			list = list.Trim();
			if ((list.StartsWith("// "))||(list.StartsWith(" // "))){
				recArray = list.Split(LineParser.arrSepMarker, StringSplitOptions.RemoveEmptyEntries)[0];
			}
		else {
			recArray = list.Split(LineParser.warrSepSc)[0];
		}
			return(this.RetrieveField(recArray,pos));
		}

		public string RetrieveRecord(string list)
		{
			string recArray;
			list = list.Trim();
			if ((list.StartsWith("// "))||(list.StartsWith(" // "))){
				recArray = list.Split(LineParser.arrSepMarker, StringSplitOptions.RemoveEmptyEntries)[0];
			}
			else {
				recArray = list.Split(LineParser.warrSepSc)[0];
			}
			return(recArray);
		}

		/// <summary>
		/// No Trim here, so a list with one leading space is caught only by the " // " test; the
		/// first record is returned only if it contains strKey.
		/// </summary>
		public string RetrieveRecord(string list, string strKey)
		{		
			string recArray;
			if (list.StartsWith("// ")||list.StartsWith(" // ")){
				recArray = list.Split(LineParser.arrSepMarker, StringSplitOptions.RemoveEmptyEntries)[0];
			}
			else {
				recArray = list.Split(LineParser.warrSepSc)[0];
			}
			
			if (recArray.IndexOf(strKey) >=0 )
			{
				return(recArray);
			} else {
				return(null);
			}		
		}
		
		/// <summary>
		/// Returns the first record only; the list string itself is left as it was.
		/// </summary>
		public string PopRecord(string list)
		{
			string recArray;
			if (list.StartsWith("// ")||list.StartsWith(" // ")){
				recArray = list.Split(LineParser.arrSepMarker, StringSplitOptions.RemoveEmptyEntries)[0];
			}
			else {
				recArray = list.Split(LineParser.warrSepSc)[0];
			}
			return(recArray);
		}

		/// <summary>
		/// Positions start at 1: "a;b;c" gives "c" for pos 3, and the caught index error gives null
		/// for 0 or 4.
		/// </summary>
		public string RetrieveField(string record, int pos)
		{
			string[] recArray;
			recArray = record.Trim().Split(LineParser.warrSepSc);
			try
			{
				return(recArray[pos-1]);
			}
				catch
			{
				return(null);
			}
		}

		public string RetrieveRecordField(string list, string strKey, int pos)
		{
					// The added newline ends up in the last entry, and RetrieveField's Trim
					// removes it again.
					list += "\n";
					string recIsolate = this.RetrieveFirstMatch(list, strKey);
					if (recIsolate == null) return(null);
					return(this.RetrieveField(recIsolate, pos));
		}

		/// <summary>
		/// Empty fields count, so "a;;b" gives 3 and "" gives 1.
		/// </summary>
		public int RecordLen(string record)
		{
			return(record.Split(LineParser.warrSepSc).Length);
		}

		public string AppendRecord(string list, string record)
		{
			if ((list == null) || list == "") {
				return(record);
			}
			
			// The ';' test runs before trimming, so "a;\n" plus "b" gives "a;;b", while "a\r\n"
			// plus "b" gives "a;b".
			if (list.EndsWith(";"))
				return(list+record);
				
			list = list.Trim(
				(char)LineParser.arrSepNewLine[0],
				(char)LineParser.arrSepReturn[0]
				);
				
			return(list+";"+record);
		}

		public string AppendField(string record, string field)
		{
			if ((record==null) || (record==""))
			{
				return(field);
			}
			else
			{
				if(record.EndsWith(";"))
					return(record+field);
				else
					return(record+";"+field);
			}
		}

		public string ReplaceRecord(string list, string strKey, string record)
		{
			if (!this.ExistEntry(list, strKey))
				return(null);
			
			string recArray;
			if (list.StartsWith("// ")||list.StartsWith(" // ")){
				recArray = list.Split(LineParser.arrSepMarker, StringSplitOptions.RemoveEmptyEntries)[0];
			}
			else {
				recArray = list.Split(LineParser.warrSepSc)[0];
			}
			
			// string.Replace changes every occurrence of the first record's text, so "a;b;a" with
			// record "x" becomes "x;b;x".
			list = list.Replace(recArray, record);
			return(list);
		}

		public string ReplaceField(string record, string newfield, int pos)
		{
			string[] recArray;
			recArray = record.Split(LineParser.warrSepSc);
			try
			{
				// An out-of-range pos throws here, before record is cleared, so the input comes
				// back unchanged; "a;b;c" with "X" at 2 gives "a;X;c".
				recArray[pos-1] = newfield;
				record = "";
				int len = recArray.Length;
				for (int i=0; i<len;i++)
				{
					if (record != "") record += ";";
					record += recArray[i].ToString();
				}
			}
				catch
			{
				return(record);
			}
			
			return(record);
		}

		/// <summary>
		/// Collects field 1 of each ';' entry and returns them sorted, so "c;a;b" gives a, b, c.
		/// </summary>
		public string[] RetrieveKeysArray(string list)
		{
			string[] recArray, fldArray;
			
			recArray = list.Split(LineParser.warrSepSc);
			
			int len = recArray.Length;
			
			for (int i=0; i<len; i++)
			{
				if (i==0)
				{
					str2 = this.RetrieveField(recArray[i], 1);
				}
				else
				{
					str2 += ";";
					str2 += this.RetrieveField(recArray[i], 1);
				}
			}
			
			fldArray = str2.Split(LineParser.warrSepSc);

			len = fldArray.Length;
			
			// Ascending exchange sort with culture-aware String.Compare, quadratic in the number
			// of keys.
			for (int i=0; i<len-1; i++)
			{
				for (int j=i; j<len; j++)
				{
					int k = String.Compare(fldArray[i],fldArray[j]);
					if (k > 0)
					{
						str1 = fldArray[j];
						fldArray[j] = fldArray[i];
						fldArray[i] = str1;
					}
				}
			}
			
			return(fldArray);
		}
		
		public string[] RetrieveLinesArray(string list)
		{
			// Only "\r\n" pairs are normalized; a lone '\r' stays, and a trailing newline leaves a
			// final empty element.
			string[] lines = list.Replace("\r\n","\n").Split(LineParser.warrSepNl);
			
			return(lines);
		}
		
		public int CountRecords(string list)
		{
		int count;
		// "a;b;//" has three non-empty segments, and the trailing "//" check brings the count to
		// 2.
		count = list.Split(LineParser.warrSepSc, StringSplitOptions.RemoveEmptyEntries).Length;
		if (list.EndsWith("//") || list.TrimEnd().EndsWith("//"))
			return(count-1);
		
		return(count);
		}

		
		/// <summary>
		/// Turns commas into ';' and lays rows out in right-aligned columns; every column is as
		/// wide as the longest header field plus padDx, and longer fields are not cut.
		/// </summary>
		public string FormatCSVtoTxt(string str, int padSx, int padDx, int voidLinesAfterHeader)
		{

			int l,len = 0, rows = 0, fields=0;

			str = str.Replace(",",";");

			string strRow, strField;
			string strReturn = "";

			string[] arrRow;
			string[] arrField;

			// With 1 rows are split on '\n' and each loses its '\r'; any other value splits on
			// '\r'.
			if (voidLinesAfterHeader == 1)
			{
				arrRow = str.Split(LineParser.warrSepNl);
			}
			else
			{
				arrRow = str.Split(LineParser.warrSepRt);
			}
			if (arrRow.Length <= 0) return(null);

			rows = arrRow.Length;

			for (int i=0; i < rows; i++)
			{
				// The row at index voidLinesAfterHeader is not formatted; a blank "\r\n" takes its
				// place.
				if (i == voidLinesAfterHeader)
				{
					strReturn += "\r\n";
					continue;
				}
				strRow = arrRow[i];
				if (voidLinesAfterHeader == 1)
				{
					strRow = strRow.Trim((char)LineParser.arrSepReturn[0]);
				}
				fields = strRow.Trim().Split(LineParser.warrSepSc).Length;
				if (fields <= 0) continue;
				arrField = strRow.Split(LineParser.warrSepSc);

				// Only the header sets the width: for "id,name" and padDx 2 the width is 4+2,
				// giving "    id  name".
				if (i == 0)
				{
					for(int j=0; j < fields; j++)
					{
						strField = arrField[j];
						l=strField.Length;
						if (l>len) len = l;
					}
				}

				for(int n=0; n < fields; n++)
				{
					strField = arrField[n];
					l=strField.Length;
					strField = this.LeftSpacePad(strField, len+padDx);
					strReturn += strField;
				}

				strReturn += "\n";
			}
			
			return(strReturn);
		}

		/// <summary>
		/// Pads str on the left with spaces to len characters.
		/// </summary>
		private string LeftSpacePad(string str, int len)
		{
			return(str.PadLeft(len));
		}
	}
}
