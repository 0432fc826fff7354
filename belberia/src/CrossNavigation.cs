/*
 * Switches to a back or next setup section when one of two parameter panels changes its value. The
 * constructor hooks each panel's value-change event to CheckTouched. It enables the first two
 * panels only where a target section exists. CheckTouched shows the sender's target and selects it
 * when it is a tab in a TabControl. Enabled and Visible changes are marshalled to each control's
 * UI thread.
 */
using System;
using Microsoft.Win32;
using System.Management;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.Data.Odbc;
using System.Drawing;
using System.Net.Sockets;
using System.Xml.XPath;
using Math=System.Math;
using Timer=System.Windows.Forms.Timer;
using Label=System.Windows.Forms.Label;
using TextBox=System.Windows.Forms.TextBox;
using ListBox=System.Windows.Forms.ListBox;
using ComboBox=System.Windows.Forms.ComboBox;
using Control=System.Windows.Forms.Control;
using CheckBox=System.Windows.Forms.CheckBox;
using Button=System.Windows.Forms.Button;
using Pen=System.Drawing.Pen;

namespace belberia
{
    /// <summary>
    /// Drives the back and next navigation between the configured setup sections and their
    /// parameter panels.
    /// </summary>
    public class CrossNavigation
    {
        private ControlSetBooleanDelegate myControlSetEnableCallback, myControlSetVisibleCallback;
        /// <summary>
        /// Parameter panels the navigation moves between.
        /// </summary>
        private ParameterPanel[] arrEvents;
	    private ParameterPanel tmpPP;
        private CfgSectionObject naviSection;
        private CfgSectionObject backSection;
        private CfgSectionObject nextSection;

        //初始化
        public CrossNavigation(CfgSectionObject naviSct, 
            CfgSectionObject[] effects, ParameterPanel[] events)
        {
            // effects: the section "back" leads to, then the one "next" leads to; events: the
            // back and the next parameter of the navigating section
            this.naviSection = naviSct;
            // A missing entry becomes null, which leaves that panel disabled and makes
            // CheckTouched ignore it; effects of length 1 gives a back target but no next target.
            this.backSection = effects.Length > 0 ? effects[0] : null;
            this.nextSection = effects.Length > 1 ? effects[1] : null;
            this.arrEvents = events;
            this.myControlSetEnableCallback = new ControlSetBooleanDelegate(this.ControlSetEnable);
            this.myControlSetVisibleCallback = new ControlSetBooleanDelegate(this.ControlSetVisible);
            // Every panel is hooked, but only indexes 0 and 1 map to a section, so changes on any
            // later panel make CheckTouched return false.
            foreach (ParameterPanel pp in this.arrEvents)
                pp.ParameterValueChanged += delegate(object s, EventArgs e) { this.CheckTouched(s); };
            if (this.arrEvents.Length > 0) this.ControlSetEnable(this.arrEvents[0], this.backSection != null);
            if (this.arrEvents.Length > 1) this.ControlSetEnable(this.arrEvents[1], this.nextSection != null);
        }

        //点击按键导航功能
        public bool CheckTouched(object sender)
        {
            CfgSectionObject target = null;
            if (this.arrEvents.Length > 0 && sender == this.arrEvents[0]) target = this.backSection;
            // This runs after the back check, so a panel placed at both indexes leads to the next
            // section.
            if (this.arrEvents.Length > 1 && sender == this.arrEvents[1]) target = this.nextSection;
            if (target == null) return false;
            this.tmpPP = (ParameterPanel)sender;
            this.ControlSetVisible(target, true);
            // A section outside a TabControl is only made visible, not selected.
            TabControl tc = target.Parent as TabControl;
            if (tc != null) tc.SelectedTab = target;
            return true;
        }

        //调用Enable
        private void ControlSetEnable(Control control, bool en)
        {
            // Off the UI thread, BeginInvoke queues this same method on the control's thread and
            // returns at once; there InvokeRequired is false and Enabled is set directly.
            if (control.InvokeRequired)
                control.BeginInvoke(this.myControlSetEnableCallback, new object[] { control, en });
            else
                control.Enabled = en;
        }

        //调用visible
        private void ControlSetVisible(Control control, bool en)
        { 
            // Same marshalling as ControlSetEnable, applied to Visible.
            if (control.InvokeRequired)
                control.BeginInvoke(this.myControlSetVisibleCallback, new object[] { control, en });
            else
                control.Visible = en;
        } 
    }
}
