/*
 * Holds one plausibility rule parsed from a settings entry and tests a value read from the board
 * against it. The constructor takes trimmed fields: target, parameter name, kind ("all" or "word")
 * and kind-specific values. Check then compares a reading either as a whole integer or as a fixed
 * substring, and Show names the rule in messages.
 */
using System;
using System.Windows.Forms;

namespace belberia
{
    public enum tPlausibilityConstraint
    {
        PlAll,
        PlWord
    }

    
    public class PlausibilityConstraint
    {
        private string parName;
        private tPlausibilityConstraint constraintType;
        private Int32 threshold;

        private string strTarget;
        private string strValue;
        private Int32 start;
        private Int32 len;


		public PlausibilityConstraint(string[] arrStr)
		{
			// Field 2 picks the kind; any other text leaves every field at its default, which
			// means PlAll with threshold 0.
			string text = arrStr[2];
			if (text == "all")
			{
				if (arrStr[0] == null || !((string.Compare(arrStr[0], "news_situationl", true) != 0 && string.Compare(arrStr[0], "news_situation", true) != 0) | (string.Compare(arrStr[1], "info2", true) != 0)))
				{
					return;
				}
				this.constraintType = tPlausibilityConstraint.PlAll;
				this.strTarget = arrStr[0];
				this.parName = arrStr[1];
				string text2 = arrStr[3];
				// Field 4 is read as the threshold only when field 3 is empty or "no"; otherwise
				// the threshold stays 0.
				if (text2 == "" || text2 == "no")
				{
					Int32.TryParse(arrStr[4], out this.threshold);
				}
			}
			else if (text == "word")
			{
				if (arrStr[0] == null || !((string.Compare(arrStr[0], "news", true) != 0 && string.Compare(arrStr[0], "news_situation", true) != 0) | (string.Compare(arrStr[1], "status", true) != 0)))
				{
					return;
				}
				this.constraintType = tPlausibilityConstraint.PlWord;
				this.strTarget = arrStr[0];
				this.parName = arrStr[1];
				Int32.TryParse(arrStr[3], out this.start);
				Int32.TryParse(arrStr[4], out this.len);
				this.strValue = arrStr[5];
			}
		}


		public string GetParName()
		{
			return this.parName;
		}


		public bool Check(string readVal)
		{
			bool result = true;
			if (this.constraintType == tPlausibilityConstraint.PlAll)
			{
				Int32 num;
				// An unparsable reading becomes 0, so "abc" passes against threshold 0, while "12"
				// passes only against threshold 12.
				Int32.TryParse(readVal, out num);
				result = (num == this.threshold);
			}
			else if (this.constraintType == tPlausibilityConstraint.PlWord)
			{
				// A window outside the reading fails instead of throwing: with start 2 and len 3,
				// "ABCDE" gives "CDE", but "ABCD" fails.
				if (readVal == null || this.start < 0 || this.len < 0 || readVal.Length < this.start + this.len)
				{
					return false;
				}
				string a = readVal.Substring(this.start, this.len);
				// The comparison is ordinal and case-sensitive.
				if (!string.Equals(a, this.strValue))
				{
					result = false;
				}
			}
			return result;
		}


		public string Show()
		{
			return string.Concat(new string[]
			{
				"'",
				this.strTarget,
				" : ",
				this.parName,
				"'"
			});
		}

	}

}
