using System.Drawing;
using System.Drawing.Drawing2D;

namespace belberia
{
    /// <summary>
    /// The drawing's settings and state beside the constructor's: the colours, pens and dot
    /// sizes of the n2 traces, the projection lines, the values last refreshed, the elli
    /// definition (arrDef) and the timer that redraws the animated modes.
    /// </summary>
    public partial class DrawPanel
    {
        string[] arrSS;
        string[] arrValStr = new string[20];
        string[] arrDef;

        Color[] arrDotColor, arrLineColor;
        Pen[] arrDotPen;
        int[] arrDotPw, arrDotRadius, arrLinePw;
        Color colorDotD = Color.OrangeRed;
        Color grigioPsp = Color.LightGray;

        // the two projection lines: colour, style and width
        Color projUno = Color.DarkCyan, projDue = Color.DarkMagenta;
        DashStyle projStUno = DashStyle.Dash, projStDue = DashStyle.Dot;
        float proj_penWidthUno = 1, proj_penWidthDue = 1;

        // origin at the left (false: the volterra origin moves to the middle) and its Y
        bool origLeft;
        int origY = 100;
        // current of the second channel's odd samples (mA)
        double courrentSampleOddDue;
        // redraw the whole drawing when values come (the meter redraws only its pointer)
        bool redrawOnRefreshValue = true;

        DrawPanel self
        {
            get { return this; }
        }

        private System.Windows.Forms.Timer refreshTimer;

        /// <summary>
        /// Redraws the animated modes (volterra, hysteresis) five times a second once enabled.
        /// </summary>
        System.Windows.Forms.Timer timer
        {
            get
            {
                if (refreshTimer == null)
                {
                    refreshTimer = new System.Windows.Forms.Timer();
                    refreshTimer.Interval = 200;
                    refreshTimer.Tick += delegate { Invalidate(); };
                }
                return refreshTimer;
            }
        }
    }
}
