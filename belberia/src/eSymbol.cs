namespace belberia
{
    /// <summary>
    /// ASCII control characters of the board protocols, by name.
    /// </summary>
    public enum eSymbol : byte
    {
        SOH = 0x01,
        STX = 0x02,
        ETX = 0x03,
        EOT = 0x04,
        S0 = 0x0E
    }
}
