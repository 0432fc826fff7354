using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace belberia
{
	/// <summary>
	/// Summary description for GroupPanel.
	/// </summary>
	public class GroupPanel : belberia.ActivePanel
    {
        /// <summary>
        /// Null until assigned; the constructor takes an id string as well.
        /// </summary>
        public string groupPanelId = null;

        public string toolTipText = null;

        public string strForeColor = null;

        public string strBackColor = null;

        private GroupBox gBox = null;

        private bool dbBackColor = false;

        /// <summary>
        /// Child panels held by this group. Public, so callers can read or replace the array after
        /// construction.
        /// </summary>
        public ActivePanel[] arrActivePanel = null;		

        private int[] pad = null;

        /// <summary>
        /// Static, so one comma separator array is shared by every GroupPanel instance.
        /// </summary>
        private static char[] separatori = new char[] { ',' };

        private bool levelHide = false;

        // no cross visible
        private bool denyCrossVisible;

        /// <summary>
        /// NoInlining keeps this and the other members as separate call frames that the JIT never
        /// folds into callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetHide()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDenyCrossVisible() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDeniedCrossVisible()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GroupPanel(bool bck, string str, ActivePanel[] arrP, int row, int col, int w, int h, string id, string fColor, string bColor, bool og, int[] arrPad, Image image, ImageLayout imgLayout, bool customerHide) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Propagate_MouseEnter(object sender, System.EventArgs e) { }//end Propagate_MouseEnter
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareLayout() { }//end PrepareLayout
        
    }//end public class GroupPanel : ActivePanel
}
