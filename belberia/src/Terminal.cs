namespace belberia
{
	using System;
	using System.Text;
	using System.Text.RegularExpressions;

	/// <summary>
	/// The terminal's .txt operations on the board, run by Form1's send-or-check worker. A .txt
	/// line assigns a table cell, "table[row].field=value" ("//" starts a comment). Send writes
	/// each line and the board acknowledges it; Verify asks each cell back (its name followed by
	/// the board's read termination) and compares the value; ReadTables asks for the board's
	/// tables, whose lines end with "wend". Progress goes out through TArrowData.
	/// </summary>
	public class Terminal
	{
		private const string tablesCommand = "tables";
		private const string tablesTerminator = "wend";
		private static Regex assignment = new Regex(@"^(\w+)\[(\d+)\]\.(\w+)\s*=\s*(.*)$");

		private CommonSerial cs;
		private LineParser lp;
		private volatile bool cancelPending;

		/// <summary>
		/// Progress and messages of the running operation, raised on the worker's thread.
		/// </summary>
		public event TArrowEventHandler TArrowData;

		public Terminal(CommonSerial commonSerial, LineParser lineParser)
		{
			cs = commonSerial;
			lp = lineParser;
		}

		/// <summary>
		/// The command that asks the board for its tables.
		/// </summary>
		public string GetTablesCommand()
		{
			return tablesCommand;
		}

		/// <summary>
		/// Cancel from Form1: the running operation stops before its next line.
		/// </summary>
		public void FromForm1ToTerminal_DataReceived(object sender, EventArgs e)
		{
			cancelPending = true;
		}

		/// <summary>
		/// Runs operation with args (commandStr: the .txt text, or the tables command; timeout:
		/// ms for each answer). The serial mode is Generic meanwhile, so that no answer goes to the
		/// terminal display.
		/// </summary>
		public TArrowEventArgs Run(tArrowOperation operation, BkgwArgs args, string readParTermination)
		{
			TArrowEventArgs res = new TArrowEventArgs(operation);
			cancelPending = false;
			tSerialMode mode = cs.GetMode();
			cs.SetMode(tSerialMode.Generic);
			try
			{
				if (operation == tArrowOperation.ReadTables)
					ReadTables(res, args);
				else
					SendOrVerify(res, args, readParTermination);
			}
			finally
			{
				cs.SetMode(mode);
			}
			return res;
		}

		private void SendOrVerify(TArrowEventArgs res, BkgwArgs args, string readParTermination)
		{
			string[] lines = lp.RetrieveLinesArray(args.commandStr);
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length == 0 || line.StartsWith("//"))
					continue;
				if (cancelPending)
				{
					Abort(res, string.Format(Woerter.VerifyMessage_AbortedSend, i + 1));
					return;
				}
				Match m = assignment.Match(line);
				if (!m.Success)
				{
					res.errors++;
					res.message = Woerter.VerifyMessage_TableSyntaxError + ": " + Woerter.VerifyMessage_Line + (i + 1);
				}
				else
				{
					string name = m.Groups[1].Value + "[" + m.Groups[2].Value + "]." + m.Groups[3].Value;
					string expected = m.Groups[4].Value.Trim();
					string ans = cs.WriteAndGetLineTimer(res.operation == tArrowOperation.Send ? name + "=" + expected : name + readParTermination,
						tStatusReceive.WaitLineCrNlSkipBlank, args.timeout);
					if (ans == null)
					{
						Abort(res, string.Format(Woerter.VerifyMessage_AbortedSend, i + 1));
						return;
					}
					res.count++;
					string read = ans.IndexOf('=') >= 0 ? ans.Substring(ans.IndexOf('=') + 1).Trim() : ans.Trim();
					if (res.operation == tArrowOperation.Send && ans.Trim() == Ctx.s_SYNTAXERROR)
					{
						res.errors++;
						res.message = Woerter.VerifyMessage_TableSyntaxError + ": " + Woerter.VerifyMessage_Line + (i + 1);
					}
					else if (res.operation == tArrowOperation.Verify && read != expected)
					{
						res.errors++;
						res.message = string.Format(Woerter.VerifyMessage_FoundErrorOn, m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, read, expected);
					}
					else if (res.errors == 0)
					{
						res.message = line;
					}
				}
				res.progress = 100 * (i + 1) / lines.Length;
				Report(res);
			}
		}

		private void ReadTables(TArrowEventArgs res, BkgwArgs args)
		{
			StringBuilder sb = new StringBuilder();
			string ans = cs.WriteAndGetLineTimer(args.commandStr, tStatusReceive.WaitLineCrNlSkipBlank, args.timeout);
			while (ans != null && ans != tablesTerminator && !cancelPending)
			{
				sb.AppendLine(ans);
				res.count++;
				ans = cs.ReadLineTimerDue(args.timeout);
			}
			if (ans == tablesTerminator)
			{
				res.text = sb.ToString();
				res.message = Woerter.VerifyMessage_Retrieved;
			}
			else
			{
				Abort(res, cancelPending ? Woerter.VerifyMessage_Aborted : Woerter.VerifyMessage_TableTerminatorNotFound);
			}
		}

		/// <summary>
		/// Each Aborted operation is its operation plus 4 (see tArrowOperation).
		/// </summary>
		private void Abort(TArrowEventArgs res, string message)
		{
			res.operation = res.operation + 4;
			res.message = message;
			Report(res);
		}

		private void Report(TArrowEventArgs res)
		{
			TArrowEventHandler handler = TArrowData;
			if (handler != null)
				handler(this, res);
		}
	}
}
