using System.Windows.Forms;
using System.Collections;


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
        rbject.gridPanel = gridPanel.DeepCopy();
      }
      rbject.rowCount = rowCount;
      rbject.colCount = colCount;
      rbject.borderW = borderW;
      rbject.borderH = borderH;
      // Strings are immutable, so sharing the reference is enough.
      rbject.sepColor = sepColor;
      return rbject;
    }
  }
}
