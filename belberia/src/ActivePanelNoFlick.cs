/*
 * Panel variant whose background erase is skipped and whose painting is double-buffered and redone
 * on each resize, so redraws do not flicker; the bool constructor adds an optional debug tint.
 */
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
        /// bck (the panels' debug back colour) shows the panel's area.
        /// </summary>
        public ActivePanelNoFlick(bool bck) : this()
        {
            if (bck) BackColor = System.Drawing.Color.LightGreen;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
    }
}
