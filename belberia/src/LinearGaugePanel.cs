/*
 * Shows one raw integer as a horizontal bar with a value label docked on top, a ruler under the
 * bar, and an optional strip of two radio buttons at the bottom choosing a bar from the left end
 * or from the middle. The constructor reads the range, unit type and ruler divisions from a comma
 * list, then starts with no value. SetAndShow parses the first field of an answer for
 * RefreshValues, which stores it, writes the scaled label and invalidates. OnPaint then draws the
 * bar through Draw and the ruler through DrawRuler, and a radio change repaints through
 * RefreshGaugeType.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using belberia;

namespace belberia
{
	public class LinearGaugePanel : ActivePanelNoFlick
	{
		private Int32Converter i32conv;

		private string Name;

		public string toolTipText;

		private Label valueLabel;

		private Panel monoPanel;

		public RadioButton monoRadio;

		public RadioButton bilaRadio;

		/// <summary>
		/// The raw range is mapped onto the frame width. The constructor keeps rawMax above rawMin,
		/// so the divisions in Draw and Scaled never divide by zero.
		/// </summary>
		private int rawMin;

		private int rawMax;

		private float thrMin;

		private float thrMax;

		private int pxLen;

		/// <summary>
		/// Pixels per raw unit, recomputed on every paint from the current frame width.
		/// </summary>
		private float dotPerRaw;

		/// <summary>
		/// Paddings, of which pad[0] and pad[2] narrow the frame on the left and right.
		/// </summary>
		private int[] pad;

		/// <summary>
		/// Field separator for the settings list and for answers.
		/// </summary>
		private static char[] sep;

		/// <summary>
		/// Latest raw value, kept unclamped so Draw can tell it is out of range; previousVal holds
		/// the one before it.
		/// </summary>
		private int val;

		private int previousVal;

		private int mAoffset;

		/// <summary>
		/// X of the bar's origin: the frame's left edge, or its middle when bilateral.
		/// </summary>
		private float zeroF;

		private float normF;

		private float normDeadBand;

		private float halfDeadBand;

		private int prMin;

		private int prMax;

		/// <summary>
		/// Set once a value is shown; while false, Draw skips the bar and RefreshGaugeType skips
		/// relabelling.
		/// </summary>
		private bool checkRange;

		private int rangen;

		private int localMask;

		private float thrjoy;

		/// <summary>
		/// Default raw maximum when the settings list gives none.
		/// </summary>
		private static float fs;

		private tGaugeMode gaugeMode;

		/// <summary>
		/// Unit that the label and the ruler ends are scaled to; see Scaled.
		/// </summary>
		private tGaugeMode gaugeType;

		private tConverterADType converterType;

		private int vInputMode;

		private int previous_vInputMode;

		private int rulerDivisions;

		private int rulerUnitPerDiv;

		private int rulerUnitPerLabel;

		private int rulerH;

		private int borderH;

		private float convAD;

		/// <summary>
		/// Width of the dead band around the zero, as a percentage of the frame width.
		/// </summary>
		private int percZeroRange;

		private int percNormRange;

		private int percMinRange;

		private float scaledMinRange;

		private Point[] arrRulerTop;

		private Point[] arrRulerBot;

		private Label[] arrRulerLabel;

		private Color outRangeColor;

		private Color deadBandColor;

		private Color zeroColor;

		private Color rangeColor;

		private Color badRangeColor;

		private Color gaugeBarColor;

		private Color gaugeBarBadColor;

		private string[] arrTmp;

		private string strpc;

		private Rectangle frameRct;

		private float h1F;

		private float h2F;

		private float half3F;

		private float h4;

		private float h5;

		private float h6F;

		private PointF locValueBar;

		private static float ma;

		private RectangleF valueRctF;

		private string unitLabel;

		private string unitRuler;

		private RectangleF outMinRctF;

		private RectangleF outMaxRctF;

		private RectangleF outMinNoCheckRctF;

		private RectangleF outMaxNoCheckRctF;

		private bool warningLow_RangeOverlap;

		private bool warningHighRangeOverlap;

		private bool warningSmallRange;

		private bool warningUnderRange;

		private bool warningOverRange;

		private PointF locRangeLow_F;

		private PointF locRangeHighF;

		private RectangleF rangeLow_RctF;

		private RectangleF rangeHighRctF;

		private RectangleF zeroRctF;

		private RectangleF deadBandLeft_RctF;

		private RectangleF deadBandRightRctF;

		private int shWorkmode;

		private int shJoytype;

		private int shTinput;

		private int shTindex;

		private int shAmpcell;

		private int shRangen;

		private int shLogicalAmpcell;

		private int shChannel;

		private int shSpump;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LinearGaugePanel([MarshalAs(UnmanagedType.U1)] bool bck, string pName, int w, int h, int midW, int midW2, int midW3, string orientation, string strLegenda, string[] arrUnit, ContentAlignment calgn, ContentAlignment calgn2, string intSet, string[] strSet, string[] arrLeg, string fname, float fsize, FontStyle fstyle, string fColor, int[] arrPad, string strChoiceAlign, string strTT)
			: base(false)
		{
			// intSet: "raw min,raw max,gauge type (tGaugeMode),converter (tConverterADType),ruler
			// divisions"; the raw range is 0..1000 of internal units when not given
			i32conv = new Int32Converter();
			// Name hides the control's Name, so both are set: GetName reads the field.
			Name = pName;
			base.Name = pName;
			toolTipText = strTT;
			pad = arrPad ?? new int[4];
			rawMin = 0;
			rawMax = (int)fs;
			gaugeType = tGaugeMode.InternalUnit;
			converterType = tConverterADType.Unknown;
			rulerDivisions = 10;
			arrTmp = string.IsNullOrEmpty(intSet) ? new string[0] : intSet.Split(sep);
			// Fields are parsed as invariant integers. A field that is not an integer makes the
			// constructor throw, and enum values are cast without any check.
			if (arrTmp.Length > 0) rawMin = (int)i32conv.ConvertFromInvariantString(arrTmp[0].Trim());
			if (arrTmp.Length > 1) rawMax = (int)i32conv.ConvertFromInvariantString(arrTmp[1].Trim());
			if (arrTmp.Length > 2) gaugeType = (tGaugeMode)(int)i32conv.ConvertFromInvariantString(arrTmp[2].Trim());
			if (arrTmp.Length > 3) converterType = (tConverterADType)(int)i32conv.ConvertFromInvariantString(arrTmp[3].Trim());
			// At least one division is kept, since DrawRuler divides the frame width by this
			// count.
			if (arrTmp.Length > 4) rulerDivisions = Math.Max(1, (int)i32conv.ConvertFromInvariantString(arrTmp[4].Trim()));
			// An empty or inverted range such as "100,100" becomes 100..101.
			if (rawMax <= rawMin) rawMax = rawMin + 1;
			gaugeMode = gaugeType;
			unitRuler = arrUnit != null && arrUnit.Length > 0 ? arrUnit[0] : "";
			if (strSet != null && strSet.Length > 0) SetColors(strSet); else SetColorsDefault();

			// A positive size builds a font from fname, or from the control's family when fname is
			// empty; otherwise the control's own font is kept.
			Font font = fsize > 0 ? new Font(string.IsNullOrEmpty(fname) ? Font.FontFamily.Name : fname, fsize, fstyle) : Font;
			valueLabel = new Label();
			valueLabel.Font = font;
			valueLabel.TextAlign = calgn2;
			valueLabel.Dock = DockStyle.Top;
			// The label is the font height plus 4, and at least 16 px.
			valueLabel.Height = Math.Max(16, (int)font.GetHeight() + 4);
			Controls.Add(valueLabel);
			// single-ended or bilateral (zero in the middle) bar, when the two legends are given
			monoPanel = new Panel();
			monoPanel.Dock = DockStyle.Bottom;
			monoPanel.Height = 0;
			monoRadio = new RadioButton();
			bilaRadio = new RadioButton();
			monoRadio.Checked = true;
			// Without both legends the strip has height 0 and no buttons, so monoRadio stays
			// checked and the bar is always single-ended.
			if (arrLeg != null && arrLeg.Length > 1)
			{
				monoRadio.Text = arrLeg[0];
				bilaRadio.Text = arrLeg[1];
				monoRadio.AutoSize = bilaRadio.AutoSize = true;
				// bilaRadio starts at midW, or at half the width when midW is not positive.
				bilaRadio.Left = midW > 0 ? midW : w / 2;
				monoPanel.Height = 22;
				monoPanel.Controls.Add(monoRadio);
				monoPanel.Controls.Add(bilaRadio);
			}
			// The handler is attached after Checked is set, so the initial check does not raise
			// it.
			monoRadio.CheckedChanged += new EventHandler(checkMono_CheckedChanged);
			Controls.Add(monoPanel);
			unitLabel = strLegenda;
			rulerH = 14;
			borderH = 4;
			Size = new Size(w, h);
			color(fColor, null);
			SetUnknown();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetName()
		{
			return Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetToolTip()
		{
			return toolTipText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetIsMonoValue()
		{
			return monoRadio.Checked ? 1 : 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			// Draw must run first, because DrawRuler places its ticks from the frameRct that Draw
			// has just computed.
			Draw(e.Graphics);
			DrawRuler(e.Graphics, gaugeType);
		}

		/// <summary>
		/// The frame, the zero with its dead band, and the bar from the zero (the left end, or the
		/// middle when bilateral) to the value; a value out of the raw range is drawn in its
		/// colour at the end it passed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Draw(Graphics g)
		{
			int top = valueLabel.Bottom + borderH;
			int bottom = monoPanel.Top - rulerH - borderH;
			// The frame sits between the label and the ruler strip, inset by the paddings, and is
			// at least 4 px each way. With Width 220, pad[0] 5 and pad[2] 5, it starts at x 7 and
			// is 205 px wide.
			frameRct = new Rectangle(pad[0] + 2, top, Math.Max(4, Width - pad[0] - pad[2] - 5), Math.Max(4, bottom - top));
			pxLen = frameRct.Width;
			// For example, 200 px over a raw range of 0..1000 gives 0.2 px per raw unit.
			dotPerRaw = (float)pxLen / (rawMax - rawMin);
			bool mono = monoRadio.Checked;
			zeroF = frameRct.Left + (mono ? 0 : pxLen / 2f);
			// pxLen times percZeroRange is taken in integers, then halved as a percentage. At 200
			// px and 2, that is 2 px each side, a band 2% of the width, and never under 1 px.
			halfDeadBand = Math.Max(1f, pxLen * percZeroRange / 200f);
			zeroRctF = new RectangleF(zeroF - halfDeadBand, frameRct.Top, 2 * halfDeadBand, frameRct.Height);
			using (SolidBrush b = new SolidBrush(rangeColor))
				g.FillRectangle(b, frameRct);
			using (SolidBrush b = new SolidBrush(deadBandColor))
				g.FillRectangle(b, zeroRctF);
			if (checkRange)
			{
				// Clamped so the bar stops at the frame ends.
				int v = Math.Max(rawMin, Math.Min(rawMax, val));
				// In mono, 200 px from x 10 with val 500 of 0..1000 gives x 110, a bar from 10 to
				// 110. When bilateral, the raw midpoint 500 maps to the zero at 110, so 750 gives
				// 160 and 250 gives 60.
				float x = mono ? frameRct.Left + (v - rawMin) * dotPerRaw : zeroF + (v - (rawMin + rawMax) / 2f) * dotPerRaw;
				// The bar starts at whichever of the zero and x lies further left, so values below
				// the midpoint grow leftward. It is half the frame's height, centred.
				valueRctF = new RectangleF(Math.Min(zeroF, x), frameRct.Top + frameRct.Height / 4f, Math.Abs(x - zeroF), frameRct.Height / 2f);
				// Tested on the unclamped value, so a bar clamped at an end is still coloured as
				// out of range.
				bool bad = val < rawMin || val > rawMax;
				using (SolidBrush b = new SolidBrush(bad ? gaugeBarBadColor : gaugeBarColor))
					g.FillRectangle(b, valueRctF);
				if (bad)
				{
					outMinRctF = new RectangleF(frameRct.Left, frameRct.Top, 4, frameRct.Height);
					outMaxRctF = new RectangleF(frameRct.Right - 4, frameRct.Top, 4, frameRct.Height);
					using (SolidBrush b = new SolidBrush(outRangeColor))
						g.FillRectangle(b, val < rawMin ? outMinRctF : outMaxRctF);
				}
			}
			// The outline is drawn last, over the fills.
			using (Pen p = new Pen(ForeColor))
				g.DrawRectangle(p, frameRct);
		}

		/// <summary>
		/// The ruler under the frame: rulerDivisions steps, the ends labelled in the gauge's unit.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawRuler(Graphics g, tGaugeMode gt)
		{
			int y = frameRct.Bottom + 2;
			arrRulerTop = new Point[rulerDivisions + 1];
			arrRulerBot = new Point[rulerDivisions + 1];
			using (Pen p = new Pen(ForeColor))
			using (Brush b = new SolidBrush(ForeColor))
			{
				for (int i = 0; i <= rulerDivisions; i++)
				{
					// Integer arithmetic rounds each tick down, and the last tick lands exactly on
					// the frame's right edge. With 10 divisions over 205 px, tick 3 is at Left +
					// 61.
					int x = frameRct.Left + i * frameRct.Width / rulerDivisions;
					arrRulerTop[i] = new Point(x, y);
					// Every fifth tick, counting from 0, is 6 px long and the others are 3 px.
					arrRulerBot[i] = new Point(x, y + (i % 5 == 0 ? 6 : 3));
					g.DrawLine(p, arrRulerTop[i], arrRulerBot[i]);
				}
				g.DrawString(Scaled(rawMin).ToString("0.##") + " " + unitRuler, Font, b, frameRct.Left, y + 4);
				string end = Scaled(rawMax).ToString("0.##") + " " + unitRuler;
				// The right end label is right-aligned by measuring its width.
				g.DrawString(end, Font, b, frameRct.Right - g.MeasureString(end, Font).Width, y + 4);
			}
		}

		/// <summary>
		/// A raw value in the gauge's unit: internal units as they are, 0-5 V, 0-10 V or 4-20 mA
		/// over the raw range.
		/// </summary>
		private float Scaled(int raw)
		{
			// Fraction of the raw range: 500 of 0..1000 is 0.5, which gives 2.5 V, 5 V or 12 mA
			// below. Values outside the range give a fraction below 0 or above 1.
			float f = (float)(raw - rawMin) / (rawMax - rawMin);
			switch (gaugeType)
			{
				case tGaugeMode.Volt_0_5: return 5f * f;
				case tGaugeMode.Volt_0_10: return 10f * f;
				case tGaugeMode.mA_4_20: return 4f + 16f * f;
				// Internal units return the raw value itself, with no offset by rawMin.
				default: return raw;
			}
		}

		/// <summary>
		/// The first value of the answer ("512" or "512,..."): its number and its bar.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAndShow(string str)
		{
			int v;
			// str must not be null. Only the text before the first comma is used, so "512,7" shows
			// 512.
			strpc = str.Split(sep)[0].Trim();
			// The integer style allows surrounding spaces and a sign; empty or non-numeric text
			// clears the gauge instead.
			if (!int.TryParse(strpc, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v))
			{
				SetUnknown();
				return;
			}
			RefreshValues(new int[] { v });
		}

		/// <summary>
		/// No value: dashes and no bar.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetUnknown()
		{
			checkRange = false;
			valueLabel.Text = unitLabel + " ---";
			Invalidate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshGaugeType(tGaugeMode gt)
		{
			gaugeType = gt;
			// Relabels only when a value is known, so the label follows the new unit.
			if (checkRange)
				RefreshValues(new int[] { val });
			Invalidate();
		}

		/// <summary>
		/// The value (arrVal[0], raw) shown and drawn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshValues(int[] arrVal)
		{
			previousVal = val;
			// arrVal needs at least one element; any beyond the first are ignored.
			val = arrVal[0];
			checkRange = true;
			strValue = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
			// The label shows the scaled value with up to two decimals, while the bar itself uses
			// the raw value.
			valueLabel.Text = unitLabel + " " + Scaled(val).ToString("0.##") + " " + unitRuler;
			Invalidate();
		}

		/// <summary>
		/// Colours of the range, dead band, bar, bar out of range and the out-of-range marks, in
		/// this order (missing ones keep their default).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetColors(string[] arrStr)
		{
			// Defaults are set first, so missing or empty entries keep them; entries past the
			// fifth are ignored.
			SetColorsDefault();
			// Colors are values, so they are edited in this array and written back afterwards.
			Color[] arr = { rangeColor, deadBandColor, gaugeBarColor, gaugeBarBadColor, outRangeColor };
			for (int i = 0; i < arrStr.Length && i < arr.Length; i++)
				if (!string.IsNullOrEmpty(arrStr[i]))
					arr[i] = ParseColor(arrStr[i]);
			rangeColor = arr[0];
			deadBandColor = arr[1];
			gaugeBarColor = arr[2];
			gaugeBarBadColor = arr[3];
			outRangeColor = arr[4];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetColorsDefault()
		{
			rangeColor = Color.WhiteSmoke;
			deadBandColor = Color.LightGray;
			zeroColor = Color.Gray;
			gaugeBarColor = Color.SeaGreen;
			gaugeBarBadColor = Color.IndianRed;
			outRangeColor = Color.Red;
			badRangeColor = Color.Orange;
			// A dead band of 2% of the frame width; see Draw.
			percZeroRange = 2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Color ParseColor(string str)
		{
			return ActivePanel.ParseColor(str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void checkMono_CheckedChanged(object sender, EventArgs e)
		{
			// Passes the same gauge type, so the call repaints with the zero moved and refreshes
			// the label.
			RefreshGaugeType(gaugeType);
		}

		/// <summary>
		/// The index of the lowest bit set in val (-1 when none).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int FirstNonZeroIndexLittleEndian(int val)
		{
			// 12 (binary 1100) gives 2; int.MinValue, with only the sign bit set, gives 31.
			for (int i = 0; i < 32; i++)
				if ((val & (1 << i)) != 0)
					return i;
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static LinearGaugePanel()
		{
			sep = new char[1];
			sep[0] = ',';
			// Default raw maximum read by the constructor.
			fs = 1000f;
			ma = 2f;
		}
	}
}
