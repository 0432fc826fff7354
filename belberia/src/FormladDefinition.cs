namespace belberia
{
    /// <summary>
    /// This definition gather family of micro.
    /// </summary>
    public enum eFamily : int
    {
        /// <summary>
        /// Values run from dsPIC30F 0 to PIC24F 3. With no Unknown member, an unset field reads as
        /// dsPIC30F.
        /// </summary>
        dsPIC30F = 0,
        dsPIC33F,
        PIC24H,
        PIC24F
    }

    /// <summary>
    /// This definition gather type of memory.
    /// </summary>
    public enum eType : int
    {
        Program = 0,
        EEProm,
        Configuration
    }
}
