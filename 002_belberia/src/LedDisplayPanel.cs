using System.Windows.Forms;
using System.Resources;
using System.IO.Ports;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;


namespace belberia
{
    /// <summary>
    /// Operator panel that shows a reading on the LED-style display held in ledDisplay.
    /// </summary>
    public class LedDisplayPanel : Panel
    {
        private LedDisplayGeneric ledDisplay;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LedDisplayPanel(bool bck, string strType, int w, int h)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAndShow(string str)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUnknown()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetImages(ImageList ilist)
        {
        }
    }
}
