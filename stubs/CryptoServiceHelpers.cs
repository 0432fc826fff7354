// Stands in for the outside VB6, path and keyword helper libraries that CryptoService's converters call.
using System;
using System.IO;
using System.Text;

namespace belberia
{
    public static class SafeVB6
    {
        /// <summary>
        /// The first length characters of str; all of it when shorter, "" for a length below 1.
        /// </summary>
        public static string Left(string str, int length)
        {
            return length <= 0 ? "" : (length >= str.Length ? str : str.Substring(0, length));
        }
    }

    public static class blockParser
    {
        /// <summary>
        /// The file path written in a link ("file:///C:/My%20Files/a.dvj") as a plain path.
        /// </summary>
        public static string hyperlinkLongFilename(string filepath)
        {
            Uri uri;
            if (Uri.TryCreate(filepath, UriKind.Absolute, out uri) && uri.IsFile)
            {
                return uri.LocalPath;
            }
            return Uri.UnescapeDataString(filepath);
        }
    }

    public static class MatlabSource
    {
        /// <summary>
        /// The path with every character a file name may not hold replaced by "_" in its name.
        /// </summary>
        public static string fixFilenameXml(string filepath)
        {
            string name = string.Join("_", Path.GetFileName(filepath).Split(Path.GetInvalidFileNameChars()));
            return filepath.Substring(0, filepath.Length - Path.GetFileName(filepath).Length) + name;
        }
    }

    public static class CSingleton
    {
        public static class EXT
        {
            /// <summary>
            /// Extension of the translation dictionary kept beside a device file.
            /// </summary>
            public static string dictionary = ".dictionary";
        }
    }

    public static class DefineReadonly
    {
        public static class WaveKeyword
        {
            public static string WaveLen = "WaveLen";
        }
    }

    public static class TextServicez
    {
        /// <summary>
        /// Long keywords SaveDvjCompactKeywords shortens to "~n".
        /// </summary>
        public static string[] arrDvjKeyWordsLongList = new string[0];
    }

    public static class MyVb6Utils
    {
        /// <summary>
        /// Writes body to path, in the system's ANSI code page when ansi is set, else in UTF-16.
        /// </summary>
        public static void WriteFileW(string path, string body, bool ansi)
        {
            File.WriteAllText(path, body, ansi ? Encoding.Default : Encoding.Unicode);
        }
    }

    public static class EVB
    {
        public static FileInfo Files(string path)
        {
            return new FileInfo(path);
        }
    }
}
