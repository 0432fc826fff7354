namespace belberia
{
    /// <summary>
    /// One answer read through a link (BPEhLink.WriteStr, PCANLink.WriteStrNOPOLL): its text and
    /// length (0 when nothing came), and how it is read (BPEhLink.SetReadingParameters).
    /// </summary>
    public class BPEhReader
    {
        public string recbuf = "";
        public int recsiz;
        public int timeOut;
        public bool resetRx;
        public int lineTimeOut;
        public int maxLength;
    }

    /// <summary>
    /// The kinds of control connected to a board that panels tell apart (ActivePanel
    /// .connectedControls); PlausiInit names the board's plausibility table.
    /// </summary>
    public enum ConnectedControl
    {
        None,
        ActBacklight,
        PlausiInit
    }

    /// <summary>
    /// The controls connected to a board, in order.
    /// </summary>
    public class ConnectedControls
    {
        public ConnectedControl[] Container = new ConnectedControl[0];
    }

    public static class ConnectedControl_Register
    {
        /// <summary>
        /// The name the board knows the control by.
        /// </summary>
        public static string ResolveToText(ConnectedControl cc)
        {
            return cc.ToString();
        }
    }
}
