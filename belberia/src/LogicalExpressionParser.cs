using System.Collections;
using System.Text.RegularExpressions;

namespace belberia
{
	public partial class LogicalExpressionParser
	{
		private ExpressionParser.RPNParser parser = null;
		private ArrayList arrExpr;
		
		static string[] arrVar;
		private string strExpr = "";
		private string str = "";
		private string str2 = "";
		private string dbstr = "";
		private	Regex rHex = null;
		private static	string hexPattern;
		
		System.Text.RegularExpressions.MatchCollection mc;
		
		public LogicalExpressionParser()
		{
			parser = new ExpressionParser.RPNParser();
			rHex = new Regex(hexPattern);
		}

		/// <summary>
		/// Puts the 16 values in place of com1..com16 (or comp1..comp16) and the hex literals in
		/// decimal, then evaluates. Comparisons and logical operators give 1 (true) or 0.
		/// </summary>
		public long EvalLogicalExpressionArgs(string expAB, long a1, long a2, long a3, long a4, long a5, long a6, long a7, long a8, long a9, long a10, long a11, long a12, long a13, long a14, long a15, long a16)
		{
			long[] arrVal = { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16 };
			strExpr = expAB;
			for (int i = 0; i < arrVar.Length; ++i) {
				strExpr = Regex.Replace(strExpr, arrVar[i], arrVal[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			strExpr = rHex.Replace(strExpr, m => System.Convert.ToInt64(m.Value.Substring(2), 16).ToString(System.Globalization.CultureInfo.InvariantCulture));
			arrExpr = parser.GetPostFixNotation(strExpr);
			return parser.EvaluateRPN(arrExpr);
		}

		/// <summary>
		/// The condition over the cause panels: com1 is the value of causes[0], com2 of causes[1]
		/// and so on. An empty condition is true.
		/// </summary>
		public bool EvalLogical(string condition, ActivePanel[] causes)
		{
			if (condition == null || condition.Trim().Length == 0) {
				return true;
			}
			return EvalLogicalExpressionArgs(condition, ValuesOf(causes));
		}

		/// <summary>
		/// The value of the expression over the cause panels; show gets it as text.
		/// </summary>
		public double EvalArithmetic(string expr, ActivePanel[] causes, out string show)
		{
			double val = EvalArithmeticExpressionArgs(expr, ValuesOf(causes));
			show = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
			return val;
		}

		/// <summary>
		/// The panels' values as numbers (decimal or 0x hex text; anything else counts 0).
		/// </summary>
		private static long[] ValuesOf(ActivePanel[] causes)
		{
			long[] arrVal = new long[16];
			for (int i = 0; causes != null && i < causes.Length && i < arrVal.Length; ++i) {
				string v = causes[i] == null ? null : causes[i].strValue;
				if (v == null) continue;
				v = v.Trim();
				if (v.StartsWith("0x") || v.StartsWith("0X")) {
					long.TryParse(v.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out arrVal[i]);
				} else {
					long.TryParse(v, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out arrVal[i]);
				}
			}
			return arrVal;
		}
		/// <summary>
		/// arrVal needs at least 16 elements. Only a result of exactly 1 is true, so 2 or -1 give
		/// false.
		/// </summary>
		public bool EvalLogicalExpressionArgs(string expAB, long[] arrVal)
		{
			long result = EvalLogicalExpressionArgs(expAB, arrVal[0], arrVal[1], arrVal[2], arrVal[3], arrVal[4], arrVal[5], arrVal[6], arrVal[7], arrVal[8], arrVal[9], arrVal[10], arrVal[11], arrVal[12], arrVal[13], arrVal[14], arrVal[15]);
			if (result == 1) {
				return true;
			}
			return false;
		}
		
		public int EvalArithmeticExpressionArgs(string expAB, long[] arrVal)
		{
			// The cast keeps the low 32 bits, so 0x100000001 becomes 1.
			return (int)EvalLogicalExpressionArgs(expAB, arrVal[0], arrVal[1], arrVal[2], arrVal[3], arrVal[4], arrVal[5], arrVal[6], arrVal[7], arrVal[8], arrVal[9], arrVal[10], arrVal[11], arrVal[12], arrVal[13], arrVal[14], arrVal[15]);
		}
		
		
		static LogicalExpressionParser()
		{
			// arrVar[i] holds the pattern for com or comp followed by i+1.
			arrVar = new string[16];
			arrVar[0] = @"\bcom(p)?1\b";
			arrVar[1] = @"\bcom(p)?2\b";
			arrVar[2] = @"\bcom(p)?3\b";
			arrVar[3] = @"\bcom(p)?4\b";
			arrVar[4] = @"\bcom(p)?5\b";
			arrVar[5] = @"\bcom(p)?6\b";
			arrVar[6] = @"\bcom(p)?7\b";
			arrVar[7] = @"\bcom(p)?8\b";
			arrVar[8] = @"\bcom(p)?9\b";
			arrVar[9] = @"\bcom(p)?10\b";
			arrVar[10] = @"\bcom(p)?11\b";
			arrVar[11] = @"\bcom(p)?12\b";
			arrVar[12] = @"\bcom(p)?13\b";
			arrVar[13] = @"\bcom(p)?14\b";
			arrVar[14] = @"\bcom(p)?15\b";
			arrVar[15] = @"\bcom(p)?16\b";
			
			// Matches a 0x prefix with one or more hex digits, such as 0x1F.
			hexPattern = "0x[0-9a-fA-F]+";
		}
	}
}
