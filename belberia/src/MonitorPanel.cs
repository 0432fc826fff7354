using System;
using System.Drawing;
using System.Windows.Forms;
using GraphLib;
using ZedGraph;

namespace belberia
{
    /// <summary>
    /// A panel of a monitor section: a plot (PlotPanel: its layout fields, its legend strip in
    /// container and its plotters) or a dial panel (three rows of channels, div1 to div3). A plot
    /// shows no dials: its div1 reads Commons.BLANK.
    /// </summary>
    public class MonitorPanel : ActivePanel
    {
        // height of a dial panel shown reduced (under its description)
        public static int vDivHeightReduced = 3 * VarControlDiv.panelHeight;

        public VarControlDiv div1, div2, div3;
        // the control that hides the dials of a panel (none: they show)
        public Control hider;

        // plot layout: header text and place, plot height, channels (cols) and plot width (colw)
        protected string header;
        protected int headerX, headerY, plotH, cols, colw;
        protected float currentDividerX;
        protected System.Windows.Forms.Label[] graphLabel;
        // legend strip (container), moving/grid plotter (compatPan), gliding plotter (display)
        protected Panel container;
        protected PlotterDisplayEx compatPan;
        public PlotterDisplayEx display;
        // channels shown, in the order of the answer's values (valoriReader) and of the legend
        // (positionReader)
        protected ValoriReader valoriReader, positionReader;
        // horizontal distance between two samples of the gliding plot
        protected int width = 1;

        /// <summary>
        /// A dial panel of three rows.
        /// </summary>
        public MonitorPanel(string name, int row, int col, int w, int h)
        {
            Name = name;
            div1 = new VarControlDiv();
            div2 = new VarControlDiv();
            div3 = new VarControlDiv();
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.FlowDirection = FlowDirection.TopDown;
            flow.Dock = DockStyle.Fill;
            flow.Controls.AddRange(new Control[] { div1, div2, div3 });
            Controls.Add(flow);
            Populate(this, row, col, w, h, new int[4], false, false);
        }

        /// <summary>
        /// A plot of nLegends channels, w by h with plots lw wide; the plotters come with the
        /// plot's DisplayDataCreate.
        /// </summary>
        public MonitorPanel(int w, int h, int lw, int nLegends, int row, int col)
        {
            cols = Math.Max(1, nLegends);
            colw = lw > 0 ? lw : w;
            plotH = h;
            div1 = new VarControlDiv();
            div2 = new VarControlDiv();
            div3 = new VarControlDiv();
            div1.Text = Commons.BLANK;
            container = new FlowLayoutPanel();
            container.Dock = DockStyle.Top;
            container.Height = 24;
            Controls.Add(container);
            Populate(this, row, col, w, h, new int[4], false, false);
        }

        /// <summary>
        /// Colours by name or "a,r,g,b", separated by ';' ("Red;Blue;0,255,0,0").
        /// </summary>
        protected Color[] UserColorParse(string str)
        {
            if (string.IsNullOrEmpty(str))
                return new Color[0];
            string[] arr = str.Split(';');
            Color[] colors = new Color[arr.Length];
            for (int i = 0; i < arr.Length; i++)
                colors[i] = ParseColor(arr[i]);
            return colors;
        }

        /// <summary>
        /// Redraws the plotters shown.
        /// </summary>
        protected void Page()
        {
            if (display != null) display.Invalidate();
            if (compatPan != null) compatPan.Invalidate();
        }
    }

    /// <summary>
    /// The display modes of a plot (PlotSettings' flags, in their order).
    /// </summary>
    public static class PlotLModes
    {
        public const string GridInDx = "GridInDx";
        public const string GridSx = "GridSx";
        public const string GridGl = "GridGl";
        public const string FloatGl = "FloatGl";
        public const string MovingI = "MovingI";
        public const string MovingE = "MovingE";
    }

    /// <summary>
    /// Plot settings of the configuration window: the average delay of the monitor read (ms),
    /// taken off the time axis, and the step of the gliding X axis.
    /// </summary>
    public static class ConfigForm
    {
        public static int FcapCurrDelayAvg = 0;
        public static float axisScale = 1.0f;
    }

    public static class ListboxColor
    {
        public static Color GrigioHtml = ColorTranslator.FromHtml("#808080");

        /// <summary>
        /// A legend's text colour: readable on its back colour (black on light, white on dark).
        /// </summary>
        public static Color ColorarListItem(Color current, System.Windows.Forms.Label label)
        {
            Color b = label.BackColor;
            if (b == Color.Transparent)
                return current;
            return b.GetBrightness() > 0.5f ? Color.Black : Color.White;
        }
    }

    /// <summary>
    /// The channels a plot shows, by their index in the answer.
    /// </summary>
    public class ValoriReader
    {
        public int[] displayChannels;

        public ValoriReader(int n)
        {
            displayChannels = new int[n];
            for (int i = 0; i < n; i++)
                displayChannels[i] = i;
        }
    }

    /// <summary>
    /// The pane of a plotter: one curve (PlotDataSrc) a channel, written through plotLine.
    /// </summary>
    public class PlotPanelGraphPane : GraphPane
    {
        private static Color[] palette = { Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown };

        public PlotLine plotLine;

        public PlotPanelGraphPane(int channels, Color[] colors)
            : base(new RectangleF(0, 0, 300, 200), "", "", "")
        {
            Legend.IsVisible = false;
            for (int c = 0; c < channels; c++)
                CurveList.Add(new PlotDataSrc("ch" + c, c < colors.Length ? colors[c] : palette[c % palette.Length]));
            plotLine = new PlotLine(this);
        }

        public bool CurveVisib
        {
            get { return CurveList.Count > 0 && CurveList[0].IsVisible; }
            set { foreach (CurveItem c in CurveList) c.IsVisible = value; }
        }
    }

    /// <summary>
    /// A channel's curve: its points, and whether it takes new ones (refreshing).
    /// </summary>
    public class PlotDataSrc : LineItem
    {
        public bool refreshing = true;

        public PlotDataSrc(string label, Color color)
            : base(label, new PointPairList(), color, SymbolType.None)
        {
        }

        public PointPairList List
        {
            get { return (PointPairList)Points; }
        }

        public void ResetDataSource()
        {
            List.Clear();
        }

        public void BeginRefresh()
        {
            refreshing = true;
        }

        public void StopRefresh()
        {
            refreshing = false;
        }

        /// <summary>
        /// Point i is (x, y); the list grows to hold it.
        /// </summary>
        public void SetPoint(int i, double x, double y)
        {
            if (!refreshing)
                return;
            while (List.Count <= i)
                List.Add(0, 0);
            List[i].X = x;
            List[i].Y = y;
        }
    }

    /// <summary>
    /// Writes samples into the curves of a pane. Buffers hold the samples one after another,
    /// width values each (one a channel).
    /// </summary>
    public class PlotLine
    {
        private PlotPanelGraphPane pane;
        private int glidingCount;

        public PlotLine(PlotPanelGraphPane pane)
        {
            this.pane = pane;
        }

        private PlotDataSrc Curve(int c)
        {
            return (PlotDataSrc)pane.CurveList[c];
        }

        /// <summary>
        /// The Y axis runs from -val to val (0 or less: automatic).
        /// </summary>
        public void Rescale(int val)
        {
            pane.YAxis.Scale.MaxAuto = pane.YAxis.Scale.MinAuto = val <= 0;
            if (val > 0)
            {
                pane.YAxis.Scale.Max = val;
                pane.YAxis.Scale.Min = -val;
            }
        }

        /// <summary>
        /// Moving plot: point i of each channel is the sample i places back (the newest is 0),
        /// at i samples before timeStamp.
        /// </summary>
        public void SetMovingFactor(int i, int elapsedTick, float timeStamp, int[] arr, int width)
        {
            for (int c = 0; c < width && c < pane.CurveList.Count; c++)
                Curve(c).SetPoint(i, timeStamp - i, arr[i * width + c]);
        }

        /// <summary>
        /// Grid plot: point index of each channel is the sample at offset from.
        /// </summary>
        public void SetIndGridValori(int[] arr, int width, int step, int filled, int length, int index, int x, int from, int current)
        {
            for (int c = 0; c < width && c < pane.CurveList.Count && from + c < arr.Length; c++)
                Curve(c).SetPoint(index, x, arr[from + c]);
        }

        /// <summary>
        /// Gliding plot: the values go at X x, a new point each call, the oldest dropped past
        /// span points.
        /// </summary>
        public void SetMovingGridValoriEx(float x, float span, float divider, float[] vals)
        {
            SetMovingGridValoriEx(x, span, divider, 0.0f, vals, false);
        }

        public void SetMovingGridValoriEx(float x, float span, float divider, float leftShift, float[] vals, bool single)
        {
            for (int c = 0; c < vals.Length && c < pane.CurveList.Count; c++)
            {
                PointPairList l = Curve(c).List;
                if (Curve(c).refreshing)
                    l.Add(divider + glidingCount - leftShift, vals[c]);
                while (span > 0 && l.Count > span)
                    l.RemoveAt(0);
                if (single)
                    break;
            }
            glidingCount++;
        }
    }
}
