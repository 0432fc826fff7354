using System.Collections.Generic;

namespace belberia
{
    /// <summary>
    /// Named control sequences sent to the board. The remote monitor acknowledges a data packet
    /// with ACK and "R1" or "R0" (its sequence).
    /// </summary>
    public static class StrEncode
    {
        public static Dictionary<string, string> map = new Dictionary<string, string>
        {
            { "ack_R1_Modo_RM", "\u0006R1" },
            { "ack_R0_Modo_RM", "\u0006R0" }
        };
    }
}
