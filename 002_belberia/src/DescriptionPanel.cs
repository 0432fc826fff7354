using System;
using System.Drawing;
using System.Windows.Forms;
using System.Management;


using System.Media;



namespace belberia
{
	/// <summary>
	/// Panel that keeps its appearance settings in public fields. Alignment and colours are held as
	/// strings, not as ContentAlignment or Color values.
	/// </summary>
	public class DescriptionPanel : ActivePanel
	{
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
		//CONTRUCTOR PARAMETRIZADO
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DescriptionPanel(bool bck, string str, System.Drawing.ContentAlignment align, int row, int col, int w, int h, Image image, string desName, PictureBoxSizeMode picSizeMode, string ttText, Icon ico, string imgText, string fname, float fsize, FontStyle fstyle, string fColor, string bColor, string pbs, bool og, int x, int y, bool maxoc, bool showimg)
		{
		}

		//CONSTRUCTOR S/PARM
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DescriptionPanel()
		{
		}

		//DEEP COPY
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DescriptionPanel DeepCopy()
		{
			return null;
		}

		/// <summary>
		/// NoInlining keeps each of these methods as its own stack frame, so it shows up in stack
		/// traces.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetDescriptionName()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetDescriptionText()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetToolTip()
		{
			return null;
		}

		/// <summary>
		/// The signature matches EventHandler, so this can be attached to a control's DoubleClick
		/// event.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Img_DoubleClick(System.Object sender, System.EventArgs e)
		{
		}

		//ALIGN TO STR
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string AlignToStr(System.Drawing.ContentAlignment align)
		{
			return null;
		}

		/// <summary>
		/// The signature matches EventHandler, so this can be attached to a control's MouseEnter
		/// event.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Propagate_MouseEnter(System.Object sender, System.EventArgs e)
		{
		}
	}

}
