namespace belberia
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Appends error marks, each with its time, to ErrorLog.txt in the log folder under
    /// CostantData.HomePath.
    /// </summary>
    public static class ErrorLog
    {
        public static void WriteErrorLog(StringBuilder sb)
        {
            string folder = Path.Combine(CostantData.HomePath, "Z", CostantData.logFolderName);
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "ErrorLog.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + sb.ToString());
        }
    }
}
