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

        }

        //点击按键导航功能
        public bool CheckTouched(object sender)
        {
            return true;
        }

        //调用Enable
        private void ControlSetEnable(Control control, bool en)
        {

        }

        //调用visible
        private void ControlSetVisible(Control control, bool en)
        { 
        } 
    }
}
