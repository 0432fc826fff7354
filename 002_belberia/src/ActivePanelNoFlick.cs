namespace belberia
{
    using System.Windows.Forms;

    public class ActivePanelNoFlick : ActivePanel
    {
        public ActivePanelNoFlick()
        {
            base.SetStyle(ControlStyles.ResizeRedraw, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// Background painting is skipped on purpose, so all drawing happens in the double-buffered
        /// paint pass without flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
    }
}
