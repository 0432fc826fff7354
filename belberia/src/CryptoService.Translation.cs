using System.Collections.Generic;

namespace belberia
{
    public partial class CryptoService
    {
        /// <summary>
        /// Names ConvertDvj2Encrypted leaves out of the translation dictionary.
        /// </summary>
        private List<string> arrNotTranslatedNames = new List<string>();
    }
}
