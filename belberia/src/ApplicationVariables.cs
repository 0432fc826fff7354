namespace belberia
{
    /// <summary>
    /// Program-wide switches.
    /// </summary>
    public static class ApplicationVariables
    {
        /// <summary>
        /// When true, the table dialogs offer only encrypted table files, not plain ones.
        /// </summary>
        public static bool BlockTablesPlain;
    }
}
