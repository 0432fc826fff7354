using System;

namespace belberia
{
    public partial class FirmwareUpdaterDialog
    {
        /// <summary>
        /// The folder the firmware dialog opens first, beside the other default folders.
        /// </summary>
        public static string defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\WELRAVIA\" + "firmware";
    }
}
