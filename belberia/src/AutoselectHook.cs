namespace belberia
{
    /// <summary>
    /// A device-interface entry selected automatically (LocalMachine.CreateAutoselectHook). The
    /// document fields are filled by BoardInterfaceObject when it opens an encrypted package:
    /// a file path, or a "File decryption failed" text.
    /// </summary>
    public class AutoselectHook
    {
        public string alias;
        public string filepath;
        /// <summary>
        /// Comma-separated part numbers the entry is restricted to; null when unrestricted.
        /// </summary>
        public string restrictionType;
        public string kryptoPath;
        public string datasheet;
        public string imagedoc;
        public string gsm;
        public string mipi;
    }
}
