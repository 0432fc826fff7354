/*
 * A monitor section that holds sub-sections and shows them in its own inner tab control. Load
 * builds that tab control, adds each sub-section's named panel to this section and, for
 * sub-sections flagged visible, adds their description panel to the tab control. It keeps the
 * indices of those shown sub-sections in arrShownIndexSub, then adds an empty tab page and finally
 * puts the tab control into this section. GetSelectedSection maps the inner tab's selected index
 * back to a sub-section through arrShownIndexSub.
 */
using System.Windows.Forms;
using System.Drawing;
 

namespace belberia
{
    public class MonitorSectionGroupObject : MonitorSectionObject
    {
        private bool dbBackColor;
        private ControlControlDelegate myControlAddControlCallback;
        public ControlDoDelegate myControlClearCallback;

        public System.Windows.Forms.TabControl tabControl;
        
        public MonitorSectionObject[] arrSubSections;

        public int[] arrShownIndexSub;
        public int selectedTabIndexSub;

        /// <summary>
        /// The base constructor runs first; all setup is done in Load.
        /// </summary>
        public MonitorSectionGroupObject(bool bck, string str, MonitorSectionObject[] ass, bool customerHide) : base()
        {
            Load(bck, str, ass, customerHide);
        }

        public MonitorSectionObject GetSelectedSection()
        {
            // SelectedIndex is -1 when no tab is selected, and null is returned in that case.
            if (tabControl.SelectedIndex >= 0)
            {
                return arrSubSections[arrShownIndexSub[tabControl.SelectedIndex]];
            }
            return null;
        }
        public bool IsHidden()
        {
            return (Visible == false);
        }

        public void Load(bool bck, string str, MonitorSectionObject[] ass, bool customerHide)
        {
            dbBackColor = bck;
            myControlAddControlCallback = new ControlControlDelegate(ControlAddControl);
            myControlClearCallback = new ControlDoDelegate(ControlClear);
            tabControl = new System.Windows.Forms.TabControl();
            tabControl.Appearance = System.Windows.Forms.TabAppearance.Normal;
            tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl.Location = new System.Drawing.Point(2, 6);
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(296, 441);
            tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            tabControl.Padding = new System.Drawing.Point(0, 0);
            tabControl.TabIndex = 0;
            tabControl.Multiline = true;
            // With bck true, the tab control and every page added by AddTabPage use the same light
            // steel blue background.
            if (dbBackColor)
                tabControl.BackColor = Color.LightSteelBlue;
            tabControl.ItemSize = new Size(87, 20);
            tabControl.Selected += new TabControlEventHandler(tab_Selected);

            arrSubSections = ass;
            // The inherited arrShownIndex is sized for all sub-sections and used as scratch space;
            // only its first j entries are kept.
            arrShownIndex = new int[arrSubSections.Length];
            int j = 0;
            for (int i = 0; i < arrSubSections.Length; i++)
            {
                Control obj = arrSubSections[i].GetNamedPanel();
                if (obj != null)
                {
                    ControlAddControl(this, obj);
                    if ((arrSubSections[i].isVisibleDescription) || (arrSubSections[i].isVisibleGeneric))
                    {
                        ControlAddControl(tabControl, arrSubSections[i].GetDescriptionPanel());
                        arrShownIndex[j] = i;
                        j++;
                    }

                }
                else
                {
                    // A sub-section without a panel is reported in a message box and skipped, so
                    // it is neither added nor counted as shown.
                    MessageBox.Show("Panel null - MonitorPanelGroupObject.Load");
                }
            }
            // Copies the shown indices into an array of exact length. With three sub-sections
            // where only 0 and 2 are shown, this gives {0, 2}.
            arrShownIndexSub = new int[j];
            for (int i = 0; i < j; i++)
            {
                arrShownIndexSub[i] = arrShownIndex[i];
            }
            // The empty page is added after the description panels, so it is the last tab.
            ControlAddControl(tabControl, new TabPage());
            // Controls[0] is the first shown description panel, or the empty page when no
            // sub-section is shown.
            tabControl.Controls[0].Dock = DockStyle.Fill;
            ControlAddControl(this, tabControl);
        }
        
        /// <summary>
        /// Wraps the child in a new page whose name and title are dbStr, then adds that page as a
        /// tab.
        /// </summary>
        public void AddTabPage(System.Windows.Forms.Control child) 
        {
            System.Windows.Forms.TabPage tabDesc = new System.Windows.Forms.TabPage();
            tabDesc.Location = new System.Drawing.Point(4, 4);
            tabDesc.Name = dbStr;
            tabDesc.Padding = new System.Windows.Forms.Padding(3);
            tabDesc.Size = new System.Drawing.Size(288, 358);
            tabDesc.TabIndex = 4;
            tabDesc.Text = dbStr;
            tabDesc.UseVisualStyleBackColor = true;
            if (dbBackColor)
                tabDesc.BackColor = Color.LightSteelBlue;

            // The child goes into the page before the page is added to the tab control.
            ControlAddControl(tabDesc, child);
            ControlAddControl(tabControl, tabDesc);
        }

        public void ControlAddControl(Control parent, Control child)
        {
            if ((parent.InvokeRequired != true))
            {
                parent.Controls.Add(child);
                parent.Refresh();
            }
            else
            {
                parent.Invoke(myControlAddControlCallback, parent, child);
            }
        }

        /// <summary>
        /// Clears directly, with no thread check; it is the target of myControlClearCallback, which
        /// a caller can pass to Invoke.
        /// </summary>
        public void ControlClear(Control control)
        {
            control.Controls.Clear();
        }

        private void tab_Selected(object sender, TabControlEventArgs e)
        {
            // One is subtracted from the tab index, so selecting the first tab stores -1.
            selectedTabIndexSub = tabControl.SelectedIndex - 1;
        }

    }
}
