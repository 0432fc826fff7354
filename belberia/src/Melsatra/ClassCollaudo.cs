using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace Melsatra
{
    /// <summary>
    /// Every field and method here is static, so an instance carries no state of its own.
    /// </summary>
    public class Collaudo
    {
        /// <summary>
        /// This holds only space and tab. Newlines and other whitespace are not included.
        /// </summary>
        private static char[] blanks = { ' ', '\t' };

        /// <summary>
        /// Index 0 is an empty string, so the first real column name sits at index 1.
        /// </summary>
        private static string[] colNameCollaudi = {"", "COD_MERCELOGICO_CHIAVE", "COD_GRUPPO", "COD_PRODOTTO", "DESCRIZIONE", "NUM_SERIALE", "DATA_CREAZIONE", "COMMESSA_DUCATI", "CLIENTE", "APPLICAZIONE",
                    "FIRMA_SW", "VERSIONE_SW", "REVISIONE_HW", "DATA_COLLAUDO", "NOTE", "COLLAUDATORE", "COD_UB_MANUFACTURING", "COR_UA_MANUFACTURING", "LINEA_MANUFACTURING", "MACCHINA_MANUFACTURING", 
                    "CASSA_MANUFACTURING", "LOCAZIONE_CASSA_MANUFACTURING", "MEZZANINO_MANUFACTURING", "LOCAZIONE_MEZZANINO_MANUFACTURING", "NOTE_MANUFACTURING", "COD_RIL", "REPAIR_COUNTER", "LAST_COLLAUDO", "MATRICOLA_CONFIG", "FIRST_COLLAUDO",
                    "FIRST_COLLAUDATORE"};
        public static string elencoGruppiMercelogiciCoallaudabili = "";
        /// <summary>
        /// ODBC connection string of the register ("DSN=" and the data source the INI key
        /// collaudiDsn names).
        /// </summary>
        public static string connectionString;
        /// <summary>
        /// The table and its code and description columns that Find searches, by search type.
        /// </summary>
        private static string[][] searchTables = {
            new string[] { "prodotti", "cod_prodotto", "descrizione" },
            new string[] { "clienti", "cod_cliente", "descrizione" },
            new string[] { "collaudatori", "cod_collaudatore", "descrizione" } };

        public Collaudo()
        {

        }

        /// <summary>
        /// The rows the query gives, as table tableName; arrCol holds the query's parameter
        /// values in order.
        /// </summary>
        private static DataSet GetDataSetGenericFromAdapter(object connectionString, object queryString, object tableName, object arrCol)
        {
            DataSet ds = new DataSet();
            using (OdbcConnection conn = new OdbcConnection((string)connectionString))
            using (OdbcCommand cmd = Command(conn, (string)queryString, (string[])arrCol))
            using (OdbcDataAdapter adapter = new OdbcDataAdapter(cmd))
            {
                adapter.Fill(ds, (string)tableName);
            }
            return ds;
        }

        private static DataSet GetDataSet(Object connectionString, Object queryString, Object tableName)
        {
            return GetDataSetGenericFromAdapter(connectionString, queryString, tableName, new string[0]);
        }

        /// <summary>
        /// The command of the query with its '?' placeholders bound to values in order (null is
        /// NULL).
        /// </summary>
        private static OdbcCommand Command(OdbcConnection conn, string queryString, string[] values)
        {
            OdbcCommand cmd = new OdbcCommand(queryString, conn);
            foreach (string v in values)
                cmd.Parameters.Add(new OdbcParameter("", OdbcType.VarChar) { Value = (object)v ?? DBNull.Value });
            return cmd;
        }

        public static DataTable RicercaCollaudo__(bool wildcard, string sn, string pn, string descriz_V, string cliente_V, string verSW_V, string dateBegin, string dateEnd)
        {
            return null;
        }

        public static string[] RicercaCollaudatore__(string strName)
        {
            return null;
        }

        /// <summary>
        /// The description of product strPN, or null when the register has no such product.
        /// </summary>
        public static string RicercaDescrizione(string strPN)
        {
            DataTable dt = GetDataSetGenericFromAdapter(connectionString, "SELECT descrizione FROM prodotti WHERE cod_prodotto = ?", "prodotti", new string[] { strPN }).Tables[0];
            return dt.Rows.Count > 0 ? (string)dt.Rows[0][0] : null;
        }

        /// <summary>
        /// Whether the register holds a test of unit numSeriale of product codProdotto.
        /// </summary>
        public static bool VerificaPresenzaCollaudo(string numSeriale, string codProdotto)
        {
            DataTable dt = GetDataSetGenericFromAdapter(connectionString, "SELECT count(*) FROM collaudi WHERE num_seriale = ? AND cod_prodotto = ?", "collaudi", new string[] { numSeriale, codProdotto }).Tables[0];
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// The codes and descriptions of the list tipo (product, customer, tester) that start
        /// with strCode and hold strDescrip (empty ones match all), sorted by code; any other
        /// type searches the testers.
        /// </summary>
        public static DataTable RicercaItem(tSearch tipo, string strCode, string strDescrip)
        {
            string[] t = searchTables[tipo == tSearch.Prodotto ? 0 : tipo == tSearch.Cliente ? 1 : 2];
            string query = "SELECT " + t[1] + " AS codice, " + t[2] + " AS descrizione FROM " + t[0]
                + " WHERE " + t[1] + " LIKE ? AND " + t[2] + " ILIKE ? ORDER BY " + t[1];
            return GetDataSetGenericFromAdapter(connectionString, query, t[0], new string[] { (strCode ?? "") + "%", "%" + (strDescrip ?? "") + "%" }).Tables[0];
        }

        /// <summary>
        /// Runs the statement (its '?' bound to arrValues in order); true when it changed a row.
        /// </summary>
        private static bool ExecuteQuery(Object connectionString, Object queryString, string[] arrValues)
        {
            using (OdbcConnection conn = new OdbcConnection((string)connectionString))
            using (OdbcCommand cmd = Command(conn, (string)queryString, arrValues))
            {
                conn.Open();
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        private static string[] EscapeSingleQuoteArr(Object arrStr)
        {
            return null;
        }

        /// <summary>
        /// A new test row: arrvalstr[i] is the value of column colNameCollaudi[i] (i from 1).
        /// </summary>
        public static bool InserimentoCollaudo(string[] arrvalstr)
        {
            string[] cols = new string[colNameCollaudi.Length - 1];
            string[] marks = new string[cols.Length];
            string[] values = new string[cols.Length];
            for (int i = 1; i < colNameCollaudi.Length; i++)
            {
                cols[i - 1] = colNameCollaudi[i];
                marks[i - 1] = "?";
                values[i - 1] = arrvalstr[i];
            }
            return ExecuteQuery(connectionString, "INSERT INTO collaudi (" + string.Join(", ", cols) + ") VALUES (" + string.Join(", ", marks) + ")", values);
        }

        /// <summary>
        /// The test rows of the unit (NUM_SERIALE and COD_PRODOTTO of arrvalstr) take the
        /// values of arrvalstr that are not null; the others stay.
        /// </summary>
        public static bool UpdateCollaudo(string[] arrvalstr)
        {
            List<string> sets = new List<string>();
            List<string> values = new List<string>();
            for (int i = 1; i < colNameCollaudi.Length; i++)
            {
                if (arrvalstr[i] == null)
                    continue;
                sets.Add(colNameCollaudi[i] + " = ?");
                values.Add(arrvalstr[i]);
            }
            values.Add(arrvalstr[Array.IndexOf(colNameCollaudi, "NUM_SERIALE")]);
            values.Add(arrvalstr[Array.IndexOf(colNameCollaudi, "COD_PRODOTTO")]);
            return ExecuteQuery(connectionString, "UPDATE collaudi SET " + string.Join(", ", sets) + " WHERE num_seriale = ? AND cod_prodotto = ?", values.ToArray());
        }

        /// <summary>
        /// The provisional label of unit strNumSeriale from template eticSource (its "$SN;"
        /// takes the serial number), spooled to the print server; simula makes it and sends
        /// nothing.
        /// </summary>
        public static void PrintEtichettaProvvisorio474(string eticSource, string strNumSeriale, bool simula)
        {
            if (string.IsNullOrEmpty(eticSource))
                return;
            string body = eticSource.Replace("$SN;", strNumSeriale);
            if (!simula)
                ZetaIni.ToSpool(body, "474", strNumSeriale, simula);
        }

    }

    /// <summary>
    /// This implements the non-generic IComparer, so it takes Object arguments and fits APIs such
    /// as ArrayList.Sort.
    /// </summary>
    public class NaturalSortComparer : System.Collections.IComparer
    {
        /// <summary>
        /// StrCmpLogicalW is the wide-character Windows shell comparison that treats runs of digits
        /// as numbers, so "item2" sorts before "item10". CharSet.Unicode matches its wide-string
        /// parameters.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shlwapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int StrCmpLogicalW(String x, String y);
        public virtual int Compare(Object x, Object y)
        {
            return 0;
        }
    }
}
