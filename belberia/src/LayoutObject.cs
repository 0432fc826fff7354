using System.Windows.Forms;
using System.Collections;
using System.Drawing;


namespace belberia {
  /// <summary>
  /// This class is used to marshal the information that describes
  /// grid and flow layouts between the PanelGrid and FlowLayoutPanel
  /// classes, and FieldPanel objects which interpret the instructions
  /// </summary>
  public class LayoutObject {
    public string layoutType;
    public PanelGrid gridPanel;
    public FlowLayoutPanel flowPanel;
    public int rowCount,colCount;
    public int borderW,borderH;
    public string sepColor;
    // the panels of a section: how many of each kind, and the cell each one takes
    public int nParameterPanel, nDescriptionPanel, nVirtualParameterPanel, nEventPanel;
    public LayoutCell[] arrParPanel = new LayoutCell[0];
    public LayoutCell[] arrDesPanel = new LayoutCell[0];
    public LayoutCell[] arrEventPanel = new LayoutCell[0];
    // the longest parameter or description text, in characters
    public int maxLength;
    // table of a command group: rows and columns, their sizes (sumSize_a: the rows' sum, the
    // columns' sum), the table's size, column id, section id and whether it is hidden
    public int rows, cols;
    public double[] rowsSize_a, colsSize_a, sumSize_a;
    public Point tableSize;
    public int colID;
    public string idSection;
    public bool hidden;
    // how a monitor section lays out its descriptions
    public LayoutModeObject mode = new LayoutModeObject();

    public LayoutObject(string lt) { layoutType=lt; }
    // This builds Grid output by FieldPanel Layout methods
    public void Set(string lt, int rows, int cols, int w, int h, ArrayList arrList, string color, float penWidth ) {
      // Only the type, counts, border sizes and colour are replaced; gridPanel and flowPanel keep
      // their current values.
      layoutType=lt;
      rowCount = rows;
      colCount = cols;
      borderW = w;
      borderH = h;
      sepColor = color;
    }

    // Creates a complete copy of the layout object.
    public LayoutObject DeepCopy()
    {
      LayoutObject rbject = new LayoutObject(layoutType);
      rbject.layoutType = layoutType;
      // A null gridPanel stays null in the copy; otherwise the copy gets its own PanelGrid instead
      // of sharing the original.
      if (gridPanel != null) {
        rbject.gridPanel = new PanelGrid();
        rbject.gridPanel = (PanelGrid)gridPanel.DeepCopy();
      }
      rbject.rowCount = rowCount;
      rbject.colCount = colCount;
      rbject.borderW = borderW;
      rbject.borderH = borderH;
      // Strings are immutable, so sharing the reference is enough.
      rbject.sepColor = sepColor;
      rbject.nParameterPanel = nParameterPanel;
      rbject.nDescriptionPanel = nDescriptionPanel;
      rbject.nVirtualParameterPanel = nVirtualParameterPanel;
      rbject.nEventPanel = nEventPanel;
      rbject.arrParPanel = arrParPanel;
      rbject.arrDesPanel = arrDesPanel;
      rbject.arrEventPanel = arrEventPanel;
      rbject.maxLength = maxLength;
      return rbject;
    }
  }

  /// <summary>
  /// The cell a panel takes in a section's table: column, row and how many of each it spans.
  /// </summary>
  public class LayoutCell {
    public int col, row, spanx = 1, spany = 1;
    public LayoutCell(int c, int r) { col = c; row = r; }
  }
}
