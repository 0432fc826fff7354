/*
 * A panel that pairs a label with two radio buttons for an on/off choice. The constructor creates
 * the three controls and places them once at zero offsets. SetOrientation sets the button captions
 * and derives pixel offsets from the alignment. When the container's orientation differs from
 * isVertical, it also rescales the length and greys the box before calling PlaceControls.
 */
using System.Windows.Forms;
using System.Drawing;

namespace belberia
{
	public partial class BinaryBox : Panel
	{
		public RadioButton radioOn;
		public RadioButton radioOff;
		public Label label;
		public int dbInt;
		public ContentAlignment textAlign = ContentAlignment.MiddleRight;
		
		private bool debugBackColor;

		/// <summary>
		/// SetOrientation compares this with the container's orientation, and a mismatch selects
		/// the rescaled grey layout.
		/// </summary>
		public bool isVertical;
		
		public BinaryBox(bool bck)
		{
			debugBackColor = bck;
			label = new Label();
			radioOn = new RadioButton();
			radioOff = new RadioButton();
			radioOn.Cursor = System.Windows.Forms.Cursors.Default;
			radioOff.Cursor = System.Windows.Forms.Cursors.Default;
			label.TextAlign = ContentAlignment.MiddleRight;
			PlaceControls(0, 0, Size.Empty, label.TextAlign);
			
			Controls.Add(this.radioOn);
			Controls.Add(this.radioOff);
			Controls.Add(this.label);
		}
		
		public void SetText(string str)
		{
			label.Text = str;
		}
		
		public string GetText()
		{
			return label.Text;
		}
		
		public void SetOrientation(bool containerIsVertical, int len, bool labelOnRight, ContentAlignment align)
		{

			int offsetX = 0;
			int offsetY = 0;
			
			if (labelOnRight) {
				radioOn.Text = "On";
				radioOff.Text = "Off";
			}
			else {
				radioOn.Text = "";
				radioOff.Text = "";
			}
			// Offsets come from the panel and label sizes, and / binds tighter than -. For
			// MiddleRight with a 200x40 panel and an 80x20 label, offsetX is 200-80-1 = 119 and
			// offsetY is 40-10 = 30.
			switch (align) {
				case ContentAlignment.BottomCenter:
					offsetX = (Size.Width - label.Width) / 2 + 18;
					offsetY = Size.Height - label.Size.Height;
					break;
				case ContentAlignment.BottomLeft:
					offsetX = 18+1;
					offsetY = Size.Height - label.Size.Height;
					break;
				case ContentAlignment.BottomRight:
					offsetX = Size.Width - label.Size.Width+18;
					offsetY = Size.Height - label.Size.Height;
					break;
				case ContentAlignment.MiddleCenter:
					offsetX = (Size.Width - label.Width) / 2 +18;
					offsetY = Size.Height - label.Size.Height / 2;
					break;
				case ContentAlignment.MiddleLeft:
					offsetX = 18+1;
					offsetY = (Size.Height - label.Size.Height / 2);
					break;
				case ContentAlignment.MiddleRight:
					offsetX = (Size.Width - label.Width) -1;
					offsetY = (Size.Height - label.Size.Height / 2);
					break;
				case ContentAlignment.TopCenter:
					offsetX = (Size.Width - label.Width) * -1 / 2+18*3;
					offsetY = 0;
					break;
				case ContentAlignment.TopLeft:
					offsetX = 18+1;
					offsetY = 0;
					break;
				case ContentAlignment.TopRight:
					offsetX = Size.Width - label.Width-4;
					offsetY = 0;
					break;
			}

			if (containerIsVertical != isVertical) {
				if (!isVertical) {
					// The length doubles when this box is horizontal and halves when it is
					// vertical, so 30 becomes 60 or 15.
					len *= 2;
				}
				else {
					len /= 2;
				}
				// Whichever branch applies replaces the offset the switch computed for that axis.
				if (isVertical == true && label.Location.Y < 20) {
					offsetY = len;
				}
				else {
					if (labelOnRight) {
						offsetX = len;
					}
				}
					
				this.BackColor = Color.DarkGray;
				int inset = 2;
				this.label.BackColor = Color.Gray;
				PlaceControls(offsetX, offsetY, new Size(len-4, len-4), align);
				// This is set after PlaceControls, so the label ends at a 2-pixel inset whatever
				// position that call gave it.
				this.label.Location = new Point(inset, inset);
			}
			else {
				PlaceControls(offsetX, offsetY, Size.Empty, align);
			}
		}
		
	}
}
