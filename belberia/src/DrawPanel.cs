/*
 * Paints one of six draw types (linearStandard, volterra, hysteresis, Elli, n2, meter), chosen
 * once from axesList[0], on top of a DescriptionPanel whose description label is docked at the
 * top. The constructor runs the branch for that type and fills the shared state: scale factors,
 * origins, pens, brushes, the arrScaler mapping table and the point buffers arrP/arrP2 with their
 * draw counters polypointN/polypointNdue. RefreshValues takes each new array of integer value
 * strings, divides them by 10000 and maps them to pixels as x = originX + scaleX*(v - xMin) and y
 * = originY - scaleY*(v - yMin), writing the result into P1, P2, arrP or arrP2 or into the meter
 * labels. OnPaint redraws everything from those fields on each paint, first calling DrawPlot for
 * the grid or axes and then drawing curves, projection lines, ellipses or the meter arc. The
 * constructor branch must have run before RefreshValues or OnPaint, because both read pens and
 * arrays that only the matching branch creates.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using DvjControl;
using ParserMathNet;

namespace belberia
    {
    public partial class DrawPanel : DescriptionPanel
        {

        Label drawLabel;
        /// <summary>
        /// Taken from arrDes; the hysteresis and n2 branches parse entry 0 as dot radius, 1 as dot
        /// pen width and (n2 only) 2 as line pen width, passing 3, 1 and 1 as the fallbacks to
        /// COMUtils.IntTryParseDef, so the array needs at least two or three entries.
        /// </summary>
        string[] arrDescription;
        /// <summary>
        /// Picks the branch in the constructor, RefreshValues, OnPaint and DrawPlot; set once from
        /// axesList[0] and not changed afterwards, so one panel always paints the same kind of
        /// drawing.
        /// </summary>
        tDrawType drawType;

        Panel plotPanel;

        /// <summary>
        /// Size of each ellipse in the Elli type, read from arrDef entries 19 and 22, or 0 when
        /// arrDef is empty; OnPaint widens a local copy of elliW by 1 px per ellipse drawn.
        /// </summary>
        int elliW, elliH;
        bool isElli;

        /// <summary>
        /// Pixel side of the hysteresis area from axesList[19]; it drives scalingX, the centred
        /// axes rectangle and the 2*hysteresisWH height of the white frame drawn in OnPaint.
        /// </summary>
        int hysteresisWH;

        /// <summary>
        /// Axis bounds in value units; every scaling divides by (xMax - xMin) or (yMax - yMin), so
        /// equal bounds give an infinite float scale.
        /// </summary>
        int xMin, xMax, yMin, yMax;
        /// <summary>
        /// Of these only yOffsetF is set: in Elli it comes from arrSS[3], seeds yMin as yOffsetF/10
        /// and decides how many ellipses OnPaint stacks.
        /// </summary>
        float xMinF, xMaxF, yMinF, yMaxF, yOffsetF;
        /// <summary>
        /// Grid counts handed to DrawAxes, which draws gridF + 1 lines each way; linearStandard
        /// also uses xGrid (60 with x labels, 144 without) as the pixel height of the y range in
        /// scalingY.
        /// </summary>
        int xGrid, yGrid;

        string[] arrLegende;
        /// <summary>
        /// Margins from arrPad[0..2] in linearStandard, volterra and Elli; the hysteresis and Elli
        /// rectangles and DrawAxesPoly add them to self.Left/self.Top or this.Left/this.Top.
        /// </summary>
        int padLeft, padTop, padRight;

        /// <summary>
        /// sX and sY hold the last screen coordinates computed in RefreshValues before they are
        /// copied into P1 or P2.
        /// </summary>
        float scalingX, scalingY, scalingValF, scalingValFdue, sX, sY;
        /// <summary>
        /// labelOnX/Y choose the grid counts in the constructor; labelFqX &gt; 0 is what lets
        /// volterra draw its labelled axes, and labelFqX is passed on as the x label frequency.
        /// </summary>
        bool labelOnX, labelOnY;
        int labelFqX, labelFqY;

        /// <summary>
        /// Screen origin for the value mapping: linearStandard puts origoY at h + 3, volterra at
        /// origY and Elli at half the image height rounded; origoX is 20 in those three branches,
        /// and volterra can move it right in RefreshValues.
        /// </summary>
        int origoY, origoX;
        /// <summary>
        /// Mapping table read by RefreshValues and OnPaint: [0] px per x unit, [1] px per y unit,
        /// [2] origin x, [3] origin y, [4] xMin, [5] yMin; hysteresis adds [6]..[9] for its
        /// ellipse. Example for linearStandard with x 0..100: [0] = 666/100 = 6.66, so a value of
        /// 2.5 lands at 20 + 6.66*2.5 = 36.65 px.
        /// </summary>
        float[] arrScaler;

        int penWidth;
        Color penColor;

        /// <summary>
        /// Shared pens: linearDefaultPen draws grids and axes, standardLinePen/standardLinePenDue
        /// the channel one and two traces, projectionPen/projectionPen2 the straight projection
        /// lines, saturationPen the dashed isat level and redDotPen the base line; OnPaint and
        /// DrawPlot change some of their widths and dash styles on every paint.
        /// </summary>
        Pen projectionPen, projectionPen2, linearDefaultPen, saturationPen,
            redDotPen, standardLinePen, standardLinePenDue, dotPen, dotPenDue;

        int dotRadius;

        string dotColorUno, dotColorDue,
                    lineColorUno, lineColorDue;

        /// <summary>
        /// Per-channel sizes: hysteresis and n2 read the Uno radius and pen width from
        /// arrDescription, hysteresis fixes linePenwUno at 7, and n2 copies the Uno values into all
        /// slots of its per-series arrays.
        /// </summary>
        int dotRadiusUno,
            dotRadiusDue,
            dotPenwUno,
            dotPenwDue,
            linePenwUno,
            linePenwDue;

        DashStyle dashStyleUno, dashStyleDue;

        /// <summary>
        /// colorLegendeY is only assigned in the Elli and n2 branches, both from arrSS[9] like
        /// colorLegendeX.
        /// </summary>
        Color colorAxes, colorLegendeX, colorLegendeY;
        Color colorCurrentRight, colorCurrentLeft
            , colorProjection, colorDot, colorSaturation;

        Font drawFontLabel, drawFontLegende;
        SolidBrush drawBrushX, drawBrushY;
        int percentX, percentY;


        /// <summary>
        /// Polyline buffers for channel one and two. linearStandard replaces them on each value
        /// with a two-point array {previous last point, new point}, so each paint draws one segment
        /// per channel; volterra, hysteresis, Elli and n2 resize them to fixed lengths, padding
        /// with (0,0).
        /// </summary>
        Point[] arrP;
        Point[] arrP2;
        /// <summary>
        /// Last y value truncated to an integer; the branches start it at -(int)(1000*5/3.6e6 +
        /// 0.5) = -(int)(0.50139) = 0.
        /// </summary>
        int currMin;
        /// <summary>
        /// Draw gates for arrP and arrP2: DrawLines is called only while they are above 0. In
        /// volterra, 13 in polypointN also makes RefreshValues return at once.
        /// </summary>
        int polypointN;
        int polypointNdue;

        /// <summary>
        /// cm1, zm1 and kc1 are evaluated from arrDef in the Elli branch; cm1, cm2 and isat fix the
        /// end heights of the projection and saturation lines that OnPaint draws for volterra and
        /// n2.
        /// </summary>
        float cm1;
        float cm2;
        float kc1;
        float kc2;
        float zm1;
        float zm2;
        float isat;
        /*   cm  is mutual conductance
          kc  is the anode-voltage gain factor or "perveance"
          zm  is the mutual impedance * 1000
          isat - saturation current: as Vg goes beyond 0 volts, current will be
              expected to increase,but actually it doesn't.  It saturates.
              This value is the maximum current of the tube.

       */

        float anglestop;

        PointF[] arrPF;
        PointF[] arrPF2;

        /// <summary>
        /// P1 and P2 hold the newest point of channel one and two; Elli draws a single line from P1
        /// to P2.
        /// </summary>
        Point P1;
        Point P2;
        Point P3;
        Point P4;

        /// <summary>
        /// Set only by Elli, to 20 % of the image width rounded (an image 250 px wide gives 50).
        /// </summary>
        int offsetx;
        int offsety;

        /// <summary>
        /// Margins in value units (5 in hysteresis and Elli); Elli multiplies them by the scales to
        /// get xn, xp, yn and yp.
        /// </summary>
        int padx;
        int pady;

        int zoomLimitX;
        int zoomLimitY;

        int zoom;
        int zoomPenW;

        /// <summary>
        /// Bounds Elli computes around the image centre: x as centre ± padx*scalingX, y as centre ±
        /// pady*scalingY shifted down by elliH.
        /// </summary>
        int xn;
        int xp;
        int yn;
        int yp;

        /// <summary>
        /// elliRctF is the ellipse box (Elli recomputes it per ellipse in OnPaint), hystRctF the
        /// ellipse box inset by half of arrSS[18] on each side, and semiAxexRctF a box around the
        /// centred axes.
        /// </summary>
        RectangleF elliRctF;
        RectangleF hystRctF;
        RectangleF semiAxexRctF;

        float zoomLimitXf;
        float zoomLimitYf;
        float zoomf;
        float zoomPenWf;

        // METER PART

        int rangeLower;
        /// <summary>
        /// Meter scale: the lower labels step from rangeLower towards rangeCenter and the upper
        /// labels from rangeCenter towards rangeUpper.
        /// </summary>
        int rangeCenter;
        int rangeUpper;

        /// <summary>
        /// Meter labels under the arc for the lower end, the unit and the upper end; RefreshValues
        /// sets their text from arrValStr.
        /// </summary>
        Label labelLower, labelUpper, labelMUnit;

        /// <summary>
        /// A quarter of rangeCenter - rangeLower; the lower labels show rangeLower plus 1 to 5 of
        /// these steps.
        /// </summary>
        float step;

        /// <summary>
        /// arrLower and arrUpper collect the five lower and five upper meter labels in placement
        /// order; arrDescr and arrPlusM are created empty here.
        /// </summary>
        Label[] arrLower = new Label[5];
        Label[] arrUpper = new Label[5];
        Label[] arrDescr = new Label[5];
        Label[] arrPlusM = new Label[5];

        Label lower_090, lower_140, lower_180, lower_220, lower_270;
        Label upper_090, upper_140, upper_180, upper_220, upper_270;

        /// <summary>
        /// Chooses which channel linearStandard updates: false uses arrValStr[4], P1, arrP and
        /// polypointN; true uses arrValStr[9], P2, arrP2 and polypointNdue.
        /// </summary>
        bool isChannelDue;



        /// <summary>
        /// Passes the layout and text arguments to the base and then fills only the fields of the
        /// type named in axesList[0]. Most types read axesList as: [1],[2] x bounds, [3] x labels
        /// flag, [4],[5] y bounds, [6] x label frequency, [7] y labels flag, [8] y label frequency,
        /// [15],[16] percents; hysteresis adds [19] and [22], Elli reads [5] as a string array and
        /// meter reads [1..3] as its range. A missing index or an entry of another type throws
        /// during construction.
        /// </summary>
        public DrawPanel(bool bck,string strT,string strDescriptionText, ContentAlignment align
            , int row, int col, int w, int h, Image image, string desName,string ttText, string fname, float fsize, FontStyle fstyle
            , string fColor, string bColor, string pbs, bool og, int x, int y, string[] arrDes, ArrayList axesList, int[] arrPad, int pW, string[] arrSS, string[] arrLeg,
            int midW, int midH, bool isChDue) 
            : base(bck,strDescriptionText, align,row,col,w,h, image,desName,PictureBoxSizeMode.Zoom,ttText,null,strT, fname,  fsize, fstyle, 
                    fColor, bColor, pbs, og, x, y, false, false)
            {

            // the description heads the drawing, which takes the rest of the panel; the drawing
            // settings are kept for painting
            desLabel.Dock = DockStyle.Top;
            // arrSS holds colours and sizes as strings; each branch reads its own indices, so the
            // same slot means different things per type (see the volterra list).
            this.arrSS = arrSS;

            isChannelDue = isChDue;

            arrLegende = arrLeg;

            arrDescription = arrDes;

            // The cast unboxes axesList[0]; an entry of an unrelated type such as a string throws
            // InvalidCastException.
            drawType = (tDrawType)(axesList[0]);

            isElli = false;

            // A type with no case here leaves every drawing field at its default.
            switch (drawType)
                {
                case tDrawType.linearStandard:

                    padLeft     = arrPad[0];
                    padRight    = arrPad[1];
                    padTop      = arrPad[2];

                    penWidth    = pW;

                    // Channel one takes its colour from arrSS[4] and width from pW; channel two
                    // below takes colour arrSS[5] and width arrSS[6], and the dots take arrSS[0].
                    penColor    = COMUtils.HTMLcolorStringToColor(arrSS[4]);

                    colorAxes       = COMUtils.HTMLcolorStringToColor(arrSS[8]);
                    colorLegendeX   = COMUtils.HTMLcolorStringToColor(arrSS[9]);

                    xMin     = Convert.ToInt32(axesList[1]);
                    xMax     = Convert.ToInt32(axesList[2]);
                    labelOnX = (bool)(axesList[3]);
                    // 60 px of y range with x labels, 144 without; the same value feeds scalingY
                    // below.
                    xGrid =  labelOnX ? 60 : 144;

                    yMin     = Convert.ToInt32(axesList[4]);
                    yMax     = Convert.ToInt32(axesList[5]);
                    labelOnY = (bool)(axesList[7]);
                    yGrid = labelOnY ? 48 : 144;

                    labelFqX = Convert.ToInt32(axesList[6]);
                    labelFqY = Convert.ToInt32(axesList[8]);

                    percentX = Convert.ToInt32(axesList[15]);
                    percentY = Convert.ToInt32(axesList[16]);
                    drawBrushX = new SolidBrush(colorLegendeX);
                    drawBrushY = new SolidBrush(colorLegendeY);

                    drawFontLabel = new Font(fname, fsize, fstyle);

                    // The x range always spans 666 px and the y range spans xGrid px. Example: x
                    // 0..100 gives 6.66 px per unit; y 0..10 with labelOnX true gives 60/10 = 6 px
                    // per unit.
                    scalingX = (float)666.0 / (float)(xMax - xMin);
                    scalingY = (float)xGrid / (float)(yMax - yMin);

                    // IMPOSTO IL POINTER ALLA STESSA COORDINATA
                    origoY = h+3;
                    // With this origin a value equal to yMin plots at h + 3, three pixels below
                    // the passed height.
                    origoX = 20;

                    linearDefaultPen = new Pen(colorAxes, 1);
                    redDotPen = new Pen(Color.OrangeRed, 1);
                    // projUno, projDue, their widths and dash styles are read here, so they must
                    // already hold their values when the constructor body runs.
                    projectionPen = new Pen(projUno, proj_penWidthUno);
                    projectionPen2 = new Pen(projDue, proj_penWidthDue);
                    projectionPen.DashStyle = projStUno;
                    projectionPen2.DashStyle = projStDue;
                    saturationPen = new Pen(colorSaturation, 1);
                    saturationPen.DashStyle = DashStyle.Dash;

                    standardLinePenDue = new Pen(COMUtils.HTMLcolorStringToColor(arrSS[5]));
                    // Convert.ToInt32 throws FormatException if arrSS[6] is not an integer string.
                    standardLinePenDue.Width = Convert.ToInt32(arrSS[6]);
                    standardLinePenDue.DashStyle = DashStyle.Solid;
                    dotPenDue = new Pen(colorDotD);
                    dotPenDue.Width = dotPenwDue;

                    standardLinePen = new Pen(penColor);
                    standardLinePen.Width = penWidth;
                    standardLinePen.DashStyle = DashStyle.Solid;
                    dotPen = new Pen(COMUtils.HTMLcolorStringToColor(arrSS[0]));
                    dotPen.Width = dotPenwUno;

                    dotRadius = 3;

                    // Snapshot of the scales and origin for RefreshValues; changing scalingX or
                    // origoX later does not change these entries.
                    arrScaler = new float[6];
                    arrScaler[0] = scalingX;
                    arrScaler[1] = scalingY;
                    arrScaler[2] = (float)origoX;
                    arrScaler[3] = (float)origoY;
                    arrScaler[4] = (float)xMin;
                    arrScaler[5] = (float)yMin;

                    // Both buffers start with one point at (0,0), so the first value RefreshValues
                    // receives makes a segment from (0,0) to the new point.
                    P1 = new Point(0, 0);
                    arrP = new Point[] {P1};

                    P2 = new Point(0, 0);
                    arrP2 = new Point[] { P2 };

                    // Evaluates to 0: 1000*5/3.6e6 is about 0.00139, plus 0.5 truncates to 0.
                    currMin = -(int)(1000 * (5.0 / 3.6e6) + 0.5);
                    // Nothing is drawn for either channel until a non-negative value arrives.
                    polypointN = 0;
                    polypointNdue = 0;

                    break;

                case tDrawType.volterra:

                    // Same pad order as linearStandard: left, right, top.
                    padLeft     = arrPad[0];
                    padRight    = arrPad[1];
                    padTop      = arrPad[2];

                    penWidth    = pW;
                    penColor    = COMUtils.HTMLcolorStringToColor(arrSS[0]);

                    // trigger 
                    polypointNdue = 13;
                    /*
                     * arrSS[0] -> curve uno color
                     * 1 -> width
                     * 
                     * 2 -> curve due colore
                     * 3 -> width
                     * 
                     * 4
                     * 5 -> radius and width
                     * 6
                     * 7 -> offset with xy for coordinates visualization
                     * 
                     * 8 -> asse of extremes colore
                     * 9 -> legend text colore
                    */

                    colorCurrentLeft    = COMUtils.HTMLcolorStringToColor(arrSS[2]);
                    // Index use follows the list above; arrSS[10] gives the dashed saturation line
                    // colour.
                    colorCurrentRight   = COMUtils.HTMLcolorStringToColor(arrSS[3]);
                    colorProjection     = COMUtils.HTMLcolorStringToColor(arrSS[6]);
                    colorDot            = COMUtils.HTMLcolorStringToColor(arrSS[7]);
                    colorSaturation     = COMUtils.HTMLcolorStringToColor(arrSS[10]);
                    colorAxes           = COMUtils.HTMLcolorStringToColor(arrSS[8]);
                    colorLegendeX       = COMUtils.HTMLcolorStringToColor(arrSS[9]);

                    xMin = Convert.ToInt32(axesList[1]);
                    xMax = Convert.ToInt32(axesList[2]);
                    labelOnX = (bool)(axesList[3]);
                    // 70 or 35 grid lines in x, and 3 or 35 in y depending on the label flags.
                    xGrid = labelOnX ? 70 : 35;

                    yMin = Convert.ToInt32(axesList[4]);
                    yMax = Convert.ToInt32(axesList[5]);
                    labelOnY = (bool)(axesList[7]);
                    yGrid = labelOnY ? 3 : 35;

                    labelFqX = Convert.ToInt32(axesList[6]);
                    labelFqY = Convert.ToInt32(axesList[8]);

                    percentX = Convert.ToInt32(axesList[15]);
                    percentY = Convert.ToInt32(axesList[16]);
                    drawBrushX = new SolidBrush(colorLegendeX);
                    drawBrushY = new SolidBrush(colorLegendeY);

                    drawFontLabel = new Font(fname, fsize, fstyle);

                    // The x range spans 340 px and the y range 0.79*85 = 67.15 px; y 0..10 gives
                    // 6.715 px per unit.
                    scalingX = (float)340.0 / (float)(xMax - xMin);
                    scalingY = 0.79f * (float)85.0 / (float)(yMax - yMin);

                    // IMPOSTO IL POINTER ALLA STESSA COORDINATA
                    origoY = origY;
                    origoX = 20;

                    linearDefaultPen = new Pen(colorAxes, 1);
                    // The volterra axes and grid are dotted; the horizontal base line in OnPaint
                    // uses this same pen.
                    linearDefaultPen.DashStyle = DashStyle.Dot;
                    projectionPen = new Pen(projUno, proj_penWidthUno);
                    projectionPen2 = new Pen(projDue, proj_penWidthDue);
                    projectionPen.DashStyle = projStUno;
                    projectionPen2.DashStyle = projStDue;
                    saturationPen = new Pen(colorSaturation, 1);
                    saturationPen.DashStyle = DashStyle.Dash;

                    standardLinePen = new Pen(penColor, penWidth);
                    // Channel two is drawn in colorCurrentLeft (arrSS[2]) at the same width as
                    // channel one.
                    standardLinePenDue = new Pen(colorCurrentLeft, penWidth);
                    redDotPen = new Pen(Color.OrangeRed, 1);

                    dotRadius = 3;

                    arrScaler = new float[6];
                    arrScaler[0] = scalingX;
                    arrScaler[1] = scalingY;
                    // Unlike linearStandard, the origin entries take the constructor's x and y;
                    // RefreshValues may later replace arrScaler[2] with a moved origoX.
                    arrScaler[2] = (float)x;
                    arrScaler[3] = (float)y;
                    arrScaler[4] = (float)xMin;
                    arrScaler[5] = (float)yMin;

                    P1 = new Point(0, 0);
                    arrP = new Point[] { P1 };

                    P2 = new Point(0, 0);
                    arrP2 = new Point[] { P2 };

                    currMin = -(int)(1000 * (5.0 / 3.6e6) + 0.5);
                    // Both buffers become 13 points of (0,0), and polypointN at 13 is also the
                    // value that makes RefreshValues return early.
                    polypointN = polypointNdue = 13; 
                    Array.Resize<Point>(ref arrP, polypointN);
                    Array.Resize<Point>(ref arrP2, polypointNdue);

                    // timer is enabled here and in hysteresis only; the other types leave it as it
                    // is.
                    timer.Enabled = true;

                    break;

                case tDrawType.hysteresis:

                    // Two entries of arrDescription are required here, or indexing throws
                    // IndexOutOfRangeException.
                    dotRadiusUno = COMUtils.IntTryParseDef(arrDescription[0], 3);
                    dotPenwUno = COMUtils.IntTryParseDef(arrDescription[1], 1);

                    penColor = COMUtils.HTMLcolorStringToColor(arrSS[4]);

                    // The hysteresis line width is fixed at 7, whatever arrDescription holds.
                    linePenwUno = 7;
                    penWidth    = pW;

                    padx        = 5;
                    pady        = 5;

                    xMin        = Convert.ToInt32(axesList[1]);
                    xMax        = Convert.ToInt32(axesList[2]);
                    labelOnX    = (bool)(axesList[3]);
                    // Both grids are fixed at 23 lines for this type.
                    xGrid       = 23;

                    yMin        = Convert.ToInt32(axesList[4]);
                    yMax        = Convert.ToInt32(axesList[5]);
                    labelOnY    = (bool)(axesList[7]);
                    yGrid       = 23;

                    labelFqX    = Convert.ToInt32(axesList[6]);
                    labelFqY    = Convert.ToInt32(axesList[8]);

                    percentX    = Convert.ToInt32(axesList[15]);
                    percentY    = Convert.ToInt32(axesList[16]);

                    // axesList[19] is read again below for the scale and the ellipse size; all
                    // those uses must agree.
                    hysteresisWH = Convert.ToInt32(axesList[19]);

                    drawBrushX = new SolidBrush(colorLegendeX);
                    drawBrushY = new SolidBrush(colorLegendeY);

                    drawFontLabel = new Font(fname, fsize, fstyle);

                    // DEFAULT COLOR CURVE
                    projectionPen       = new Pen(penColor);
                    projectionPen.Width = penWidth;
                    linearDefaultPen = new Pen(penColor, 1);

                    // Ten entries: [0] = 2*axesList[19]/(xMax - xMin), e.g. 2*200/20 = 20 px per
                    // unit for x -10..10; [1] likewise from axesList[22]; [2],[3] the image
                    // centre, 10 px lower; [6],[9] the ellipse's left and top, [7] its side and
                    // [8] the inset from arrSS[18]. The 2.0 makes these divisions floating point.
                    arrScaler       = new float[10];
                    arrScaler[0] = (float) (2.0*Convert.ToInt32(axesList[19])/(xMax - xMin));  // scalingX
                    arrScaler[1] = (float)(2.0 * Convert.ToInt32(axesList[22]) / (yMax - yMin));  // scalingY
                    arrScaler[2] = (float)(0.5 * image.Width);  // origoX
                    arrScaler[3] = (float)(0.5*image.Height+10);  // origoY
                    arrScaler[4] = (float)xMin;
                    arrScaler[5] = (float)yMin;
                    arrScaler[6] = (float)(padLeft+self.Left + midW);
                    arrScaler[7] = (float)hysteresisWH;
                    arrScaler[8] = (float)Convert.ToInt32(arrSS[18]);
                    arrScaler[9] = (float)(padTop+self.Top + midH +10 );

                    // BOUNDS OF THE ELIPSE
                    elliRctF      = new RectangleF(padLeft+self.Left+midW, padTop+self.Top+midH+10,
                        Convert.ToInt32(axesList[19]), Convert.ToInt32(axesList[19]));

                    // BOUNDS OF THE HYSTERESIS AREA
                    hystRctF = new RectangleF(padLeft + self.Left + midW + 0.5f * Convert.ToInt32(arrSS[18]),
                        padTop + self.Top + midH + 10 + 0.5f * Convert.ToInt32(arrSS[18]),
                        Convert.ToInt32(axesList[19]) - Convert.ToInt32(arrSS[18]),
                        Convert.ToInt32(axesList[19]) - Convert.ToInt32(arrSS[18]));

                    // BOUNDS OF THE SEMICENTRAL X & Y AXES
                    semiAxexRctF = new RectangleF(padLeft + self.Left + midW - 5, 
                        arrScaler[3]-hysteresisWH/2, hysteresisWH+10, hysteresisWH);

                    // Both buffers start with a single (0,0) point and are then padded to eight
                    // points.
                    P1 = new Point(0, 0);
                    arrP = new Point[] { P1 };

                    P2 = new Point(0, 0);
                    arrP2 = new Point[] { P2 };

                    // Eight (0,0) points each; RefreshValues for hysteresis moves only P2 and does
                    // not refill arrP.
                    polypointN = polypointNdue =8;
                    Array.Resize<Point>(ref arrP, polypointN);
                    Array.Resize<Point>(ref arrP2, polypointNdue);

                    timer.Enabled = true;

                    break;

                case tDrawType.Elli:

                    isElli = true;  // È UNA MACCHINA A STATI IN QUANTO ELISSE
                                         
                    // arrSS[4] anglestop
                    // arrSS[5] isat

                    penColor    = COMUtils.HTMLcolorStringToColor(arrSS[0]);
                    // This dotted pen is rebuilt further down from the same colour with width
                    // penWidth and the default solid style, and OnPaint draws the ellipses with
                    // that later pen.
                    projectionPen = new Pen(COMUtils.HTMLcolorStringToColor(arrSS[1]));
                    projectionPen.Width = Convert.ToInt32(arrSS[4]);
                    projectionPen.DashStyle = DashStyle.Dot;
                    // Controls both yMin below and how many ellipses OnPaint draws: one per whole
                    // unit from yOffsetF down to elliH.
                    yOffsetF = (float)Convert.ToInt32(arrSS[3]);

                    colorAxes = COMUtils.HTMLcolorStringToColor(arrSS[8]);
                    colorLegendeY = COMUtils.HTMLcolorStringToColor(arrSS[9]);
                    colorLegendeX = COMUtils.HTMLcolorStringToColor(arrSS[9]);
                    drawBrushX = new SolidBrush(colorLegendeX);
                    drawBrushY = new SolidBrush(colorLegendeY);

                    xMin       = Convert.ToInt32(axesList[1]);
                    xMax       = Convert.ToInt32(axesList[2]);
                    labelOnX   = (bool)(axesList[3]);
                    xGrid      = labelOnX ? 70 : 35; 

                    // Convert.ToInt32 rounds to the nearest integer (halves to even), so yOffsetF
                    // 30 gives yMin 3 and yMax 23.
                    yMin       = Convert.ToInt32( yOffsetF/10 );
                    yMax       = yMin + 20;
                    labelOnY   = false;
                    yGrid      = 20;

                    labelFqX   = Convert.ToInt32(axesList[6]);
                    labelFqY   = Convert.ToInt32(axesList[8]);

                    percentX   = Convert.ToInt32(axesList[15]);
                    percentY   = Convert.ToInt32(axesList[16]);
                    drawBrushX = new SolidBrush(colorLegendeX);
                    drawBrushY = new SolidBrush(colorLegendeY);

                    drawFontLabel = new Font(fname, fsize, fstyle);

                    // For Elli, axesList[5] holds a string array instead of an upper y bound,
                    // which is why yMax is derived from yMin above.
                    arrDef    = (string[])(axesList[5]);

                    // Both values are tenths: arrSS[4] = 25 gives anglestop 2.5 and arrSS[5] = 40
                    // gives isat 4.0.
                    anglestop = (float)(0.1 * (double)(Convert.ToInt32(arrSS[4])) );
                    isat      = 0.1f * Convert.ToInt32(arrSS[5]);

                    // The Length test covers only an empty array; a non-empty array needs at least
                    // 23 entries here, and the expressions below read arrDef[0] to arrDef[12]
                    // regardless.
                    elliW = arrDef.Length>0?Convert.ToInt32(arrDef[19]):0;
                    elliH = arrDef.Length>0?Convert.ToInt32(arrDef[22]):0;

                    padLeft  = arrPad[0];
                    padRight = arrPad[1];
                    padTop   = arrPad[2];
                    padx     = 5;
                    pady     = 5;
                    offsetx  = (int)(image.Width * 0.2 + 0.5);
                    // With yMax fixed at yMin + 20, scalingY is always 20/20 = 1 px per unit here.
                    scalingX = (float)666.0 / (float)(xMax - xMin);
                    scalingY = (float)20.0 / (float)(yMax - yMin);

                    // IMPOSTO IL POINTER ALLA STESSA COORDINATA
                    origoY   = (int)(0.5 * image.Height + 0.5);
                    origoX   = 20;

                    // The letters pair with the arguments as marked on each line, and g takes
                    // arrDef[7]. Example: a=2, b=3 with c..f = 0 and g = 1 gives (6/1)/1000 =
                    // 0.006.
                    cm1      = SimpleExpressionEvaluator.Evaluate("((a*b + c*d + e*f )/g)/1000", arrDef[0], arrDef[1],  // a b
                                                         arrDef[2], arrDef[3],  // c d
                                                          arrDef[4], arrDef[5],  // e f
                                                          arrDef[7]);

                    // Built from arrDef entries 6, 12, 8, 6 and 9, so arrDef[6] is passed twice;
                    // kc1 below reuses 6, 12 and 8 with 7.
                    zm1      = SimpleExpressionEvaluator.Evaluate("((a+b*c)/(d+b*e))/c", arrDef[6], arrDef[12],
                                                                 arrDef[8], arrDef[6],
                                                                 arrDef[9]);
                    kc1      = SimpleExpressionEvaluator.Evaluate("(a+b*c)/(d+b*c)", arrDef[6], arrDef[12],
                                                                 arrDef[8], arrDef[7]);

                    // The Elli table stores origoX/origoY directly, unlike volterra, which stores
                    // the constructor's x and y.
                    arrScaler = new float[6];
                    arrScaler[0] = scalingX;
                    arrScaler[1] = scalingY;
                    arrScaler[2] = origoX;
                    arrScaler[3] = origoY;
                    arrScaler[4] = xMin;
                    arrScaler[5] = yMin;

                    // Example: image 200 px wide, padx 5, scalingX 6.66 gives xn = (int)(0.5 + 100
                    // - 33.3) = 67 and xp = 133.
                    xn = (int)(0.5 + 0.5 * image.Width - padx * scalingX);
                    xp = (int)(0.5 + 0.5 * image.Width + padx * scalingX);
                    yn = (int)(0.5 + 0.5 * image.Height - pady * scalingY + elliH);
                    yp = (int)(0.5 + 0.5 * image.Height + pady * scalingY + elliH);

                    // This box only holds the first ellipse; OnPaint rebuilds elliRctF for each
                    // ellipse it stacks.
                    elliRctF          = new RectangleF(padLeft + self.Left + elliW, (padTop - elliH) + self.Top, elliW, elliH);

                    penColor = COMUtils.HTMLcolorStringToColor(arrSS[1]);
                    projectionPen = new Pen(penColor);
                    projectionPen.Width = penWidth;
                    // the line between the two points and the axes
                    standardLinePen = projectionPen;
                    // Axes use colorAxes at width 1, separately from the projection pen above.
                    linearDefaultPen = new Pen(colorAxes, 1);

                    // arrP is padded to 30 points of (0,0); arrP2 keeps its single point.
                    P1 = new Point(0, 0);
                    arrP = new Point[] { P1 };

                    P2 = new Point(0, 0);
                    arrP2 = new Point[] { P2 };
                  
                    polypointN = 30;
                    Array.Resize<Point>(ref arrP, polypointN);

                    break;
                
                case tDrawType.n2:

                    penColor = COMUtils.HTMLcolorStringToColor(arrSS[0]);
                    // The n2 channel one trace is 3 px wide in arrSS[0].
                    standardLinePen = new Pen(penColor, 3);

                    colorAxes = COMUtils.HTMLcolorStringToColor(arrSS[8]);
                    colorLegendeY = COMUtils.HTMLcolorStringToColor(arrSS[9]);
                    colorLegendeX = COMUtils.HTMLcolorStringToColor(arrSS[9]);
                    drawBrushX = new SolidBrush(colorLegendeX);
                    drawBrushY = new SolidBrush(colorLegendeY);

                    xMin       = Convert.ToInt32(axesList[1]);
                    xMax       = Convert.ToInt32(axesList[2]);
                    labelOnX   = (bool)(axesList[3]);
                    // n2 fixes 41 grid lines each way; DrawPlot's grid, however, loops up to xMax
                    // and yMax.
                    xGrid      = 41;

                    yMin       = Convert.ToInt32(axesList[4]);
                    yMax       = Convert.ToInt32(axesList[5]);
                    labelOnY   = (bool)(axesList[7]);
                    yGrid      = 41;

                    labelFqX   = Convert.ToInt32(axesList[6]);
                    labelFqY   = Convert.ToInt32(axesList[8]);

                    percentX   = Convert.ToInt32(axesList[15]);
                    percentY   = Convert.ToInt32(axesList[16]);
                    drawBrushX = new SolidBrush(colorLegendeX);
                    drawBrushY = new SolidBrush(colorLegendeY);

                    drawFontLabel = new Font(fname, fsize, fstyle);

                    // dotColor, égale for each value
                    arrDotColor = new Color[5];
                    // Joining arrSS[1..5] and splitting on commas gives five colour strings; an
                    // entry that itself contained a comma would produce more than five parts and
                    // overflow the five-slot array.
                    dotColorUno = arrSS[1] + "," + arrSS[2] + "," + arrSS[3] + "," + arrSS[4] + "," + arrSS[5];
                    string[] arrDotColorStr = dotColorUno.Split(',');
                    for (int i = 0; i < arrDotColorStr.Length; ++i)
                        {
                        arrDotColor[i] = COMUtils.HTMLcolorStringToColor(arrDotColorStr[i]);
                        } 

                    // The four line colours reuse arrSS[1..4], the same strings as the first four
                    // dot colours.
                    lineColorUno = arrSS[1] + "," + arrSS[2] + "," + arrSS[3] + "," + arrSS[4];
                    string[] arrLineColorStr = lineColorUno.Split(',');
                    arrLineColor = new Color[4];
                    for (int i = 0; i < arrLineColorStr.Length; ++i)
                        {
                        arrLineColor[i] = COMUtils.HTMLcolorStringToColor(arrLineColorStr[i]);
                        } 
 
                    dashStyleUno = DashStyle.Solid;  // tutti uguali

                    // All five series share one radius, one dot pen width and one line width from
                    // arrDescription.
                    dotRadiusUno = COMUtils.IntTryParseDef(arrDescription[0],3);
                    arrDotRadius = new int[5];
                    arrDotRadius[0] = dotRadiusUno;
                    arrDotRadius[1] = dotRadiusUno;
                    arrDotRadius[2] = dotRadiusUno;
                    arrDotRadius[3] = dotRadiusUno;
                    arrDotRadius[4] = dotRadiusUno;


                    dotPenwUno = COMUtils.IntTryParseDef(arrDescription[1],1);;
                    arrDotPw = new int[5];
                    arrDotPw[0] = dotPenwUno;
                    arrDotPw[1] = dotPenwUno;
                    arrDotPw[2] = dotPenwUno;
                    arrDotPw[3] = dotPenwUno;
                    arrDotPw[4] = dotPenwUno;

                    linePenwUno = COMUtils.IntTryParseDef(arrDescription[2],1);;

                    arrLinePw = new int[4];
                    arrLinePw[0] = linePenwUno;
                    arrLinePw[1] = linePenwUno;
                    arrLinePw[2] = linePenwUno;
                    arrLinePw[3] = linePenwUno;
                    // One pen per dot series, coloured in order from arrDotColor.
                    arrDotPen = new Pen[5];
                    arrDotPen[0] = new Pen(arrDotColor[0]);  
                    arrDotPen[1] = new Pen(arrDotColor[1]);  
                    arrDotPen[2] = new Pen(arrDotColor[2]);  
                    arrDotPen[3] = new Pen(arrDotColor[3]);  
                    arrDotPen[4] = new Pen(arrDotColor[4]);  

                    // arrDotRadius, arrDotPw and arrDotPen all have five slots, so one bound
                    // serves all three.
                    for (int i = 0; i < arrDotRadius.Length; ++i)
                        {
                        arrDotPen[i].Width = arrDotPw[i];
                        arrDotPen[i].DashStyle = dashStyleUno;
                        }

                    // DrawPlot overrides this pen on each paint with a dashed, 2 px, grigioPsp
                    // style, so the dotted setting here does not reach the screen.
                    linearDefaultPen = new Pen(colorAxes, 1);
                    linearDefaultPen.DashStyle = DashStyle.Dot;

                    // Channel two again takes colour arrSS[5] and width arrSS[6], as in
                    // linearStandard.
                    standardLinePenDue = new Pen(COMUtils.HTMLcolorStringToColor(arrSS[5]));
                    standardLinePenDue.Width = Convert.ToInt32(arrSS[6]);
                    standardLinePenDue.DashStyle = DashStyle.Solid;

                    arrScaler = new float[6];
                    arrScaler[0] = scalingX;
                    arrScaler[1] = scalingY;
                    arrScaler[2] = (float)origoX;
                    arrScaler[3] = (float)origoY;
                    arrScaler[4] = (float)xMin;
                    arrScaler[5] = (float)yMin;

                    P1 = new Point(0, 0);
                    arrP = new Point[] { P1 };

                    P2 = new Point(0, 0);
                    arrP2 = new Point[] { P2 };

                    currMin = -(int)(1000 * (5.0 / 3.6e6) + 0.5);
                    // arrP grows to three (0,0) points; arrP2 keeps one point until OnPaint
                    // resizes it to polypointNdue.
                    polypointN = 3;
                    polypointNdue = 3;
                    Array.Resize<Point>(ref arrP, polypointN);
                    dotPenDue = new Pen(colorDotD);

                    break;

                case tDrawType.meter:

                    // per il drawing meter non ha senso rirdisegnare on redraw
                    // il disegno è tutto statico, solo la pointer line
                    // viene animata dinamicamente
                    redrawOnRefreshValue = false;

                    // The three labels are added to Controls, so they paint themselves; OnPaint
                    // only draws the arc and frames.
                    labelLower = new Label();
                    labelUpper = new Label();
                    labelMUnit = new Label();
                    // the range's ends and its unit, under the arc; RefreshValues sets their text
                    labelLower.AutoSize = labelUpper.AutoSize = labelMUnit.AutoSize = true;
                    // Locations come from the panel size at construction; a later resize does not
                    // move them.
                    labelLower.Location = new Point(this.Width / 2 - 60, this.Height - 20);
                    labelMUnit.Location = new Point(this.Width / 2 - 15, this.Height - 20);
                    labelUpper.Location = new Point(this.Width / 2 + 30, this.Height - 20);
                    this.Controls.AddRange(new Control[] { labelLower, labelMUnit, labelUpper });

                    // Three integer bounds; the labels below show values between them, rounded to
                    // one decimal.
                    rangeLower = Convert.ToInt32(axesList[1]);
                    rangeCenter = Convert.ToInt32(axesList[2]);
                    rangeUpper = Convert.ToInt32(axesList[3]);

                    // corners
                    step = (rangeCenter - rangeLower) / 4.0f;
                    float step1 = (rangeUpper - rangeCenter) / 4.0f;

                    lower_090 = new Label();
                    // Math.Round to one decimal, then ToString in the current culture, so the
                    // decimal separator follows the machine's settings.
                    lower_090.Text = Math.Round( (double)(rangeLower + step), 1).ToString();
                    lower_090.AutoSize = true;
                    ConstructFont.Do(ref lower_090, "Calibri"
                        , FontStyle.Bold, 8.0f);
                    // The lower labels run left to right across the panel: lower_090 at the left
                    // near mid-height, lower_140 and lower_220 high on either side, lower_180 at
                    // the top centre and lower_270 at the right.
                    lower_090.Location = new Point(
                        this.Width / 6 - 38,
                        this.Height / 2 + 22);
                    this.Controls.Add(lower_090);

                    lower_140 = new Label();
                    lower_140.Text = Math.Round( (double)(rangeLower + 2*step),1).ToString();
                    lower_140.AutoSize = true;
                    ConstructFont.Do(ref lower_140, "Calibri"
                        , FontStyle.Bold, 8.0f);
                    lower_140.Location = new Point(
                        this.Width / 3 - 45,
                        this.Height / 4 - 55);
                    this.Controls.Add(lower_140);

                    lower_180 = new Label();
                    lower_180.Text = Math.Round( (double)(rangeLower + 3.0 * step),1).ToString();
                    lower_180.AutoSize = true;
                    ConstructFont.Do(ref lower_180, "Calibri"
                        , FontStyle.Bold, 8.0f);
                    lower_180.Location = new Point(
                        this.Width / 2 - 15,
                        10);
                    this.Controls.Add(lower_180);

                    lower_220 = new Label();
                    lower_220.Text = Math.Round( (double)(rangeLower + 4.0 * step),1).ToString();
                    lower_220.AutoSize = true;
                    ConstructFont.Do(ref lower_220, "Calibri"
                        , FontStyle.Bold, 8.0f);
                    lower_220.Location = new Point(
                        2*this.Width / 3 + 25,
                        this.Height / 4 - 55);
                    this.Controls.Add(lower_220);

                    lower_270 = new Label();
                    lower_270.Text = Math.Round((double)(rangeLower + 5.0 * step), 1).ToString();
                    lower_270.AutoSize = true;
                    ConstructFont.Do(ref lower_270, "Calibri"
                        , FontStyle.Bold, 8.0f);
                    lower_270.Location = new Point(
                        5 * this.Width / 6 + 35,
                        this.Height / 2 + 22);
                    this.Controls.Add(lower_270);
                    // upper

                    upper_090 = new Label();
                    upper_090.Text = Math.Round((double)(rangeCenter + step1), 1).ToString();
                    upper_090.AutoSize = true;
                    ConstructFont.Do(ref upper_090, "Calibri"
                        , FontStyle.Bold, 8.0f);
                    // The upper labels follow the same left-to-right order, placed lower than
                    // their lower-series counterparts.
                    upper_090.Location = new Point(
                        this.Width / 6 - 11,
                        this.Height / 2 + 85);
                    this.Controls.Add(upper_090);

                    upper_140 = new Label();
                    upper_140.Text = Math.Round((double)(rangeCenter + 2 * step1), 1).ToString();
                    upper_140.AutoSize = true;
                    ConstructFont.Do(ref upper_140, "Calibri"
                        , FontStyle.Bold, 8.0f);
                    upper_140.Location = new Point(
                        this.Width / 3 - 15,
                        75);
                    this.Controls.Add(upper_140);

                    // Unlike the other nine labels, upper_180 keeps the default AutoSize and gets
                    // Arial instead of Calibri.
                    upper_180 = new Label();
                    upper_180.Text = Math.Round((double)(rangeCenter + 3.0 * step1), 1).ToString();
                      ConstructFont.Do(ref upper_180, "Arial"
                        , FontStyle.Bold, 8.0f);

                    upper_180.Location = new Point(
                        this.Width / 2 + 3,
                        35);
                    this.Controls.Add(upper_180);

                    upper_220 = new Label();
                    upper_220.Text = Math.Round((double)(rangeCenter + 4.0 * step1), 1).ToString();
                    upper_220.AutoSize = true;
                    ConstructFont.Do(ref upper_220, "Calibri"
                        , FontStyle.Bold, 8.0f);
                    upper_220.Location = new Point(
                        2 * this.Width / 3 + 22,
                        75);
                    this.Controls.Add(upper_220);

                    upper_270 = new Label();
                    upper_270.Text = Math.Round((double)(rangeCenter + 5.0 * step1), 1).ToString();
                    upper_270.AutoSize = true;
                    ConstructFont.Do(ref upper_270, "Calibri"
                        , FontStyle.Bold, 8.0f);
                    upper_270.Location = new Point(
                        5 * this.Width / 6 + 27,
                        this.Height / 2 + 82);
                    this.Controls.Add(upper_270);

                    // Same order as placed: index 0 is the left end and index 4 the right end.
                    arrLower[0] = lower_090;
                    arrLower[1] = lower_140;
                    arrLower[2] = lower_180;
                    arrLower[3] = lower_220;
                    arrLower[4] = lower_270;

                    arrUpper[0] = upper_090;
                    arrUpper[1] = upper_140;
                    arrUpper[2] = upper_180;
                    arrUpper[3] = upper_220;
                    arrUpper[4] = upper_270;;


                    break;
                }
            }// end of the constructor

        /// <summary>
        /// Questa è la parte per il disegno, dinamica
        /// </summary>
        /// <param name="arrValStr"></param>
        public void RefreshValues(string[] arrValStr)
            {
            // the values are kept for painting
            this.arrValStr = arrValStr;
            // Updates the points or labels for the current type from integer strings; n2 and Elli
            // leave everything unchanged. Each index used must exist (up to 13 for hysteresis and
            // 19 for meter), and Convert.ToInt32 throws FormatException on non-numeric text.
            switch (drawType)
                {
                case tDrawType.n2:
                    break;

                // andando a modificare questi isChannelDue posso gestire
                // due trigger allo stesso tempo
                case tDrawType.linearStandard:

                    // Raw value of the active channel, a count of ten-thousandths.
                    int y1;

                    // The channel's counter is cleared first, so if the value turns out negative
                    // or paused the next paint skips that channel.
                    if (!isChannelDue)
                        {
                        y1 = Convert.ToInt32(arrValStr[4]);
                        polypointN = 0;
                        }
                    else
                        {
                        y1 = Convert.ToInt32(arrValStr[9]);
                        polypointNdue = 0;
                        }

                    // Negative readings end here with the counter at 0 and the previous buffer
                    // untouched.
                    if (y1 < 0)
                        {
                        return;
                        }

                    // Example: y1 = 25000 gives y2 = 2.5 value units.
                    float y2 = y1 / 10000.0f;

                    if (Convert.ToInt32(arrValStr[2]) > 0)      // SE L'APPARECCHIO CHIAMA DI TIPO A RIFERIMENTO ONBOARD
                        {                                       // questo valore si setta a 5000 nella pausa visualizzazione
                        // While paused, currMin tracks the latest positive reading truncated (2.5
                        // → 2) and a zero reading keeps the old value.
                        currMin = y1>0 ? (int)y2 : currMin;

                        if (!isChannelDue)
                            polypointN = 0;
                        else
                            polypointNdue = 0;

                        // CP non sta misurando, è in pausa
                        }
                    else
                        {
                        // ANALIZZO IL VALORE ACQUISITO
                        if (!isChannelDue)
                            {
                            // Both coordinates come from the same value y2. Example with origoX
                            // 20, x 0..100 and y 0..10, labelOnX true, origoY 203: sX = 20 +
                            // 6.66*2.5 = 36.65 and, after the overwrite two lines down, sY = 203 -
                            // 6*2.5 = 188.
                            sX = origoX + arrScaler[0] * (float)(y2 - arrScaler[4]);
                            sY = origoY - arrScaler[1] * (float)(currMin - arrScaler[5]);
                            // currMin advances to the new value truncated; the sY computed from
                            // the old currMin is replaced on the next line.
                            currMin = (int)y2;
                            sY = origoY - arrScaler[1] * (float)(y2 - arrScaler[5]);

                            P1.X = (int)sX;
                            P1.Y = (int)sY;
                            // The new array keeps the previous endpoint, so consecutive values
                            // join into a continuous trace even across pauses.
                            arrP = new Point[] { arrP[arrP.Length - 1], P1 };
                            // Only readings above 999 (0.1 value units or more) enable drawing;
                            // smaller ones update the buffer but leave the counter at 0.
                            if (Math.Abs(y1) > 999)
                                polypointN = 3;
                            }
                        else
                            {
                            // Same mapping as channel one, but it writes P2, arrP2 and
                            // polypointNdue and shares the same currMin.
                            sX = origoX + arrScaler[0] * (float)(y2 - arrScaler[4]);
                            sY = origoY - arrScaler[1] * (float)(currMin - arrScaler[5]);
                            currMin = (int)y2;
                            sY = origoY - arrScaler[1] * (float)(y2 - arrScaler[5]);

                            P2.X = (int)sX;
                            P2.Y = (int)sY;
                            arrP2 = new Point[] { arrP2[arrP2.Length - 1], P2 };
                            if (Math.Abs(y1) > 999)
                                polypointNdue = 3;
                            }
                        }
                    break;

                case tDrawType.volterra:

                    // polypointN is 13 from the constructor and again whenever arrValStr[5] is
                    // "0", so while it stays 13 each call returns here without touching P2.
                    if (polypointN == 13)
                        {
                        // SE MISURA A RIFERIMENTO ESTERNO
                        return;
                        }

                    // The string test is exact: only "0" counts, so "00" or " 0" does not set the
                    // early-return state.
                    if (arrValStr[5] == "0")
                        {
                        polypointN = 13;
                        }

                    // x comes from arrValStr[4] with the origin as it was before the move below.
                    sX = origoX + arrScaler[0] * (float)(Convert.ToInt32(arrValStr[4]) / 10000.0f - arrScaler[4]);

                    // For a non-negative value with origLeft set, the origin moves to padLeft + 20
                    // + half of self.Width and arrScaler[2] follows, so later calls and paints use
                    // the new x origin.
                    if(Convert.ToInt32(arrValStr[4]) >= 0 && origLeft)
                        {
                        origoX = padLeft + 20 + self.Width/2;
                        arrScaler[2] = origoX;
                        }

                    // Both arms give the same sY: origoY - scaleY*(|v4 - v3| - v2 - yMin), each
                    // value divided by 10000. Example: v4 30000, v3 10000, v2 5000, yMin 0 and
                    // scaleY 6.715 give 1.5*6.715 ≈ 10 px above origoY; currMin ends as the
                    // rounded 1000*courrentSampleOddDue/3.6e6.
                    if (arrValStr[5] != "0")
                        {
                        switch (polypointNdue)
                            {
                            case 13:
                                currMin = -(int)(1000 * (courrentSampleOddDue / 3.6e6) + 0.5);

                                sY = origoY - arrScaler[1] * (
                                    Math.Abs((float)
                                     ((Convert.ToInt32(arrValStr[4]) / 10000.0f) - ((Convert.ToInt32(arrValStr[3]) / 10000.0f)))
                                    - (float)((Convert.ToInt32(arrValStr[2]) / 10000.0f)) - (float)(arrScaler[5])));

                                currMin = (int)(1000 * (courrentSampleOddDue / 3.6e6) + 0.5);
                                sY = origoY - arrScaler[1] * (
                                    Math.Abs((float)
                                     ((Convert.ToInt32(arrValStr[4]) / 10000.0f) - ((Convert.ToInt32(arrValStr[3]) / 10000.0f)))
                                    - (float)((Convert.ToInt32(arrValStr[2]) / 10000.0f)) - (float)(arrScaler[5])));

                                break;

                            default:
                                currMin = -(int)(1000 * (courrentSampleOddDue / 3.6e6) + 0.5);
                                sY = origoY - arrScaler[1] * (
                                    (Math.Abs((float)
                                              ((Convert.ToInt32(arrValStr[4]) / 10000.0f) - ((Convert.ToInt32(arrValStr[3]) / 10000.0f)))
                                            - (float)((Convert.ToInt32(arrValStr[2]) / 10000.0f)))
                                    - (float)(arrScaler[5])));

                                currMin = (int)(1000 * (courrentSampleOddDue / 3.6e6) + 0.5);
                                sY = origoY - arrScaler[1] * (
                                    (Math.Abs((float)
                                              ((Convert.ToInt32(arrValStr[4]) / 10000.0f) - ((Convert.ToInt32(arrValStr[3]) / 10000.0f)))
                                            - (float)((Convert.ToInt32(arrValStr[2]) / 10000.0f)))
                                    - (float)(arrScaler[5])));
                                break;
                            }

                        // ANALIZZO IL VALORE ACQUISITO
                        P2.X = (int)sX;
                        // Only P2 changes here; arrP2 keeps the points it already had.
                        P2.Y = (int)sY;
                        }
                    else
                        {
                        // ANALIZZO IL VALORE ACQUISITO
                        P2.X = (int)sX;
                        // With arrValStr[5] equal to "0" the point keeps the new x but sits on the
                        // top edge (y 0).
                        P2.Y = 0;
                        }

                    break;

                case tDrawType.Elli:
                    break;

                case tDrawType.hysteresis:
                    // Maps arrValStr[12] and [13] around the image centre in arrScaler[2],[3].
                    // Example: 20000 (2.0) with xMin -10, scale 20 and centre 150 gives 150 +
                    // 20*12 = 390.
                    sX = arrScaler[2] + arrScaler[0] * (float)(Convert.ToInt32(arrValStr[12]) / 10000.0f - arrScaler[4]);
                    sY = arrScaler[3] - arrScaler[1] * (float)(Convert.ToInt32(arrValStr[13]) / 10000.0f - arrScaler[5]);

                    P2.X = (int)sX;
                    P2.Y = (int)sY;
                    break;

                case tDrawType.meter:

                    // aggiorniamo dinamicamente le labels degli estremi
                    // la freccetta viene ridisegnata su redrawalways
                    labelLower.Text = arrValStr[16];
                    labelUpper.Text = arrValStr[19];
                    labelMUnit.Text = arrValStr[17].ToString();

                    // Processes pending window messages so the new label text is painted before
                    // this method returns.
                    Application.DoEvents();

                    break;
                }
            }// end of show probe data

        // CORPO DEL DISEGNO
        protected override void OnPaint(PaintEventArgs e)
            {
            // Each paint starts from the base drawing and rebuilds the whole picture from the
            // fields; nothing is cached between paints.
            base.OnPaint(e);
            Graphics g = e.Graphics;

            switch (drawType)
                {
                case tDrawType.meter:

                    int psX, psY;

                    // psX holds half the height and psY half the width; the pie box is then (2*psY
                    // + 40) wide and (2*psX + 40) high, e.g. 340 by 240 for a 300 by 200 panel.
                    psX = this.Height / 2;
                    psY = this.Width / 2;

                    // origLeft selects the right-hand arc; otherwise the arc is drawn on the left.
                    bool isRight = origLeft ? true : false;

                    // qui faccio la graffa verticale
                    string dimensionString = "test";

                    // The arc is drawn three times over the same box: a white fill, a 3 px white
                    // outline and a 2 px black outline on top.
                    Pen blackPenBig = new Pen(Color.Black, 2);
                    Pen blackDotPen = new Pen(Color.White, 3);

                    // Right-hand arc: dashed pens, box starting at Width - 140, and a 100° sweep
                    // from 310°, measured clockwise from the x axis as GDI+ does.
                    if (isRight)
                        {
                        blackPenBig.DashStyle = DashStyle.Dash;
                        blackDotPen.DashStyle = DashStyle.Dash;
                        g.FillPie(new SolidBrush(Color.White),
                            Rectangle.Round(new RectangleF(
                               this.Width - 140, this.Height / 4 + 15, 2 * psY + 40, 2 * psX + 40))
                                , 310
                                , 100);

                        g.DrawPie(blackDotPen,
                                new RectangleF(
                                   this.Width - 140, this.Height / 4 + 15, 2 * psY + 40, 2 * psX + 40)
                                    , 310
                                    , 100);

                        g.DrawPie(blackPenBig,
                        // entire circle
                        new RectangleF(
                            this.Width - 140, this.Height / 4 + 15, 2 * psY + 40, 2 * psX + 40)
                                , 310
                                , 100);

                        // frame arch
                        SizeF szf = g.MeasureString(dimensionString, Font);
                        // The black band is 400 by 35 px at y 35, shifted by half of (400 minus
                        // the measured width of the placeholder text).
                        g.FillRectangle(new SolidBrush(Color.Black),
                            new RectangleF(
                               psY + 10 + (400 - szf.Width) / 2, 35, 400, 35));

                        g.DrawRectangle(new Pen(Color.Black, 2),
                         Rectangle.Round(new RectangleF(
                             psY + 10 + (400 - szf.Width) / 2, 35, 400, 35)));

                        }
                    else
                        {
                        // Left-hand arc: solid pens, box starting at x -130 so part of it lies off
                        // the panel, and a 100° sweep from 130°.
                        Pen blackDashPen = new Pen(Color.White, 3);

                        g.FillPie(new SolidBrush(Color.White),
                            Rectangle.Round(new RectangleF(
                               -130, this.Height / 4 + 15, 2 * psY + 40, 2 * psX + 40))
                                , 130
                                , 100);

                        g.DrawPie(blackDashPen,
                            new RectangleF(
                                    -130, this.Height / 4 + 15, 2 * psY + 40, 2 * psX + 40)
                                 , 130
                                 , 100);

                        g.DrawPie(blackPenBig,
                      // entire circle
                            new RectangleF(
                               -130, this.Height / 4 + 15, 2 * psY + 40, 2 * psX + 40)
                                , 130
                                , 100);

                        // frame arch
                        SizeF szf = g.MeasureString(dimensionString, Font);
                        g.FillRectangle(new SolidBrush(Color.Black),
                            new RectangleF(
                                psY + 230 + (400 - szf.Width) / 2, 35, 400, 35));

                        g.DrawRectangle(new Pen(Color.Black, 2),
                         Rectangle.Round(new RectangleF(
                             psY + 230 + (400 - szf.Width) / 2, 35, 400, 35)));
                        }

                    if (isRight)
                        {
                        g.DrawLine( new Pen(Color.Black,2), 
                            this.Width - 140 + psY,
                            this.Height / 4 + 15, 
                            this.Width-140 + psY,
                            this.Height / 4 + 35 + psY*2);

                        g.DrawLine(new Pen(Color.Black, 2),
                           this.Width - 65 + psY,
                           this.Height / 4 + 15,
                           this.Width - 65 + psY, 
                           this.Height / 4 + 35 + psY * 2);
                        }
                    else
                        {
                        g.DrawLine(new Pen(Color.Black, 2),
                            -130 + psY,
                            this.Height / 4 + 15,
                            -130 + psY,
                            this.Height / 4 + 35 + psY * 2);

                        g.DrawLine(new Pen(Color.Black, 2),
                           -205 + psY,
                           this.Height / 4 + 15,
                           -205 + psY,
                           this.Height / 4 + 35 + psY * 2);
                        }
                    break;

                case tDrawType.n2:

                    // The grid and polylines from DrawPlot come first so the projection lines lie
                    // over them.
                    DrawPlot(g);

                    // prepare for the first drawing
                    projectionPen = new Pen(arrDotColor[0]);
                    projectionPen2 = new Pen(arrDotColor[1]);
                    projectionPen.Width = arrLinePw[0];
                    projectionPen2.Width = arrLinePw[1];


                    // linearStandard and n2 pass arrScaler[3] as offsetY, which DrawAxes adds to
                    // origoY.
                    DrawAxes(g, (int)linearDefaultPen.Width, linearDefaultPen.Color, xMin,
                        xMax, yMin, yMax, xGrid, yGrid, (int)arrScaler[3]);

                    // bigger dot
                    standardLinePenDue.Width = 1;
                    dotPenDue.Width = 5;

#region DrawStraightLines_Axes

                    // FIRST  DRAWING, CYAN about mutual conductance
                    g.DrawLine(projectionPen,
                        origoX, origoY, origoX + (int)(arrScaler[0] * (xMax - xMin)), (int)(-arrScaler[1] * (cm1)) + origoY);

                    g.DrawLine(projectionPen2,
                        origoX, origoY, origoX + (int)(arrScaler[0] * (xMax - xMin)), (int)(-arrScaler[1] * (cm2)) + origoY);

                    // The saturation level is a horizontal dashed line isat*scaleY px above the
                    // origin over the full x range.
                    g.DrawLine(saturationPen,
                        origoX,
                        origoY - (int)(arrScaler[1] * isat),
                        origoX + (int)(arrScaler[0] * (xMax - xMin)),
                        origoY - (int)(arrScaler[1] * isat));

#endregion

#region std_2

                    // Resizing on each paint keeps arrP2 at polypointNdue points, adding (0,0)
                    // points when it was shorter.
                    Array.Resize<Point>(ref arrP2, polypointNdue);

                    // BIG DRAW
                    if (polypointN > 0)
                        g.DrawLines(standardLinePen, arrP);

                    if (polypointNdue > 0)
                        g.DrawLines(standardLinePenDue, arrP2);
                    break;

#endregion
                // Draws the grid and then the one segment per channel that RefreshValues left in
                // arrP and arrP2.
                case tDrawType.linearStandard:

                    // Connects the last point with the new point

                    DrawPlot(g);

                    if (polypointN > 0)
                        g.DrawLines(standardLinePen, arrP);

                    if (polypointNdue > 0)
                        g.DrawLines(standardLinePenDue, arrP2);

                    break;

                case tDrawType.volterra:

#region AUTOMATIC_REDRAWING

                    DrawPlot(g);

#endregion

#region Horizontal_Dash

                        // Base line at origoY from the current origin to padLeft + 25 +
                        // self.Width, so it shifts when RefreshValues moves origoX.
                        g.DrawLine(linearDefaultPen,
                            origoX, origoY, 
                            padLeft + 25 + self.Width, origoY);

                    // Same projection and saturation lines as n2, from the volterra origin.
                    g.DrawLine(projectionPen,
                        origoX, origoY, origoX + (int) (arrScaler[0] * (xMax - xMin)), (int) (-arrScaler[1] * (cm1)) + origoY);

                    g.DrawLine(projectionPen2,
                        origoX, origoY, origoX + (int) (arrScaler[0] * (xMax - xMin)), (int) (-arrScaler[1] * (cm2)) + origoY);

                    g.DrawLine(saturationPen,
                        origoX,
                        origoY - (int) (arrScaler[1] * isat),
                        origoX + (int) (arrScaler[0] * (xMax - xMin)),
                        origoY - (int) (arrScaler[1] * isat));

#endregion

                        // 19Feb2016;  IL POLYGON PRENDE LA MISURA CAMPIONARA
                        // NON PIÙ IL POINTER COME SULLA R&S
                        g.DrawLines(standardLinePen, arrP);

                        // arrP is drawn without checking polypointN, so it needs at least two
                        // points; the constructor gives it thirteen.
                        if (polypointNdue > 0)
                            g.DrawLines(standardLinePenDue, arrP2);

                        break;

                case tDrawType.hysteresis:

                    DrawPlot(g);

                    // draw an hysteresis circle
                    projectionPen.DashStyle = DashStyle.Dot;

                    // central ellipse, hysteresis
                    g.DrawEllipse(projectionPen, elliRctF);

                    // draw the "empty circle" around
                    // rather draw an hollow rectangle from (0,0) of dimension 2*ellipse
                    RectangleF holeRect = new RectangleF(
                        0, 0, this.Width, 2*hysteresisWH);

                    // The white frame is drawn only when arrSS[17] is exactly "True"; the
                    // comparison is case-sensitive.
                    if(arrSS[17].Equals("True"))
                        g.DrawRectangle(new Pen(Color.White, 4), Rectangle.Round(holeRect));  

                    PointF semiAxexP;  // for cartesian intersection position

                    // central straight axis
                    projectionPen.DashStyle = DashStyle.Dash;

                    if (arrSS[15].Equals("True"))
                        {
                        semiAxexP = new PointF();

                        semiAxexP.X = origoX;
                        semiAxexP.Y = origoY - 0.5f * Convert.ToInt64(arrSS[18]);
                        g.DrawLine(projectionPen, semiAxexP.X, semiAxexP.Y, semiAxexP.X,
                            semiAxexP.Y + Convert.ToInt64(arrSS[18]));

                        semiAxexP.X = origoX - 0.5f * Convert.ToInt64(arrSS[18]);
                        semiAxexP.Y = origoY;
                        g.DrawLine(projectionPen, semiAxexP.X, semiAxexP.Y, semiAxexP.X + 
                            Convert.ToInt64(arrSS[18]), semiAxexP.Y);
                        }

                    // redraw the first center point
                    g.DrawLine(standardLinePen,
                       origoX, origoY,
                        origoX + (int)(arrScaler[0] * ((Convert.ToInt32(arrValStr[12]) / 10000.0f) - xMin)),
                       (int)( 0 - (arrScaler[1] * ((Convert.ToInt32(arrValStr[13]) / 10000.0f) - yMin))) + origoY);

                    // arrP holds eight points from the constructor, drawn as one polyline.
                    if (polypointN > 0)
                        g.DrawLines(standardLinePen, arrP);

                    break;

                case tDrawType.Elli:

                    DrawPlot(g);

                    // The loop works on local copies of yOffsetF and elliW. Each pass draws
                    // one ellipse, widens it and shifts it right by 1 px, and lowers the offset by
                    // 1. With yOffsetF 30 and elliH 25 it draws 6 ellipses on every paint.
                    float yOffsetLoop = yOffsetF;
                    int elliWLoop = elliW;
                    while (yOffsetLoop >= elliH)
                        {
                        elliRctF = new RectangleF(padLeft + self.Left + elliWLoop,
                           (padTop - elliH) + self.Top,
                            elliWLoop, elliH);

                        g.DrawEllipse(projectionPen, elliRctF);

                        ++elliWLoop;
                        yOffsetLoop -=1.0f;
                        }

                    // One line between the two points in the current projection pen, which
                    // standardLinePen shares.
                    g.DrawLine(standardLinePen, P1.X, P1.Y, P2.X, P2.Y);

                    break;
                }// end of draw area
            }// END OF MAIN REDRAWING METHOD

        /// <summary>
        /// Draws the background of the current type before OnPaint adds the curves: a dashed grid
        /// for n2, DrawAxes plus a red base line for linearStandard, and DrawAxesPoly for volterra,
        /// Elli and hysteresis; meter has no case here.
        /// </summary>
        private void DrawPlot(Graphics g)
            {
            switch (drawType)
                {
                // draw an orto-grid in spite of drawing the axes
                case tDrawType.n2:

                    // set up of light grey the dash queue grid
                    linearDefaultPen.DashStyle = DashStyle.Dash;
                    linearDefaultPen.Width = 2;
                    linearDefaultPen.Color = grigioPsp;

                    // horizontal dash lines
                    for (int i = 0; i < yMax; ++i)
                        {
                        g.DrawLine(linearDefaultPen
                            , 20
                            , 20 + 8 * i
                            , 350
                            , 20 + 8 * i);
                        if (i > 0)
                            {
                            g.DrawLine(linearDefaultPen
                                , 20
                                , 20 - 8 * i
                                , 350
                                , 20 - 8 * i);
                            }
                        }

                    // vertical dash lines
                    for (int i = 0; i < xMax; ++i)
                        {
                        g.DrawLine(linearDefaultPen
                            , 26 + 8 * i
                            , this.Height - 24
                            , 26 + 8 * i
                            , 12);
                        if (i > 0)
                            {
                            g.DrawLine(linearDefaultPen
                                , 26 - 8 * i
                                , this.Height - 24
                                , 26 - 8 * i
                                , 10);
                            }
                        }

                    // same number of the constellation points to get a draw
                    if (polypointN > 0)
                        g.DrawLines(standardLinePen, arrP);

                    if (polypointNdue > 0)
                        g.DrawLines(standardLinePenDue, arrP2);

                    break;

                case tDrawType.linearStandard:

                    // The grid comes from DrawAxes with offsetY = origoY, then a red line marks
                    // the base at arrScaler[3] across the whole width.
                    DrawAxes(g, (int)linearDefaultPen.Width, linearDefaultPen.Color, xMin,
                        xMax, yMin, yMax, xGrid, yGrid, (int)arrScaler[3]);

                    g.DrawLine(redDotPen, 0, arrScaler[3], this.Width, arrScaler[3]);
                    break;

                case tDrawType.volterra:

                    // Axes and labels appear only when labelFqX is above 0; the red line runs from
                    // (origoX, origY) to (origoX + xMax*scaleX, origoY).
                    if (labelFqX > 0)   // se ci sono delle label
                        DrawAxesPoly(g, (int)linearDefaultPen.Width, linearDefaultPen.Color, xMin,
                            xMax, yMin, yMax, xGrid, yGrid, origoY, labelFqX, labelFqY, origoY, origoX);
                    g.DrawLine(redDotPen, origoX, origY, origoX + (int) (xMax * arrScaler[0]), origoY);
                    break;

                case tDrawType.Elli:
                    // Elli always passes 0 as the low x bound, whatever xMin holds.
                    DrawAxesPoly(g, (int)linearDefaultPen.Width, linearDefaultPen.Color, 0,
                        xMax, yMin, yMax, xGrid, yGrid, origoY, labelFqX, labelFqY, origoY, origoX);
                    break;
                
                case tDrawType.hysteresis:
                    DrawAxesPoly(g, (int)linearDefaultPen.Width, linearDefaultPen.Color, xMin,
                        xMax, yMin, yMax, xGrid, yGrid, origoY, labelFqX, labelFqY, origoY, origoX);
                    break;
                }
            
            }// end of plotta


        /// <summary>
        /// Draws only the base line with linearDefaultPen at origoY, from padLeft to padLeft +
        /// padRight + self.Width; the thickness, colour and grid arguments are not read.
        /// </summary>
        private void DrawAxes(Graphics g, int spessore, Color colore, int gridx, int gridy)
            {
            g.DrawLine(linearDefaultPen, padLeft, origoY,
                    padLeft + padRight + self.Width, origoY);
            }

        private void DrawAxes(Graphics g, int spessore, Color colore, int xmin, int xmax,
                                int ymin, int ymax, float gridxF, float gridyF, int offsetY)
            {
            // A new dotted pen is made on each call from the colour and thickness passed in.
            Pen prn = new Pen(colore, spessore);
            prn.DashStyle = DashStyle.Dot;
            // note: these are the width of lines on wich you should draw ASSE O X
            for (int i = 0; i <= gridyF; ++i)
                {
                g.DrawLine(prn, new Point(origoX, offsetY + origoY - (int)Math.Round(i * (double)this.Height / (ymax - ymin))),
                                    new Point(this.Width,
                                        offsetY + origoY - (int)Math.Round(i * (double)this.Height / (ymax - ymin)))
                    );
                }

            // note: these are the width of lines on wich you should draw ASSE O Y
            for (int i = 0; i <= gridxF; ++i)
                {
                // Vertical lines start at origoY - offsetY, which is 0 when offsetY equals origoY
                // as linearStandard and n2 pass it, and run to the bottom edge.
                g.DrawLine(prn, new Point(origoX + (int)Math.Round(i * (double)this.Width / (xmax - xmin)), origoY - offsetY),
                                new Point(origoX + (int)Math.Round(i * (double)this.Width / (xmax - xmin)), this.Height)
                    );
                }
            }

        /// <summary>
        /// Draws a dotted horizontal axis at originY and a vertical one at originX, then hands the
        /// x range, the pixel bounds, labelFreqX, 144 and an 8-point Calibri style to
        /// CurvedAxes.DrawXaxesWithLabels; the y range, grid counts, offsetY and labelFreqY are not
        /// read here.
        /// </summary>
        private void DrawAxesPoly(Graphics g, int spessore, Color colore, int xmin, int xmax, int ymin, int ymax,
            float gridxF, float gridyF, int offsetY, int labelFreqX, int labelFreqY, int originY, int originX)
            {
            Pen prn = new Pen(colore, spessore);
            prn.DashStyle = DashStyle.Dot;
            // assi
            g.DrawLine(prn, new System.Drawing.Point(padLeft + this.Left, originY),
                            new System.Drawing.Point(padLeft + this.Width, originY));

            // The vertical axis runs from padTop + this.Top for the panel's height, so it is
            // offset by the panel's own position within its parent.
            g.DrawLine(prn, new System.Drawing.Point(originX, padTop + this.Top),
                            new System.Drawing.Point(originX, padTop + this.Top + this.Height));

            // end points
            CurvedAxes.DrawXaxesWithLabels(prn, g, xmin, xmax, padLeft + self.Left, padLeft + self.Width, originY,
                           padTop + self.Top, padTop + self.Width, labelFreqX, 144,
                           "Calibri", FontStyle.Regular, 8f);
            }
        }
    }
