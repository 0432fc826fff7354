namespace Peak.Can.Basic
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// PCAN hardware types
    /// </summary>
    public enum TPCANType : byte
    {
        /// <summary>
        /// PCAN-ISA 82C200
        /// </summary>
        PCAN_TYPE_ISA = 1,
        /// <summary>
        /// PCAN-Dongle/LPT 82C200
        /// </summary>
        PCAN_TYPE_DNG = 2,
        /// <summary>
        /// PCAN-Dongle/LPT EPP 82C200
        /// </summary>
        PCAN_TYPE_DNG_EPP = 3,
        /// <summary>
        /// PCAN-ISA SJA1000
        /// </summary>
        PCAN_TYPE_ISA_SJA = 9,
        /// <summary>
        /// PCAN-ISA Phytec PHY82C200
        /// </summary>
        PCAN_TYPE_ISA_PHYTEC = 4,
        /// <summary>
        /// PCAN-Dongle/LPT SJA1000
        /// </summary>
        PCAN_TYPE_DNG_SJA = 5,
        /// <summary>
        /// PCAN-Dongle/LPT EPP SJA1000
        /// </summary>
        PCAN_TYPE_DNG_SJA_EPP = 6
    }
}
