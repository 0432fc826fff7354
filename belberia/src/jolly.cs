namespace belberia
{
    /// <summary>
    /// Texts of the bench panel (Lab3Generic): its fixed captions and how legends are shown.
    /// </summary>
    public static class jolly
    {
        public static string strLuci = "LUCI";
        public static string strTiltZero = "ZERO TILT";
        public static string strLeveling = "LIVELLAMENTO";

        /// <summary>
        /// A legend as a caption: in capitals (invariant culture); null stays null.
        /// </summary>
        public static string ApplUpper(string str)
        {
            return str == null ? null : str.ToUpperInvariant();
        }
    }

    /// <summary>
    /// The positions of the bench panel's texts in its legend list (Lab3Generic's arrLegende):
    /// 10 and 11 are its two messages, 17 and 18 the move enabled/disabled texts.
    /// </summary>
    public enum enumReadStartPanest
    {
        eButtonStart = 0,
        eButtonStop = 1,
        eButtonMove = 2,
        eButtonTiltZero = 3,
        eButtonAngleZero = 4,
        eLegendaStato = 5,
        eLegendaAngolo = 6,
        eLegendaStatoAggiuntivo = 7,
        eZeroAngleButtonPresent = 8,
        eZeroAngleButtonNotPresent = 9,
        eLabelStateAngle = 12,
        eLabelStateCurrent = 13,
        eLabelStateHPPS = 14,
    }
}
