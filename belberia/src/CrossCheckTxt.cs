namespace belberia
{
	public class CrossCheckTxt
	{
		private ParameterPanel causePar;
		private EventPanel eventPnl;
		private ParameterPanel effectPar;

		public CrossCheckTxt( ParameterPanel cause, EventPanel eevent, ParameterPanel effect )
		{
			this.causePar = cause;
			this.eventPnl = eevent;
			this.effectPar = effect;
			if (this.eventPnl != null)
				this.eventPnl.AddExecuteEvent(this.CheckCrossCheckTxt);
		}

		/// <summary>
		/// Whether the text file of the effect's selection is there: only while the cause enables
		/// the markup.
		/// </summary>
		public bool CheckCrossCheckTxt(object sender)
		{
			if (causePar != null && causePar.GetValueAsEnum<int>() != NGenerator.EnableMkup)
				return false;
			SelectionPanel Pan = effectPar as SelectionPanel;
			return Pan != null && System.IO.File.Exists(Pan.CrossBase.PathFile);
		}
	}
}
