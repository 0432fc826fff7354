/*
 * A panel holding a label captioned "Step:" and a centered text box placed just right of it, which
 * widens itself whenever its size changes so that both fit.
 */
namespace belberia
{
	#region Using directives

	using System;
	using System.Timers;



	using System.Drawing;
	using System.Drawing.Drawing2D;

	using System.Windows.Forms;

	using System.Management;



	#endregion

	public class LabeledTextBox : Panel
	{
		public TextBox textBox;
		public Label label;

		public LabeledTextBox()
		{
			this.label = new Label();

			this.label.Text ="Step:";
			this.label.Location = new Point(0,2);
			this.label.Parent = this;

			this.textBox = new System.Windows.Forms.TextBox();
			this.textBox.Text = "    ";
			this.textBox.TextAlign = HorizontalAlignment.Center;
			this.textBox.Location = new Point(this.label.Width,0);
			this.textBox.Parent = this;

			this.SizeChanged += new System.EventHandler(this.LabeledTextBox_SizeChanged);
		}

		void LabeledTextBox_SizeChanged(object sender, EventArgs e)
		{
			Size maxSize = new Size();

			maxSize.Width = this.textBox.Width;
			maxSize.Height = this.textBox.Height;

			// Example: label 100, box 100, panel 150 gives 210 > 150, so Width becomes 214;
			// setting Width raises SizeChanged again, which finds 210 ≤ 214 and stops.
			if(this.label.Width + 10 + maxSize.Width > this.Width)
			{
				this.Width = this.label.Width + 10 + maxSize.Width + 4;
			}
		}
	}
}
