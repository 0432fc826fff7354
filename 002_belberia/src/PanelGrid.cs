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
        /// Row heights and column widths are public arrays, null until assigned, so readers must
        /// check them before indexing.
        /// </summary>
        public int[] rowsH = null;

        public int[] colW = null;

        private int dbInt = 0;

        private CellPosition[] arrCellPos = null;

        /// <summary>
        /// Untyped ArrayList: element types are not checked at compile time, so every reader has to
        /// cast each separator line entry.
        /// </summary>
        public ArrayList activeSepLines = null;

        public string strColorSepLines;
        
        /// <summary>
        /// Separator pen width starts at 3. Being a float, it allows fractional widths.
        /// </summary>
        public float penWidth = 3;

        public int offsetBorderH = 0;

        public int offsetBorderW = 0;

        private tBPEhGridPanelLayoutType layoutType;

        private int totalWidth;

        private int sideWidth;

        /// <summary>
        /// Public delegate field, so outside code can replace or invoke the add-control callback.
        /// The clear callback stays private.
        /// </summary>
        public ControlControlDelegate myControlAddControlCallback;

        private ControlDoDelegate myControlClearCallback;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PanelGrid() { }//end constructor

        /// <summary>
        /// Returns object, so callers must cast the copy back to the expected type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object DeepCopy()
        {
            return null;
        }

        // Procedure to add a Control to a Parent
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ControlAddControl(Control parent, Control child) { }//end ControlAddControl

        // Procedure to Clean a Parent children
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlClear(Control ctrl) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear() { }//end Clear

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetBorderW()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetBorderH()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetNumRows()
        {
            return 0x0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetNumCols()
        {
            return 0x0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetPenWidth()
        {
            return 0x0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArrayList GetSepLines()
        {
            return null;
        }

        // Dock Single & Custom
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DockSingle() { }//end DockSingle

        // Aggiunge un panel alle dimensioni specificate
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDimFixed(int nRows, int nCol, int w, int h, int offset_w, int offset_h) { }

        /// <summary>
        /// SetDimFixed overload without the two offset arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDimFixed(int nRows, int nCol, int w, int h) { }

        /// <summary>
        /// The ArrayList argument again accepts any element type. The separator colour arrives as a
        /// string and the pen width as a float.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGridList(int nRows, int offset_w, int offset_h, ArrayList arrList, string sepColor, float pw, tBPEhGridPanelLayoutType lt) { }

        // Aggiunge un panel singleton, non aggiunge figli, case_m1
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSingle(Panel pp) { }//end AddSingle

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddParPanel(ParameterPanel pp, int row, int col) { }//end AddParPanel

        // aggiunge un panel in row, col
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddPanel(Panel pp, int row, int col) { }

        /// <summary>
        /// skipColZero lets the first column be left out when the row height is measured.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int MaxHeight(int rowIndex, bool skipColZero)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int MaxWidth(int colIndex)
        {
            return 0;
        }

        //Draw Cell Grid BPE Anatomical
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawCellGrid() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawCellGridFixed() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawCellSidedGridList() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawCellGridList() { }

        // linee di divisione tra le celle
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UsePensClass(bool val, PaintEventArgs e) { }//end UsePensClass

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PanelGrid_Paint(object sender, PaintEventArgs e) { }//end  PanelGrid_Paint

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PanelGrid_Layout(object sender, LayoutEventArgs e) { }//end PanelGrid_Layout
	}
}
