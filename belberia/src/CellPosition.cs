using System.Net.Mail;
using System.Net.Mime;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;
using System.Xml.Serialization;


namespace belberia {
	/// <summary>
	/// Class used to assign a cell to every panel instatiated inside the Frame.
	/// </summary>
	/// <remarks>
	/// The Frame instantiate the object CellPosition for every active panel (CommandPanel, ComboPanel and EventPanel)
	/// that assign and save in the object itself the row and column where panel in placed. Then returns in the right order the ArrayList
	/// containing the CellPosition objects to the document.
	/// </remarks>
	public class CellPosition {
		public ActivePanel me;
		public int rowPos, colPos;
		public CellPosition(System.Windows.Forms.Panel obj, int row, int col) {
			// The cast throws InvalidCastException unless obj is an ActivePanel.
			me = (ActivePanel)obj;
			// Row and column are stored as given, with no range check.
			rowPos = row; colPos = col;
		}
	}
}
