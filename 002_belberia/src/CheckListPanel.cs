using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Resources;
using System.IO.Ports;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Runtime.CompilerServices;
using Microsoft.Win32;


namespace belberia
{
    /// <summary>
    /// Operator panel listing status bits with legends. A context menu offers copying what is
    /// shown.
    /// </summary>
    public class CheckListPanel : Panel
    {
        private tCheckListType cltype;
        private string headerStr;
        private DescriptionPanel headerPanel;
        private CheckItem[] arrCheck;
        private CheckItem checkLegenda;
        private bool isVertical;
        private bool isLeft;
        private bool showMemo;
        private CheckItem explainCheckOn;
        private CheckItem explainCheckOff;
        private Image imgOn;
        private Image imgOff;
        private Image imgIdle;
        private int[] arrPos;
        private int[] arrLen;
        private string tmp;
        private tLed bitValue;
        private string lastStrValue;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem tsMenuItemCopy;
        private int maxLenLegende;
        private int maxLenSoluzioni;
        private string[][] arrArrEntry;
        private int binaryConversionWidth;

        /// <summary>
        /// NoInlining stops the JIT from inlining this method, so it keeps its own frame in stack
        /// traces. The same holds for every member marked this way in these panels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckListPanel(bool bck, tCheckListType clt, DescriptionPanel hP, ArrayList _arrPL, string[] _arrLegende, string[] _arrCodeArgs, int w, int h, int bord_w, int bord_h, BorderStyle bs, bool sm, float fsize, FontStyle fstyle, string fColor_, ContentAlignment calgn, ContentAlignment h_calgn, ImageList imgList, string orient, ArrayList listaIntestazioni, int midW2, ArrayList _listaTS, int midW3, ArrayList entryList, bool explain, int bcw)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TsMenuItemCopy_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAndShow(string strRaw)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUnknown()
        {
        }
    }
}
