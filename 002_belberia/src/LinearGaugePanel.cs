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
	/// <summary>
	/// Linear gauge for one analog input, with zero, dead-band and range zones, a ruler and a
	/// single-ended or bilateral mode.
	/// </summary>
	public class LinearGaugePanel : ActivePanelNoFlick
	{
		private Int32Converter i32conv;

		/// <summary>
		/// This field hides the inherited Control.Name, so code holding the panel through a Control
		/// reference reads the base property instead.
		/// </summary>
		private string Name;

		public string toolTipText;

		private Label valueLabel;

		private Panel monoPanel;

		public RadioButton monoRadio;

		public RadioButton bilaRadio;

		private int rawMin;

		private int rawMax;

		private float thrMin;

		private float thrMax;

		private int pxLen;

		private float dotPerRaw;

		private int[] pad;

		/// <summary>
		/// Shared by every panel; holds a single comma, set in the static constructor.
		/// </summary>
		private static char[] sep;

		private int val;

		private int previousVal;

		private int mAoffset;

		private float zeroF;

		private float normF;

		private float normDeadBand;

		private float halfDeadBand;

		private int prMin;

		private int prMax;

		private bool checkRange;

		private int rangen;

		private int localMask;

		private float thrjoy;

		/// <summary>
		/// Static, so one value serves all panels; set once in the static constructor.
		/// </summary>
		private static float fs;

		private tGaugeMode gaugeMode;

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

		/// <summary>
		/// Static like fs, so it is shared by all panels and set in the static constructor.
		/// </summary>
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
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetName()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetToolTip()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetIsMonoValue()
		{
			return 0;
		}

		/// <summary>
		/// e.Graphics is valid only during this call, so the Graphics handed to Draw and DrawRuler
		/// must not be kept afterwards.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnPaint(PaintEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Draw(Graphics g)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawRuler(Graphics g, tGaugeMode gt)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAndShow(string str)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetUnknown()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshGaugeType(tGaugeMode gt)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshValues(int[] arrVal)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetColors(string[] arrStr)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetColorsDefault()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Color ParseColor(string str)
		{
			return default(Color);
		}

		/// <summary>
		/// RadioButton raises CheckedChanged both when a button becomes checked and when it is
		/// cleared.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void checkMono_CheckedChanged(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int FirstNonZeroIndexLittleEndian(int val)
		{
			return 0;
		}

		/// <summary>
		/// Runs once, before the first instance is built or any static member is used, so these
		/// values are ready for every constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static LinearGaugePanel()
		{
			sep = new char[1];
			sep[0] = ',';
			fs = 1000f;
			ma = 2f;
		}
	}
}
