namespace belberia
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Panel that notifies subscribers through PanelEnterFired when the mouse enters it, and again
    /// when Relocate is called.
    /// </summary>
    public class ActivePanel : Panel
    {
        public bool outgrid;
        public int rowPos;
        public int colPos;
        public int X;
        public int Y;
        /// <summary>
        /// The value the panel stands for, as sent to the device; currStrValue is the last one a
        /// rule has seen.
        /// </summary>
        public string strValue;
        public string currStrValue;
        public GroupPanel Group;
        public string Args;
        public int ImageIndex;
        public ArrayList CrossLoadData = new ArrayList();
        public ActivePanelCtrl ctrl;
        /// <summary>
        /// Id of the panel, given by bind.
        /// </summary>
        protected string ns;
        /// <summary>
        /// The panel holding the controls of a panel made with a place (the 8-argument
        /// constructor).
        /// </summary>
        protected Panel panel;
        /// <summary>
        /// The controls connected to the board the panel serves (none known).
        /// </summary>
        public ConnectedControls connectedControls = new ConnectedControls();
        /// <summary>
        /// Height of a panel's row on a monitor page; the items of a message-code panel.
        /// </summary>
        public static int vDivHeight = 32;
        public ActiveItemPanel[] arrActPnl = new ActiveItemPanel[0];

        public event EventHandler PanelEnterFired;

        public string GetActivePanelName()
        {
            return this.Name;
        }

        protected void raise_PanelEnterFired(object value0, EventArgs value1)
        {
            // The enter notification always reports outgrid as false, because the field is reset
            // before the event arguments are built.
            this.outgrid = false;
            if (this.PanelEnterFired != null)
            {
                this.PanelEnterFired(this, new PanelMouseEventArgs(this.outgrid));
            }
        }

        public void Relocate()
        {
            // The command text is "pc", then X, a bar, then Y. A panel at (120, 45) sends
            // "pc120|45".
            CmdMsg msg = new CmdMsg {
                Cmd = ("pc" + base.Location.X).ToString() + "|" + (base.Location.Y).ToString(),
                TimeStamp = DateTime.Now.ToString()
            };
            if (this.PanelEnterFired != null)
            {
                PanelMouseEventArgs e = new PanelMouseEventArgs(this, msg);
                this.PanelEnterFired(this, e);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Base handling runs first, and subscribers are notified afterwards.
            this.raise_PanelEnterFired(this, e);
        }

        public ActivePanel()
        {
        }

        /// <summary>
        /// A panel of w×h in cell (row, col) of its grid, at (x, y) when out of the grid; its
        /// controls go in panel, which fills it. bck shows it on the debug back colour.
        /// orientation plays no part in the placing.
        /// </summary>
        public ActivePanel(bool bck, string orientation, int row, int col, int w, int h, int x, int y)
        {
            rowPos = row;
            colPos = col;
            X = x;
            Y = y;
            Size = new Size(w, h);
            panel = new Panel();
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
            if (bck)
                BackColor = Color.LightYellow;
        }

        /// <summary>
        /// Places a panel: its cell in the grid, its size and its padding (left, top, right,
        /// bottom: the first four of pad).
        /// </summary>
        public static void Populate(ActivePanel panel, int row, int col, int w, int h, int[] pad, bool autoSize, bool og)
        {
            panel.rowPos = row;
            panel.colPos = col;
            panel.Size = new Size(w, h);
            panel.Padding = new Padding(pad[0], pad[1], pad[2], pad[3]);
            panel.AutoSize = autoSize;
            panel.outgrid = og;
        }

        /// <summary>
        /// Fore and back colour by name ("Red") or by "a,r,g,b"; an empty or null name leaves the
        /// colour as it is.
        /// </summary>
        protected void color(string fColor, string bColor)
        {
            if (!string.IsNullOrEmpty(fColor)) this.ForeColor = ParseColor(fColor);
            if (!string.IsNullOrEmpty(bColor)) this.BackColor = ParseColor(bColor);
        }

        public static Color ParseColor(string str)
        {
            string[] argb = str.Split(',');
            if (argb.Length == 4)
                return Color.FromArgb(int.Parse(argb[0]), int.Parse(argb[1]), int.Parse(argb[2]), int.Parse(argb[3]));
            if (argb.Length == 3)
                return Color.FromArgb(int.Parse(argb[0]), int.Parse(argb[1]), int.Parse(argb[2]));
            return Color.FromName(str.Trim());
        }

        /// <summary>
        /// Binds a control to the panel under an id: the control takes the id as name, and its
        /// clicks go to the panel's Button_Click when the panel has one.
        /// </summary>
        protected void bind(Control c, string id)
        {
            this.ns = id;
            c.Name = id;
            MethodInfo m = this.GetType().GetMethod("Button_Click", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (m != null)
                c.Click += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), this, m);
        }
    }
}
