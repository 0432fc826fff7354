using System;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace belberia
{
	
	public partial class DeflectionCompute
	{
		/// <summary>
		/// The solve uses numVariables-2 unknowns, so at least three headers are needed.
		/// </summary>
		public string acqCommand;
		public int acqPoints;
		public int acqPerPoint;
		public int numFieldsCmd;
		public int numColDataGrid;
		public int customerShowLen;
		public int numVariables;
		public float svdThreshold;
		public string[] arrHeader;
		public bool[] arrHeaderShow;
		public string[] arrHeaderInput;

		string[] helpLabel;
		string helpStr;
		int acqCycleDelay;
		bool hidden;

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

		NumberFormatInfo nfi;
		string strSVD;



		public DeflectionCompute()
		{}



		public void Load(string cmd, string init,
		                 ArrayList arrL1, ArrayList arrL2, ArrayList arrL3, ArrayList arrL4,
		                 // Excel needs always two columns
		                 bool customerHide)
		{
			// open the command
			bool btest;

			helpStr = MainForm.GetStrForNeonConfig(init);

			// arrHeader is from n=0 to n=numVariables-1
			// in the user interface the fielsd are != than this because
			// one is the Vpc that derives from computation
			// the first is the applied variable, the second is the push count
			// left a workspace at 10 elements to store new fields
			// the fields are only shown because the previous function uses two flags 
			MainForm.GetDataHeaders(init, out numFieldsCmd, out arrHeader, out arrHeaderShow, out arrHeaderInput);

			// All sizes derive from this: with five headers the solve has three unknowns and
			// helpLabel six slots.
			numVariables = arrHeader.Length;
			// PrintBXxEqComputed reads arrHeader[customerShowLen], so at least three headers are
			// required.
			customerShowLen = 2;

			svdThreshold = MainForm.GetBXXSvdThreshold(init);
			nfi = new NumberFormatInfo();
			// GetBXxValStr formats with this separator and GetStrPointForView parses cells with
			// it; other numbers use the current culture, so the two must agree for those parses to
			// read correctly.
			nfi.NumberDecimalSeparator = MainForm.GetBXXSvdThresholdDecimalSeparator(init);

			helpLabel = new string[((numVariables-customerShowLen)+3)];


			acqCommand = MainForm.GetCommandForAcquire(cmd, out acqCycleDelay);

			acqPoints = MainForm.GetAcqPoints(out btest);

			// A missing acqPoints tag returns before acqPerPoint is read, leaving it 0.
			if (!btest)
			{
				MessageBox.Show(ServiceClass.StrMiddle(cmd, ":", "Missing acqPoints tag in: "), "Author's Error");
				return;
			}

			acqPerPoint = MainForm.GetAcqSamples(out btest);
			if (!btest)
			{
				MessageBox.Show(ServiceClass.StrMiddle(cmd, ":", "Missing acqSamples tag in: "), "Author's Error");
				return;
			}
		}



		public bool IsHidden() { return hidden; }


		public int GetCycleDelay()
		{
			return acqCycleDelay;
		}

		public void Clear()
		{
			return;
		}



		/******/
		public string GetBXxCommand(int i) {
			// Header 0 is skipped; i=0 gives arrHeader[1].
			return arrHeader[i+1];
		} 
		
		/// <summary>
		/// Field i+1 is parsed invariantly, divided by 1000 and printed with the configured
		/// separator: "800" gives "0.800", or "0,800" with a comma separator.
		/// </summary>
		public string GetBXxValStr(int i) {
			string str = (float.Parse(
				// Note: this i+1 is coupled to the format of var in XML message (var:2:2:"Vapp Vpc") 
				// " 800 -200" but the field order should not be fixed (they derive from acqParsedOut tags)
				// so we need something to loop on the fields
				arrParsedAcq[i+1], CultureInfo.InvariantCulture)
				/ 1000.0).ToString("f3", nfi);

			return str;
		} 

		/// <summary>
		/// With five headers and i=0: "B1°x3 ≡ [B1∙B" + arrHeader[2] + "(…).(°x2)]".
		/// </summary>
		public string PrintBXxEqComputed(int i) {
			string str = " ";

			string helpLabelBLetter = "B";
			int helpLabelBNum = 1 + i;

			string helpLabelXPart = "°x";
			int helpLabelXNumGreek = arrHeader.Length -2;
			int helpLabelXNumFarsi = customerShowLen + i;

			// in this string the symbol '≡' is a matrix equvalence symbol
			string bhelper = "";
			for (int j = 0; j < B.RowCount; j++) {
				if (j > 0)
					bhelper += " ";
				bhelper += (B[j, 0] / 1000).ToString("f3");
			}
			
			str += helpLabelBLetter + helpLabelBNum +
				helpLabelXPart + helpLabelXNumGreek +
					MainForm.GetTextSeparator() + 
						"≡" + 
							MainForm.GetTextSeparator() +
								"[" + helpLabelBLetter + helpLabelBNum + 
								"∙" + helpLabelBLetter + arrHeader[customerShowLen] + "(" + bhelper + ").(" + 
								helpLabelXPart + helpLabelXNumFarsi + ")]";

			return str;
		} 




		/// <summary>
		/// Square system of n = numVariables-2 unknowns; needs averages rows 0..n-1 of at least
		/// numVariables columns.
		/// </summary>
		public void Compute() {
			
			// recalc the matrices B and X based on the acquired ones
			int j, i;

			// the matrix containing the push values
			A = new DotNumerics.LinearAlgebra.Matrix(numVariables - 2, numVariables - 2);
			// the matrix containing the push values
			B = new DotNumerics.LinearAlgebra.Matrix(numVariables - 2, 1);
			// the matrix containing the computed results
			X = new DotNumerics.LinearAlgebra.Matrix(numVariables - 2, 1);

			// first member is the command applied 
			S = new DotNumerics.LinearAlgebra.Vector(numVariables - 2);
			svd = new DotNumerics.LinearAlgebra.SingularValueDecomposition(A);

			linearLS = new DotNumerics.LinearAlgebra.LinearLeastSquares(svd);

			// fill matrix A 
			for (i = 0; i < numVariables -2; i++)
			{
				for (j = 0; j < numVariables -2; j++)
				{
					A[i, j] = 0.0;
				} 
			} 

			for (i = 0; i < numVariables -2; i++)
			{
				for (j = 0; j < numVariables -2; j++)
				{
					// With numVariables 5, A reads columns 2..4 and B column 0.
					A[i, j] = arrArrAvgAcq[i][j+2];
				} 
			} 

			// fill matrix B for case numFieldsCmd == 2
			for (i = 0; i < numVariables -2; i++)
			{
				B[i, 0] = arrArrAvgAcq[i][0];
			} 

			// once set A and B
			linearLS.svdThreshold = svdThreshold;

			// Solve returns a new matrix replacing the X allocated above.
			X = linearLS.Solve(B);

		} 
		
		
		public void AddPoint(string[] arrInput) {
			if (arrView == null) {
				// initialize view with as many line as points 
				arrView = new string[acqPoints];
			}

			if (sb == null) {
				sb = new StringBuilder(1000);
			} 

			Clear();


			// this is right
			if (arrArrAvgAcq == null) {
				// initialize the matrix of avg
				arrArrAvgAcq = new float[numVariables - 2][];
				for (int i = 0; i < numVariables -2; i++) {
					arrArrAvgAcq[ i ] = new float[numVariables];
				} 
			} 

			// before computing init the accumulators to zero
			for (int j = 0; j < numVariables; j++) {
				for (int i = 0; i < numVariables -2; i++) {
					arrArrAvgAcq[i][j] = 0;
				} 
			} 

			// this is right
			for (int i = 0; i < numVariables -2; i++) {
				// j+2 because the log file has command (j==0) and repeat (j==1), we must discard those 
				for (int j = 0; j < numVariables; j++) {
					// Values sit column-major as in an acquisition line: row i, column j at
					// 2 + i + j*(numVariables-2). Integer-only parsing: a value with a decimal
					// separator throws FormatException.
					arrArrAvgAcq[i][j] = int.Parse(arrInput[2 + i + j * (numVariables-2)], NumberStyles.Integer);
				} 
			} 

			

			Compute();
		} 
		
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
			
			// Returns the view capacity, acqPoints, not the number of filled rows.
			return arrView.Length;
		} 
		
		/******/
		public string[] GetStrPointForView(int line, bool isBPEsviluppo) {

			// DO NOT DELETE THIS
			// because it's tested in the caller
			if (arrArrAvgAcq == null) {
				// initialize the matrix of avg
				arrArrAvgAcq = new float[numVariables - 2][];
				for (int i = 0; i < numVariables-2; i++) {
					arrArrAvgAcq[ i ] = new float[numVariables];
				} 
			}
			
			// numVariables-2 because 
			// one is the Vpc that derives from computation
			// the other is Svpn from system
			// the first is the applied variable, the second is the push count
			string[] arrStr = new string [1+(numVariables-2)+2+(isBPEsviluppo?2+1:0)];

			// reset
			for (int i = 0; i < arrStr.Length; i++)
			{
				arrStr[i] = "";
			}

			/* the first column is Date - this is added in the calling program */
			arrStr[0] = (line).ToString();

			/* then a column set for each coil */
			for (int i = 0; i < numVariables -2; i++) {
				// Every coil cell reads column 1 of its own row i.
				arrStr[1 + i] = (arrArrAvgAcq[i][1] / 1000).ToString("f3");
			}

			// Vpc column
			arrStr[1 + (numVariables-2)] = arrArrAvgAcq[line][0].ToString("f3");

			// Svpn column
			arrStr[1 + (numVariables -2) + 1] = (svpnComputing(arrArrAvgAcq[line][0], arrArrAvgAcq[line][1])).ToString("f3");

			/* in the printing mode there are two others columns */
			if (isBPEsviluppo) {

				// sBXx column
				arrStr[1 + (numVariables -2) + 3] =
					(X[line, 0] == 0 ? "0.0" : ((X[line, 0] / 1000).ToString("f3"))
					);


				// BXx column
				arrStr[1 + (numVariables -2) + 2] =
					(100 * float.Parse(arrStr[arrStr.Length-2], nfi) / (float.Parse(arrStr[1 + (numVariables-2)], nfi) + float.Parse(arrStr[1 + (numVariables -2) + 1], nfi))).ToString("f2");


				// isOK column
				arrStr[1 + (numVariables -2) + 4] = (" ");

			}

			return arrStr;
		} 

		
		public string PrintLog() {
			if (arrView == null) {
				return "";
			}

			string strOut = "";

			// The row number also indexes the averages rows.
			for (int i = 0; i < numVariables - 2; i++) {
				string[] tempArr = GetStrPointForView(i, false);

				for (int j = 0; j < tempArr.Length; j++) {
					strOut += tempArr[j] + "\t";
				}

				strOut += Environment.NewLine;
			} 

			return strOut;
		} 
		
		public string PrintComputed() {
			string str;

			int pkPos = 17500;
			int pkNeg = -17500;

			// BAR CHART 
			// ("[80.5% 19.5%]");
			str = "[";
			// Maps X from -17500..17500 onto 0..100 percent: X 10675 gives 28175*100/35000 = 80.5.
			// Values outside the range are not clamped. X[1,0] needs at least two unknowns.
			str += ((100*(X[0, 0] - pkNeg))/(pkPos - pkNeg)).ToString("f1");
			str += "% ";
			str += ((100*(X[1, 0] - pkNeg))/(pkPos - pkNeg)).ToString("f1");
			str += "%]";
			str += "\t\tB MATRIX";
			str += Environment.NewLine;

			// print the matrix of eq
			for (int i = 0; i < numVariables-2; i++){
				str += PrintBXxEqComputed(i);
				str += Environment.NewLine;
			}

			return str;
		} 
		
		public string MarshallCurrentPoint(string[] arrIn) {

			sb.Length = 0;
			// Every field, including the last, is followed by a tab; sb must exist from AddPoint.
			foreach (string s in arrIn) sb.Append(s + "\t");

			return sb.ToString();
		} 
		
		/// <summary>
		/// Drops the first two fields and keeps the full split in arrParsedAcq; a line without a
		/// tab gives a size of -1 and throws OverflowException.
		/// </summary>
		public string[] AcqLinePrintFormat(string tabSeparatedLine) {
			/* in original program it was the BXX cmd repeated from line 2 to end */
			int i;

			// here i receive a full tab-separated line 
			arrParsedAcq = tabSeparatedLine.Split(new char[] {'\t'});

			// size should be fixed, but this will show the error properly
			string [] arrStr = new string[arrParsedAcq.Length-2];

			// at this point the array of strings contain a full tab-separated line  
			int tempno = arrParsedAcq.Length;
			for (i = 2; i < tempno; i++) {
				arrStr[i-2] = arrParsedAcq[i];
			} 


			return arrStr;
		} 



		
		// set the arrFloatAcq values converting from string
		public void AcqLineConvertToFloat(string str) {
			if (str.IndexOf("\t") != -1) {
				// The limit (command, repeat and the values) makes the last field hold the rest of
				// the line; tab splitting wins when any tab is present.
				arrParsedAcq = str.Split(new char[] {'\t'},  2 + (numVariables - 2) * numVariables);
			} else {
				arrParsedAcq = str.Split(new char[] {' '}, 2 + (numVariables - 2) * numVariables);
			}
		} 
		
		
		
		/// <summary>
		/// A short or unparsable line is not an acquisition: it is dropped silently, its count taken
		/// back, and nothing is averaged.
		/// </summary>
		public void AcquireNextLine() {
			int i;

			if ((arrFloatAcq == null) || (arrFloatAcq.Length==0)) {
				arrFloatAcq = new float[(numVariables - 2)*(numVariables)];
			}

			// it's all done during the failsafe
			try {
				// Values sit column-major from field 2: row r, column c at r + c*(numVariables-2);
				// with three rows, row 1 column 2 is index 7.
				for (i = 0; i < (numVariables - 2)*(numVariables); i++) {
					// 2 because in 
					//0	0	0	0	to M=257
					//1	4	0	0	to M=258
					//2	7	0	0	to M=259
					//3	6	0	0	to M=261
					//4	7	0	0	to M=264
					//5	0	0	0	to M=266
					arrFloatAcq[i] = float.Parse( arrParsedAcq[2+i], CultureInfo.InvariantCulture);
				} 
			} catch (Exception) {
				--avgCounter;
				return;
			}

			// this statement is not done if i==0
			if (avgCounter > 0) {
				ComputeAvg();
			}

		} 

		public void ComputeAvg() {
			// logging avg strings
			string str;

			if (arrArrAvgAcq == null) {
				// set the matrix of avg
				arrArrAvgAcq = new float[numVariables - 2][];
				for (int j = 0; j < numVariables - 2; j++) {
					arrArrAvgAcq[j] = new float[numVariables];
				} 
			} 

			// Rows are independent, so the descending order doesn't change the result; same
			// running mean, e.g. count 3: (2*10+16)/3 = 12.
			for (int j = numVariables - 2; j > 0; j--) {
				for (int i = 0; i < numVariables; i++) {
					// avg = (avg * (n-1) + count) / n
					arrArrAvgAcq[j-1][ i ] = (avgCounter - 1) * arrArrAvgAcq[j-1][ i ] + arrFloatAcq[(j-1) + i * (numVariables-2)];
					arrArrAvgAcq[j-1][ i ]/= avgCounter;

				} 
			} 
		} 
		
		public bool IsStorePointCompleted() {
			
			// Exact match, so overshooting acqPerPoint never reads as complete until reset.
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
