using System.Windows.Forms;
using System.Drawing;

namespace belberia
{
	public partial class BinaryBox : Panel
	{
		/// <summary>
		/// The two radios side by side (one above the other when vertical) from the top left
		/// corner, the label at (offsetX, offsetY) with its text aligned as given; a size that is
		/// not empty becomes the box's size.
		/// </summary>
		private void PlaceControls(int offsetX, int offsetY, Size size, ContentAlignment align)
		{
			if (!size.IsEmpty)
				this.Size = size;
			radioOn.AutoSize = true;
			radioOff.AutoSize = true;
			radioOn.Size = radioOn.PreferredSize;
			radioOff.Size = radioOff.PreferredSize;
			radioOn.Location = new Point(0, 0);
			if (isVertical)
				radioOff.Location = new Point(0, radioOn.PreferredSize.Height);
			else
				radioOff.Location = new Point(radioOn.PreferredSize.Width, 0);
			label.AutoSize = true;
			label.TextAlign = align;
			label.Location = new Point(offsetX, offsetY);
		}
	}
}
