/*
 * Loads settings from a key=value text file in the application's startup folder, if it exists and
 * is under 10 MB. Each line whose key matches a tIniKeys name, ignoring case, stores its trimmed
 * value in an array indexed by the key's int value. Callers read the values with GetValue and can
 * replace them with SetValue. A static status records whether the settings were read or later
 * modified.
 */
namespace belberia
{
    using System;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    public class IniManager
    {
        /// <summary>
        /// The key names are the tIniKeys names in their order, because a key is cast to int and
        /// used as an index into this array and into values.
        /// </summary>
        private static string[] keyNames = Enum.GetNames(typeof(tIniKeys));
        private string[] values;
        private string[] lines;
        private StringBuilder sb;
        private StreamReader sr;
        private string settingsPath;
        private static tStatusSettings status;
        private string rawStr;
        /// <summary>
        /// The section of the record lists (CrossDataBase) taken from the program's list file.
        /// </summary>
        public string Section;
        /// <summary>
        /// Splits on real carriage returns and on real line feeds.
        /// </summary>
        private static string[] terminators = new string[] { "\r", "\n" };
        private static string[] arrEQ = new string[] { "=" };

        public IniManager()
        {
            // The array must exist before Load, because parsing writes each matched value into it
            // by key index; keys absent from the file stay null.
            this.values = new string[keyNames.Length];
            this.Load();
        }

        public string GetKeyNameStr(tIniKeys key)
        {
            return keyNames[(int) key];
        }

        public string GetValue(tIniKeys key)
        {
            // A key never set, or a value that is empty after trimming, gives null.
            string[] parts = (this.values[(int) key] ?? string.Empty).Trim().Split(terminators, StringSplitOptions.RemoveEmptyEntries);
            // Only the first line of a stored value is returned, so a value set to "abc\ndef"
            // gives "abc".
            return parts.Length > 0 ? parts[0] : null;
        }

        private tIniKeys GetKey(string str)
        {
            foreach (tIniKeys current in Enum.GetValues(typeof(tIniKeys)))
            {
                // Both sides are lowered, so "PATH" and "path" match the same key; a string
                // matching no name gives tIniKeys.NULL.
                if (keyNames[(int) current].ToLower() == str.ToLower())
                {
                    return current;
                }
            }
            return tIniKeys.NULL;
        }

        private void Load()
        {
            status = tStatusSettings.Unknown;
            try
            {
                this.settingsPath = Path.Combine(Application.StartupPath, defs.INI_FILE_NAME);
                // A file of 10 MB or more is not read.
                if (File.Exists(this.settingsPath) && (defs.GetFileSizeMB(this.settingsPath) < 10.0))
                {
                    this.sr = File.OpenText(this.settingsPath);
                    this.rawStr = this.sr.ReadToEnd();
                    this.sr.Close();
                    status = tStatusSettings.FileRead;
                }
                this.Parse(this.rawStr);
                // Status is set to FileRead again because each SetValue call made during parsing
                // set it to Modified.
                status = tStatusSettings.FileRead;
            }
            catch (Exception exception)
            {
                // Any exception from reading or parsing is passed to defs.WriteSysEx, and values
                // parsed before it are kept.
                defs.WriteSysEx(exception);
            }
        }

        private void Parse(string str)
        {
            foreach (string text in str.Split(terminators, StringSplitOptions.RemoveEmptyEntries))
            {
                // Lines without '=' or ending in it, such as "name=", are skipped here.
                if ((text.IndexOf(arrEQ[0]) != -1) && (text.IndexOf(arrEQ[0]) != (text.Length - 1)))
                {
                    this.ParseLine(text);
                }
            }
        }

        private void ParseLine(string str)
        {
            if ((str != null) && (str.IndexOf(arrEQ[0]) > 0))
            {
                char[] separator = new char[] { arrEQ[0].ToCharArray()[0] };
                string[] strArray = str.Split(separator);
                // The line must hold exactly one '=', so "a=b=c" is ignored; IndexOf > 0 has
                // already rejected lines starting with '=', such as "=x".
                if (strArray.Length == 0x2)
                {
                    strArray[0] = strArray[0].Trim().ToLower();
                    strArray[1] = strArray[1].Trim();
                    foreach (tIniKeys current in Enum.GetValues(typeof(tIniKeys)))
                    {
                        // A value that is empty after trimming is not stored, and a key repeated
                        // later in the file overwrites the earlier value.
                        if ((keyNames[(int) current].ToLower() == strArray[0]) && (strArray[1] != string.Empty))
                        {
                            this.SetValue(current, strArray[1]);
                        }
                    }
                }
            }
        }

        public void SetValue(tIniKeys key, string val)
        {
            this.values[(int) key] = val;
            // Status is static, so a change through any instance is seen by all.
            status = tStatusSettings.Modified;
        }

        /// <summary>
        /// Of these states, the shown code sets only Unknown, FileRead and Modified.
        /// </summary>
        private enum tStatusSettings
        {
            Retrieved = 1,
            Saved = 3,
            Unknown = 0,
            Modified = 2,
            FileRead = 4
        }
    }
}
