/*
 * Shows device diagnostics in two ways: a column of read-only key/value boxes, one per known key,
 * and a multiline box holding the last few messages whose key is not known. The constructor builds
 * both from parallel key and value arrays and, when a log folder is given, writes a
 * semicolon-separated header of the keys. Diag_DataReceived parses each incoming message, sending
 * known keys through the dictionary to ShowKeyMsgSingle and anything else into the fixed-size
 * queue shown by FifoShow. Text set from another thread is marshalled to the control's thread
 * before it is applied.
 */
namespace belberia
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public class DiagnosisPanel : ActivePanel
    {
        // Fields
        private string[] fifo;
        /// <summary>
        /// When set, the panel's labels and boxes get a transparent back colour instead of copying
        /// the panel's.
        /// </summary>
        private bool isCliente;
        /// <summary>
        /// Taken from bck: gives the message box a vertical scroll bar and the panel a single
        /// border.
        /// </summary>
        private bool isScrollBar;
        private Label label;
        private string headerStr;
        private string lastDiagMsg;
        private Log log;
        /// <summary>
        /// Extra pixels between rows, clamped to at least 0.
        /// </summary>
        private int msgSpacing;
        /// <summary>
        /// Maps key name to the latest value for that key; it starts as the box's Tag text, so
        /// ShowKeyMsgSingle can tell an untouched entry from an updated one.
        /// </summary>
        private Dictionary<string, string> myDictionary;
        /// <summary>
        /// Holds the longest value while measuring, then is reset to empty so each box's selection
        /// starts at 0.
        /// </summary>
        private string space;
        private TextBox textBox;
        /// <summary>
        /// Value part of the last message parsed by Diag_DataReceived.
        /// </summary>
        private string diagMsg;
        private int border_W;
        private int border_H;
        /// <summary>
        /// Delegates passed to Invoke when text is set from a thread other than the control's.
        /// </summary>
        private ControlSetTextDelegate myControlAppendTextCallback;
        private ControlSetTextDelegate myControlSetTextCallback;

        // Methods
        public DiagnosisPanel(bool bck, string hStr, string[] arrKey, string[] arrValue, int row, int col, int w, int h, int lw, float fsize, FontStyle fstyle, string fColor, ContentAlignment calgn, int lineSpacing, int numDisplayMessages, bool isCl, string logDir, string logFile, int bord_w, int bord_h, bool og)
        {
            this.isScrollBar = false;
            this.headerStr = "";
            this.space = "";
            this.msgSpacing = 0;
            this.isCliente = false;
            this.log = null;
            this.myControlSetTextCallback = null;
            this.myControlAppendTextCallback = null;
            this.isScrollBar = bck;
            this.isCliente = isCl;
            this.log = null;
            // An empty logDir means no logging; every later log call checks for null.
            if (logDir.Length > 0)
            {
                this.log = new Log(logDir, logFile);
                this.log.Header("Diagnosis actualizado " + DateTime.Now.ToString());
                this.log.Header(";");
            }
            this.headerStr = hStr;
            this.border_W = bord_w;
            this.border_H = bord_h;
            this.myDictionary = new Dictionary<string, string>();
            this.textBox = new TextBox();
            this.label = new Label();
            this.fifo = new string[numDisplayMessages];
            int longestKey = 0;
            int longestValue = 0;
            int length = arrValue.Length;
            this.msgSpacing = Math.Max(0, lineSpacing);
            Font font = new Font(base.Font.FontFamily, fsize, fstyle);
            string str = "";
            string text = "";
            Graphics graphics = this.label.CreateGraphics();
            // Finds the longest key and the longest value by character count; the longest value's
            // measured size sets the row height and the key label width.
            for (int i = 0; i < Math.Max(arrKey.Length, arrValue.Length); i++)
            {
                text = arrKey[i];
                if (text.Length > longestKey)
                {
                    longestKey = text.Length;
                    str = text;
                }
                text = arrValue[i];
                if (text.Length > longestValue)
                {
                    longestValue = text.Length;
                    this.space = text;
                }
            }
            graphics.MeasureString(str, font);
            SizeF valueSize = graphics.MeasureString(this.space, font);
            this.isScrollBar = bck;
            this.msgSpacing = Math.Max(0, lineSpacing);
            this.lastDiagMsg = this.diagMsg = "";
            if (this.isCliente)
            {
                base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                base.SetStyle(ControlStyles.Opaque, false);
            }
            else
            {
                base.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
                base.SetStyle(ControlStyles.Opaque, true);
            }
            this.textBox.Multiline = true;
            this.textBox.ScrollBars = this.isScrollBar ? ScrollBars.Vertical : ScrollBars.None;
            this.textBox.BorderStyle = BorderStyle.Fixed3D;
            this.textBox.ReadOnly = true;
            // The message box sits below a band of 25 rows of 31 pixels plus spacing and takes the
            // rest of border_H; e.g. border_H 900 with lineSpacing 1 gives top 800 and height 100.
            this.textBox.Size = new Size(this.border_W, this.border_H - (0x19 * (0x1f + this.msgSpacing)));
            Point point = new Point(0, 0x19 * (0x1f + this.msgSpacing));
            this.textBox.Location = point;
            this.textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox.SelectionStart = 0;
            this.textBox.Tag = "";
            this.textBox.Text = "";
            this.textBox.TextAlign = HorizontalAlignment.Left;
            this.textBox.Font = new Font(base.Font.FontFamily, fsize, fstyle);
            this.textBox.ForeColor = Color.FromName(fColor);
            if (this.isCliente)
            {
                this.textBox.BackColor = Color.Transparent;
            }
            else
            {
                this.textBox.BackColor = Color.FromName(base.BackColor.Name);
            }
            this.label.BorderStyle = BorderStyle.None;
            this.label.AutoSize = false;
            // Key label width is a third of the longest value's measured width; every key label
            // copies this size.
            this.label.Size = new Size((int) (valueSize.Width / 3f), (int) valueSize.Height);
            this.label.TextAlign = ContentAlignment.MiddleRight;
            this.label.AutoEllipsis = true;
            this.label.Font = new Font(base.Font.FontFamily, fsize, FontStyle.Bold);
            this.label.ForeColor = Color.FromName(base.ForeColor.Name);
            if (this.isCliente)
            {
                this.label.BackColor = Color.Transparent;
            }
            else
            {
                this.label.BackColor = Color.FromName(base.BackColor.Name);
            }
            this.space = "";
            // For each index j, a bold key label and a read-only box named after the key share row
            // j at y = j*(row height + spacing); e.g. height 16 and spacing 2 put row 3 at y 54.
            for (int j = 0; j < length; j++)
            {
                Label label = new Label();
                label.Name = "Casilla" + (j).ToString();
                label.BorderStyle = BorderStyle.None;
                label.AutoSize = false;
                label.Size = this.label.Size;
                label.Location = new Point(0, (j) * ((int) valueSize.Height + this.msgSpacing));
                label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                label.Visible = true;
                label.Text = arrKey[j] + ":";
                label.TextAlign = ContentAlignment.TopRight;
                label.Font = new Font(base.Font.FontFamily, fsize, FontStyle.Bold);
                label.ForeColor = Color.FromName(this.ForeColor.Name);
                if (this.isCliente)
                {
                    label.BackColor = Color.Transparent;
                }
                else
                {
                    label.BackColor = Color.FromName(this.BackColor.Name);
                }
                // Collects every pair as <key = value> in the header label's text.
                this.label.Text = string.Concat(this.label.Text, "<", arrKey[j], " = ", arrValue[j], ">");
                TextBox box = new TextBox();
                box.Name = arrKey[j];
                box.Size = this.textBox.Size;
                box.BorderStyle = BorderStyle.None;
                box.MinimumSize = new Size(0, Math.Max(this.textBox.Height, (int) valueSize.Height));
                box.Location = new Point(this.label.Width, (j) * ((int) valueSize.Height + this.msgSpacing));
                box.Multiline = false;
                box.MaxLength = length;
                box.Text = arrValue[j];
                // space was emptied above, so the selection begins at 0 and has length 0 rather
                // than highlighting the value.
                box.SelectionStart = this.space.Length;
                box.SelectionLength = this.space.Length;
                box.Font = new Font(base.Font.FontFamily, fsize, FontStyle.Regular);
                box.ForeColor = Color.FromName(this.ForeColor.Name);
                if (this.isCliente)
                {
                    box.BackColor = Color.Transparent;
                }
                else
                {
                    box.BackColor = Color.FromName(this.BackColor.Name);
                }
                box.BorderStyle = BorderStyle.Fixed3D;
                box.ReadOnly = true;
                box.ShortcutsEnabled = false;
                box.TextAlign = HorizontalAlignment.Left;
                // The Tag keeps the initial description, and myDictionary starts with the same
                // string for comparison in ShowKeyMsgSingle.
                box.Tag = "Key = " + arrKey[j] + ",Value = <" + arrValue[j] + ">";
                if (this.log != null)
                {
                    // Each key becomes one semicolon-terminated column title in the log header;
                    // the newline written after the loop ends that header row.
                    this.log.Header(arrKey[j] + ";");
                }
                // Dictionary.Add throws on a repeated key, so keys must be distinct.
                this.myDictionary.Add(box.Name, box.Tag.ToString());
                this.Controls.Add(label);
                this.Controls.Add(box);
            }
            if (this.log != null)
            {
                this.log.Header(Environment.NewLine);
            }
            BorderStyle style = this.isScrollBar ? BorderStyle.FixedSingle : BorderStyle.None;
            base.BorderStyle = style;
            Size size = new Size(w, h);
            base.Size = size;
            // row becomes the panel's x coordinate and col its y.
            point = new Point(row, col);
            base.Location = point;
            base.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            base.Text = "";
            base.BackgroundImageLayout = ImageLayout.Center;
            // AutoScroll lets rows that reach past h be scrolled to.
            base.AutoScroll = true;
            this.Controls.Add(this.label);
            this.Controls.Add(this.textBox);
            // Fills the queue with empty strings so FifoShow can join every slot from the start;
            // with numDisplayMessages 0 the loop does not run.
            for (int k = 0; k < numDisplayMessages; k++)
            {
                this.FifoAdd("");
            }
        }

        /// <summary>
        /// Appends str to a control's text, going through Invoke when called off the control's
        /// thread, and copies str to the log body.
        /// </summary>
        private void ControlAppendText(Control control, string str)
        {
            if (control.InvokeRequired)
            {
                object[] args = new object[] { control, str };
                control.Invoke(this.myControlAppendTextCallback, args);
            }
            else
            {
                control.Text = control.Text + str;
            }
            if (this.log != null)
            {
                this.log.Body(str);
            }
        }

        /// <summary>
        /// Same thread handling as ControlAppendText, but replaces the text and writes nothing to
        /// the log.
        /// </summary>
        private void ControlSetText(Control control, string str)
        {
            if (control.InvokeRequired)
            {
                object[] args = new object[] { control, str };
                control.Invoke(this.myControlSetTextCallback, args);
            }
            else
            {
                control.Text = str;
            }
        }

        public void Diag_DataReceived(object sender, DiagEventArgs dea)
        {
            int slot;
            // Any of , ; < = > : separates the parts: "TEMP=42" gives key TEMP and value 42, while
            // a message with no separator is both key and value.
            string[] strArray = dea.diagMsg.Split(new char[] { ',', ';', '<', '=', '>', ':' });
            string key = strArray[0];
            if (strArray.Length < 2)
            {
                this.diagMsg = dea.diagMsg;
            }
            else
            {
                this.diagMsg = strArray[1];
            }
            // PERIODO, in any letter case, clears the message queue instead of being shown.
            if (key.ToUpper() != "PERIODO")
            {
                // Known keys update their own box; unknown ones go to the message queue and are
                // dropped when the queue has one slot or none.
                if (this.myDictionary.ContainsKey(key))
                {
                    this.myDictionary[key] = this.diagMsg;
                    this.ShowKeyMsgSingle(key);
                }
                else if (this.fifo.Length > 1)
                {
                    // Shifts every line one slot toward index 0, dropping the oldest; the box text
                    // set inside the loop is replaced by the full join below.
                    for (slot = 0; slot < (this.fifo.Length - 1); slot++)
                    {
                        this.fifo[slot] = this.fifo[slot + 1];
                        this.ControlSetText(this.textBox, this.fifo[slot]);
                    }
                    string[] fifo = this.fifo;
                    // The newest line goes last, prefixed with the event's time and ending in a
                    // newline so joined lines stack.
                    string str = dea.DateTime + " " + dea.diagMsg + Environment.NewLine;
                    fifo[this.fifo.Length - 1] = str;
                    this.ControlSetText(this.textBox, this.FifoShow());
                    // Moves the caret to the end and scrolls there on the control's thread, so the
                    // newest line stays visible.
                    MethodInvoker toEnd = delegate
                    {
                        this.textBox.SelectionStart = this.textBox.TextLength;
                        this.textBox.ScrollToCaret();
                    };
                    if (this.textBox.InvokeRequired)
                        this.textBox.Invoke(toEnd);
                    else
                        toEnd();
                    if (this.log != null)
                    {
                        // Logged as time;message; to match the semicolon columns of the header.
                        this.log.Body(dea.DateTime + ";" + dea.diagMsg + ";" + Environment.NewLine);
                    }
                }
            }
            else
            {
                // Blanks every slot but the last and leaves the box empty; the newest line stays
                // in the queue and reappears when the next unknown message shifts it down.
                for (slot = 0; slot < (this.fifo.Length - 1); slot++)
                {
                    this.fifo[slot] = "";
                    this.ControlSetText(this.textBox, this.fifo[slot]);
                }
            }
        }

        /// <summary>
        /// Shifts the queue one slot toward index 0 and puts str last; with one slot it just
        /// replaces it.
        /// </summary>
        private void FifoAdd(string str)
        {
            for (int i = 0; i < (this.fifo.Length - 1); i++)
            {
                this.fifo[i] = this.fifo[i + 1];
            }
            this.fifo[this.fifo.Length - 1] = str;
        }

        /// <summary>
        /// Empties every slot, the last one included.
        /// </summary>
        private void FifoClear()
        {
            for (int i = 0; i < this.fifo.Length; i++)
            {
                this.fifo[i] = "";
            }
        }

        /// <summary>
        /// Joins all slots oldest first; each stored line carries its own newline.
        /// </summary>
        private string FifoShow()
        {
            string str = "";
            for (int i = 0; i < this.fifo.Length; i++)
            {
                str = str + this.fifo[i];
            }
            return str;
        }

        public string GetHeader()
        {
            return this.headerStr;
        }

        /// <summary>
        /// Passes through to the log only when one was created.
        /// </summary>
        public void LogStart()
        {
            if (this.log != null)
            {
                this.log.Start();
            }
        }

        /// <summary>
        /// Passes through to the log only when one was created.
        /// </summary>
        public void LogStop()
        {
            if (this.log != null)
            {
                this.log.Stop();
            }
        }

        /// <summary>
        /// Updates only the first TextBox whose name equals key. Once searching drops to 0, later boxes
        /// with the same name are skipped.
        /// </summary>
        public void ShowKeyMsgSingle(string key)
        {
            int searching = 1;
            for (int i = 0; i < base.Controls.Count; i++)
            {
                Control control = base.Controls[i];
                // Only controls whose exact type is TextBox are checked, so the header label and
                // the key labels are skipped.
                if ((control.GetType() == typeof(TextBox)) && (searching == 1))
                {
                    if (control.Name == key)
                    {
                        string s = this.myDictionary[control.Name];
                        // The box is written only once the stored value differs from the initial
                        // Tag string; a value equal to that string leaves the box unchanged.
                        if (s != control.Tag.ToString())
                        {
                            this.ControlSetText(control, s);
                        }
                        searching = 0;
                    }
                    else
                    {
                        searching = 1;
                    }
                }
            }
        }
    }
}
