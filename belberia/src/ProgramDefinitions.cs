/*
 * Declares the integer-backed enumerations the program uses for states, operations, display modes,
 * device kinds and settings keys. The file holds no logic. Several enums lay out their values so
 * that a relation holds arithmetically, such as a fixed gap from an operation to its aborted form,
 * or Main and Aux pairs. Appending a member at the end keeps every existing value. Inserting one
 * in the middle renumbers everything after it, which changes any value already stored or compared
 * as a number.
 */
namespace belberia {
    /// <summary>
    /// Most enums here reserve 0 for Unknown or Undefined, because an enum field that was never
    /// assigned reads as 0.
    /// </summary>
    public enum tAbortCause : int {
        /// <summary>
        /// Unknown 0 is the value when no cause was recorded, and the three real causes take 1 to
        /// 3.
        /// </summary>
        Unknown = 0,
        Timeout = 1,
        Cancel = 2,
        Exception = 3
    }

    public enum tAboutCall : int {
        /// <summary>
        /// The zero member here is named Undefined rather than Unknown, so a test for the unset
        /// case has to use this name.
        /// </summary>
        Undefined = 0,
        StartingWindow = 1,
        About = 2,
        Update = 3,
        Download = 4,
        SuperuserAuthentication = 5,
        AboutExpired = 6,
        ElevationAuthentication = 7,
        ShowPwd = 8
    }

    public enum tAccessStatus : int {
        /// <summary>
        /// Failed, Denied and Forbidden (4 to 6) sit between Authenticated 3 and AccesCompleted 7,
        /// so a range test such as value &gt;= Authenticated also matches those failure states.
        /// </summary>
        Unknown = 0,
        Enter = 1,
        Login = 2,
        Authenticated = 3,
        Failed = 4,
        Denied = 5,
        Forbidden = 6,
        AccesCompleted = 7
    }

    public enum tActiveSection : int {
        Unknown = 0,
        Device = 1,
        Terminal = 2,
        Datalogger = 3,
        Help = 4,
        Produzione = 5,
        Etichette = 6,
        Uploader = 7,
        ASebph = 8
    }

    public enum tActivityDatalogger : int {
        /// <summary>
        /// NotAvailable 1 and Idle 2 come before the activities at 3 to 10, so any value above Idle
        /// is an activity.
        /// </summary>
        Unknown = 0,
        NotAvailable = 1,
        Idle = 2,
        RemoteDisplay = 3,
        RemoteMonitor = 4,
        Dump = 5,
        GeneralInfo = 6,
        ClockDL = 7,
        ResetDL = 8,
        HeaderOperation = 9,
        ProdOperationCompleted = 10
    }

    public enum tActivityTerminal : int {
        Unknown = 0,
        Init = 1,
        Unavailable = 2,
        Open = 3,
        Closed = 4
    }

    public enum tActivityUploader : int {
        /// <summary>
        /// The work values start at 3, as in tActivityDatalogger. Bootloader values are 3, 4, 7, 8
        /// and 9, with the CloneEE pair at 5 and 6 between them, so the bootloaders do not form one
        /// contiguous range.
        /// </summary>
        Unknown = 0,
        NotAvailable = 1,
        Idle = 2,
        BootloaderM93 = 3,
        BootloaderPIC = 4,
        CloneEEup = 5,
        CloneEEdown = 6,
        BootloaderBMS20 = 7,
        BootloaderMAV8main = 8,
        BootloaderSPmk3 = 9
    }

    public enum tArrayStopChar : int {
        Unknown = 0,
        None = 1,
        Equal = 2,
        Colon = 3,
        EqualAndColon = 4,
        Return = 5,
        /// <summary>
        /// These three members continue the count after Return 5, taking 6, 7 and 8.
        /// </summary>
        Accept = 6, Ignore = 7, StopAndAccept = 8
    }

    /// <summary>
    /// Each Aborted value is its operation plus 4: Send 3 becomes 7, Verify 4 becomes 8,
    /// SendAndVerify 5 becomes 9, ReadTables 6 becomes 10. Adding a member to either run breaks
    /// this offset.
    /// </summary>
    public enum tArrowOperation : int {
        Unknown = 0,
        /// <summary>
        /// Disabled 1 and Idle 2 are not operations, so the Aborted offset applies only to 3
        /// through 6.
        /// </summary>
        Disabled = 1,
        Idle = 2,
        Send = 3,
        Verify = 4,
        SendAndVerify = 5,
        ReadTables = 6,
        AbortedSend = 7,
        AbortedVerify = 8,
        AbortedSendAndVerify = 9,
        AbortedReadTables = 10
    }

    /// <summary>
    /// There is no Unknown member, so an unset field reads as Free, the unrestricted case.
    /// </summary>
    public enum tAutoselectHook : int {
        Free = 0,
        RestrictionPN = 1,
        RestrictionSN = 2
    }

    public enum tAvailabilitySerialPort : int {
        Unknown = 0,
        NotAvailable = 1,
        Ready = 2,
        Busy = 3,
        /// <summary>
        /// Busy 3 and BusySerialPortByBPEL 4 are both busy states, so a busy check has to accept
        /// both values. Because 4 is the last member, value &gt;= Busy does this.
        /// </summary>
        BusySerialPortByBPEL = 4
    }

    public enum tBPEhCommandType : int {
        Unknown = 0,
        WithoutAnswer = 1,
        WithAnswer = 2,
        Offhand = 3,
        Monitor = 4,
        AcqMom = 5
    }

    public enum tBPEhConfigOperation : int {
        Unknown = 0,
        Read = 1,
        Send = 2,
        Check = 3,
        /// <summary>
        /// Load 4 and Save 5 have no Aborted member, so the plus-5 gap holds only for Read, Send
        /// and Check.
        /// </summary>
        Load = 4,
        Save = 5,
        /// <summary>
        /// The Aborted values are the operation plus 5: Read 1 becomes 6, Send 2 becomes 7, Check 3
        /// becomes 8.
        /// </summary>
        AbortedRead = 6,
        AbortedSend = 7,
        AbortedCheck = 8,
        CancelOperation = 9,
        PageBack = 10,
        PageNext = 11,
        SendSection = 12,
        CheckSection = 13
    }

    public enum tBPEhConfigStatus : int {
        /// <summary>
        /// States come in groups of in-progress, done, failed and aborted. For example, Checking
        /// 15, Checked 16, CheckError 17 and CheckAborted 18 run in that order.
        /// </summary>
        Unknown = 0,
        LoadingFromFile = 1,
        LoadedFromFile = 2,
        RetrievingFromBoard = 3,
        RetrievedFromBoard = 4,
        RetrieveAborted = 5,
        SavedToFile = 6,
        Modified = 7,
        LoadingError = 8,
        RetrieveError = 9,
        SaveError = 10,
        UploadingToBoard = 11,
        UploadedToBoard = 12,
        UploadError = 13,
        UploadAborted = 14,
        Checking = 15,
        Checked = 16,
        CheckError = 17,
        CheckAborted = 18,
        /// <summary>
        /// RetrieveDenied comes after the check states rather than beside the other Retrieve
        /// states, so a numeric range cannot select all retrieve outcomes.
        /// </summary>
        RetrieveDenied = 19
    }

    public enum tBPEhDeviceStatus : int {
        /// <summary>
        /// None 1 is a value that was set on purpose, while Unknown 0 is what a field that was
        /// never assigned reads as.
        /// </summary>
        Unknown = 0,
        None = 1,
        Detection = 2,
        Loading = 3,
        Loaded = 4,
        LoadingError = 5,
        LoadingDenied = 6
    }

    public enum tBPEhGridPanelLayoutType : int {
        Unknown = 0,
        Fixed = 1,
        List = 2,
        DockSingle = 3,
        SidedGridList = 4
    }

    public enum tBPEhLab3Calibration : int {
        /// <summary>
        /// Besides Unknown there are only Idle and Running, so a field never set reads as Unknown
        /// rather than Idle.
        /// </summary>
        Unknown = 0,
        Idle = 1,
        Running = 2
    }

    public enum tBPEhOperation : int {
        /// <summary>
        /// Idle is 1 here but 2 in tArrowOperation, and the idle state of tBPEhTableOperation is
        /// BPEhIdle 18. Idle states therefore cannot be compared across these enums by value.
        /// </summary>
        Unknown = 0,
        Idle = 1,
        Read = 2,
        Upload = 3,
        Check = 4,
        EnhancedMonitor = 5,
        CommandWithAnsMonitor = 6,
        AcqMomMonitor = 7,
        DeflectionMonitor = 8,
        Lab3Calibration = 9,
        ActiveDisplay = 10
    }

    /// <summary>
    /// Standard is 0 and is the panel type of any unassigned field.
    /// </summary>
    public enum tBPEhParameterPanelType : int {
        Standard = 0,
        CheckNonExclusive = 1,
        RadioExclusive = 2,
        NumericUpDown = 3,
        RadioBinary = 4,
        RadioMulti = 5,
        TrackBar = 6,
        ConfigImporter = 7,
        Combo = 8,
        UpDownSwitch = 9
    }

    public enum tBPEhShowOperation : int {
        /// <summary>
        /// Config 1 and Tables 2 have the same values as Config and Tables in tDeviceTab, but
        /// Monitor 3 and the later tabs have no match here.
        /// </summary>
        Unknown = 0,
        Config = 1,
        Tables = 2
    }

    public enum tBPEhTableOperation : int {
        Unknown = 0,
        Ready = 1,
        Read = 2,
        Send = 3,
        Check = 4,
        Load = 5,
        Save = 6,
        Closed = 7,
        /// <summary>
        /// There is no fixed offset here: Read 2, Send 3 and Check 4 become AbortedRead 8,
        /// AbortedSend 10 and AbortedCheck 9, so each pair has to be mapped explicitly.
        /// </summary>
        AbortedRead = 8,
        AbortedCheck = 9,
        AbortedSend = 10,
        /// <summary>
        /// AbortedSave 11 is Save 6 plus 5, which is again a different gap from the other Aborted
        /// members.
        /// </summary>
        AbortedSave = 11,
        ReadGrid = 12,
        SendAndCheckGrid = 13,
        CheckGrid = 14,
        CancelOperation = 15,
        SendSinglePoint = 16,
        SendSingleTable = 17,
        /// <summary>
        /// BPEhIdle 18 is an idle state kept apart from Ready 1, so an idle test has to consider
        /// both.
        /// </summary>
        BPEhIdle = 18,
        ExecutingTablesVerbose = 19
    }

    public enum tBPEhTablesStatus : int {
        /// <summary>
        /// This numbering differs from tBPEhConfigStatus: LoadingFromFile is 2 here but 1 there,
        /// and SavedToFile is 7 here but 6 there. A status cannot be carried from one enum to the
        /// other by casting.
        /// </summary>
        Unknown = 0,
        New = 1,
        LoadingFromFile = 2,
        LoadedFromFile = 3,
        RetrievingFromBoard = 4,
        RetrievedFromBoard = 5,
        SavingToFile = 6,
        SavedToFile = 7,
        Modified = 8,
        NotConsistent = 9,
        Closed = 10,
        NotDefined = 11,
        SaveError = 12,
        LoadError = 13,
        RetrieveError = 14,
        UploadingToBoard = 15,
        UploadedToBoard = 16,
        UploadError = 17,
        Checking = 18,
        Checked = 19,
        CheckError = 20
    }

    public enum tCRC : int {
        /// <summary>
        /// None 1 states that no CRC is used, which is distinct from Unknown 0, the value of a
        /// field never set.
        /// </summary>
        Unknown = 0,
        None = 1,
        CRC16 = 2
    }

    public enum tCaseRequired : int {
        Unknown = 0,
        DontCare = 1,
        Uppercase = 2,
        Lowercase = 3,
        /// <summary>
        /// These members continue at 4 to 8. Az and AZ differ only in letter case, which C# keeps
        /// as two distinct identifiers.
        /// </summary>
        None = 4, Az = 5, AZ = 6, AzAZ = 7, azAZ09 = 8
    }

    public enum tCheckListType : int {
        Unknown = 0,
        Standard = 1,
        Input = 2,
        Output = 3,
        Error = 4,
        Activity = 5,
        Range = 6,
        Collaudo = 7
    }

    public enum tCheckResult : int {
        /// <summary>
        /// Two pass and fail pairs exist: Failed 1 with Success 2, and Ok 3 with Error 4, in the
        /// opposite order. A success check has to accept both 2 and 3.
        /// </summary>
        Unknown = 0,
        Failed = 1,
        Success = 2,
        Ok = 3, Error = 4
    }

    /// <summary>
    /// Send is 0, so an unassigned action reads as Send.
    /// </summary>
    public enum tCommandAction : int {
        Send = 0,
        Explore = 1,
        Exec = 2
    }

    public enum tConverterADType : int {
        Unknown = 0,
        /// <summary>
        /// The values are positions, not bit widths: AD_12_bit is 2, and its width appears only in
        /// the name.
        /// </summary>
        AD_10_bit = 1,
        AD_12_bit = 2
    }

    public enum tCustomSetup : int {
        Undefined = 0,
        WELRAVIA = 1,
        Miberex = 2,
        CalmelorTmp = 3,
        CS_MIBEREX = 4, CS_CALMELOR = 5
    }

    /// <summary>
    /// Values rise with the version, so DLP_1_10 (9) ranks above DLP_1_9 (8), unlike a text sort of
    /// the names. A new version must go at the end.
    /// </summary>
    public enum tDLplusVersion : int {
        Unknown = 0,
        /// <summary>
        /// The values jump from DLP_1_0 at 2 straight to DLP_1_4 at 3, so a value cannot be
        /// computed from the version digits and has to be mapped by name.
        /// </summary>
        DLP_0_13 = 1,
        DLP_1_0 = 2,
        DLP_1_4 = 3,
        DLP_1_5 = 4,
        DLP_1_6 = 5,
        DLP_1_7 = 6,
        DLP_1_8 = 7,
        DLP_1_9 = 8,
        DLP_1_10 = 9,
        DLP_1_11 = 10,
        DLP_1_12 = 11
    }

    public enum tDataloggerType : int {
        Unknown = 0,
        NotAvailable = 1,
        WB1 = 2,
        WBdown = 3,
        /// <summary>
        /// The members on this line continue the count from 4 to 10.
        /// </summary>
        SerialUSB = 4, USBHID = 5, Wireless = 6, RADiuS = 7, IridiuSBD = 8, Parallel = 9, GSM_GPRS_BASIC = 10
    }

    public enum tDeviceDataSelector : int {
        Unknown = 0,
        ShowCheckPar = 1,
        ShowCheckTables = 2,
        ReportProgressConfig = 3,
        ReportProgressTables = 4,
        ShowCheckGrid = 5,
        StatusMessage = 6,
        OperationRunning = 7,
        ModifiedParameterSet = 8,
        TabSectionSelected = 9,
        ShowModifiedParameterSet = 10,
        SetStatusProgressBar = 11,
        StatusMessageRich = 12,
        InvalidParameterSet = 13,
        ShowReducedParameterSet = 14,
        ShowExtendedParameterSet = 15
    }

    public enum tDeviceMonitor : int {
        Unknown = 0,
        DiagPanel = 1,
        Simple = 2,
        Separators = 3,
        Position = 4,
        CheckList = 5,
        LedDisplay = 6,
        Histogram = 7,
        LinearGauge = 8
    }

    public enum tDeviceTab : int {
        /// <summary>
        /// The three Lab3 tabs are contiguous at 7 to 9, so a range test over 7 to 9 selects
        /// exactly them.
        /// </summary>
        Unknown = 0,
        Config = 1,
        Tables = 2,
        Monitor = 3,
        Command = 4,
        WeightCompute = 5,
        DeflectionCompute = 6,
        Lab3Auto = 7,
        Lab3Manual = 8,
        Lab3Load = 9
    }

    public enum tDirectionOnSerial : int {
        Unknown = 0,
        Receive = 1,
        Send = 2,
        EditHistory = 3,
        RepeatedSend = 4
    }

    public enum tDisplayLineTag : int {
        Unknown = 0,
        Nothing = 1,
        OneSpace = 2,
        Decorated = 3,
        StartSend_FwdSlash = 4, StartCommand_DoubleFwdSlash = 5, CmdSpaceQuestion = 6, CmdSpaceImpunto = 7,
        CmdSpaceEQUALS = 8, CmdSpaceSuperminoreInline = 9, Reset = 10, Terminal = 11, MultiLine = 12,
        none = 13
    }

    public enum tDisplayMode : int {
        Unknown = 0,
        DontCare = 1,
        Standard = 2,
        Log = 3,
        VT100 = 4,
        BabblingIdiot = 5,
        TerminatorWELRAVIA = 6,
        RemoteDisplayService = 7,
        RemoteDisplayLed = 8,
        RemoteDisplayLine1 = 9,
        RemoteDisplayLine2 = 10,
        RemoteDisplayComtype = 11,
        GsmModemService = 12,
        GsmControllerJumpToCable = 13,
        GsmControllerWakeUp = 14,
        GsmControllerSleep = 15,
        /// <summary>
        /// The GsmController values run contiguously from 13 to 18, and GsmModemService sits just
        /// before them at 12.
        /// </summary>
        GsmControllerBeginCall = 16,
        GsmControllerBeginStopCall = 17,
        GsmControllerPinManagerRequest = 18,
        DumpByteStream = 19,
        DumpCountStream = 20,
        DumpBufferPassing = 21,
        DumpArrArrDataPassing = 22,
        /// <summary>
        /// The Dump values run contiguously from 19 to 23.
        /// </summary>
        DumpJumpToError = 23,
        RemoteMonitorBufferPassing = 24,
        CmdMultilineDisplay = 25,
        /// <summary>
        /// The members on this line continue at 26 to 30.
        /// </summary>
        Asc = 26, Hex = 27, DisplayChar = 28, ByteScan = 29, Message = 30
    }

    /// <summary>
    /// Off is 0 and On is 1, matching false and true when cast to and from an integer.
    /// </summary>
    public enum tExpandAssign : int {
        Off = 0,
        On = 1,
        /// <summary>
        /// Ignore 2 and ExpandAssign 3 fall outside the false and true match, so a nonzero test
        /// treats them like On.
        /// </summary>
        Ignore = 2, ExpandAssign = 3
    }

    public enum tFeatureDL : int {
        /// <summary>
        /// The zero member is the lowercase unknown, so code that names Unknown for other enums
        /// must use this spelling here.
        /// </summary>
        unknown = 0,
        flexDLplus = 1,
        longHeaderPacket = 2,
        flowHeaderPacket = 3,
        remoteDisplay = 4,
        remoteMonitor = 5,
        flowDump = 6,
        fakeHeader = 7,
        readParamFromMD83 = 8,
        readParamFromM92 = 9
    }

    public enum tFieldName : int {
        /// <summary>
        /// The values run 1 to 13 without gaps even where the digits in the names skip, so the
        /// digits in a name are not its value.
        /// </summary>
        Unknown = 0,
        ID = 1,
        TH1 = 2,
        TH2 = 3,
        TD1 = 4,
        TD4 = 5,
        CD1 = 6,
        CD2 = 7,
        CD3 = 8,
        CD4 = 9,
        CD5 = 10,
        CD6 = 11,
        CD7 = 12,
        CD10 = 13
    }

    public enum tFreeze : int {
        /// <summary>
        /// An unset field reads as Unknown, which is neither Frozen nor Active.
        /// </summary>
        Unknown = 0,
        Frozen = 1,
        Active = 2
    }

    public enum tFromPinManagerMessage : int {
        Unknown = 0,
        PinEnableRQ = 1,
        PinDisableRQ = 2,
        PinInsertRQ = 3,
        Exit = 4
    }

    /// <summary>
    /// None is 0 and is the default. Each Main value is odd and its Aux follows at Main plus 1
    /// (BMS20 5 and 6, SPmk3 11 and 12).
    /// </summary>
    public enum tFwUploader : int {
        None = 0,
        MAV = 1,
        M92 = 2,
        /// <summary>
        /// MAV 1 to GP200 4 are single entries. The Main and Aux pairs begin only at 5.
        /// </summary>
        M93 = 3,
        GP200 = 4,
        BMS20_Main = 5,
        BMS20_Aux = 6,
        M92MkII_Main = 7,
        M92MkII_Aux = 8,
        /// <summary>
        /// This numbering differs from tActivityUploader, where BootloaderMAV8main is 8 while
        /// MAV8main here is 9, so one enum cannot be cast to the other.
        /// </summary>
        MAV8main = 9,
        MAV8aux = 10,
        SPmk3_Main = 11,
        SPmk3_Aux = 12
    }

    public enum tGaugeMode : int {
        Unknown = 0,
        DynamicMode = 1,
        InternalUnit = 2,
        Volt_0_5 = 3,
        Volt_0_10 = 4,
        mA_4_20 = 5,
        /// <summary>
        /// DynamicMode_SH 6 is a separate member from DynamicMode 1, so a check for dynamic mode
        /// has to accept both values.
        /// </summary>
        DynamicMode_SH = 6
    }

    public enum tGenTableFormat : int {
        unknown = 0,
        bin = 1,
        txt = 2,
        csv = 3,
        bdl = 4,
        remoteMonitor = 5,
        /// <summary>
        /// These members continue at 6 to 9. As in tFeatureDL, the zero member is the lowercase
        /// unknown.
        /// </summary>
        csHdr = 6, csTab = 7, csTxt = 8, csBin = 9
    }

    public enum tGenTableSource : int {
        unknown = 0,
        StoreStato = 1,
        CicloMem = 2,
        OverLoads = 3,
        Counters = 4,
        Motors = 5,
        Events = 6,
        GenInfo = 7,
        EEprom = 8,
        Errors = 9,
        Shots = 10,
        /// <summary>
        /// None 11 is a real, assigned member. It is unknown 0 that an unassigned field reads as.
        /// </summary>
        None = 11, csGenInfoOrTable = 12, csProductionFiles = 13
    }

    public enum tGsmConnection : int {
        Undefined = 0,
        Disabled = 1,
        Connecting = 2,
        Running = 3,
        Closing = 4,
        Closed = 5,
        PinRequired = 6,
        /// <summary>
        /// These members continue at 7 to 12, and the GSM_ names are in uppercase, unlike the
        /// earlier members.
        /// </summary>
        Idle = 7, Reset = 8, Busy = 9, GSM_DIALING = 10, GSM_CONNECTED = 11, GSM_RINGING = 12
    }

    public enum tGsmConnectionMessage : int {
        Unknown = 0,
        CableConnection = 1,
        NoCarrierFromPC = 2,
        NoDialtoneFromPC = 3,
        PeerIsConnected = 4,
        StartingConnection = 5,
        AbortingConnection = 6,
        ClosingConnection = 7,
        CorrectlyClosedConnection = 8,
        AbortedCloseConnection = 9,
        IsReady = 10,
        IsNotActive = 11,
        PIN_Error = 12,
        CheckingPIN = 13,
        PinManagerStart = 14,
        PinEnabled = 15,
        PinDisabled = 16,
        FailedPinDisEnable = 17,
        PinManagerOperation = 18,
        NetSearching = 19,
        NetRegistered = 20,
        /// <summary>
        /// PinInsertedOk 21 sits apart from the PIN manager run at 14 to 18, so a range test over
        /// that run misses it.
        /// </summary>
        PinInsertedOk = 21,
        NetRegistrationError = 22
    }

    /// <summary>
    /// Center is 2 here but 3 in tItemColJust, so alignments must be converted by name and not by
    /// value.
    /// </summary>
    public enum tHorizontalAlign : int {
        NotSet = 0,
        Left = 1,
        Center = 2,
        Right = 3,
        Justify = 4
    }

    public enum tIconeMiberex : int {
        Undefined = 0,
        Long = 1,
        SymbOnly = 2,
        Double = 3,
        /// <summary>
        /// The BFP sizes 4 to 6 come first, and their Long forms BFP24Long and BFP32Long follow at
        /// 7 and 8.
        /// </summary>
        BFP16 = 4,
        BFP24 = 5,
        BFP32 = 6,
        BFP24Long = 7,
        BFP32Long = 8
    }

    /// <summary>
    /// Keys run from 0 to 24 with no gaps, so a key cast to int is a dense zero-based position. A
    /// new key goes at the end as 25.
    /// </summary>
    public enum tIniKeys : int {
        startEnvironment = 0,
        boardPropertiesFolder = 1,
        checkUpdateFolder = 2,
        produzioneFolder = 3,
        savePathDLdump = 4,
        etichettePathFisso = 5,
        spoolEtichetteFolder = 6,
        etichettePathDue = 7,
        timeOutValue = 8,
        timeOutValueGSM = 9,
        rtfBufferDim = 10,
        portInfoEnabled = 11,
        blackBoardBackColor = 12,
        blackBoardForeColor1 = 13,
        blackBoardForeColor2 = 14,
        blackBoardFrameColor = 15,
        terminalFrameColor = 16,
        statusMsgForeColor = 17,
        autoProgramTxt = 18,
        produzioneProgram = 19,
        produzioneSwMicro = 20,
        piReservedSerialPort = 21,
        melsatraCommonIniPath = 22,
        simulazioneRegistrazioneCollaudi = 23,
        collaudiDsn = 24,
        /// <summary>
        /// C# is case-sensitive, so NULL here is an ordinary member name with the value 25,
        /// unrelated to the null literal.
        /// </summary>
        NULL = 25
    }

    public enum tDefaultInterface : int {
        /// <summary>
        /// The only member is 0, so a field of this type that was never assigned already reads as
        /// dvb_2203sd.
        /// </summary>
        dvb_2203sd = 0
    }
}
