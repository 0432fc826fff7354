// Stands in for the ODBC link to the production database (PostgreSQL), which is not on this
// host. The database named in the connection parameter ("host|;|database|;|user|;|password|;|port")
// is a folder of text tables: <table>.txt, tab-separated, the column names on the first line.
// query runs "select <columns> from <table> [alias] where <column> = '<value>'" and gives the
// first matching row's selected values joined by '|', or "" when no row matches.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Melsatra
{
    public class FormuleODBC
    {
        private string database;

        public FormuleODBC(string connectionParameter)
        {
            database = connectionParameter.Split(new string[] { "|;|" }, StringSplitOptions.None)[1];
        }

        public string query(string sql)
        {
            Match m = Regex.Match(sql, @"^\s*select\s+(.+?)\s+from\s+(\w+)(?:\s+\w+)?\s+where\s+(?:\w+\.)?(\w+)\s*=\s*'((?:[^']|'')*)'\s*$",
                                  RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success)
                throw new ArgumentException("Query not understood: " + sql);
            string[] lines = File.ReadAllLines(Path.Combine(database, m.Groups[2].Value + ".txt"));
            string[] columns = lines[0].Split('\t');
            string[] selected = m.Groups[1].Value.Split(',');
            int key = Array.IndexOf(columns, m.Groups[3].Value);
            string value = m.Groups[4].Value.Replace("''", "'");
            for (int i = 1; i < lines.Length; i++)
            {
                string[] row = lines[i].Split('\t');
                if (row[key] != value)
                    continue;
                for (int j = 0; j < selected.Length; j++)
                {
                    string name = selected[j].Trim();
                    selected[j] = row[Array.IndexOf(columns, name.Substring(name.IndexOf('.') + 1))];
                }
                return string.Join("|", selected);
            }
            return "";
        }
    }
}
