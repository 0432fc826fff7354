using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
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

        public Collaudo()
        {

        }

        private static DataSet GetDataSetGenericFromAdapter(object connectionString, object queryString, object tableName, object arrCol)
        {
            return null;
        }

        private static DataSet GetDataSet(Object connectionString, Object queryString, Object tableName)
        {
            return null;
        }

        public static DataTable RicercaCollaudo__(bool wildcard, string sn, string pn, string descriz_V, string cliente_V, string verSW_V, string dateBegin, string dateEnd)
        {
            return null;
        }

        public static string[] RicercaCollaudatore__(string strName)
        {
            return null;
        }

        public static string RicercaDescrizione(string strPN)
        {
            return null;
        }

        public static bool VerificaPresenzaCollaudo(string numSeriale, string codProdotto)
        {
            return true;
        }

        public static DataTable RicercaItem(tSearch tipo, string strCode, string strDescrip)
        {
            return null;
        }

        private static bool ExecuteQuery(Object connectionString, Object queryString)
        {
            return true;
        }

        private static string[] EscapeSingleQuoteArr(Object arrStr)
        {
            return null;
        }

        public static bool InserimentoCollaudo(string[] arrvalstr)
        {
            return true;
        }

        public static bool UpdateCollaudo(string[] arrvalstr)
        {
            return true;
        }

        public static void PrintEtichettaProvvisorio474(string eticSource, string strNumSeriale, bool simula)
        {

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
