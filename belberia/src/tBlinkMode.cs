namespace belberia {
    /// <summary>
    /// This definition gather mode of a led display.
    /// </summary>
    public enum tBlinkMode : int {
        /// <summary>
        /// Values follow from position: Steady 1, Blink 2, Selftimer 3, Run 4.
        /// </summary>
        Unknown = 0,
        Steady,
        Blink,
        Selftimer,
        Run,
        blank, constOn, constOff, pause, hz
    }
}
