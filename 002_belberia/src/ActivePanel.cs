namespace belberia
{
    using System;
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
    }
}
