// Stands in for the ODBC link to the production database (PostgreSQL). The connection parameter
// ("host|;|database|;|user|;|password|;|port") is set over the ODBC data source "collaudi" that
// stubs/db.sh registers; an empty part keeps the data source's value (db.sh's server listens on a
// free port, which the data source holds). query runs the SQL through System.Data.Odbc and gives
// the first row's values joined by '|' (NULL as ""), or "" when no row matches.
using System;
using System.Data.Odbc;

namespace Melsatra
{
    public class FormuleODBC
    {
        private string connectionString;

        public FormuleODBC(string connectionParameter)
        {
            string[] parts = connectionParameter.Split(new string[] { "|;|" }, StringSplitOptions.None);
            string[] keys = { "Servername", "Database", "Username", "Password", "Port" };
            OdbcConnectionStringBuilder csb = new OdbcConnectionStringBuilder { Dsn = "collaudi" };
            for (int i = 0; i < keys.Length; i++)
                if (parts[i] != "")
                    csb[keys[i]] = parts[i];
            connectionString = csb.ConnectionString;
        }

        public string query(string sql)
        {
            using (OdbcConnection conn = new OdbcConnection(connectionString))
            using (OdbcCommand cmd = new OdbcCommand(sql, conn))
            {
                conn.Open();
                using (OdbcDataReader r = cmd.ExecuteReader())
                {
                    if (!r.Read())
                        return "";
                    string[] values = new string[r.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                        values[i] = r.IsDBNull(i) ? "" : r.GetValue(i).ToString();
                    return string.Join("|", values);
                }
            }
        }
    }
}
