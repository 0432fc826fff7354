/*
 * Builds a tab page that holds its own TabControl, whose pages are the group's sub-sections. Load
 * must run first: it stores the add and clear callbacks, creates the TabControl, adds the visible
 * sub-sections and subscribes Tab_Selected. AddTabPage routes each add onto the control's own
 * thread through the stored callback. Pages titled "Advanced Setting" and "Language Setting" are
 * cleared, removed or added back according to Ctx.ShowPasswordAfter, both at load and on each tab
 * change.
 */
using System.Windows.Forms;

namespace belberia
{
    public class CfgSectionGroupObject : TabPage
    {
        private bool dbBackColor;
        /// <summary>
        /// Created in Load. AddTabPage passes it to Invoke when called from a thread other than the
        /// one that owns the handle.
        /// </summary>
        private ControlControlDelegate myControlAddControlCallback;
        public ControlDoDelegate myControlClearCallback;
        public TabControl tabControl;
        public CfgSectionObject[] arrSubSections;
        private bool hidden;
        public string sectionGroupId;

        public CfgSectionGroupObject()
        {
        }

        public bool IsHidden()
        {
            return this.hidden;
        }

        public string GetId()
        {
            return this.sectionGroupId;
        }

        public void Load(bool bck, string str, string id, CfgSectionObject[] ass, bool levelHide)
        {
            // With levelHide the page stays empty: no TabControl is created and no sub-section is
            // added.
            if (levelHide == true)
            {
                return;
            }

            this.dbBackColor = bck;

            this.myControlAddControlCallback = new ControlControlDelegate(ControlAddControl);
            this.myControlClearCallback = new ControlDoDelegate(ControlClear);

            if (bck == true) { this.BackColor = Ctx.BKDefaultColor; }

            this.sectionGroupId = id;

            this.tabControl = new TabControl();
            // A TabControl is not a TabPage, so AddTabPage puts it directly on this page.
            this.AddTabPage(tabControl);
            this.Text = str;
            this.tabControl.Dock = DockStyle.Fill;

            this.arrSubSections = ass;

            for (int i = 0; i < this.arrSubSections.Length; i++)
            {
                // Only index 0 is tested, so a "System" section at any other position stays
                // visible.
                if ((i == 0) && (this.arrSubSections[i].Text == "System"))
                this.arrSubSections[i].hidden = true;

                if (this.arrSubSections[i].IsHidden() == false)
                {
                    this.AddTabPage(this.arrSubSections[i]);
                    // With ShowPasswordAfter false these two pages are still added, but their
                    // content is cleared.
                    if (((this.arrSubSections[i].Text == "Advanced Setting") ||
                        (this.arrSubSections[i].Text == "Language Setting")) && (Ctx.ShowPasswordAfter == false))
                    {
                        this.arrSubSections[i].ControlClear();
                    }
                }
            }
            // Requires arrSubSections[0] to be a CfgStoreSectionObject; otherwise the cast throws
            // InvalidCastException.
            if (BoardPropertiesObject.m93 == true)
            {
                ((CfgStoreSectionObject)this.arrSubSections[0]).instanceM93.FlowControlUpdate_();
            }

            if (this.IsHidden() == false)
            {
                this.tabControl.Selected += Tab_Selected;
            }

            this.hidden = false;
        }

        public void AddTabPage(Control child)
        {
            // The group's tab control goes on this page, the sections into the tab control. Invoke
            // runs the add on the thread that owns the handle, when called from another thread.
            Control parent = (child is TabPage) ? (Control)this.tabControl : this;
            if (this.InvokeRequired)
                this.Invoke(this.myControlAddControlCallback, new object[] { parent, child });
            else
                this.ControlAddControl(parent, child);
        }

        public void ControlAddControl(Control parent, Control child)
        {
            parent.Controls.Add(child);
        }

        public void ControlClear(Control control)
        {
            // Removes all child controls from the given control.
            control.Controls.Clear();
        }

        /// <summary>
        /// On any tab change, only the first visible sub-section is handled (break); when the
        /// protected pages go, the selection goes back to index 0.
        /// </summary>
        private void Tab_Selected(object sender, TabControlEventArgs e)
        {
            for (int j = 0; j < this.arrSubSections.Length; j++)
            {
                if (this.arrSubSections[j].IsHidden() == false)
                {
                    if (Ctx.ShowPasswordAfter == true)
                    {
                        this.tabControl.SelectedIndex = 0;
                        this.arrSubSections[j].ControlClear();
                        if ((this.arrSubSections[j].Text == "Advanced Setting") ||
                        (this.arrSubSections[j].Text == "Language Setting"))
                        {
                            // RemoveAt takes j, the index in arrSubSections, as the tab-page
                            // index. It throws ArgumentOutOfRangeException when the TabControl has
                            // fewer than j + 1 pages.
                            this.tabControl.TabPages.RemoveAt(j);
                        }
                    }
                    else
                    {
                        if ((this.arrSubSections[j].Text == "Advanced Setting") ||
                        (this.arrSubSections[j].Text == "Language Setting"))
                        {
                            // With ShowPasswordAfter false, the protected page is added to the
                            // TabControl again and its content is rebuilt.
                            this.AddTabPage(this.arrSubSections[j]);
                            this.arrSubSections[j].ControlAddControl();
                        }
                    }
                    break;
                }
            }
        }
    }
}
