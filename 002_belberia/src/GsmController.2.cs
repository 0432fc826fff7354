using System.Windows.Forms;


namespace belberia
{
	/// <summary>
	/// Null is 0 and so the default transition. WakeUp is 1 here, not the 10 of
	/// tPinManagerMessage.WakeUp.
	/// </summary>
	public enum tTransitionsGsmController
	{
		Null,
		WakeUp,
		Sleep,
		VerifyCPIN,
		GoRegistration,
		InsertPIN,
		AskSPICPreceding,
		AskSPIC,
		OkPIN,
		verifyCLCK,
		InsertEnablePIN,
		InsertDisablePIN,
		BeginCall,
		VerifyAlive,
		CallNumber,
		RecConnect,
		RecNoCarrier,
		RecNoDialtone,
		BeginCloseCall,
		SendEscape,
		DropCall,
		CallEnd,
		JumpToStartCallError,
		JumpToCloseCallError,
		JumpToPINError,
		InsertedBadPIN,
		OkPinEnabled,
		OkPinDisabled,
		InsertedBadDisEnablePIN,
		GoExit,
		JumpToCable,
		RegistrationOK,
		JumpToNetSearching,
		JumpToNetRegistrationError,
		JumpToReady,
	}

	/// <summary>
	/// NotActive is 0, so a default-initialised state reads as NotActive. Inserting a state shifts
	/// every later value.
	/// </summary>
	public enum tStatesGsmController
	{
		NotActive,
		IsReady,
		InitCheckPIN,
		WaitAnsCPIN,
		WaitAnsInsertPIN,
		WaitAnsSPICPreceding,
		WaitAnsSPIC,
		WaitAnsCLCK,
		WaitAnsEnablePIN,
		WaitAnsDisablePIN,
		WaitAnsStartATE,
		WaitAnsStartAT,
		WaitAnsCallNumber,
		Connected,
		StopCall,
		WaitAnsEscape,
		WaitAnsATH,
		NoCarrier,
		StartCallError,
		CloseCallError,
		PINError,
		FailurePIN,
		PinEnabled,
		PinDisabled,
		DisEnablePINError,
		Exit,
		CableSerialPort,
		WaitAnsCREG,
		NetRegistered,
		NetSearching,
		NetRegistrationError,
	};
}
