using System;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace belberia
{

	/// <summary>
	/// Keeps per-point averages in two rows of four readings and solves them as a two-unknown
	/// least-squares system; boom maps the unknowns to reading columns.
	/// </summary>
	public class WeightCompute
	{
		public string acqCommand;
		public int acqPerPoint;
		public int statusValues;
		public string[] monitorLabel;
		public int[] boom;

		string helpStr;
		bool hidden;

		VersionContainer myVC;

		public string [] arrParsedAcq;

		public char [] arrSepAcqMom;
		public char [] arrSepRecord;

		public float [] arrFloatAcq;
		public float [][] arrArrAvgAcq;
		private int avgCounter;

		string [] arrPoints;
		public string [] arrView;
		public StringBuilder sb;

		ASCIIEncoding ascii;

		DotNumerics.LinearAlgebra.Matrix A;
		DotNumerics.LinearAlgebra.Matrix B;
		DotNumerics.LinearAlgebra.Matrix X;

		DotNumerics.LinearAlgebra.LinearLeastSquares linearLS;
		DotNumerics.LinearAlgebra.Vector S;
		DotNumerics.LinearAlgebra.SingularValueDecomposition svd;

		int rank;
		byte[] arrUchar;
		int acqCycleDelay;
		
		public WeightCompute()
		{}
		
		


		public void Load(string cmd, string init,
		                 ArrayList arrL1, ArrayList arrL2,
		                 // Excel needs always two columns
		                 bool customerHide,
		                 VersionContainer refVC)
		{
			// open the command
			bool btest;

			// boom is sized to three before the config call fills it; Compute reads boom[0] and
			// boom[1] as column indexes 0..3.
			boom = new int[3];

			helpStr = MainForm.GetStrForNeonConfig(boom, init);

			acqCommand = MainForm.GetCommandForAcquire(cmd, out acqCycleDelay);
			acqPerPoint =  MainForm.GetAcqSamples(out btest);
			// Returning here leaves statusValues, monitorLabel and myVC unset, so Compute cannot
			// run after a failed Load.
			if (!btest) {
				MessageBox.Show(ServiceClass.StrMiddle(cmd, ":", "Missing acqSamples tag in: "), "Author's Error");
				return;
			}

			statusValues = MainForm.GetStatusValues(init);


			// always two columns are shown when h[xy]
			if (customerHide) {
				monitorLabel = new string[1];
				MainForm.GetDataForLabel1(init, ref monitorLabel[0]);

			} else {
				monitorLabel = new string[MainForm.PMPMONITOR_NUM];
				MainForm.GetDataForLabel(init, ref monitorLabel);
			}

			myVC = refVC;
		}
		
		
		public bool IsHidden() { return hidden; }

		
		public int GetCycleDelay()
		{
			return acqCycleDelay;
		}
		
		public void Clear()
		{
			arrParsedAcq = null;
		} 
		
		// this is how may bytes in a record
		public int GetAcqRecordLen() {
			// all the acq start with %nn<
			if (acqCommand.StartsWith("%")) {
				// Three single decimal digits after '%', weighted 256, 16 and 1: "%123<" gives
				// 256+32+3 = 291. A non-digit throws FormatException; fewer than four characters
				// throw ArgumentOutOfRangeException.
				return 0x100 * int.Parse(acqCommand.Substring(1,1)) +
					0x10 * int.Parse(acqCommand.Substring(2,1)) +
						int.Parse(acqCommand.Substring(3,1));
			}

			// Commands not starting with '%' report a record length of 0.
			return 0;
		}
		
		/******/
		private string GetStrIndex(int i) {
			string str = new string(MainForm.subscript[ i ], 1);

			return str;
		} 
		
		public string GetPMPCommand(int i) {
			return MainForm.GetPMPCommand(i);
		} 
		
		public string GetPMPvalStr(int i) {
			// Drops three characters at each end of the mapped field, so the field needs at least
			// six; a middle of "12345" prints "12.345".
			string str = (float.Parse(arrParsedAcq[ boom[i] ].Substring(3, arrParsedAcq[ boom[i] ].Length - 6), CultureInfo.InvariantCulture) / 1000.0).ToString("f3",CultureInfo.InvariantCulture);

			return str;
		} 

		/// <summary>
		/// Same result as GetPMPvalStr; the invariant culture keeps the dot separator whatever the
		/// locale.
		/// </summary>
		public string GetPMPvalStrDotDecimalSep(int i) {
			string str = (float.Parse(arrParsedAcq[ boom[i] ].Substring(3, arrParsedAcq[ boom[i] ].Length - 6), CultureInfo.InvariantCulture) / 1000.0).ToString("f3",CultureInfo.InvariantCulture);

			return str;
		} 
		
		public string PrintPMPxEqComputed(int i) {
			string str = " ";

			// in this string the symbol '≡' is a matrix equvalence symbol
			str +=
				GetStrIndex(i + 1) + "°x" + GetStrIndex(statusValues) + MainForm.GetTextSeparator() +
					"≡" + MainForm.GetTextSeparator() +
						"[B" + GetStrIndex(i + 1) + "∙b("
				;
			
			// No culture is given, so the separator here follows the current locale, unlike
			// GetPMPvalStr.
			str += (B[0, 0] / 1000).ToString("f3");
			for (int j = 1; j < B.RowCount; j++) {
				str += " ";
				str += (B[j, 0] / 1000).ToString("f3");
			} 

			str += ").X]";

			return str;
		} 
		
		
		
		
		/// <summary>
		/// Needs arrArrAvgAcq filled and Load completed, since the SVD threshold comes from myVC.
		/// </summary>
		public void Compute() {
			// recalc the vectors based on the acquired ones
			int i, j;

			// the vector containing the push values
			A = new DotNumerics.LinearAlgebra.Matrix(2, 2);
			// the vector containing the 
			B = new DotNumerics.LinearAlgebra.Matrix(2, 1);
			// the vector containing the 
			X = new DotNumerics.LinearAlgebra.Matrix(2, 1);


			// 2 is the number of columns;
			S = new DotNumerics.LinearAlgebra.Vector(2);
			svd = new DotNumerics.LinearAlgebra.SingularValueDecomposition(A);
			linearLS = new DotNumerics.LinearAlgebra.LinearLeastSquares(svd);


			for (i = 0; i < 2; i++) {
				for (j = 0; j < 2; j++) {
					A[i, j] = 0.0;
				} 
			} 

			for (i = 0; i < 2; i++) {
				for (j = 0; j < 2; j++) {
					// Row i of A is averages row i at columns boom[0] and boom[1].
					A[i, j] = arrArrAvgAcq[i][ boom[j] ];
				} 
			} 

			// B for case statusValues == 3
			for (i = 0; i < 2; i++) {
				// The right-hand side always reads column 2, independent of boom.
				B[i, 0] = arrArrAvgAcq[i][2];
			} 

			// once set A and B
			linearLS.svdThreshold = myVC.svdThreshold;

			// Solve returns a new matrix; the 2x1 X allocated above is replaced.
			X = linearLS.Solve(B);
		} 
		
		
		/// <summary>
		/// Allocates the view and builder on first use only and discards the parsed line; averages
		/// are left as they are.
		/// </summary>
		public void AddPoint() {
			if (arrView == null) {
				// initialize view with as many line as points 
				arrView = new string[ acqPerPoint + MainForm.PMPCOMPUTED_NUM ];
			}

			if (sb == null) {
				sb = new StringBuilder(1000);
			} 

			Clear();

		} 



		/// <summary>
		/// Expects at least eight values, row 0 in the first four and row 1 in the next four,
		/// parsed with the invariant culture.
		/// </summary>
		public void AddPointFromLogRecord(string[] arrFloatStr) {

			if (arrView == null) {
				// initialize view with as many line as points 
				arrView = new string[ acqPerPoint + MainForm.PMPCOMPUTED_NUM ];
			}

			if (sb == null) {
				sb = new StringBuilder(1000);
			} 

			Clear();

			if (arrArrAvgAcq == null) {
				// initialize the matrix of avg
				arrArrAvgAcq = new float[2][];
				for (int i = 0; i < 2; i++) {
					arrArrAvgAcq[ i ] = new float[4];
				} 
			} 

			
			for (int j = 0; j < 2; j++) {
				for (int i = 0; i < 4; i++) {
					// j=1, i=2 reads arrFloatStr[6].
					arrArrAvgAcq[j][i] = float.Parse( arrFloatStr[ (4 * j) + i], CultureInfo.InvariantCulture);
				} 
			} 

			Compute();
		} 
		
		/// <summary>
		/// Shifts entries after rowIndex down by one; length is unchanged and the last slot keeps
		/// its old value: ["a","b","c","d"] with rowIndex 1 becomes ["a","c","d","d"].
		/// </summary>
		public void DeletePoint(int rowIndex) {
			Log4Norvato.Assert((arrView != null), "View appears to be zero.");

			// scroll arrView to current point rowIndex
			int j = 0;
			int tempno = arrView.Length -1;
			for (int i = 0; i < tempno; i++) {
				if (j >= rowIndex)
					arrView[ j ] = arrView[ i + 1];

				j += 1;
			} 
		} 
		
		// this returns the npoints
		public int GetNumPoints() {
			if (arrArrAvgAcq == null) {
				return 0;
			}
			
			// This is the sample counter of the current point, not the number of view rows.
			return avgCounter;
		} 
		
		/******/
		public string[] GetStrPointForView(int line, bool isBPEsviluppo) {
			// Twelve columns: index, eight averages, then three print-only columns left empty when
			// isBPEsviluppo is false.
			string[] arrStr = new string[1 + 2*4 + 3];

			// reset
			for (int i = 0; i < arrStr.Length; i++) {
				arrStr[i] = "";
			}
			
			/* the first column is BXX (not) */
			arrStr[0] = (line).ToString();
			
			
			/* then a column set for each coil */
			for (int j = 0; j < 2; j++) {
				for (int i = 0; i < 4; i++) {
					// j=1, i=3 fills column 8.
					arrStr[1 + 4*j + i] = (arrArrAvgAcq[j][ i ] / 1000).ToString("f3");
				} 
			} 

			/* in the printing mode there are two others columns */
			if (isBPEsviluppo) {

				// Xpos column
				arrStr[1 + 2*4 + 0] = ((X[0, 0] / 1000)).ToString("f3");

				// Xneg column
				arrStr[1 + 2*4 + 1] = ((X[1, 0] / 1000)).ToString("f3");

				// isOK column
				arrStr[1 + 2*4 + 2] = (" ");

			}

			return arrStr;
		} 

		
		public string PrintLog() {
			Log4Norvato.Assert((arrView != null), "View appears to be zero.");

			if (arrView == null) {
				return "";
			}

			string strOut = "";

			// Each row shows the same averages; only the first column, the row number, changes.
			// Every field, including the last, is followed by a tab.
			for (int i = 0; i < avgCounter; i++) {
				string[] tempArr = GetStrPointForView(i, false);

				for (int j = 0; j < tempArr.Length; j++) {
					strOut += tempArr[j] + "\t";
				}

				strOut += Environment.NewLine;
			} 

			return strOut;
		} 
		
		public string PrintComputed() {
			// these lines computer as follows
			// Xpos
			// Xneg
			// equations
			string str;

			// Requires Compute to have run, since X and B are read here.
			str = "XpCoil NEG =\t";
			str += (X[0, 0] / 1000).ToString("f3");
			str += Environment.NewLine;

			str += "XnCoil NEG =\t";
			str += (X[1, 0] / 1000).ToString("f3");
			str += Environment.NewLine;

			str += "B MATRIX";
			str += Environment.NewLine;

			// print the matrix of eq
			str += PrintPMPxEqComputed(0);
			str += Environment.NewLine;

			str += PrintPMPxEqComputed(1);
			str += Environment.NewLine;

			// This asks GetStrIndex for entry 3, so MainForm.subscript needs at least four
			// entries.
			str += PrintPMPxEqComputed(2);
			str += Environment.NewLine;

			return str;
		} 
		
		public string MarshallCurrentPoint() {
			// I need to marshal thre different strings
			string str;
	
			// sb must already exist from AddPoint, and arrParsedAcq needs at least eight fields.
			sb.Length = 0;
			sb.Insert(0, arrParsedAcq[0] + "\t"
				+ arrParsedAcq[1] + "\t"
				+ arrParsedAcq[2] + "\t"
				+ arrParsedAcq[3] + "\t"
				+ arrParsedAcq[4] + "\t"
				+ arrParsedAcq[5] + "\t"
				+ arrParsedAcq[6] + "\t"
				+ arrParsedAcq[7]);

			str = sb.ToString();
	
			return str;
		} 
		
		public String[] AcqLinePrintFormat() {
			int i;
			string [] arrStr = new string[9];

			// is all done during the failsafe part
			for (i = 0; i < 9; i++) {
				// The eight-field split means slot 8 is always empty after AcqLineConvertToFloat.
				if (i < arrParsedAcq.Length )
					arrStr[ i ] = arrParsedAcq[ i ].Trim();
				else
					arrStr[ i ] = "";
			} 
			

			return arrStr;
		} 



		
		
		// set the arrFloatAcq values converting from string
		public void AcqLineConvertToFloat(string str) {
			// split each line into string array
			
			
			if (str.IndexOf("\t") != -1)
			{
				// With a limit of 8 the eighth field keeps the rest of the line, separators
				// included. A single tab anywhere selects tab splitting; on spaces, each extra
				// space yields an empty field.
				arrParsedAcq = str.Split(new char[] {'\t'},  8);
			}
			else
			{
				arrParsedAcq = str.Split(new char[] {' '}, 8);
			}
			
		} 
		
		
		
		/// <summary>
		/// Parses the eight fields as AddPointFromLogRecord does, group 0 in the first four; values
		/// fold into the averages once StartAvgCounter has made the counter positive, which keeps
		/// ComputeAvg from dividing by zero.
		/// </summary>
		public void AcquireNextLine() {
			int i;
			
			if (arrFloatAcq == null) {
				arrFloatAcq = new float[2*4];
			}
			
			
			// it's all done during the failsafe
			for (i = 0; i < 4; i++)
			{
				// 0-3 refer to first group
				arrFloatAcq[i] = float.Parse( arrParsedAcq[i], CultureInfo.InvariantCulture);
				// 4-7 refer to second group
				arrFloatAcq[i+4] = float.Parse( arrParsedAcq[4+i], CultureInfo.InvariantCulture);
			}
			
			// this statement is not done if i==0
			if (avgCounter > 0) {
				ComputeAvg();
			}

		} 
		
		
		
		/// <summary>
		/// Running mean with avgCounter as the new count: a previous 10 over two samples plus 16
		/// gives (20+16)/3 = 12. At count 1 the old value is multiplied by zero, so leftovers from
		/// a previous point are discarded.
		/// </summary>
		public void ComputeAvg() {
			// logging avg strings
			string str;

			if (arrArrAvgAcq == null) {
				// set the matrix of avg
				arrArrAvgAcq = new float[2][];
				for (int j = 0; j < 2; j++) {
					arrArrAvgAcq[j] = new float[4];
				} 
			} 

			for (int j = 0; j < 2; j++) {
				for (int i = 0; i < 4; i++) {
					// avg = (avg * (n-1) + count) / n
					arrArrAvgAcq[j][ i ] = (arrArrAvgAcq[j][ i ] * (avgCounter - 1) + arrFloatAcq[(4 * j) + i]) / avgCounter;
				} 
			} 
		} 
		
		public bool IsStorePointCompleted() {
			
			// Exact match: a counter that runs past acqPerPoint stays not-complete until
			// ResetAvgCounter.
			return (avgCounter == acqPerPoint);
			
		} 

		public bool IsStorePointRunning() {
			
			return (avgCounter > 0);
			
		} 

		public void StartAvgCounter() {
			
			++avgCounter;
			
		} 
		
		public void ResetAvgCounter() {
			
			avgCounter = 0;
			
		} 
		
		
		public void InitArrParsedAcq() {
			arrParsedAcq = null;
		}
		
		
	}
	
}
