namespace belberia
{
    /// <summary>
    /// Device context shared by all panels: the words a device file uses and the flags its
    /// board property lines switch on (PropertiesObject.Load).
    /// </summary>
    public static partial class Ctx
    {
        public const string s_YES = "YES";
        public const string s_SYNTAXERROR = "SYNTAXERROR";
        public const string s_M93STORE = "M93STORE";

        public static bool readTillEndOfStringTable = false;
        public static bool renameBsdFileUsingFsk = false;
        public static bool gmdssOnly = false;
        public static bool versionContainerChecksOnFirstParameter = false;
        public static bool readTillSeparatorForNumbers = false;
        public static bool canEditCriticalParameter = false;
        public static bool alwaysUploadCheck_ = false;
        /// <summary>
        /// On unless the board is an MF20 (string tables only).
        /// </summary>
        public static bool cardinalToYes = true;
    }
}
