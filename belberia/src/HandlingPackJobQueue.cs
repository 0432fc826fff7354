namespace belberia
{
    /// <summary>
    /// State shared by the packet jobs: the board family they run for, set through
    /// BoardFamilyContainer.SetCurrentBF.
    /// </summary>
    public static partial class HandlingPackJobQueue
    {
        public static SignalPackControl.tBoardFamily bfCurrent = SignalPackControl.tBoardFamily.default_bf;
    }
}
