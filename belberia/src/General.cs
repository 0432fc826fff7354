/*
 * Declares the enumerations shared across the program: serial modes, receive and terminal states,
 * port types, PIN manager and autodetect states, table items and formats, user levels, file and
 * path names, and settings keys. Each is a plain list of named values with no methods, so the
 * meaning of every value lies in the code that reads it. Most begin with Unknown or Undefined, so
 * a zero or default value means not set. Several end with enumLen, whose value equals the number
 * of members before it. Explicit numbers appear only in tTablesDim and tTerminatorSend.
 */
using System;
using System.Windows.Forms;

namespace belberia
{
	/// <summary>
	/// Carried as Message by PinManagerDataEventArgs from GsmController to the PIN manager; Unknown
	/// (0) is the value of a field never set.
	/// </summary>
	public enum tPinManagerMessage
	{
		Unknown,
		Starting,
		VerifyReady,
		PinEnabledNotReady,
		PinEnabledReady,
		PinDisabledReady,
		BadPinInserted,
		BadPinDisEnableInserted,
		CounterSPIC,
		PinInsertedOK,
		WakeUp,
		Sleep,
		VerifyCPIN,
		VerifyCLCK,
		InsertPIN,
		InsertPINandDisable,
		InsertPINandEnable,
		AskSPIC,
		JumpToError,
		PinCorrectlyEnabled,
		PinCorrectlyDisabled,
	}

	public enum tSmartAutodetectState
	{
		Unknown,
		Idle,
		Start,
		RunningCom,
		SuccessCom,
		FailureCom,
		RunningBoard,
		SuccessBoard,
		FailureBoard,
		RunningDevice,
		SuccessDevice,
		FailureDevice,
		RunningParam,
		SuccessParam,
		FailureParam,
		RunningSN,
		SuccessSN,
		FailureSN,
		RunningFV,
		SuccessFV,
		FailureFV,
		Completed,
		DefaultDevice,
		DeniedParam,
		DeniedDevice,
	}

	public enum tSmartGenericState
	{
		Unknown,
		Idle,
		Running,
		Completed,
		Failure,
	}

	public enum tSmileyState
	{
		Unknown,
		Start,
		Running,
		CloseSuccess,
		CloseFailure,
	}

	/// <summary>
	/// Unlike most enums here, the zero value is Not_valid, so an unset port type reads as not
	/// valid.
	/// </summary>
	public enum tPortType
	{
		Not_valid,
		True_Serial,
		USB_Prolific,
		USB_FTDI,
		USB_other,
		GSM_modem_Siemens,
		USB_ATEN,
		PCI_serial,
		USB_Brainboxes,
		USB_Spansion,
		PCI_Express_Legacy_COM_Port,
		USB_Sontheim,
		USB_CH340,
	}


	/// <summary>
	/// Off is 0 and On is 1 here, while tOnOff and tLed put Off at 1 and On at 2, so these values
	/// do not match when cast from one enum to another.
	/// </summary>
	public enum tParseAssignRes
	{
		Off,
		On,
		NoAssign, Variable, Storage,
	}

	public enum tStatusMessageWarningLevel
	{
		Unknown,
		Standard,
		Warning,
		Alarm,
		Debug,
		CompletedOK,
		IntermediateOK,
	}

	/// <summary>
	/// Values are explicit, so casting a member to int gives its dimension count: TwoDim is 2,
	/// ThreeDim 3, and Unknown 0.
	/// </summary>
	public enum tTablesDim
	{
		Unknown = 0,
		TwoDim = 2,
		ThreeDim = 3,
	}

	public enum tTablesVarType
	{
		Unknown,
		RaggioSfilo,
		RaggioAltezza,
	}

	public enum tTablesStyle
	{
		Unknown,
		HitachiFlash,
		EEprom,
		EEpromM93,
		M3Double,
		M5DoubleTabPosXY,
		M93_IgnoreFeedback_And_Store,
		M82Double,
		M92TripleDouble,
		M92TripleSingle,
		FlexCommand,
		GenericStore,
		Mem1000, Mem256, Classic, STRINGSONLY, NUMBERSONLY,
	}

	/// <summary>
	/// Each member has an explicit number, 0 through 5, so its integer value holds even if members
	/// are reordered; the default value is ReturnAndNewLine.
	/// </summary>
	public enum tTerminatorSend
	{
		ReturnAndNewLine = 0,
		ReturnOnly = 1,
		CR_0x0D = 2, LF_0x0A = 3, CRLF_0x0D0A = 4, None = 5,
	}

	public enum tSerialMode
	{
		Undefined,
		Generic,
		Terminal,
		RemoteDisplay,
		HeaderDL,
		Connect,
		DumpMachine,
		PortCheck,
		GsmConnect,
		ReceivePacketsFlow,
		RemoteMonitor,
		BPEhost,
		CloneEE,
		Autodetect,
		Bootload,
		GPDx,
		CONSOLE, WAITTERMINATOR, WAITLENGTH, ModeATCmd, MAV, BPE, modeSecrPwd, modeRemoteMonitor,
	}

	public enum tStatusSerialResult
	{
		Unknown,
		StrAvailable,
		BufferAvailable,
		PacketsAvailable,
		TimedOut,
		NoCarrier,
		Aborted,
		NotConnected, HeaderListOk, HeaderFetchAll, UnderResizingSema, COMPLETED, FlowResult, NullResult,
	}

	public enum tStatusTerminal
	{
		Unknown,
		Open,
		Closed,
		Standby,
		Idle, Waiting,
	}

	/// <summary>
	/// Values run in declaration order from Undefined (0); the lowercase members at the end
	/// continue the count after WaitAck, which is 26, so statIdle is 27.
	/// </summary>
	public enum tStatusReceive
	{
		Undefined,
		WaitLineCrNl,
		WaitLineCrNlSkipBlank,
		WaitLineCrOnly,
		WaitStream,
		WaitGetTimeByte,
		WaitLed,
		WaitLine1,
		WaitLine2,
		ComtypeProtection,
		WaitBinaryPacketGHP,
		WaitBinaryPacketSingle,
		WaitBufferCrNl,
		WaitBinaryPacketDump,
		WaitBinaryDumpInfo,
		WaitAnsAT,
		WaitCompletedCrNl,
		WaitBinaryPacketFlow,
		WaitBinaryPacketFlowReTrans,
		WaitBinaryFlowShowStato,
		WaitWELRAVIA,
		WaitBinaryPacketBPEH,
		WaitLines,
		WaitBootloaderMavReady,
		test,
		WaitByteSingle,
		WaitAck,
		statIdle, statPwd, IsWaitForEndOpCommand, IS_STATUS_COMMAND, Receiving, Received, Pass, Fail,
	}

	/// <summary>
	/// OrderFromForm1 sets Requested before starting the PIN check on a PIN manager request from
	/// Form1.
	/// </summary>
	public enum tPinManagerActivation
	{
		Unknown,
		Requested,
		Automatic,
	}

	public enum tPlausiMonitorOperation
	{
		Unknown,

		pauseMonitor,
		resumeMonitor,
		monitorButtonEnable,
		monitorButtonDisable,
	}

	public enum tPortStatusGsm
	{
		Undefined,
		standard,
		busy,
		activeGSM,
		NOTactiveGSM,
		NOTmodemGSM,
	}

	public enum tStatusAns
	{
		Undefined,
		Wait_AT,
		Wait_ATE,
		Wait_CallActivation,
		Wait_ATH,
		Wait_Escape,
	}

	public enum tStatusComtypeReaction
	{
		Unknown,
		Ready,
		Reacting,
	}

	public enum tStatusTerminalEdit
	{
		Unknown,
		Off,
		Blank,
		Modified,
		Saved,
		Disabled,
		Open,
	}

	public enum tTablesStatus
	{
		Unknown,
		CellModified,
		SendTableRequest,
		SendPointSingleRequest,
		ReadRequest,
		SetOperationMessage,
		SetStatusMessage,
		DescriModified,
	}

	/// <summary>
	/// enumLen is the count of members before it: Unknown is 0 and Centimetri 17, so enumLen is 18.
	/// </summary>
	public enum tItemUnit
	{
		Unknown,
		NumeroPuro,
		Percentuale,
		Metri,
		Tonnellate,
		Decimetri,
		Decakg,
		Kmh,
		GradiCelsius,
		Secondi,
		Ore,
		GradiSex,
		NumeroOccorrenze,
		Bar,
		Byte_least,
		Byte_most,
		Kilogrammi,
		Centimetri,
		enumLen,
	}

	/// <summary>
	/// enumLen here equals 13, the count of members before it.
	/// </summary>
	public enum tItemResol
	{
		Unknown,
		Uno,
		Centesimo,
		DataloggerEvent,
		CountersLineTitles,
		MotorsLineTitles,
		UnoSu3600,
		GenInfoTitles,
		Decimo,
		Millesimo,
		ShotsLineTitles,
		LineNumber,
		LineNumberPlusOne,
		enumLen,
	}

	/// <summary>
	/// Each member's value is its position counted from Unknown (0); names with a CD2__ number
	/// carry that same value, e.g. CD2__060 is 60 and CD2__132 is 132, which leaves enumLen at 133.
	/// </summary>
	public enum tItemName
	{
		Unknown,
		DataOra,
		DigitalIn,
		DigitalAux,
		CaricoVis,
		Altezza,
		Lunghezza,
		Rotazione,
		Temperatura,
		Vento,
		SelTab,
		Errori,
		CheckSum,
		Event,
		PercAllarme,
		DigitalOut,
		ErroriLocal,
		FlagSelezione,
		PowerCycles,
		Numero,
		Durata,
		CaricoMax,
		DataOraInizio,
		DataOraFine,
		DurataGiorno,
		DurataMese,
		DurataAnno,
		DurataVita,
		NumeroGiorno,
		NumeroMese,
		NumeroAnno,
		NumeroVita,
		SpettroCarico,
		Motori,
		RaggioPeso,
		AltezzaPeso,
		AngoloBraccio,
		SfiloBraccio,
		CodiceErroreCat,
		ErroriCat_0,
		ErroriCat_1,
		ErroriCat_2,
		ErroriCat_3,
		ModusFlags,
		ErroriLocal_0,
		ErroriLocal_1,
		SelTool,
		Zona,
		Livello,
		Parametro,
		Valore,
		Soglia,
		Banda,
		PressioneStelo,
		PressioneFondello,
		Flags,
		ModoOperativo,
		Bit,
		Int,
		Long,
		CD2__060,
		ErroriID,
		O1,
		S1,
		S2,
		D1,
		M0,
		M1,
		M2,
		CD2__069,
		CD2_Azimut,
		CD2_Zenit,
		CD2_Pitch,
		CD2_Roll,
		CD2_Yaw,
		Errori_CAN,
		AngoloJib,
		SfiloJib,
		CD2__078,
		CD2__079,
		CD2__080,
		CD2__081,
		CD2__082,
		Errori__R,
		CD2__084,
		CD2__085,
		CD2__086,
		CD2__087,
		CD2__088,
		CD2__089,
		CD2__090,
		SpettroShots,
		CD2__092,
		CD2__093,
		CD2__094,
		CD2__095,
		CD2__096,
		CD2__097,
		CD2__098,
		SoglieFlags,
		CD2__100,
		CD2__101,
		CD2__102,
		CD2__103,
		Angolo,
		CD2__105,
		CD2__106,
		CD2__107,
		CD2__108,
		Sfilo,
		CD2__110,
		CD2__111,
		CD2__112,
		CD2__113,
		Pressione,
		PressioneMax,
		PressioneDiff,
		CD2__117,
		CD2__118,
		CD2__119,
		CD2__120,
		Carico,
		CD2__122,
		CD2__123,
		CD2__124,
		CD2__125,
		Generico,
		CD2__127,
		CD2__128,
		CD2__129,
		CD2__130,
		CD2__131,
		CD2__132,
		enumLen,
	}

	/// <summary>
	/// enumLen equals 11, the number of members before it.
	/// </summary>
	public enum tItemPrintFormat
	{
		Unknown,
		DataloggerEvent,
		Integer,
		ByteHex,
		ByteDecimal,
		Virgola1,
		Virgola2,
		Time,
		BitArray,
		String,
		ShotsEntry,
		enumLen,
	}

	/// <summary>
	/// Same members in the same order as tTableMask, so a cast between the two keeps the meaning:
	/// HideAll is 5 and enumLen 6 in both.
	/// </summary>
	public enum tItemPrintMask
	{
		Unknown,
		Standard,
		HideGuest,
		HideGuestAndUser,
		HideGuestUserAndSupervisor,
		HideAll,
		enumLen,
	}

	public enum tTEditOperation
	{
		Unknown,
		SendTxt,
		VerifyTxt,
		GetTables,
	}

	/// <summary>
	/// Values match tTableFileName from Unknown through GeneralInfo (0 to 7) only; after that Crane
	/// is 8 here while 8 is EEprom there, so a cast between them maps different names past
	/// GeneralInfo. enumLen is 21.
	/// </summary>
	public enum tTableName
	{
		Unknown,
		StoreState,
		CycleMem,
		CycleAll,
		Counters,
		Motors,
		Events,
		GeneralInfo,
		Crane,
		Limiter,
		Datalogger,
		Errors,
		Shots,
		Shots_0,
		Shots_1,
		Shots_2,
		Shots_3,
		Shots_4,
		Shots_5,
		Shots_6,
		Thresholds,
		enumLen,
	}

	/// <summary>
	/// Csv is 1 and Txt 2 here, but 2 and 3 in tTableFileFormatOverride, where DefaultEach takes 1,
	/// so moving a format between the two enums must go by name rather than by cast.
	/// </summary>
	public enum tTableFileFormat
	{
		Unknown,
		Csv,
		Txt,
		enumLen,
	}

	public enum tTableFileFormatOverride
	{
		Unknown,
		DefaultEach,
		Csv,
		Txt,
	}

	/// <summary>
	/// enumLen is 11; values agree with tTableName only up to GeneralInfo.
	/// </summary>
	public enum tTableFileName
	{
		Unknown,
		StoreState,
		CycleMem,
		CycleAll,
		Counters,
		Motors,
		Events,
		GeneralInfo,
		EEprom,
		Errors,
		Shots,
		enumLen,
	}

	public enum tTableMask
	{
		Unknown,
		Standard,
		HideGuest,
		HideGuestAndUser,
		HideGuestUserAndSupervisor,
		HideAll,
		enumLen,
	}

	public enum tTableTerminator
	{
		Unknown,
		tt_32767,
		tt_255,
		tt_65535,
		Exists, NotExists,
	}

	public enum tPiSerialMode
	{
		Undefined,
		PI_C863_12,
		MAVtest,
		NoPort,
	}

	public enum tProgramEnvironment
	{
		Undefined,
		Cliente,
		BPEesterno,
		BPEinterno,
		BPEproduzione,
		BPEsviluppoInterno,
		BPEsviluppoEsterno,
		CLIENT, WB2, WELRAVIA, WELRAVIA_DEVELOP, WELRAVIA_EXTERNAL, WELRAVIA_INTERNAL,
	}

	public enum tLed
	{
		Unknown,
		Off,
		On,
		lOn, lOff, lIdle,
	}

	public enum tLedAmpel
	{
		Unknown,
		Idle,
		RxOff,
		RxOn,
		TxOff,
		TxOn,
	}

	/// <summary>
	/// Yellow is the zero value and so the default of any unset field of this type.
	/// </summary>
	public enum tLedColor
	{
		Yellow,
		Red,
		Green,
	}

	public enum tListaPar
	{
		Unknown,
		Parametri,
		ParametriAndValori,
		NomiSimboliciAndValori,
	}

	public enum tMenuParam
	{
		Unknown,
		Param,
		ReadTxt,
		Values,
		Virtual,
		menuInit,
	}

	public enum tNames
	{
		Unknown,
		HomeSaveAndDefaultDir,
		NowFullLogPath,
		NowFullLogRDPath,
		NowFullLogRMPath,
		FullPathBDL,
		HeaderPath,
		HomePathFullFlex,
		SN,
		LastUserName,
		LogFolder,
		EtichettePath,
		EtichettePathFisso,
		EtichettePathVariabile,
		EtichettePathUltimoLotto,
		EtichettePathVarUltimoLotto,
		EtichetteSpoolPath,
		ProduzioneFolder,
		ProduzionePath,
		ElencoTxtParziale,
		HeaderProduzionePath,
		ListPwdPath,
		ListPwdName,
		ListUltimoLottoPath,
		ListTxtPath,
		PhoneBookPath,
		TablePath,
		AcqMomWorkLog,
		AcqMomComputedLog,
		HomeDir,
		PhoneNumber,
		PhoneDescription,
		StatusMessageLog,
		LogEvents,
		ComPortsLog,
		RootDir,
		UserDir,
		CheckUpdateFolder,
		ZLastEntriesPath,
		ZEtichettePathDue,
		DeflectionWorkLog,
		DeflectionComputedLog,
		StatusLogDir,
		ActivationKey,
		VersionBoardList,
		VersionBoardListCrypto,
		BoardInterfaceTree,
		DefaultInterfaceList,
		DateTimeFileSuffix,
		ImgFolder,
		BlackBoardFullLogPath,
		ActivationRequest,
		Desktop,
		BootloaderLogFullpath,
		SavePathDLdump,
		DiscardFolder,
		ProduzioneSwMicro,
		ProduzioneProgram,
		cfTemporaryHomeDir, cfTemporaryHomeDumpCntlacoDir, cfTemporaryHomeDump55555Dir,
		cfTemporaryHomeDumpFullFlexDir, cfTemporaryHomeDumpRT2000Dir, cfHomeDir, cfPath, cfGenPath,
		cfProductionCfgFolder, cfLastLogFileNamePath, cfGenComponentFolder, cfEtichettaVariabileLastLotFolder,
		cfListPwdFolder, cfListPwdName, cfListPwdName_prefisso, cfListPwdName_suffisso, cfUsername,
		cfPhoneNumber, cfPhoneDescription, cfRootDir, cfCheckUpdateFolder, cftempXLSXfolderName,
		cftempXCSVfolderName, cfLastLogFileName, cfSavePathDLdump, idxPath2, idxPath8, idxPath9,
	}

	public enum tOnOff
	{
		Unknown,
		Off,
		On,
	}

	public enum tRegistrazioneType
	{
		Unknown,
		NuovoInserimento,
		Aggiornamento,
	}

	public enum tRemoteDisplayState
	{
		Undefined,
		Wait,
		Unavailable,
		Open,
		Closed,
	}

	public enum tSendCommand
	{
		Unknown,
		WithAns,
		WithoutAns,
		SetValueWithAns,
		SetValueWithoutAns,
	}

	/// <summary>
	/// There is no Unknown member: the zero and default value is portName, so an unset key reads as
	/// portName.
	/// </summary>
	public enum tSettingsKeys
	{
		portName,
		fontString,
		savepath,
		language,
		boardFamily,
		logFolder,
		lastUsername,
		mainWindowSize,
		splitterDistance1,
		splitterDistance2,
		splitterDistanceH1,
		terminalLogStyle,
		historySort,
		tickLog,
		forcedPortName,
		etichettePathVariabileUltimoLotto,
		debugColor,
		lastCheckUpdate,
	}

	public enum tSettingsStatus
	{
		Unknown,
		NotRetrieved,
	}

	public enum tStopMoveState
	{
		Undefined,
		Stopped,
		WaitAns,
		IsMoving,
	}

	public enum tTextFocus
	{
		Unknown,
		Other,
		Terminal,
		Chat,
	}

	public enum tTipoSource
	{
		None,
		ListaParametri,
		ListaParametriValori,
		LeggiScheda,
	}

	/// <summary>
	/// Levels rise in value from Guest (1) to Root (4), so they can be compared as integers;
	/// Unknown is 0, below Guest.
	/// </summary>
	public enum tUserLevel
	{
		Unknown,
		Guest,
		User,
		Supervisor,
		Root,
	}

	public enum tVerticalAlign
	{
		NotSet,
		Top,
		Middle,
		Bottom,
	}

	public enum tWeirdTerminator
	{
		None,
		Colon,
		CR_to_LF_0x0D_0x0A, LF_to_CR_0x0A_0x0D, CRLF_to_CRLF_0x0D0A_0x0D0A,
	}

	public enum tUploadState
	{
		Unknown,
		Idle,
		Init,
		Running,
		Completed,
		Aborted,
		StartWaves,
		StopWaves,
	}

	/// <summary>
	/// enumLen is 63, the count of members before it; ID_10 is 62.
	/// </summary>
	public enum tItemQualifier
	{
		Unknown,
		In,
		Out,
		Cycles,
		Max,
		Begin,
		End,
		Day,
		Month,
		Year,
		Life,
		Band,
		Byte,
		Byte_0,
		Byte_1,
		Byte_2,
		Byte_3,
		ID,
		ID_0,
		ID_1,
		ID_2,
		ID_3,
		ID_4,
		ID_5,
		ID_6,
		Num_0,
		Num_1,
		Num_2,
		Num_3,
		Num_4,
		Num_5,
		Num_6,
		Num_7,
		Num_8,
		Num_9,
		Ch,
		Channel,
		Channel_0,
		Channel_1,
		Channel_2,
		Channel_3,
		Channel_4,
		Channel_5,
		Channel_6,
		Threshold,
		Percent,
		Alarm,
		CAN,
		Zona,
		Jib,
		Angolo,
		Sfilo,
		Braccio,
		Stelo,
		Fondello,
		Tool,
		Resto,
		Livello,
		Flag,
		Diff,
		Sent,
		Received,
		ID_10,
		enumLen,
	}

	public enum tLogChoice
	{
		Undefined,
		SerialWriteDebug,
	}

	public enum tLab3Type
	{
		Unknown,
		Auto,
		Manual,
		Load,
		calNone, calBck,
	}
}
