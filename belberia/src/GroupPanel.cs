/*
 * Draws a titled GroupBox that stacks a list of ActivePanels vertically, with padding, colors and
 * an optional background image. The constructor stores the settings and builds the box. It then
 * calls the base Populate with the padding, adds the box and runs PrepareLayout, which places each
 * child and links it back to this group. RefreshLabel shows the title only while at least one
 * child is visible. SetComboValue writes a value into the first ParameterPanel child.
 */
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
        public string groupPanelId = null;

        public string toolTipText = null;

        public string strForeColor = null;

        public string strBackColor = null;

        private GroupBox gBox = null;

        private bool dbBackColor = false;

        public ActivePanel[] arrActivePanel = null;		

        private int[] pad = null;

        private static char[] separatori = new char[] { ',' };

        /// <summary>
        /// Set from customerHide; when it is true, the group starts invisible.
        /// </summary>
        private bool levelHide = false;

        // no cross visible
        private bool denyCrossVisible;

        private string title;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetHide()
        {
            return levelHide;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDenyCrossVisible()
        {
            denyCrossVisible = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDeniedCrossVisible()
        {
            return denyCrossVisible;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GroupPanel(bool bck, string str, ActivePanel[] arrP, int row, int col, int w, int h, string id, string fColor, string bColor, bool og, int[] arrPad, Image image, ImageLayout imgLayout, bool customerHide)
        {
            dbBackColor = bck;
            groupPanelId = id;
            Name = id;
            strForeColor = fColor;
            strBackColor = bColor;
            // A null array becomes empty, so RefreshLabel, SetComboValue and PrepareLayout have
            // nothing to loop over.
            arrActivePanel = arrP ?? new ActivePanel[0];
            levelHide = customerHide;
            title = str;
            gBox = new GroupBox();
            gBox.Text = str;
            gBox.Dock = DockStyle.Fill;
            gBox.BackgroundImage = image;
            gBox.BackgroundImageLayout = imgLayout;
            // The box fills the whole panel, so it forwards mouse entry and the group still raises
            // its own MouseEnter.
            gBox.MouseEnter += new EventHandler(Propagate_MouseEnter);
            if (bck) BackColor = Color.LightBlue;
            color(fColor, bColor);
            // Four zeros are passed as the fallback for arrPad; PrepareLayout reads pad[0] as the
            // left inset and pad[1] as the top inset.
            pad = ReflectionUtils.Append(arrPad, new int[] { 0, 0, 0, 0 });
            Populate(this, row, col, w, h, pad, false, og);
            Controls.Add(gBox);
            PrepareLayout();
            // The group is hidden only after the layout is done, so the children are already
            // placed.
            if (customerHide) Visible = false;
        }

        /// <summary>
        /// The group's title while one of its panels shows; none shown, no title.
        /// </summary>
        public void RefreshLabel()
        {
            int n = 0;
            foreach (ActivePanel ap in arrActivePanel)
                if (ap.Visible) n++;
            // If no child is visible, the title becomes empty. For example, with three panels that
            // are all hidden, the box shows no text.
            gBox.Text = n > 0 ? title : "";
        }

        /// <summary>
        /// Sets the value of the group's first parameter (its selector).
        /// </summary>
        public void SetComboValue(int val)
        {
            // Only the first ParameterPanel gets the value, in invariant culture (12 becomes
            // "12"). Other panel types are skipped, and if there is no ParameterPanel nothing
            // happens.
            foreach (ActivePanel ap in arrActivePanel)
                if (ap is ParameterPanel)
                {
                    ((ParameterPanel)ap).SetStrValue(val.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    return;
                }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Propagate_MouseEnter(object sender, System.EventArgs e)
        {
            OnMouseEnter(e);
        }//end Propagate_MouseEnter
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Puts the group's panels one under the other inside the box, below its title.
        /// </summary>
        public void PrepareLayout()
        {
            // The panels are stacked from the top of the box's display area plus the top padding.
            // For example, with top 16, pad[1] 4 and heights 20 and 30, the panels go at y 20 and
            // y 40.
            int y = gBox.DisplayRectangle.Top + pad[1];
            foreach (ActivePanel ap in arrActivePanel)
            {
                // Each child is given a reference back to this group.
                ap.Group = this;
                ap.Location = new Point(gBox.DisplayRectangle.Left + pad[0], y);
                y += ap.Height;
                gBox.Controls.Add(ap);
            }
        }//end PrepareLayout
        
    }//end public class GroupPanel : ActivePanel
}
