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
			arrVar[0] = "\bcom(p)?1\b";
			arrVar[1] = "\bcom(p)?2\b";
			arrVar[2] = "\bcom(p)?3\b";
			arrVar[3] = "\bcom(p)?4\b";
			arrVar[4] = "\bcom(p)?5\b";
			arrVar[5] = "\bcom(p)?6\b";
			arrVar[6] = "\bcom(p)?7\b";
			arrVar[7] = "\bcom(p)?8\b";
			arrVar[8] = "\bcom(p)?9\b";
			arrVar[9] = "\bcom(p)?10\b";
			arrVar[10] = "\bcom(p)?11\b";
			arrVar[11] = "\bcom(p)?12\b";
			arrVar[12] = "\bcom(p)?13\b";
			arrVar[13] = "\bcom(p)?14\b";
			arrVar[14] = "\bcom(p)?15\b";
			arrVar[15] = "\bcom(p)?16\b";
			
			// Matches a 0x prefix with one or more hex digits, such as 0x1F.
			hexPattern = "0x[0-9a-fA-F]+";
		}
	}
}
