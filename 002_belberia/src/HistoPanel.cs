using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.IO.Ports;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;



namespace belberia
{
    /// <summary>
    /// Operator panel that shows a reading as a labelled bar between a minimum and a maximum.
    /// </summary>
    public class HistoPanel : ActivePanel
    {
        private Panel panelBar;
        private Panel panelContainer;
        private Label legenda;
        private Label value;
        private Label unit;
        private int panelBarLen;
        private int min;
        private int max;
        private int[] pad;
        /// <summary>
        /// Shared by every instance and assigned once in the static constructor, before any
        /// instance is created.
        /// </summary>
        private static char[] sep;
        private int val;
        private int currentBarLen;

        static HistoPanel()
        {
            sep = new char[] {','};
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HistoPanel(bool bck, int w, int h, int midW, int midW2, int midW3, string orientation, string strLegenda, string[] arrUnit,
            ContentAlignment calgn, ContentAlignment calgn2, string mmsv, string fname, float fsize, FontStyle fstyle, string fColor, int[] arrPad, string strChoiceAlign)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAndShow(string str)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUnknown()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDescription()
        {
            return null;
        }
    }
}
