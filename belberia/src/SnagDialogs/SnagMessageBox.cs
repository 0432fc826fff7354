/*
 * Shows a fixed-size dialog with a bold caption, a body text and an OK button, all drawn over a
 * vertical color gradient. The constructor builds every control in InitializeComponent, so the
 * public properties can be set as soon as the form exists. Each pair of properties (Snag_Caption
 * and MessageBoxCaption, Snag_Text and MessageBoxText, Gradient_Begin and MessageBoxGradientBegin,
 * Gradient_End and MessageBoxGradientEnd) reads and writes the same label text or panel color.
 * Setting a gradient color makes the panel repaint itself. The OK button is also the form's accept
 * button, so pressing Enter closes the dialog just as a click does.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;

namespace SnagDialogs
{
	/// <summary>
	/// Form that holds a GradientPanel, one button and two labels.
	/// </summary>
	internal class SnagMessageBox : global::System.Windows.Forms.Form
	{
		/// <summary>
		/// Has no field of its own: the value lives in label1, so a caption set here is read back
		/// through MessageBoxCaption and the other way round.
		/// </summary>
		public string Snag_Caption
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return label1.Text;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				label1.Text = value;
			}
		}
		/// <summary>
		/// Second name for the caption, the same label1.Text as Snag_Caption.
		/// </summary>
		public string MessageBoxCaption
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return label1.Text;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				label1.Text = value;
			}
		}
		/// <summary>
		/// Disposing this Container also disposes every component that was added to it.
		/// </summary>
		private global::System.ComponentModel.Container components;
		/// <summary>
		/// The gradient background; it fills the client area and is the parent of both labels and
		/// the button, so they are drawn on top of it, and their transparent backgrounds let the
		/// gradient show through.
		/// </summary>
		private GradientPanel panel1;
		/// <summary>
		/// The only button; it closes the form and is also AcceptButton, so Enter triggers the same
		/// Click handler.
		/// </summary>
		private global::System.Windows.Forms.Button button1;
		/// <summary>
		/// Caption label, bold, one 20-pixel-high line at the top of the panel.
		/// </summary>
		private global::System.Windows.Forms.Label label1;
		/// <summary>
		/// Body text label below the caption, a fixed 336 by 80 pixel area.
		/// </summary>
		private global::System.Windows.Forms.Label label2;
		/// <summary>
		/// Writes go straight to label2, so a change made while the dialog is open shows at once.
		/// </summary>
		public string Snag_Text
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return label2.Text;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				label2.Text = value;
			}
		}
		/// <summary>
		/// Same label2.Text as Snag_Text under another name.
		/// </summary>
		public string MessageBoxText
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return label2.Text;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				label2.Text = value;
			}
		}
		/// <summary>
		/// Passes through to the panel's StartColor, whose setter invalidates the panel, so the new
		/// top color appears on the next paint.
		/// </summary>
		public global::System.Drawing.Color Gradient_Begin
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return panel1.StartColor;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				panel1.StartColor = value;
			}
		}
		/// <summary>
		/// Another name for Gradient_Begin, backed by the same panel color.
		/// </summary>
		public global::System.Drawing.Color MessageBoxGradientBegin
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return panel1.StartColor;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				panel1.StartColor = value;
			}
		}
		/// <summary>
		/// Bottom color of the gradient, the same panel field that Gradient_End reads and writes.
		/// </summary>
		public global::System.Drawing.Color MessageBoxGradientEnd
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return panel1.EndColor;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				panel1.EndColor = value;
			}
		}
		public global::System.Drawing.Color Gradient_End
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return panel1.EndColor;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				panel1.EndColor = value;
			}
		}

		/// <summary>
		/// NoInlining keeps this and every other member marked with it as its own call that the JIT
		/// never inlines into a caller.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SnagMessageBox()
		{
			// Must run before any property is used, since every property dereferences label1,
			// label2 or panel1, which stay null until this call creates them.
			InitializeComponent();
		}

		/// <summary>
		/// disposing is true when called from Dispose() and false from the finalizer; other managed
		/// objects such as components may only be released when it is true, since during
		/// finalization they may already have been finalized.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// The container is created empty and nothing here adds to it; base.Dispose releases
			// the panel and, through it, the labels and button, since disposing a control also
			// disposes its child controls.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// SuspendLayout at the start and ResumeLayout(false) at the end stop the form from laying
		/// out once per property change; false skips an immediate layout pass and leaves it to the
		/// first show.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			components = new global::System.ComponentModel.Container();
			panel1 = new GradientPanel();
			button1 = new global::System.Windows.Forms.Button();
			label1 = new global::System.Windows.Forms.Label();
			label2 = new global::System.Windows.Forms.Label();
			panel1.SuspendLayout();
			SuspendLayout();
			// The caption in bold above the text, the button at the bottom, all on the gradient.
			label1.BackColor = Color.Transparent;
			label1.Font = new Font(Font, FontStyle.Bold);
			label1.Location = new Point(12, 12);
			label1.Size = new Size(336, 20);
			label2.BackColor = Color.Transparent;
			label2.Location = new Point(12, 40);
			label2.Size = new Size(336, 80);
			button1.Location = new Point(140, 128);
			button1.Size = new Size(80, 26);
			button1.Text = "OK";
			button1.Click += new global::System.EventHandler(button1_Click);
			panel1.Dock = DockStyle.Fill;
			panel1.StartColor = SystemColors.Window;
			panel1.EndColor = SystemColors.ActiveCaption;
			panel1.Controls.Add(label1);
			panel1.Controls.Add(label2);
			panel1.Controls.Add(button1);
			ClientSize = new Size(360, 166);
			Controls.Add(panel1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = button1;
			panel1.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// Panel that does its own painting; startColor and endColor are this panel's own fields,
		/// stored apart from the form's gradient properties.
		/// </summary>
		internal class GradientPanel : global::System.Windows.Forms.Panel
		{
			/// <summary>
			/// Top color read by OnPaint; when it is changed through StartColor, the panel
			/// repaints.
			/// </summary>
			private global::System.Drawing.Color startColor;

			private global::System.Drawing.Color endColor;

			private bool flag1;

			private bool flag2;

			private bool flag3;

			private bool flag4;

			private bool flag5;

			/// <summary>
			/// Invalidate is what makes a new color visible; without it the old gradient would stay
			/// until something else caused a repaint.
			/// </summary>
			public global::System.Drawing.Color StartColor
			{
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return startColor;
				}
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					startColor = value;
					Invalidate();
				}
			}

			public bool Flag1
			{
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return flag1;
				}
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					flag1 = value;
				}
			}

			public bool Flag2
			{
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return flag2;
				}
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					flag2 = value;
				}
			}

			public bool Flag3
			{
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return flag3;
				}
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					flag3 = value;
				}
			}

			public bool Flag4
			{
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return flag4;
				}
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					flag4 = value;
				}
			}

			public bool Flag5
			{
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return flag5;
				}
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					flag5 = value;
				}
			}

			/// <summary>
			/// Bottom color, handled like StartColor: storing it invalidates the panel.
			/// </summary>
			public global::System.Drawing.Color EndColor
			{
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return endColor;
				}
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					endColor = value;
					Invalidate();
				}
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public GradientPanel()
			{
				// ResizeRedraw repaints the whole panel on every resize, which the gradient needs
				// because it spans the full height, and a partial repaint would leave bands of the
				// old gradient; OptimizedDoubleBuffer draws off-screen first so the fill does not
				// flicker.
				SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			}

			/// <summary>
			/// Panel.OnPaint raises the Paint event, so an override that skips the base call stops
			/// attached Paint handlers from running. The Graphics in b is valid only for the length
			/// of this call and must not be kept.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected override void OnPaint(global::System.Windows.Forms.PaintEventArgs b)
			{
				// Top to bottom, from startColor to endColor.
				if (ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
					using (global::System.Drawing.Drawing2D.LinearGradientBrush brush = new global::System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, startColor, endColor, 90f))
						b.Graphics.FillRectangle(brush, ClientRectangle);
				// Runs after the fill, so Paint handlers draw over the gradient, and it runs even
				// when the size check skipped the fill, because LinearGradientBrush cannot be
				// built from an empty rectangle.
				base.OnPaint(b);
			}
		}

		/// <summary>
		/// Matches the EventHandler signature so it can be attached to button1.Click.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void button1_Click(object sender, global::System.EventArgs e)
		{
			// Close on a form shown with ShowDialog hides it and returns control to the caller; on
			// a form shown with Show it also disposes the form.
			Close();
		}
	}
}
