/*
 * Shows a block of text in a read-only, monospaced, non-wrapping box above a Done button that
 * closes the form. Both constructors build the controls first and call mr last, so the text box is
 * fitted to the final client size and button position.
 */
namespace belberia
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class DifferenceBox : Form
    {
        private TextBox textBox1;
        private Button button1;
        /// <summary>
        /// Splits on real line feeds and also on the literal escape sequences backslash-n and
        /// backslash-r-backslash-n written as plain characters.
        /// </summary>
        private static string[] arrSep = new string[] { "\n", @"\n", @"\r\n" };
        private Container components;

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes sure base disposal still runs if disposing the components
            // throws.
            try
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Shows message, one line per separator of arrSep, under title, with the main form's
        /// icon and height.
        /// </summary>
        public DifferenceBox(string title, string message, AuxFormIcon refAFI, int mainH)
        {
            this.InitializeComponent();
            this.Text = title;
            base.Icon = refAFI.formIcon;
            // The height is set before mr so the bottom-anchored button has already moved when mr
            // fits the text box above it.
            base.Height = mainH;
            // Empty entries are kept, so "a\n\nb" gives three lines, the middle one blank.
            this.textBox1.Lines = message.Split(arrSep, StringSplitOptions.None);
            this.mr();
        }

        public DifferenceBox()
        {
            this.InitializeComponent();
            this.mr();
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            base.SuspendLayout();
            this.textBox1.Font = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBox1.ImeMode = ImeMode.Disable;
            this.textBox1.Location = new Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = ScrollBars.Both;
            this.textBox1.Size = new Size(0x25f, 0x167);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "";
            this.textBox1.WordWrap = false;
            this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            this.button1.Anchor = AnchorStyles.Bottom;
            this.button1.Location = new Point(0x131, 0x153);
            this.button1.Name = "button1";
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.Size = new Size(80, 0x1a);
            this.button1.TabIndex = 1;
            this.button1.Text = "Done";
            this.button1.Click += new EventHandler(this.button1_Click);
            base.AutoScaleBaseSize = new Size(5, 13);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x260, 0x16b);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.textBox1);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "DifferenceBox";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Text Difference";
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Fits the text box above the Done button and lets it follow the form's size.
        /// </summary>
        private void mr()
        {
            // A button whose Top is 339 gives a 335-pixel-high box, leaving a four-pixel gap.
            this.textBox1.Size = new Size(base.ClientSize.Width, this.button1.Top - 4);
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects the whole text so it can be copied even though the box is read-only;
            // other keys keep their default handling.
            if (e.Control && (e.KeyCode == Keys.A))
            {
                this.textBox1.SelectAll();
            }
        }
    }
}
