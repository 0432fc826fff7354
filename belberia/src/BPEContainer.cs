/*
 * Exposes two shared static values: a separator character set and an en-US culture.
 */
using System.IO.Ports;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using System.Globalization;

namespace belberia
{
    public class BPEContainer
	{
        /// <summary>
        /// Holds comma and semicolon; the field and array are public and writable.
        /// </summary>
        public static char[] FieldSeparators = new char[] { ',', ';' };
        public static CultureInfo ci_en_US = new CultureInfo("en-US");
	}
}
