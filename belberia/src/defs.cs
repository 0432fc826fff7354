namespace belberia
{
    using System;
    using System.Diagnostics;
    using System.IO;

    /// <summary>
    /// Program-wide definitions: the INI file's name and the helpers IniManager uses.
    /// </summary>
    public static class defs
    {
        public const string INI_FILE_NAME = "belberia.ini";

        public static double GetFileSizeMB(string path)
        {
            return new FileInfo(path).Length / (1024.0 * 1024.0);
        }

        public static void WriteSysEx(Exception ex)
        {
            Trace.WriteLine(DateTime.Now + " " + ex);
        }

        /// <summary>
        /// Logs an error that was caught and passed over, by its code.
        /// </summary>
        public static void ManualErrorReset(int code)
        {
            Trace.WriteLine(DateTime.Now + " error " + code);
        }
    }
}
