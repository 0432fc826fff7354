using System.Collections.Generic;
using System.Threading;

namespace belberia
{
    public partial class Form1
    {
        /// <summary>
        /// The terminal's language and the keys of the plus/minus commands the device resources
        /// name (JsonExpandoResource).
        /// </summary>
        public static NeutrinoDBmanager neutrinoDBmanager = new NeutrinoDBmanager();
    }

    public class NeutrinoDBmanager
    {
        public HashSet<string> plusSignHashKeys = new HashSet<string>();

        /// <summary>
        /// The two-letter code of the language the program shows ("en", "it", ...).
        /// </summary>
        public string GetTerminalLanguage()
        {
            return Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
        }

        public void UpdatePlusSignHashKeys(string key)
        {
            plusSignHashKeys.Add(key.Trim());
        }
    }
}
