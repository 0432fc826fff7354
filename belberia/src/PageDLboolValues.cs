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

        /// <summary>
        /// The flags of a user of this level: a Guest (or Unknown) has only BDL conversion; a User
        /// also dump, general info and reading the clock; a Supervisor also monitor, header,
        /// setting the clock and remote display; Root also reset and setting any time.
        /// </summary>
        public void SetLevel(tUserLevel level)
        {
            bool user = level >= tUserLevel.User;
            bool supervisor = level >= tUserLevel.Supervisor;
            bool root = level >= tUserLevel.Root;

            groupBoxConvertBDL = true;
            groupBoxDump = user;
            groupBoxGenInfo = user;
            groupBoxClockDL = user;
            clockButtonRead = user;
            groupBoxMonitor = supervisor;
            groupBoxHeaderOp = supervisor;
            clockButtonSet = supervisor;
            clockDateTimePicker = supervisor;
            remoteDisplay = supervisor;
            groupBoxResetDL = root;
            clockButtonSetAny = root;
        }
    }
}
