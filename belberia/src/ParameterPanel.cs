using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace belberia
{
	/// <summary>
	/// One editable parameter of a configuration page: its name (parName), the control that edits
	/// its value (parValue, chosen by the parameter type) and the narrow panel beside it (cont).
	/// strValue is the value as the device takes it: the choice's value for the choice types, the
	/// number times scaling for the numeric ones, the text for Standard. Every change of value runs
	/// the rules the parameter is a cause of.
	/// </summary>
	public class ParameterPanel : ActivePanel
	{
		public Label parName;
		public Control parValue;
		public tagCancellinoPanel cont;

		public string memo;
		public string unit;
		public tBPEhParameterPanelType parType;
		public Choice[] arrChoice;
		public string minMaxStep;
		public string defaultValueOrIndex;
		public int scaling;
		public int decimalPlaces;
		public bool hexadecimal;
		public bool readOnly;
		public int midWidth;
		private bool dbBackColor;

		/// <summary>
		/// The rules this parameter is a cause of, one list per kind.
		/// </summary>
		public ArrayList crossInhibit = new ArrayList();
		public ArrayList crossVisible = new ArrayList();
		public ArrayList crossEnable = new ArrayList();
		public ArrayList crossSetValue = new ArrayList();
		public ArrayList crossImage = new ArrayList();
		public ArrayList crossDescription = new ArrayList();
		public ArrayList crossDraw = new ArrayList();
		public ArrayList crossAction = new ArrayList();
		public ArrayList crossDataBase = new ArrayList();
		public ArrayList crossUploadData = new ArrayList();
		public CrossLock crossLock;

		/// <summary>
		/// The value as a number (Value holds a double).
		/// </summary>
		public ParameterCell Cell = new ParameterCell();

		public event EventHandler ParameterValueChanged;

		private bool updating;
		/// <summary>
		/// Set while a value read from the device or a file is taken: the inhibit rules judge only the user's changes.
		/// </summary>
		private bool fromProgram;

		public ParameterPanel(bool bck, string nm, string mm, tBPEhParameterPanelType type, Choice[] choices, string mms, string defValOrIndex, int scal, int decPlaces, bool hex, bool ro, string unitOfMeasure, int row, int col, int w, int h, int midW)
		{
			this.dbBackColor = bck;
			this.Name = nm;
			this.memo = mm;
			this.parType = type;
			this.arrChoice = choices ?? new Choice[0];
			this.minMaxStep = mms;
			this.defaultValueOrIndex = defValOrIndex;
			this.scaling = scal == 0 ? 1 : scal;
			this.decimalPlaces = decPlaces;
			this.hexadecimal = hex;
			this.readOnly = ro;
			this.unit = unitOfMeasure;
			this.midWidth = midW;
			this.rowPos = row;
			this.colPos = col;
			this.Size = new Size(w, h);
			if (bck) this.BackColor = Color.LightYellow;

			this.parName = new Label();
			this.parName.Name = nm;
			this.parName.Text = nm;
			this.parName.AutoSize = false;
			this.parName.TextAlign = ContentAlignment.MiddleLeft;
			this.parName.Dock = DockStyle.Left;
			this.parName.Width = midW > 0 ? midW : w / 2;
			this.cont = new tagCancellinoPanel();
			this.cont.Width = 10;
			this.cont.Dock = DockStyle.Right;

			BuildValueControl();
			this.Controls.Add(this.parValue);
			this.Controls.Add(this.cont);
			this.Controls.Add(this.parName);
			SetDefault();
		}

		/// <summary>
		/// A new panel like this one (same settings and value), with no rules attached.
		/// </summary>
		public ParameterPanel CopyPanel()
		{
			ParameterPanel pp = (this is VirtualParameterPanel)
				? new VirtualParameterPanel(dbBackColor, Name, memo, parType, arrChoice, minMaxStep, defaultValueOrIndex, scaling, decimalPlaces, hexadecimal, readOnly, unit)
				: new ParameterPanel(dbBackColor, Name, memo, parType, arrChoice, minMaxStep, defaultValueOrIndex, scaling, decimalPlaces, hexadecimal, readOnly, unit, rowPos, colPos, Width, Height, midWidth);
			pp.parName.Text = this.parName.Text;
			pp.outgrid = this.outgrid;
			pp.X = this.X;
			pp.Y = this.Y;
			pp.Location = this.Location;
			pp.SetStrValue(this.strValue);
			return pp;
		}

		private void GetMinMaxStep(out decimal min, out decimal max, out decimal step)
		{
			min = 0; max = 100; step = 1;
			if (string.IsNullOrEmpty(minMaxStep)) return;
			string[] arr = minMaxStep.Split(BPEContainer.FieldSeparators);
			if (arr.Length > 0) min = decimal.Parse(arr[0].Trim(), CultureInfo.InvariantCulture);
			if (arr.Length > 1) max = decimal.Parse(arr[1].Trim(), CultureInfo.InvariantCulture);
			if (arr.Length > 2) step = decimal.Parse(arr[2].Trim(), CultureInfo.InvariantCulture);
		}

		private void BuildValueControl()
		{
			decimal min, max, step;
			switch (parType)
			{
				case tBPEhParameterPanelType.NumericUpDown:
				case tBPEhParameterPanelType.UpDownSwitch:
					VelleMex.NumericUpDownPriterio nud = new VelleMex.NumericUpDownPriterio();
					GetMinMaxStep(out min, out max, out step);
					nud.DecimalPlaces = decimalPlaces;
					nud.Hexadecimal = hexadecimal;
					nud.Minimum = min;
					nud.Maximum = max;
					nud.Increment = step;
					nud.InitAcceleration();
					nud.ReadOnly = readOnly;
					nud.ValueChanged += new EventHandler(Value_Changed);
					parValue = nud;
					break;
				case tBPEhParameterPanelType.TrackBar:
					TrackBar tb = new TrackBar();
					GetMinMaxStep(out min, out max, out step);
					tb.Minimum = (int)min;
					tb.Maximum = (int)max;
					tb.SmallChange = (int)step;
					tb.ValueChanged += new EventHandler(Value_Changed);
					parValue = tb;
					break;
				case tBPEhParameterPanelType.Combo:
					ComboBox cb = new ComboBox();
					cb.DropDownStyle = ComboBoxStyle.DropDownList;
					foreach (Choice c in arrChoice)
						if (!c.hide) cb.Items.Add(c.text);
					cb.SelectedIndexChanged += new EventHandler(Value_Changed);
					parValue = cb;
					break;
				case tBPEhParameterPanelType.RadioExclusive:
				case tBPEhParameterPanelType.RadioMulti:
				case tBPEhParameterPanelType.CheckNonExclusive:
					FlowLayoutPanel flp = new FlowLayoutPanel();
					foreach (Choice c in arrChoice)
					{
						ButtonBase bb;
						if (parType == tBPEhParameterPanelType.CheckNonExclusive)
						{
							CheckBox chk = new CheckBox();
							chk.CheckedChanged += new EventHandler(Value_Changed);
							bb = chk;
						}
						else
						{
							RadioButton rb = new RadioButton();
							rb.CheckedChanged += new EventHandler(Value_Changed);
							bb = rb;
						}
						bb.Text = c.text;
						bb.Tag = c;
						bb.AutoSize = true;
						bb.Visible = !c.hide;
						flp.Controls.Add(bb);
					}
					parValue = flp;
					break;
				case tBPEhParameterPanelType.RadioBinary:
					BinaryBox bx = new BinaryBox(dbBackColor);
					bx.radioOn.CheckedChanged += new EventHandler(Value_Changed);
					bx.SetOrientation(false, 0, true, ContentAlignment.MiddleLeft);
					parValue = bx;
					break;
				default:
					TextBox txt = new TextBox();
					txt.ReadOnly = readOnly;
					txt.TextChanged += new EventHandler(Value_Changed);
					parValue = txt;
					break;
			}
			parValue.Dock = DockStyle.Fill;
			parValue.Name = this.Name;
			// texts and numbers are read-only in place, the other controls disabled
			if (readOnly && !(parValue is TextBox) && !(parValue is NumericUpDown)) parValue.Enabled = false;
		}

		/// <summary>
		/// The default: DefaultValorIndex is the index of the choice for the choice types, and the
		/// value otherwise; none given, the first choice, 0, or an empty text.
		/// </summary>
		public void SetDefault()
		{
			if (IsChoiceType() && parType != tBPEhParameterPanelType.CheckNonExclusive)
			{
				int i = defaultValueOrIndex == null ? 0 : int.Parse(defaultValueOrIndex, CultureInfo.InvariantCulture);
				if (i >= 0 && i < arrChoice.Length)
					SetStrValue(arrChoice[i].value.ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				SetStrValue(defaultValueOrIndex ?? (parType == tBPEhParameterPanelType.Standard ? "" : "0"));
			}
		}

		private bool IsChoiceType()
		{
			return parType == tBPEhParameterPanelType.Combo || parType == tBPEhParameterPanelType.RadioExclusive
				|| parType == tBPEhParameterPanelType.RadioMulti || parType == tBPEhParameterPanelType.CheckNonExclusive;
		}

		public string GetStrValue()
		{
			return strValue;
		}

		public string GetMemo()
		{
			return memo;
		}

		/// <summary>
		/// Shows the value given in the device's form, then runs the rules.
		/// </summary>
		public void SetStrValue(string str)
		{
			if (str == null) return;
			updating = true;
			try
			{
				long v;
				bool isNum = long.TryParse(str.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
				switch (parType)
				{
					case tBPEhParameterPanelType.NumericUpDown:
					case tBPEhParameterPanelType.UpDownSwitch:
						NumericUpDown nud = (NumericUpDown)parValue;
						nud.Value = Math.Max(nud.Minimum, Math.Min(nud.Maximum, (decimal)v / scaling));
						break;
					case tBPEhParameterPanelType.TrackBar:
						TrackBar tb = (TrackBar)parValue;
						tb.Value = (int)Math.Max(tb.Minimum, Math.Min(tb.Maximum, v / scaling));
						break;
					case tBPEhParameterPanelType.Combo:
						ComboBox cb = (ComboBox)parValue;
						cb.SelectedIndex = cb.Items.IndexOf(ChoiceText(v));
						break;
					case tBPEhParameterPanelType.RadioExclusive:
					case tBPEhParameterPanelType.RadioMulti:
						foreach (RadioButton rb in parValue.Controls)
							rb.Checked = ((Choice)rb.Tag).value == v;
						break;
					case tBPEhParameterPanelType.CheckNonExclusive:
						foreach (CheckBox chk in parValue.Controls)
							chk.Checked = (((Choice)chk.Tag).value & v) != 0;
						break;
					case tBPEhParameterPanelType.RadioBinary:
						((BinaryBox)parValue).radioOn.Checked = v != 0;
						((BinaryBox)parValue).radioOff.Checked = v == 0;
						break;
					default:
						parValue.Text = str;
						break;
				}
			}
			finally
			{
				updating = false;
			}
			fromProgram = true;
			try
			{
				ReadValue();
			}
			finally
			{
				fromProgram = false;
			}
		}

		private string ChoiceText(long v)
		{
			foreach (Choice c in arrChoice)
				if (c.value == v && !c.hide) return c.text;
			return null;
		}

		private void Value_Changed(object sender, EventArgs e)
		{
			if (updating) return;
			ReadValue();
		}

		/// <summary>
		/// Takes the value from the control into strValue; when it changed, runs the rules and
		/// raises ParameterValueChanged.
		/// </summary>
		private void ReadValue()
		{
			string old = strValue;
			double num = 0;
			switch (parType)
			{
				case tBPEhParameterPanelType.NumericUpDown:
				case tBPEhParameterPanelType.UpDownSwitch:
					num = (double)Math.Round(((NumericUpDown)parValue).Value * scaling);
					strValue = ((long)num).ToString(CultureInfo.InvariantCulture);
					break;
				case tBPEhParameterPanelType.TrackBar:
					num = ((TrackBar)parValue).Value * scaling;
					strValue = ((long)num).ToString(CultureInfo.InvariantCulture);
					break;
				case tBPEhParameterPanelType.Combo:
					string txt = (string)((ComboBox)parValue).SelectedItem;
					strValue = null;
					foreach (Choice c in arrChoice)
						if (!c.hide && c.text == txt) { num = c.value; strValue = c.value.ToString(CultureInfo.InvariantCulture); break; }
					break;
				case tBPEhParameterPanelType.RadioExclusive:
				case tBPEhParameterPanelType.RadioMulti:
					strValue = null;
					foreach (RadioButton rb in parValue.Controls)
						if (rb.Checked) { num = ((Choice)rb.Tag).value; strValue = ((Choice)rb.Tag).value.ToString(CultureInfo.InvariantCulture); }
					break;
				case tBPEhParameterPanelType.CheckNonExclusive:
					long mask = 0;
					foreach (CheckBox chk in parValue.Controls)
						if (chk.Checked) mask |= (long)((Choice)chk.Tag).value;
					num = mask;
					strValue = mask.ToString(CultureInfo.InvariantCulture);
					break;
				case tBPEhParameterPanelType.RadioBinary:
					num = ((BinaryBox)parValue).radioOn.Checked ? 1 : 0;
					strValue = num == 1 ? "1" : "0";
					break;
				default:
					strValue = parValue.Text;
					double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out num);
					break;
			}
			Cell.Value = num;
			if (strValue != old && RunRules(old))
			{
				if (ParameterValueChanged != null) ParameterValueChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The inhibit rules first: a value the user gives that one of them refuses goes back (to the
		/// rule's defaults, else to the value before), its message shows and no other rule runs on it (false).
		/// </summary>
		private bool RunRules(string old)
		{
			foreach (CrossInhibit ci in crossInhibit)
			{
				if (fromProgram) break;
				string refused = strValue;
				if (!ci.CheckFailed(this)) continue;
				if (strValue == refused) SetStrValue(old);
				MessageBox.Show(FindForm(), ci.FailureMessage(), memo ?? Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			foreach (CrossVisible cv in crossVisible) cv.CheckAndSetVisible(this);
			foreach (object ce in crossEnable)
			{
				if (ce is CrossEnable) ((CrossEnable)ce).CheckAndEnableArr(this);
				else ((CrossEnableGroups)ce).CheckAndEnableArr(this);
			}
			foreach (CrossSetValue csv in crossSetValue) csv.CheckAndSetValue(this);
			foreach (CrossImage ci in crossImage) ci.CheckAndSetImage(this);
			foreach (CrossDescription cd in crossDescription) cd.CheckAndSetDescription(this);
			foreach (CrossDraw cdr in crossDraw) cdr.CheckAndRefreshDraw(this);
			foreach (CrossAction ca in crossAction) ca.CheckCrossAction(this);
			foreach (CrossDataBase cdb in crossDataBase) cdb.CheckCrossDataBase(this);
			return true;
		}

		/// <summary>
		/// The value as T (an int or an enum).
		/// </summary>
		public T GetValueAsEnum<T>()
		{
			long v = 0;
			if (strValue != null) long.TryParse(strValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
			if (typeof(T).IsEnum) return (T)Enum.ToObject(typeof(T), v);
			return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Replaces the choices with the values given and their aliases as texts.
		/// </summary>
		public void ForceRange(int[] vals, string[] aliases)
		{
			Choice[] arr = new Choice[vals.Length];
			for (int i = 0; i < vals.Length; i++)
				arr[i] = new Choice(vals[i], true, null, aliases[i], aliases[i], null, ContentAlignment.MiddleLeft, false, null, PictureBoxSizeMode.Normal, FontStyle.Regular);
			this.arrChoice = arr;
			string keep = strValue;
			this.Controls.Remove(parValue);
			BuildValueControl();
			this.Controls.Add(parValue);
			parValue.BringToFront();
			SetStrValue(keep);
		}
	}

	public class ParameterCell
	{
		public object Value;
	}

	/// <summary>
	/// A parameter of the device that the page does not show; it is read, kept and sent with the
	/// others.
	/// </summary>
	public class VirtualParameterPanel : ParameterPanel
	{
		public VirtualParameterPanel(bool bck, string nm, string mm, tBPEhParameterPanelType type, Choice[] choices, string mms, string defValOrIndex, int scal, int decPlaces, bool hex, bool ro, string unitOfMeasure)
			: base(bck, nm, mm, type, choices, mms, defValOrIndex, scal, decPlaces, hex, ro, unitOfMeasure, 0, 0, 0, 0, 0)
		{
			this.Visible = false;
		}
	}
}
