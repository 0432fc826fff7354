namespace belberia
{
    using System;
    using System.Collections;
    using System.IO;

    /// <summary>
    /// Program-wide names NamesContainer builds its folders from. HomePath is a folder of the
    /// user's documents (the home folder on Linux), so it can be written to.
    /// </summary>
    public static class CostantData
    {
        public static string HomePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "WELRAVIA");
        public static string logFolderName = "Log";
        public static string checkUpdateFolderName = "CheckUpdate";

        /// <summary>
        /// Key of the main form's name in htNameContainer.
        /// </summary>
        public static string csStrMainFormName = "MainFormName";
        public static Hashtable htNameContainer = new Hashtable() { { csStrMainFormName, "Form1" } };
    }
}
