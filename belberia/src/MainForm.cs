using System;
using System.Collections.Generic;
using System.Globalization;

namespace belberia
{
	/// <summary>
	/// What the weight and deflection computations read of their device description: the
	/// acquisition command ("&lt;command&gt;:&lt;tag&gt;=&lt;value&gt;;...", tags acqSamples,
	/// acqPoints, delay) and the acquisition init ("&lt;tag&gt;=&lt;value&gt;;...", tags help,
	/// boom, statusValues, labels, commands, headers, show, input, numFieldsCmd, svdThreshold,
	/// decimalSeparator); lists are comma-separated. GetAcqPoints and GetAcqSamples read the tags
	/// of the command last given to GetCommandForAcquire, GetPMPCommand those of the init last read.
	/// </summary>
	public static class MainForm
	{
		/// <summary>
		/// The readings the weight computation shows: two coils of four.
		/// </summary>
		public const int PMPMONITOR_NUM = 8;

		/// <summary>
		/// The values the weight computation gives: Xpos and Xneg.
		/// </summary>
		public const int PMPCOMPUTED_NUM = 2;

		public static char[] subscript = "₀₁₂₃₄₅₆₇₈₉".ToCharArray();

		private static Dictionary<string, string> cmdTags = new Dictionary<string, string>();
		private static Dictionary<string, string> initTags = new Dictionary<string, string>();

		private static Dictionary<string, string> Tags(string str)
		{
			Dictionary<string, string> tags = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string entry in (str ?? "").Split(';')) {
				int i = entry.IndexOf('=');
				if (i > 0)
					tags[entry.Substring(0, i).Trim()] = entry.Substring(i + 1).Trim();
			}
			return tags;
		}

		private static string Init(string init, string tag)
		{
			initTags = Tags(init);
			string val;
			return initTags.TryGetValue(tag, out val) ? val : null;
		}

		private static string[] List(string str)
		{
			if (str == null)
				return new string[0];
			string[] arr = str.Split(',');
			for (int i = 0; i < arr.Length; i++)
				arr[i] = arr[i].Trim();
			return arr;
		}

		private static int Number(string tag, out bool found)
		{
			string val;
			int n = 0;
			found = cmdTags.TryGetValue(tag, out val) && int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out n);
			return n;
		}

		/// <summary>
		/// The help text of the computation; boom gets the reading columns of the unknowns.
		/// </summary>
		public static string GetStrForNeonConfig(int[] boom, string init)
		{
			string[] cols = List(Init(init, "boom"));
			for (int i = 0; i < boom.Length && i < cols.Length; i++)
				boom[i] = int.Parse(cols[i], CultureInfo.InvariantCulture);
			return GetStrForNeonConfig(init);
		}

		public static string GetStrForNeonConfig(string init)
		{
			return Init(init, "help") ?? "";
		}

		/// <summary>
		/// The headers of the acquisition's fields, which are shown (all when not told) and their
		/// input values; numFieldsCmd is the number of command fields before the values (2 when
		/// not told).
		/// </summary>
		public static void GetDataHeaders(string init, out int numFieldsCmd, out string[] arrHeader, out bool[] arrHeaderShow, out string[] arrHeaderInput)
		{
			string num = Init(init, "numFieldsCmd");
			numFieldsCmd = num == null ? 2 : int.Parse(num, CultureInfo.InvariantCulture);
			arrHeader = List(Init(init, "headers"));
			string[] show = List(Init(init, "show"));
			string[] input = List(Init(init, "input"));
			arrHeaderShow = new bool[arrHeader.Length];
			arrHeaderInput = new string[arrHeader.Length];
			for (int i = 0; i < arrHeader.Length; i++) {
				arrHeaderShow[i] = i >= show.Length || show[i] != "0";
				arrHeaderInput[i] = i < input.Length ? input[i] : "";
			}
		}

		/// <summary>
		/// The singular values up to this part of the largest count as zero in the solve (0 when
		/// not told).
		/// </summary>
		public static float GetBXXSvdThreshold(string init)
		{
			string val = Init(init, "svdThreshold");
			return val == null ? 0f : float.Parse(val, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The decimal separator of the shown values (the current culture's when not told).
		/// </summary>
		public static string GetBXXSvdThresholdDecimalSeparator(string init)
		{
			return Init(init, "decimalSeparator") ?? CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		}

		/// <summary>
		/// The command sent to the board for each acquisition line, and the delay (ms) between two.
		/// </summary>
		public static string GetCommandForAcquire(string cmd, out int cycleDelay)
		{
			bool found;
			int i = cmd.IndexOf(':');
			cmdTags = Tags(i < 0 ? "" : cmd.Substring(i + 1));
			cycleDelay = Number("delay", out found);
			return i < 0 ? cmd : cmd.Substring(0, i);
		}

		/// <summary>
		/// The points of an acquisition.
		/// </summary>
		public static int GetAcqPoints(out bool found)
		{
			return Number("acqPoints", out found);
		}

		/// <summary>
		/// The lines averaged into a point.
		/// </summary>
		public static int GetAcqSamples(out bool found)
		{
			return Number("acqSamples", out found);
		}

		/// <summary>
		/// The number of status values of the readings (3 when not told).
		/// </summary>
		public static int GetStatusValues(string init)
		{
			string val = Init(init, "statusValues");
			return val == null ? 3 : int.Parse(val, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The labels of the readings, in order; those not told stay as they are.
		/// </summary>
		public static void GetDataForLabel(string init, ref string[] monitorLabel)
		{
			string[] labels = List(Init(init, "labels"));
			for (int i = 0; i < monitorLabel.Length && i < labels.Length; i++)
				monitorLabel[i] = labels[i];
		}

		/// <summary>
		/// The label of the first reading, the one shown to customers.
		/// </summary>
		public static void GetDataForLabel1(string init, ref string label)
		{
			string[] labels = List(Init(init, "labels"));
			if (labels.Length > 0)
				label = labels[0];
		}

		/// <summary>
		/// The board command of reading i (null when the init names none).
		/// </summary>
		public static string GetPMPCommand(int i)
		{
			string val;
			string[] commands = List(initTags.TryGetValue("commands", out val) ? val : null);
			return i < commands.Length ? commands[i] : null;
		}

		/// <summary>
		/// What stands between the parts of a printed equation.
		/// </summary>
		public static string GetTextSeparator()
		{
			return " ";
		}
	}
}
