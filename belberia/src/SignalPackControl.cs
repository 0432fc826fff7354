namespace belberia
{
    public partial class SignalPackControl
    {
        /// <summary>
        /// Board families whose packets are handled differently; every other family is default_bf.
        /// </summary>
        public enum tBoardFamily
        {
            default_bf = 0,
            Telit = 1
        }
    }
}
