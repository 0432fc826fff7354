namespace belberia {
    /// <summary>
    /// The timing of the blink patterns: a second in ms, and the clocks (Hz) of the board's
    /// information cycle that the blink and run patterns follow.
    /// </summary>
    public partial class LedBlinker {
        private const int SECOND = 1000;
        private const int INFO_CYCLE_BLINK_LED_CLK_HZ = 1;
        private const int INFO_CYCLE_RUN_LED_CLK_HZ = 1;
    }
}
