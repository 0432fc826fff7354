using System.Collections.Generic;

namespace Melsatra
{
    /// <summary>
    /// The field data of a ZPL label, in label order.
    /// </summary>
    public class ZPLLabDefinition
    {
        public List<string> fields = new List<string>();
    }

    public static class ZPLLabCommon
    {
        /// <summary>
        /// The texts between each ^FD and the ^FS that ends it.
        /// </summary>
        public static ZPLLabDefinition InputDefinitionExtractorFromString(string zpl)
        {
            ZPLLabDefinition def = new ZPLLabDefinition();
            for (int i = zpl.IndexOf("^FD"); i >= 0; i = zpl.IndexOf("^FD", i + 3))
            {
                int end = zpl.IndexOf("^FS", i + 3);
                if (end < 0)
                    break;
                def.fields.Add(zpl.Substring(i + 3, end - i - 3));
            }
            return def;
        }
    }
}
