/*
 * A WinForms panel built on ActivePanel that shows a text label filling its area, with an optional
 * picture docked on the left. The parameterised constructor applies every display setting and also
 * keeps the raw values in fields, so DeepCopy can build an equal panel by passing them back to
 * that constructor. Double-clicking the picture can open it in a maximised window. A mouse
 * entering the label is raised again as the panel's own MouseEnter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Management;


using System.Media;



namespace belberia
{
	public class DescriptionPanel : ActivePanel
	{
		/// <summary>
		/// When true, the constructor paints the panel LightGreen; kept so copies get the same
		/// setting.
		/// </summary>
		protected bool dbBackColor;
		public Label label1;
		public PictureBox picture;
		public string strAlign;
		public string name;
		public string toolTipText;
		public Icon iconPic;
		public string strForeColor;
		public string strBackColor;
		public string fontName;
		public bool maximizeOnClick;
		public bool showImage;
		// height of a description row on a monitor page; of the first one, heading the dials
		public static int vDivHeight = 32;
		public static int part1desDialHeight = 60;
		// the buttons of the monitor commands a description heads (start, stop, refresh)
		public Button StartCommand = new Button(), StopCommand = new Button(), RefreshCommand = new Button();
		// the name the panel is known by in a command group (its title)
		public string businessName;
		// a command of the group the panel heads was given (sender: its CommandPanel)
		public event CommandEventHandler CommandPressed;

		/// <summary>
		/// Passes the caller's sender on unchanged; does nothing when no handler is subscribed.
		/// </summary>
		public void OnCommandPressed(object sender, EventArgs e)
		{
			if (CommandPressed != null)
				CommandPressed(sender, e);
		}
		/// <summary>
		/// Kept only to be handed back to the constructor by DeepCopy.
		/// </summary>
		private string imgText;
		private string pbs;
		private PictureBoxSizeMode picSizeMode;

		/// <summary>
		/// The description's label (label1).
		/// </summary>
		public Label desLabel { get { return label1; } }

		/// <summary>
		/// The picture beside the text; setting one creates the picture box.
		/// </summary>
		public Image Image
		{
			get { return picture != null ? picture.Image : null; }
			set
			{
				// The picture box is created on the first set and uses picSizeMode, so picSizeMode
				// must be assigned before Image is first set. Setting null later keeps the empty
				// box in place.
				if (picture == null)
				{
					picture = new PictureBox();
					picture.Dock = DockStyle.Left;
					picture.SizeMode = picSizeMode;
					picture.DoubleClick += new EventHandler(Img_DoubleClick);
					Controls.Add(picture);
				}
				picture.Image = value;
			}
		}
		//CONTRUCTOR PARAMETRIZADO
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DescriptionPanel(bool bck, string str, System.Drawing.ContentAlignment align, int row, int col, int w, int h, Image image, string desName, PictureBoxSizeMode picSizeMode, string ttText, Icon ico, string imgText, string fname, float fsize, FontStyle fstyle, string fColor, string bColor, string pbs, bool og, int x, int y, bool maxoc, bool showimg)
		{
			dbBackColor = bck;
			name = desName;
			Name = desName;
			toolTipText = ttText;
			iconPic = ico;
			this.imgText = imgText;
			fontName = fname;
			strForeColor = fColor;
			strBackColor = bColor;
			this.pbs = pbs;
			this.picSizeMode = picSizeMode;
			maximizeOnClick = maxoc;
			showImage = showimg;
			strAlign = AlignToStr(align);

			label1 = new Label();
			label1.AutoSize = false;
			label1.Dock = DockStyle.Fill;
			label1.Text = str;
			label1.TextAlign = align;
			// A positive size builds a new font from fname, or from the panel's current family
			// when fname is empty. Otherwise the current font is kept and only the style changes.
			// DeepCopy passes the label's actual size, so copies take the first branch.
			if (fsize > 0)
				label1.Font = new Font(string.IsNullOrEmpty(fname) ? Font.FontFamily.Name : fname, fsize, fstyle);
			else
				label1.Font = new Font(Font, fstyle);
			label1.MouseEnter += new EventHandler(Propagate_MouseEnter);
			Controls.Add(label1);
			if (image != null && showimg)
			{
				Image = image;
				// Limits the picture to half the panel width: with w = 200 and an image 300 wide,
				// the width is 100.
				picture.Width = Math.Min(w / 2, image.Width);
			}
			if (bck) BackColor = Color.LightGreen;
			color(fColor, bColor);
			// Parsing ignores case, so "fixedsingle" gives FixedSingle; an unknown name throws
			// ArgumentException.
			if (!string.IsNullOrEmpty(pbs))
				BorderStyle = (BorderStyle)Enum.Parse(typeof(BorderStyle), pbs, true);
			rowPos = row;
			colPos = col;
			Size = new Size(w, h);
			outgrid = og;
			X = x;
			Y = y;
		}

		//CONSTRUCTOR S/PARM
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DescriptionPanel()
		{
			label1 = new Label();
			label1.Dock = DockStyle.Fill;
			Controls.Add(label1);
		}

		public DescriptionPanel CopyPanel()
		{
			return DeepCopy();
		}

		//DEEP COPY
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DescriptionPanel DeepCopy()
		{
			// The copy gets the same Image and Icon objects, not duplicates. Subscribers to
			// CommandPressed are not carried over. If the source has no picture, Image is null and
			// the copy has none.
			DescriptionPanel dp = new DescriptionPanel(dbBackColor, label1.Text, label1.TextAlign, rowPos, colPos, Width, Height, Image, name, picSizeMode, toolTipText, iconPic, imgText, fontName, label1.Font.Size, label1.Font.Style, strForeColor, strBackColor, pbs, outgrid, X, Y, maximizeOnClick, showImage);
			dp.Args = Args;
			return dp;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetDescriptionName()
		{
			return name;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetDescriptionText()
		{
			return label1.Text;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetToolTip()
		{
			return toolTipText;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Img_DoubleClick(System.Object sender, System.EventArgs e)
		{
			// Opens nothing unless the option is on and an image has been set.
			if (!maximizeOnClick || picture == null || picture.Image == null)
				return;
			// Each double-click opens a new form that shows the same Image object.
			Form f = new Form();
			f.Text = label1.Text;
			if (iconPic != null) f.Icon = iconPic;
			f.WindowState = FormWindowState.Maximized;
			PictureBox pb = new PictureBox();
			pb.Dock = DockStyle.Fill;
			pb.SizeMode = PictureBoxSizeMode.Zoom;
			pb.Image = picture.Image;
			f.Controls.Add(pb);
			f.Show();
		}

		//ALIGN TO STR
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string AlignToStr(System.Drawing.ContentAlignment align)
		{
			return align.ToString();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Propagate_MouseEnter(System.Object sender, System.EventArgs e)
		{
			// The label fills the panel, so without this, handlers on the panel would not fire
			// while the pointer is over the text.
			OnMouseEnter(e);
		}
	}

}
