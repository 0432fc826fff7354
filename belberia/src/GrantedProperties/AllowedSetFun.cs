using System.Management;

namespace GrantedProperties
{
    /// <summary>
    /// Static helpers for showing and converting permitted-function sets; they keep no state
    /// between calls.
    /// </summary>
    public class AllowedSetFun
    {
        public static string ShowFormattedBitmap16(int val)
        {
            return null;
        }

        /// <summary>
        /// The names of the board families in the set, e.g. "MAV, LAB3", "AllBoards" or "None".
        /// </summary>
        public static string ShowListAS(tAllowedSetDue val)
        {
            return val.ToString();
        }

        public static string ShowListAS(int val)
        {
            return null;
        }

        public static int Convert2Bitmap(string allowedStr)
        {
            return 0;
        }
    }
}
