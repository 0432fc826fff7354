using System.Windows;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Schema;
        
namespace belberia
{
    /// <summary>
    /// Enable flags for the DL page's group boxes and clock controls. A new instance has everything
    /// off except BDL conversion.
    /// </summary>
    public class PageDLboolValues
    {
        public bool groupBoxDump;
        public bool groupBoxMonitor;
        public bool groupBoxConvertBDL;
        public bool groupBoxHeaderOp;
        public bool groupBoxGenInfo;
        public bool groupBoxClockDL;
        public bool groupBoxResetDL;
        public bool clockButtonRead;
        public bool clockButtonSet;
        public bool clockButtonSetAny;
        public bool clockDateTimePicker;
        public bool remoteDisplay;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PageDLboolValues()
        {
            groupBoxDump = false;
            groupBoxMonitor = false;
            // The only flag that starts true.
            groupBoxConvertBDL = true;
            groupBoxHeaderOp = false;
            groupBoxGenInfo = false;
            groupBoxClockDL = false;
            groupBoxResetDL = false;
            clockButtonRead = false;
            clockButtonSet = false;
            clockButtonSetAny = false;
            clockDateTimePicker = false;
            remoteDisplay = false;
        }
    }
}
