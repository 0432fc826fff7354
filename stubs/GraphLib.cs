// Stands in for the outside plotting library GraphLib (PlotterDisplayEx, DataSource) that
// PlotPanel and Lab3Generic hold. Only what they use: a plotter control whose panes
// (graphPaneArray) PlotPanel writes its samples into; the drawing is handed on to ZedGraph
// (the plotter is a ZedGraphControl showing its first pane).
using System.Windows.Forms;
using belberia;
using ZedGraph;

namespace GraphLib
{
    public class PlotterDisplayEx : ZedGraphControl
    {
        /// <summary>
        /// The panes the plot writes, by sample slot; slots may share one pane (and its plot line).
        /// </summary>
        public PlotPanelGraphPane[] graphPaneArray = new PlotPanelGraphPane[0];

        /// <summary>
        /// Shows pane (the first of graphPaneArray) in slots slots.
        /// </summary>
        public void SetPanes(PlotPanelGraphPane pane, int slots)
        {
            GraphPane = pane;
            graphPaneArray = new PlotPanelGraphPane[slots];
            for (int i = 0; i < slots; i++)
                graphPaneArray[i] = pane;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // the scales follow the points written since the last paint
            GraphPane.AxisChange(e.Graphics);
            base.OnPaint(e);
        }
    }

    /// <summary>
    /// A source of samples of a plotter (its axis labels are rendered from it).
    /// </summary>
    public class DataSource
    {
    }
}
