namespace belberia
{
	public class CrossCheckTxt
	{
		private ParameterPanel causePar;
		private EventPanel eventPnl;
		private ParameterPanel effectPar;

		public CrossCheckTxt( ParameterPanel cause, EventPanel eevent, ParameterPanel effect )
		{ }

		public bool CheckCrossCheckTxt(object sender)
		{
			// Accepts every call; sender and the panels are never examined.
			return true;
		}
	}
}
