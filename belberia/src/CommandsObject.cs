/*
 * Shows each command group as a page of a multi-line tab control and offers lookups that search
 * those groups by name for commands, panels and description panels. The constructor builds one
 * page per group and takes the tab alignment from a stored registry setting. It also hooks each
 * group's description panel so that its CommandPressed events reach this control. Pressing Escape
 * while the tests group tab is selected raises TablesCmd to subscribers. ClearTabs disposes the
 * pages' children and drops the group array, so the lookups must not run after it until groups are
 * set again.
 */
using System;
using System.Windows.Forms;
using System.Xml; // Needed for XML Support
using System.Xml.Serialization; // Needed for Seri
using System.Collections.Generic;
using System.Drawing;


namespace belberia
{
    public partial class CommandsObject : TabControl
    {
        /// <summary>
        /// Groups passed to the constructor. Every lookup method walks this array, and ClearTabs
        /// sets it to null.
        /// </summary>
        public CommandsGenericObject[] arrCommandsGroup;
        private TabPage[] arrTabPage;
        private ControlControlDelegate myControlAddControlCallback;
        private ControlControlDelegate myControlRemoveControlCallback;
        private ControlSetBooleanDelegate myControlSetEnableCallback;
        private ControlSetColorDelegate myControlSetColorCallback;
        /// <summary>
        /// Holds the arguments of the last TablesCmd raised by the Escape handler.
        /// </summary>
        public TablesDataEventArgs cdmDataArgs;


        /// <summary>
        /// Pages are filled in the same order as arrCG, so page i carries group i's name as its
        /// caption.
        /// </summary>
        public CommandsObject(CommandsGenericObject[] arrCG)
        {
            int i = 0;
            this.arrCommandsGroup = arrCG;
            this.arrTabPage = new TabPage[arrCommandsGroup.Length];
            foreach (CommandsGenericObject group in this.arrCommandsGroup)
            {
                TabPage tabp = new TabPage(group.groupName);
                tabp.BackColor = Color.White;
                this.arrTabPage[i++] = tabp;
            }

            // A stored value that matches neither layout key leaves Alignment at the TabControl
            // default.
            string tmp = RegistryMode.Retrieve(RegistryMode.keyHamburgerMenuCommandsMode);
            if (tmp.Equals(RegistryMode.keyHamburgerMenuCommandsLayoutVertical))
                this.Alignment = TabAlignment.Left;
            else if (tmp.Equals(RegistryMode.keyHamburgerMenuCommandsLayoutHorizontal))
                this.Alignment = TabAlignment.Top;

            this.SizeMode = TabSizeMode.FillToRight;
            this.ItemSize = new Size(120, 30);
            this.Padding = new Point(10, 3);
            this.Font = new Font(this.Font.FontFamily, 18F, FontStyle.Regular);
            foreach (TabPage tp in this.arrTabPage)
            {
                tp.AutoScroll = true;
                this.TabPages.Add(tp);
            }
            // Multiline lets the tabs wrap into extra rows when there are more groups than fit on
            // one row.
            this.Multiline = true;

            for (i = 0; i < this.arrCommandsGroup.Length; i++)
            {
                // Every group's description panel reports its CommandPressed to this control's
                // handler, so each group's des must be non-null.
                arrCommandsGroup[i].des.CommandPressed +=
                    new CommandEventHandler(CommandPressedHandler);
            }


            this.KeyDown += new KeyEventHandler(CommandsObject_KeyDown);
        }


        public event TablesDataEventHandler TablesCmd;
        /// <summary>
        /// Raises TablesCmd with this tab control as sender, and only when a subscriber is
        /// attached.
        /// </summary>
        protected virtual void OnTablesCommand(TablesDataEventArgs tdEA)
        {
            if (this.TablesCmd != null)
                this.TablesCmd(this, tdEA);
        }

        public void ClearTabs()
        {
            foreach (TabPage page in this.TabPages)
            {
                // Children are disposed from the last index down because disposing a control
                // removes it from its parent's collection, which would shift the indices of
                // children not yet visited.
                for (int i = page.Controls.Count - 1; i >= 0; i--)
                    page.Controls[i].Dispose();
                page.Controls.Clear();
            }

            this.Controls.Clear();
            this.TabPages.Clear();
            // After this the lookup methods would iterate a null array and throw, so they must not
            // be called until groups are set again.
            this.arrCommandsGroup = null;
        }


        private void ControlAddControl(Control parent, Control child)
        {
            parent.Controls.Add(child);
        }


        private void ControlRemoveControl(Control parent, Control child)
        {
            parent.Controls.Remove(child);
        }


        private void ControlSetEnable(Control control, Boolean en)
        {
            control.Enabled = en;
        }


        private void ControlSetColor(Control control, Color color)
        {
            control.BackColor = color;
            // Invalidate forces a repaint so the new back color shows at once.
            control.Invalidate();
        }

        
        /// <summary>
        /// Runs a linear search over groups, their structures and commands. It returns the first
        /// group that owns a command whose name matches exactly, typed as object, or null when none
        /// matches.
        /// </summary>
        public object GetObjectGroupId(String cmdName)
        {
            foreach(CommandsGenericObject cmdGroup in this.arrCommandsGroup)
                foreach (CommandsObjectStructure cmd in cmdGroup.cmdStruct)
                    foreach (CommandObject cmdObj in cmd.arrCmd)
                        if (cmdObj.cmdname.Equals(cmdName))
                            return cmdGroup;
            return null;
        }


        /// <summary>
        /// Matches on each group's description panel business name. The first match wins, and null
        /// is returned when none matches.
        /// </summary>
        public DescriptionPanel GetObjectDescriptionName(String desName)
        {
            foreach (CommandsGenericObject cmdGroup in this.arrCommandsGroup)
                if (cmdGroup.des.businessName.Equals(desName))
                    return cmdGroup.des;
            return null;
        }


        /// <summary>
        /// Searches the command panels of every structure in every group and returns the first one
        /// whose name matches exactly, or null.
        /// </summary>
        public CommandPanel GetObjectCommandPanelName(String name)
        {
            foreach (CommandsGenericObject cmdGroup in this.arrCommandsGroup)
                foreach(CommandsObjectStructure cmdSctructure in cmdGroup.cmdStruct)
                    foreach (CommandPanel cmdPanel in cmdSctructure.arrPnl)
                        if (cmdPanel.name.Equals(name))
                            return cmdPanel;
            return null;
        }


        /// <summary>
        /// Returns the ActivePanel that contains a matching item, not the item itself, or null when
        /// no item matches.
        /// </summary>
        public ActivePanel GetObjectActivePanelName(String name)
        {
            foreach (CommandsGenericObject cmdGroup in this.arrCommandsGroup)
                foreach (CommandsObjectStructure cmdSctructure in cmdGroup.cmdStruct)
                    foreach (ActivePanel actPanel in cmdSctructure.arrActPnl)
                        foreach(ActiveItemPanel actItem in actPanel.arrActPnl)
                            if (actItem.name.Equals(name))
                                return actPanel;
            return null;
        }


        private void CommandsObject_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the tab whose caption equals the tests group name reacts, and only to Escape.
            if (this.SelectedTab != null && this.SelectedTab.Text.Equals(Commons.TestsGroupName))
            {
                if (e.KeyCode == Keys.Escape)
                {
                    this.ConfirmRequiredGoCancel();
                }
            }
        }


        private void ConfirmRequiredGoCancel()
        {
            // A fresh argument object is created, stored in cdmDataArgs and raised on each Escape
            // press.
            this.cdmDataArgs = new TablesDataEventArgs(false, false, false, true, false);
            this.OnTablesCommand(this.cdmDataArgs);
        }
    }
}
