namespace Melsatra
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// La classe <see cref="LineParser"/> descrive un oggetto in grado di manipolare una stringa in formato csv (comma separated value).<br/>
    /// Se i campi nella stringa sono delimitati da doppi apici, allora questi vengono rimossi.<br/>
    /// In una lista linee di tipo csv il primo campo è chiave di accesso alla linea.
    /// </summary>
    /// <remarks>Classe poco efficiente per grandi stringhe.</remarks>
    public class LineParser
    {
        private static Char[] warrSepSc = new Char[] { ';' };

        private static Char[] warrSepRt = new Char[] { '\r' };
        private static Char[] warrSepNl = new Char[] { '\n' };
        private static byte[] arrSepSemiColon = new byte[] { 0x3b };

        private static byte[] arrSepReturn = new byte[] { 0x0d };
        private static byte[] arrSepNewLine = new byte[] { 0x0a };
        private static Char[] warrSepRecord = { '\r', '\n' };
        private static Char[] warrSepField = { ';' };
        private static Char[] warrSepFieldAndRecords = { ';', '\r', '\n' };
        private string str1;
        private string str2;
        private string str3;
        private string[] strArr;
        private static string endMarker = "\n";
        private static string sepMarker = "§";
        private static string newLine = "\r\n";
        private static String[] arrSep = new string[] { "§", "\r\n", "\n" };
        private static String[] arrSepMarker = new string[] { "§" };

        private System.Text.RegularExpressions.Regex regex;
        private System.Text.RegularExpressions.MatchCollection mc;

        /// <summary>
        /// Inizializza e restituisce un oggetto LineParser.
        /// </summary>
        /// <param name="separator"> il delimitatore di campo della stringa csv, se null il campo non ha delimitatori. </param>
        public LineParser(string separator)
        {
        }

        /// <summary>
        /// Inizializza e restituisce un oggetto LineParser specifico per gestire tabellle excel.
        /// </summary>
        public LineParser()
        {
        }

        /// <summary>
        /// Trova il best match di <paramref name="candidate"/> all'inteno di <paramref name="list"/>.
        /// </summary>
        /// <param name="list">A newline separated list of String values to search.</param>
        /// <param name="candidate">A String value to search for.</param>
        /// <param name="patternRegex">A regex pattern to be searched.</param>
        /// <returns>String, the exact or first match value; if no match, returns the rightmost lower match; if none found, null.</returns>
        public string BestFirstMatch(string list, string candidate, string patternRegex)
        {
            return null;
        }

        /// <summary>
        /// Verifica l'esistenza di un record il cui prefisso corrispmode a <paramref name="strKey"/>.
        /// </summary>
        /// <param name="strKey"> Il prefisso da ricercare. </param>
        /// <param name="list"> Lista di record. </param>
        /// <returns> restituisce true se trova un record con il prefisso <paramref name="strKey"/>.</returns>
        public bool ExistEntry(string list, string strKey)
        {
            return true;
        }

        /// <summary>
        /// Verifica l'esistenza di un record il cui primo campo corrispmode a <paramref name="numKey"/>.
        /// </summary>
        /// <param name="numKey"> Il prefisso numero da ricercare. </param>
        /// <param name="list"> Lista di record. </param>
        /// <returns>  restituisce true se utilizzando <see cref="LineParser(string)"/> trova un record il cui primo campo corrispmode a <paramref name="numKey"/>. </returns>
        public bool ExistNumKey(string list, ulong numKey)
        {
            return true;
        }

        /// <summary>
        /// Verifica l'esistenza di un campo all'interno di un record.
        /// </summary>
        /// <param name="pos"> La posizione del campo. <para/>
        /// <c>previo assegnamento</c>: <code> LineParser lp = new LineParser(); </code>
        /// </param>
        /// <param name="record"> La stringa in cui cercare il campo. </param>
        /// <returns> True o False. </returns>
        public bool ExistField(string record, int pos)
        {
            return true;
        }

        /// <summary>
        /// Restituisce la prima linea contenente la sottostringa <paramref name="strKey"/>.
        /// </summary>
        /// <param name="strKey"> La sottostringa da ricercare. </param>
        /// <param name="list"> Lista di record. </param>
        /// <returns> restituisce la stringa in cui è stata trovata per la prima volta <paramref name="strKey"/>. </returns>
        public string RetrieveFirstMatch(string list, string strKey)
        {
            return null;
        }

        /// <summary>
        /// Restituisce il <paramref name="pos"/>-esimo record.
        /// </summary>
        /// <param name="pos"> La posizione del record nell'insieme ordinato dei record, la prima posizione è 0. </param>
        /// <param name="list"> Lista di record. </param>
        /// <returns> restituisce il <paramref name="pos"/>-esimo record. </returns>
        public string RetrieveRecord(string list, int pos)
        {
            return null;
        }

        /// <summary>
        /// Restituisce il primo record.
        /// </summary>
        /// <param name="list"> Lista di record. </param>
        /// <returns> restituisce il primo record. </returns>
        public string RetrieveRecord(string list)
        {
            return null;
        }

        /// <summary>
        /// Restituisce il primo record la cui chiave corrisponde a <paramref name="strKey"/>.
        /// </summary>
        /// <param name="strKey"> La stringa di ricerca. </param>
        /// <param name="list"> Lista di record. </param>
        /// <returns> restituisce il primo record la cui chiave corrisponde a <paramref name="strKey"/>. </returns>
        public string RetrieveRecord(string list, string strKey)
        {
            return null;
        }

        /// <summary>
        /// Restituisce il numero dei record.
        /// </summary>
        /// <param name="list"> Lista di record. </param>
        /// <returns> restituisce il numero dei record. </returns>
        public int GetNumRecords(string list)
        {
            return 0;
        }

        /// <summary>
        /// Rimuove il primo record.
        /// </summary>
        /// <param name="list"> Lista di record. </param>
        /// <returns> restituisce la lista dei record privata del primo. </returns>
        public string PopRecord(string list)
        {
            return null;
        }

        /// <summary>
        /// Restituisce il <paramref name="pos"/>-esimo campo di un record.
        /// </summary>
        /// <param name="pos"> La posizione del campo nella sequenza ordinata dei campi, la prima posizione è 0. </param>
        /// <param name="record"> Il record; se string.empty, restituisce il <paramref name="pos"/>-esimo campo di this.list. </param>
        /// <returns> restituisce il <paramref name="pos"/>-esimo campo di <paramref name="record"/>. </returns>
        /// <remarks> il delimitatore del record deve essere un newline (\r o \n) e non deve esserci prima del delimitatore del primo campo. </remarks>
        public string RetrieveField(string record, int pos)
        {
            return null;
        }

        /// <summary>
        /// Restituisce il campo rintracciato in <paramref name="list"/> per il record con chiave <paramref name="strKey"/> e campo in posizione <paramref name="pos"/>.
        /// </summary>
        /// <param name="list">The string list.</param>
        /// <param name="strKey">The key string.</param>
        /// <param name="pos">The position of the field in the record.</param>
        /// <returns> restituisce il campo rintracciato. </returns>
        public string RetrieveRecordField(string list, string strKey, int pos)
        {
            return null;
        }

        /// <summary>
        /// Restituisce la lunghezza di un record.
        /// </summary>
        /// <param name="record"> Il record; se string.empty, restituisce il <paramref name="record"/> di this.list. </param>
        /// <returns> restituisce la lunghezza in campi di <paramref name="record"/>. </returns>
        /// <remarks> il delimitatore del record deve essere un newline (\r o \n) e non deve esserci prima del delimitatore del primo campo. </remarks>
        public int RecordLen(string record)
        {
            return 0;
        }

        /// <summary>
        /// Appende <paramref name="record"/> a <paramref name="list"/>.
        /// </summary>
        /// <param name="list"> Lista di record. </param>
        /// <returns> restituisce <paramref name="list"/> appeso di <paramref name="record"/>. </returns>
        public string AppendRecord(string list, string record)
        {
            return null;
        }

        /// <summary>
        /// Appende <paramref name="field"/> a <paramref name="record"/>.
        /// </summary>
        /// <param name="record"> Record a cui appendere. </param>
        /// <param name="field"> Campo da appendere. </param>
        /// <returns> restituisce il record con l'append del campo. </returns>
        public string AppendField(string record, string field)
        {
            return null;
        }

        /// <summary>
        /// Rimpiazza l'<paramref name="record"/> trovato con la chiave <paramref name="strKey"/> in <paramref name="list"/>. 
        /// </summary>
        /// <param name="list"> La lista dei record in cui cercare. </param>
        /// <returns> restituisce <paramref name="list"/> con <paramref name="record"/> al posto di <paramref name="strKey"/>. </returns>
        public string ReplaceRecord(string list, string strKey, string record)
        {
            return null;
        }

        /// <summary>
        /// Rimpiazza il campo in posizione <paramref name="pos"/> di <paramref name="record"/> con <paramref name="newfield"/>. 
        /// </summary>
        /// <param name="pos"> La posizione in cui altare il campo. </param>
        /// <param name="newfield"> Il nuovo valore del campo. </param>
        /// <param name="record"> Il record in cui effettuare la sostituzione. </param>
        /// <returns> restituisce <paramref name="record"/> con <paramref name="newfield"/> al posto del campo in posizione <paramref name="pos"/>. </returns>
        public string ReplaceField(string record, string newfield, int pos)
        {
            return null;
        }

        /// <summary>
        /// Restituisce un array dei valori del primo campo dei record.
        /// </summary>
        /// <param name="list"> Lista di record. </param>
        /// <returns> restituisce un array dei valori del primo campo dei record. </returns>
        public string[] RetrieveKeysArray(string list)
        {
            return null;
        }

        /// <summary>
        /// Restituisce un array dei record.
        /// </summary>
        /// <param name="list"> Lista di record. </param>
        /// <returns> restituisce un array dei record. </returns>
        public string[] RetrieveLinesArray(string list)
        {
            return null;
        }

        /// <summary>
        /// Restituisce un array dei record.
        /// </summary>
        /// <param name="list"> Lista di record. </param>
        /// <returns> restituisce un array dei record. </returns>
        public string[] RetrieveNonVoidLinesArray(string list)
        {
            return null;
        }

        /// <summary>
        /// Restituisce il numero delle linee di <paramref name="list"/>.
        /// </summary>
        /// <param name="list"> Lista di record. </param>
        /// <returns> restituisce il numero delle linee di <paramref name="list"/>. </returns>
        public int CountRecords(string list)
        {
            return 0;
        }

        /// <summary>
        /// Opera una formattazione di str considerando ogni linea un tab a parte
        /// lunghezza di ciascuna deve essere la medesima
        /// la stringa risultante viene delimitata dal valore "§".
        /// </summary>
        /// <param name="str"> stringa da formattare. </param>
        /// <param name="voidLinesAfterHeader"> numero linee vuote da inserire nell'header, se header c'è. </param>
        /// <param name="padDx"> spazio a destra di ciascun tab. </param>
        /// <param name="padSx"> spazio a sinistra di ciascun tab. </param>
        /// <returns> <paramref name="str"/> opportunamente formattata. </returns>
        public string FormatCSVtoTxt(string str, int padSx, int padDx, int voidLinesAfterHeader)
        {
            return null;
        }

        /// <summary>
        /// Restituisce i record ove <paramref name="strKey"/> è contenuto nella colonna in posizione <paramref name="column"/>.
        /// </summary>
        /// <param name="column"> La colonna in cui cercare. </param>
        /// <param name="list"> Lista di record. </param>
        /// <param name="strKey">  La stringa da ricercare. </param>
        /// <returns> restituisce un array dei record ove <paramref name="strKey"/> è il valore della colonna <paramref name="column"/>. </returns>
        public string[] RetrieveRecordsMatchingColumn(string list, string strKey, int column)
        {
            return null;
        }

        /// <summary>
        /// Restituisce i record ove <c>chiave1==key1 AND chiave2==key2</c>, con <c>chiave1</c> in posizione <paramref name="col1"/> e <c>chiave2</c> in posizione <paramref name="col2"/>.
        /// </summary>
        /// <param name="list">The string list.</param>
        /// <param name="key1">The key1 value.</param>
        /// <param name="col1">The key1 position.</param>
        /// <param name="key2">The key2 value.</param>
        /// <param name="col2">The key2 position.</param>
        /// <returns> restituisce i record richiesti. </returns>
        public string[] RetrieveRecordsMatchingTwoColumns(string list, string key1, int col1, string key2, int col2)
        {
            return null;
        }
    }
}
