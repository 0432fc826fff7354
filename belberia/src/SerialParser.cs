namespace belberia
{
	/// <summary>
	/// Datalogger commands with a key of their own (BlackBoxInitDue).
	/// </summary>
	public enum tCommand
	{
		TimeByteGetter,
		TimeSetter,
		ClockCalGetter,
		ClockCalSetter,
		Reset,
		Again
	}

	public static class SerialParser
	{
		/// <summary>
		/// The text the datalogger knows the command by, sent as a line.
		/// </summary>
		public static string GetKeyCommand(tCommand command)
		{
			switch (command)
			{
				case tCommand.TimeByteGetter:
					return "timeg";
				case tCommand.TimeSetter:
					return "times";
				case tCommand.ClockCalGetter:
					return "calg";
				case tCommand.ClockCalSetter:
					return "cals";
				case tCommand.Reset:
					return "reset";
				default:
					return "again";
			}
		}
	}
}
