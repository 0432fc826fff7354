/*
 * Lays out child panels in a scrollable grid of rows and columns. SetDimFixed or SetGridList set
 * the row and column sizes. AddPanel then records each panel with its cell and redraws the grid.
 * DrawCellGrid picks a strategy by layoutType: Fixed uses uniform sizes, while List and
 * SidedGridList first set each row's height from its tallest panel. PlaceCells does nothing until
 * the sizes are set. Painting draws a separator line between rows and records the lines' y values.
 * Adding or clearing controls is marshalled to the UI thread.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace belberia
{
	/// <summary>
	/// Summary description for PanelGrid.
	/// </summary>
	public class PanelGrid : System.Windows.Forms.Panel
	{
        /// <summary>
        /// One height per row. These are fixed in Fixed mode and are recomputed on every draw in
        /// the List modes.
        /// </summary>
        public int[] rowsH = null;

        public int[] colW = null;

        private int dbInt = 0;

        /// <summary>
        /// Each added panel with its row and column. AddPanel grows it by one through a copy, and
        /// Clear empties it.
        /// </summary>
        private CellPosition[] arrCellPos = null;

        /// <summary>
        /// The y of each separator drawn in the last paint. It is cleared and refilled on each
        /// paint, so n rows give n-1 entries.
        /// </summary>
        public ArrayList activeSepLines = null;

        public string strColorSepLines;
        
        /// <summary>
        /// A width of zero or less turns off separator drawing.
        /// </summary>
        public float penWidth = 3;

        /// <summary>
        /// Offsets from the panel edge to row 0 and column 0; the separators start from them too.
        /// </summary>
        public int offsetBorderH = 0;

        public int offsetBorderW = 0;

        /// <summary>
        /// Chooses the DrawCellGrid branch. DockSingle has no branch, so no cell is placed.
        /// </summary>
        private tBPEhGridPanelLayoutType layoutType;

        /// <summary>
        /// The right end of the separators, equal to offset_w plus the sum of the column widths.
        /// For example, an offset of 10 with widths 100 and 150 gives 260.
        /// </summary>
        private int totalWidth;

        private int sideWidth;

        public ControlControlDelegate myControlAddControlCallback;

        private ControlDoDelegate myControlClearCallback;

        /// <summary>
        /// The rows of the grid (their heights).
        /// </summary>
        public ICollection Rows
        {
            // Returns an empty array before any sizes are set, so Count is the number of rows.
            get { return rowsH ?? new int[0]; }
        }

        private bool readOnly;

        /// <summary>
        /// Read-only grid: its parameters' values cannot be edited.
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                // This reaches only the ParameterPanels added so far; panels added later keep
                // their editor as it was.
                foreach (CellPosition cp in arrCellPos)
                    if (cp.me is ParameterPanel) ((ParameterPanel)cp.me).parValue.Enabled = !value;
            }
        }

        /// <summary>
        /// The parameters of a hidden section are left out of checks and sends (disabled); the
        /// ReadOnlyOnly forms touch only the values' editing.
        /// </summary>
        public void setConfigParameterCheckAllHidden()
        {
            // Disables whole cell panels. The ReadOnlyOnly variants below change only the value
            // editors and leave the panels enabled.
            foreach (CellPosition cp in arrCellPos) cp.me.Enabled = false;
        }

        public void setConfigParameterCheckAllVisible()
        {
            foreach (CellPosition cp in arrCellPos) cp.me.Enabled = true;
        }

        public void setConfigParameterCheckAllHiddenReadOnlyOnly()
        {
            ReadOnly = true;
        }

        public void setConfigParameterCheckAllVisibleReadOnlyOnly()
        {
            ReadOnly = false;
        }

        /// <summary>
        /// Each panel to its cell: left edges from the column widths, tops from the row heights,
        /// after the border offsets. A panel outside the grid keeps its own X, Y. With
        /// sideColumn, column 0 spans all the rows.
        /// </summary>
        private void PlaceCells(bool sideColumn)
        {
            // Until SetDimFixed or SetGridList has run, no cell is moved.
            if (rowsH == null || colW == null)
                return;
            foreach (CellPosition cp in arrCellPos)
            {
                // A panel marked outgrid is placed at its own X, Y and is left out of row and
                // column sizing.
                if (cp.me.outgrid)
                {
                    cp.me.Location = new System.Drawing.Point(cp.me.X, cp.me.Y);
                    continue;
                }
                int x = offsetBorderW, y = offsetBorderH;
                // The sum stops at the last column. For example, with widths 100 and 150 and
                // offset 10, column 1 is at x 110, and column 5 is at x 260.
                for (int c = 0; c < cp.colPos && c < colW.Length; c++) x += colW[c];
                // With sideColumn, column 0 stays at the top offset whatever its row, so it can
                // span all the rows.
                if (!(sideColumn && cp.colPos == 0))
                    for (int r = 0; r < cp.rowPos && r < rowsH.Length; r++) y += rowsH[r];
                cp.me.Location = new System.Drawing.Point(x, y);
                // In Fixed mode each panel is stretched or shrunk to its column's width.
                if (layoutType == tBPEhGridPanelLayoutType.Fixed && cp.colPos < colW.Length)
                    cp.me.Width = colW[cp.colPos];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PanelGrid() {
            myControlAddControlCallback = new ControlControlDelegate(ControlAddControl);
            myControlClearCallback = new ControlDoDelegate(ControlClear);
            // Starts as an empty array, so ReadOnly, the Check methods and PlaceCells work before
            // any panel is added.
            arrCellPos = new CellPosition[0];
            activeSepLines = new ArrayList();
            layoutType = tBPEhGridPanelLayoutType.Fixed;
            AutoScroll = true;
            Paint += new PaintEventHandler(PanelGrid_Paint);
            // Every layout pass repaints, so the separators follow size changes.
            Layout += new LayoutEventHandler(PanelGrid_Layout);
        }//end constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object DeepCopy()
        {
            // The copy gets its own size arrays and settings but no child panels and no cells.
            PanelGrid pg = new PanelGrid();
            pg.rowsH = rowsH == null ? null : (int[])rowsH.Clone();
            pg.colW = colW == null ? null : (int[])colW.Clone();
            pg.activeSepLines = new ArrayList(activeSepLines);
            pg.strColorSepLines = strColorSepLines;
            pg.penWidth = penWidth;
            pg.offsetBorderH = offsetBorderH;
            pg.offsetBorderW = offsetBorderW;
            pg.layoutType = layoutType;
            pg.sideWidth = sideWidth;
            return pg;
        }

        // Procedure to add a Control to a Parent
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ControlAddControl(Control parent, Control child) {
            // Invoke waits until the UI thread has added the child.
            if (parent.InvokeRequired)
                parent.Invoke(myControlAddControlCallback, new object[] { parent, child });
            else
                parent.Controls.Add(child);
        }//end ControlAddControl

        // Procedure to Clean a Parent children
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlClear(Control ctrl) {
            if (ctrl.InvokeRequired)
                ctrl.Invoke(myControlClearCallback, new object[] { ctrl });
            else
                ctrl.Controls.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear() {
            // The children are removed and the cells forgotten, but the row and column sizes stay.
            ControlClear(this);
            arrCellPos = new CellPosition[0];
        }//end Clear

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetBorderW()
        {
            return offsetBorderW;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetBorderH()
        {
            return offsetBorderH;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetNumRows()
        {
            return rowsH == null ? 0 : rowsH.Length;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetNumCols()
        {
            return colW == null ? 0 : colW.Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetPenWidth()
        {
            return penWidth;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArrayList GetSepLines()
        {
            return activeSepLines;
        }

        // Dock Single & Custom
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DockSingle() {
            // Every cell fills the grid, and DrawCellGrid no longer positions them.
            layoutType = tBPEhGridPanelLayoutType.DockSingle;
            foreach (CellPosition cp in arrCellPos)
                cp.me.Dock = DockStyle.Fill;
        }//end DockSingle

        // Aggiunge un panel alle dimensioni specificate
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDimFixed(int nRows, int nCol, int w, int h, int offset_w, int offset_h) {
            // Every row gets height h and every column width w. For example, 2 columns of 120 with
            // offset 5 give a totalWidth of 245.
            layoutType = tBPEhGridPanelLayoutType.Fixed;
            rowsH = new int[nRows];
            colW = new int[nCol];
            for (int i = 0; i < nRows; i++) rowsH[i] = h;
            for (int i = 0; i < nCol; i++) colW[i] = w;
            offsetBorderW = offset_w;
            offsetBorderH = offset_h;
            totalWidth = offset_w + nCol * w;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDimFixed(int nRows, int nCol, int w, int h) {
            SetDimFixed(nRows, nCol, w, h, 0, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGridList(int nRows, int offset_w, int offset_h, ArrayList arrList, string sepColor, float pw, tBPEhGridPanelLayoutType lt) {
            layoutType = lt;
            offsetBorderW = offset_w;
            offsetBorderH = offset_h;
            strColorSepLines = sepColor;
            penWidth = pw;
            // The rows start at zero height; the List modes fill them in when drawing.
            rowsH = new int[nRows];
            // A null list gives no columns. Each entry goes through Convert.ToInt32, so it can be
            // a boxed number or a numeric string.
            colW = new int[arrList == null ? 0 : arrList.Count];
            totalWidth = offset_w;
            for (int i = 0; i < colW.Length; i++)
            {
                colW[i] = System.Convert.ToInt32(arrList[i]);
                totalWidth += colW[i];
            }
            // The first column's width is kept as the side width; with no columns it is 0.
            sideWidth = colW.Length > 0 ? colW[0] : 0;
        }

        // Aggiunge un panel singleton, non aggiunge figli, case_m1
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSingle(Panel pp) {
            // This panel is not recorded in arrCellPos, so ReadOnly, the Check methods and
            // PlaceCells never reach it.
            layoutType = tBPEhGridPanelLayoutType.DockSingle;
            pp.Dock = DockStyle.Fill;
            ControlAddControl(this, pp);
        }//end AddSingle

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddParPanel(ParameterPanel pp, int row, int col) {
            AddPanel(pp, row, col);
        }//end AddParPanel

        // aggiunge un panel in row, col
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddPanel(Panel pp, int row, int col) {
            CellPosition[] arr = new CellPosition[arrCellPos.Length + 1];
            arrCellPos.CopyTo(arr, 0);
            arr[arrCellPos.Length] = new CellPosition(pp, row, col);
            arrCellPos = arr;
            ControlAddControl(this, pp);
            // Each addition lays out all the cells again.
            DrawCellGrid();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int MaxHeight(int rowIndex, bool skipColZero)
        {
            // Returns the tallest in-grid panel of the row, or 0 for an empty row. skipColZero
            // leaves out the side column, so a tall side panel does not stretch the rows.
            int max = 0;
            foreach (CellPosition cp in arrCellPos)
                if (cp.rowPos == rowIndex && !(skipColZero && cp.colPos == 0) && !cp.me.outgrid && cp.me.Height > max)
                    max = cp.me.Height;
            return max;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int MaxWidth(int colIndex)
        {
            int max = 0;
            foreach (CellPosition cp in arrCellPos)
                if (cp.colPos == colIndex && !cp.me.outgrid && cp.me.Width > max)
                    max = cp.me.Width;
            return max;
        }

        //Draw Cell Grid BPE Anatomical
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawCellGrid() {
            // Any layout type without a case, such as DockSingle, is only repainted.
            switch (layoutType)
            {
                case tBPEhGridPanelLayoutType.Fixed:
                    DrawCellGridFixed();
                    break;
                case tBPEhGridPanelLayoutType.List:
                    DrawCellGridList();
                    break;
                case tBPEhGridPanelLayoutType.SidedGridList:
                    DrawCellSidedGridList();
                    break;
            }
            Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawCellGridFixed() {
            PlaceCells(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawCellSidedGridList() {
            // For example, with a 300-high side panel in column 0 and cells 40 and 60 high in row
            // 0, row 0 gets height 60.
            for (int i = 0; i < rowsH.Length; i++) rowsH[i] = MaxHeight(i, true);
            PlaceCells(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawCellGridList() {
            for (int i = 0; i < rowsH.Length; i++) rowsH[i] = MaxHeight(i, false);
            PlaceCells(false);
        }

        // linee di divisione tra le celle
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UsePensClass(bool val, PaintEventArgs e) {
            // If this returns early, activeSepLines keeps what the previous paint recorded.
            if (!val || rowsH == null || colW == null || penWidth <= 0)
                return;
            activeSepLines.Clear();
            using (System.Drawing.Pen pen = new System.Drawing.Pen(ActivePanel.ParseColor(strColorSepLines), penWidth))
            {
                int y = offsetBorderH;
                // Lines are drawn only between rows, at the running sums of the heights, from
                // offsetBorderW to totalWidth. For example, with offset 5 and heights 40, 60 and
                // 30, lines are drawn at y 45 and y 105.
                for (int i = 0; i < rowsH.Length - 1; i++)
                {
                    y += rowsH[i];
                    e.Graphics.DrawLine(pen, offsetBorderW, y, totalWidth, y);
                    activeSepLines.Add(y);
                }
            }
        }//end UsePensClass

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PanelGrid_Paint(object sender, PaintEventArgs e) {
            // Separators are drawn only when a color string is set; ParseColor turns it into the
            // pen's color.
            UsePensClass(!string.IsNullOrEmpty(strColorSepLines), e);
        }//end  PanelGrid_Paint

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PanelGrid_Layout(object sender, LayoutEventArgs e) {
            Invalidate();
        }//end PanelGrid_Layout
	}
}
