/*
 * Runs a serial-link login against a board and then starts downloading the board's header. The
 * constructor binds delegates to the shared session, version, user, names and general-info
 * containers, and builds the thread-safe UI helpers. A login attempt goes from button1_Click
 * through FaseZero, which sends GSGI8. FaseUno then writes an AUREQ frame, a 16-byte challenge and
 * its digest. timer1 ends an attempt that gets no answer in time. The header step sends GAA and
 * polls headerPacketOK while pumping messages, and the static resultStatus decides what
 * backgroundWorker2's completion handler starts next.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using System.Runtime.InteropServices;

using System.Threading;



using bytearray = System.Collections.Generic.List<byte>;
using byteListList = System.Collections.Generic.List<System.Collections.Generic.List<byte>>;

using System.Drawing.Printing;

using LANGUAGE_ID = System.Globalization.CultureInfo;
using System.Globalization;
using System.Resources;
using System.Drawing;

namespace belberia
{
    public partial class Connect : Form
    {
        /// <summary>
        /// Raised through OnLogManagerData. Every message reaches listeners through the same reused
        /// LogMessageEventArgs instance.
        /// </summary>
        public event LogMessageEventHandler logMessageData;

        #region PRIVATE ENUM

        private enum tButton
        {
            Uno = 1, Due, Tre
        }

        /// <summary>
        /// Chooses the box that SetTextBoxConnect writes. The values start at 1, so a default
        /// (zero) value matches no case and is ignored.
        /// </summary>
        private enum tTextBox
        {
            Uno = 1, Due
        }

        #endregion

        #region PRIVATE VARIABLES

        /// <summary>
        /// Supplies dbBool, dbStr, MyInfo, the local directory names and the script extension the
        /// constructor reads. It must be assigned before any of those reads.
        /// </summary>
        private ConnectLink myCL;

        private string dbStr;

        /// <summary>
        /// Clear lists only identities whose level, as an int, is greater than this value. It is
        /// static, so it is shared by every Connect instance.
        /// </summary>
        private static int userLevelLimit;
        private GetGsmStatusDelegate GetGsmStatus;
        private System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
        private static string nomeVer = "";
        private static string strSN = "";
        private static string strDebug = "";
        private static int MaxLenPwd = 5;
        private static bool completedPwd = false;
        private int loginSelect = 0;
        /// <summary>
        /// These five arrays are parallel: index ii describes one identity in each of them. Clear
        /// loops over LevelLista.Length and indexes the other four with the same ii, so they must
        /// keep the same length.
        /// </summary>
        private static int[] IdCodeLista = new int[] { 1, 2, 3, 4 };
        private static string[] FirstNameLista = new string[] { "Alberto", "Bruno", "Carlo", "Bruno" };
        private static string[] FamilyNameLista = new string[] { "Rossi", "Bianchi", "Verdi", "Neri" };
        private static string[] CompanyLista = new string[] { "Alpha Labs", "Beta Works", "Gamma Corp", "Delta Tech" };
        private static tUserLevel[] LevelLista = new tUserLevel[] { tUserLevel.Root, tUserLevel.Supervisor, tUserLevel.User, tUserLevel.Guest };
        /// <summary>
        /// The index into the arrays above of each identity listBox2 shows, in its order.
        /// </summary>
        private List<int> listedIdentities = new List<int>();
        /// <summary>
        /// TimeOutLocal counts its calls here. After a reset, the 501st call is the first with
        /// counterTimeOut above TimeOutValue (500), so it returns true and resets to zero.
        /// </summary>
        private static int counterTimeOut;
        private static int TimeOutValue = 500;
        private SetTextBox mySetTextBox;
        private ControlSetTextDelegate myControlSetTextCallback;
        private ControlSetBooleanDelegate myControlSetEnableCallback;
        private ControlGetBooleanDelegate myControlFocusCallback;
        private SetStringDelegate myStatusStripSetTextCallback;
        private TextBoxSetBoolDelegate myTextBoxSetReadOnlyCallback;
        /// <summary>
        /// These buffers are static, so every Connect instance shares one challenge, one frame and
        /// one digest. FaseUno rebuilds all of them on each attempt.
        /// </summary>
        private static byte[] bytesPwd = new byte[8];
        private static byte[] challenge = new byte[16];
        private static byte[] bytesAuReq = new byte[10];
        private static byte[] digest = new byte[16];
        private static string strVER;
        private static string strAURQ;
        private static string strGAA = "GAA";
        private static string strSGI8;
        private static char[] arrTerminatori = new char[] { '\r', '\n' };
        /// <summary>
        /// GuiAuthenticated, GuiAuthDenied and timer1_Tick show entries 3, 4 and 5, so the array
        /// needs at least six entries before a login runs.
        /// </summary>
        private static string[] loginLista;
        private int bckCount = 0;

        private bool progressBarMoves = true;

        /// <summary>
        /// button3_Click replaces this 65535-byte buffer with a zero-length array.
        /// </summary>
        private byte[] packetRecBuffer = new byte[65535];
        private byte[] headerDownloadBuffer = new byte[0];
        /// <summary>
        /// CheckHeaderCandidate maps only 55 (HeaderListOk) and 41 (HeaderFetchAll) to a status.
        /// The initial 8 matches neither value.
        /// </summary>
        static int packetLen = 8;
        private int j;
        byte checksum = 0;
        private int intSerialNum;

        #endregion

        #region COMPONENT DESIGNER

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar StatusProgressBar;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Timer timer1;
        private IContainer components;
        private byte[] arrByte = null;
        /// <summary>
        /// CheckHeaderCandidate reads this buffer, so it must hold at least sizeHeader + 7 bytes
        /// before that call.
        /// </summary>
        private byte[] arrByteRec = null;
        private static bool useSciCom = false;

        #endregion
#pragma warning restore CS1591

        #region PRIVATE VARIABLES

        private int debugCount = 0;

        /// <summary>
        /// Used as the loop index by both copy loops in FaseUno.
        /// </summary>
        private int jj;

        private static GetBoolDelegate IsGsmRunning;
        private byte[] helpRxBuffer;
        private bool headerPacketOK;
        private bool waitInput;
        private bool connectionUp;
        private static bool flowIsAvailable;
        private static byte[][] helpArrArr;
        private static IAsyncResult ar;
        private static string msg;
        private static int cki;
        private static int ckj;
        private static SettingsObject refSettings;
        private static SetStringDelegate SetConnected;
        private static GetConnectedPeerDelegate GetConnectedPeer;
        private static GetStringConnectedPeerDelegate GetStringConnectedPeer;
        private static SetSerialNumberDelegate SetSerialNumberSC;
        private static SetHeaderDelegate SetHeader;
        private static IsFeatureEnabledDelegate IsFeatureEnabled;
        private tPeer retrievedPeer;
        private static GetBoolDelegate IsCliente;
        private GetNamesDelegate GetCompositeName;
        private SetNamesDelegate SetCompositeName;
        private static SetUserDelegate SetUser;
        private static SetAccessStatusDelegate SetAccessStatus;
        private static GetStringDelegate ShowLevel;
        private static SetLevelDelegate SetLevel;
        /// <summary>
        /// Shared by all instances. The constructor sets NotConnected, button3_Click sets
        /// UnderResizingSema, and backgroundWorker2_RunWorkerCompleted branches on its value.
        /// </summary>
        private static tStatusSerialResult resultStatus;
        private static string answer;
        private static string cableAnswer;
        private static bool answerIsAvailable;
        private static bool bufferIsAvailable;
        private static byte[] helpBuffer;
        private bool obsoleteBPET;
        private LogMessageEventArgs logMessageEA;
        private bool dbBool;
        private int waitCounter;
        private tSerialMode debugSerialMode;
        private System.Windows.Forms.Timer timerWavesConnect;
        private int wavesProgressConnect;
        private StatusProgressBarSetValueCallback myStatusProgressBarSetValueCallback;
        private System.Threading.Timer localTimer;
        private System.Threading.TimerCallback localTimerDelegate;
        private System.Threading.AutoResetEvent localAutoEvent;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private TimerChecker localTimeoutChecker;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private string[] arrGenInfo;
        private LoadLineGenInfoDelegate LoadLineGenInfo;
        private DoSomethingDelegate CloseGenInfo;
        private SetStrArrayDelegate SetArrGenInfo;
        private SetBoolDelegate SetGenInfoLoadCompleted;

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Builds the form and binds each outside service to a delegate field, so the rest of the
        /// class reaches the serial port, the containers and the user object only through those
        /// fields. The serial field and myCL are set before InitializeComponent and before any of
        /// their members are read. UserManagement runs last, after every delegate it could use is
        /// bound.
        /// </summary>
        public Connect(
            CommonSerial refSerial,
            IniManager refIniManager,
            object placeholder,
            SessionContainer refSessionContainer,
            VersionContainer refVersionContainer,
            NamesContainer refNC,
            User refUser,
            AuxFormIcon refAFI,
            ConnectLink refConnectLink,
            GeneralInfoDue refGenInfo,
            BoardFamilyContainer refBFC,
            SettingsObject refSo)
        {
            // Must exist before InitializeComponent, because timer1 is created inside this
            // container and Dispose later disposes it through the container.
            components = new System.ComponentModel.Container();
            myCL = refConnectLink;
            serial = refSerial;
            InitializeComponent();
            this.Icon = refAFI.formIcon;
            refSettings = refSo;

            fixFormPosition(this);      // must be after InitializeComponent();

            statusStrip1.Renderer = new MyRenderer();
            statusStrip1.GripStyle = ToolStripGripStyle.Hidden;

            //  by default terminal is writable
            //  in present module it is set by GetGsmEn() method
            TerminalToSend.isWriteEnabled = true;

            label3.Text = "v: ";
            label2.Text = "n: ";

            #region Constants and booleans

            // Pumps the message queue for about 10 one-millisecond passes before the rest of the
            // setup.
            Wait(10);

            #endregion

            strDebug = "";
            strSN = "";

            dbBool = myCL.dbBool;
            dbStr = myCL.dbStr;

            jj = 0;

            // Each helper later stores itself into its own field again before it re-invokes, so
            // these first assignments only make the fields non-null from the start.
            myControlSetTextCallback = new ControlSetTextDelegate(ControlSetText);
            myControlSetEnableCallback = new ControlSetBooleanDelegate(ControlSetEnable);
            myStatusStripSetTextCallback = new SetStringDelegate(StatusStripSetText);

            myTextBoxSetReadOnlyCallback = new TextBoxSetBoolDelegate(TextBoxSetReadOnly);

            bool isOkMyInfo = myCL.GetMyInfo();
            WriteText2File(" myCL.MyInfo=" + myCL.MyInfo);

            GetGsmStatus = new GetGsmStatusDelegate(refSerial.IsGsmRunning);

            GetGsmEn();

            SetConnected = new SetStringDelegate(refSessionContainer.SetConnectedPeerString);
            GetConnectedPeer = new GetConnectedPeerDelegate(refSessionContainer.GetConnectedPeer);
            GetStringConnectedPeer = new GetStringConnectedPeerDelegate(refSessionContainer.GetStringConnectedPeer);
            // Multicast: a single SetSerialNumberSC call updates the version container and then
            // the session container, in the order they were added. SetHeader below works the same
            // way.
            SetSerialNumberSC = new SetSerialNumberDelegate(refVersionContainer.SetSerialNumberSC);
            SetSerialNumberSC += refSessionContainer.SetSerialNumber;
            SetHeader = new SetHeaderDelegate(refVersionContainer.SetHeader);
            SetHeader += refSessionContainer.SetHeader;
            SetArrGenInfo = new SetStrArrayDelegate(refGenInfo.SetArrConnect);
            SetGenInfoLoadCompleted = new SetBoolDelegate(refGenInfo.SetLoadCompleted);
            LoadLineGenInfo = new LoadLineGenInfoDelegate(refGenInfo.LoadLine);
            CloseGenInfo = new DoSomethingDelegate(refGenInfo.Close);
            SetUser = new SetUserDelegate(refUser.SetUser);
            IsFeatureEnabled = new IsFeatureEnabledDelegate(refVersionContainer.IsFeatureEnabled);

            GetCompositeName = new GetNamesDelegate(refNC.GetCompositeName);
            SetCompositeName = new SetNamesDelegate(refNC.SetCompositeName);

            SetUser = new SetUserDelegate(refUser.SetUser);

            SetAccessStatus = new SetAccessStatusDelegate(refUser.SetAccessStatus);

            ShowLevel = new GetStringDelegate(refUser.extGetShortName);
            SetLevel = new SetLevelDelegate(refUser.SetLevel);

            IsCliente = new GetBoolDelegate(refVersionContainer.IsCliente);

            labelHrName.Text = "";
            IsGsmRunning = (GetBoolDelegate)myCL.brdIsCodeSupported;
            SetCommandTypeList(CommandTypeList.Welravia);

            CommandPath = GetCompositeName(tNames.cfRootDir);
            CommandPathSource = CommandPath + myCL.dirLocalSource;
            CommandPathSource = CommandPath + myCL.dirLocalScript;
            CommandPathSource = CommandPath + myCL.dirLocalResult;
            CommandPathSource = CommandPath + myCL.dirLocalImages;
            CommandPathScript = CommandPathSource + myCL.extScript;

            DeActivateFCD();
            DeActivateGEN(true);
            DeActivateGEN(false);
            // Until header processing sets another value, backgroundWorker2's completion handler
            // falls into its default case and does nothing.
            resultStatus = tStatusSerialResult.NotConnected;

            //  Here the initial user level is evaluated
            UserManagement();
        }


        #endregion

        #region PROTECTED VIRTUAL METHODS

        /// <summary>
        /// The null-conditional call makes raising the event with no subscribers a no-op. Being
        /// virtual, it can be overridden to intercept every logged line.
        /// </summary>
        protected virtual void OnLogManagerData(LogMessageEventArgs lmEA)
        {
            logMessageData?.Invoke(this, lmEA);
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="str">The string.</param>
        private void LogMessage(string str)
        {
            // One args object is reused for every message. A listener that keeps the reference
            // will see its line overwritten by the next call.
            if (logMessageEA == null) logMessageEA = new LogMessageEventArgs();

            logMessageEA.SetLine(str);
            OnLogManagerData(logMessageEA);
        }

        #region WAIT & TIMERS

        // Blocca il processo mentre risponde a MessageBox e altri eventi di sistema operativo.
        private void Wait(int val)
        {
            // Runs val passes, each sleeping 1 ms and then pumping the message queue. Wait(3)
            // makes three passes, and a val of zero or less returns at once. Clicks, timer ticks
            // and other handlers can run, and re-enter this class, during the wait, so the wait
            // takes at least val ms plus the time spent in those handlers.
            int i = 0;
            while (i++ < (int)val)
            {
                System.Threading.Thread.Sleep(1);
                Application.DoEvents();
            }
        }

        // ....nella seconda parte si usa un Timeout locale......

        private void TimeOutResetLocal()
        {
            counterTimeOut = 0;
        }
        private bool TimeOutLocal(int val)
        {
            // The counter is static, so every caller and every instance advances and resets the
            // same count.
            counterTimeOut = counterTimeOut + 1;
            Wait(1);

            if (counterTimeOut > TimeOutValue)
            {
                TimeOutResetLocal();
                return true;
            }
            else
                return false;
        }

        #endregion

        private void SetTextBoxConnect(tTextBox tbNumber, string text)
        {
            // When called from another thread, the method re-invokes itself on the text box's
            // thread through this delegate. On that second call InvokeRequired is false and the
            // text is set directly. Invoke blocks the calling thread until the UI thread has run
            // it.
            this.mySetTextBox = SetTextBoxConnect;

            switch (tbNumber)
            {
                case tTextBox.Uno:
                    {
                        if (textBox1.InvokeRequired)
                            textBox1.Invoke(this.mySetTextBox, new object[] { tbNumber, text });
                        else
                            textBox1.Text = text;
                        break;
                    }
                case tTextBox.Due:
                    {
                        if (textBox2.InvokeRequired)
                            textBox2.Invoke(this.mySetTextBox, new object[] { tbNumber, text });
                        else
                            textBox2.Text = text;
                        break;
                    }
                default:
                    break;
            }
        }

        #region AUTHENTICATION

        private void InitForm()
        {
            PrepareForAuthentication();
        }

        private void FaseZero()
        {
            StartAuthenticationRequest();
        }

        private void FaseUno()
        {
            // Creo il digest combinando nome e password
            int idNum = (int)LevelLista[listedIdentities[listBox2.SelectedIndex]];
            // Splits the level into a high and a low byte. For level 258, idNum1 = 1 and idNum2 =
            // 2. A level of 65536 or more, or a negative one, makes Convert.ToByte throw
            // OverflowException.
            byte idNum1 = Convert.ToByte(idNum >> 8);
            byte idNum2 = Convert.ToByte(idNum % 256);

            // uso solo il Family Name

            StringBuilder strBldNam1 = new StringBuilder(Convert.ToString(comboBox1.SelectedItem));
            StringBuilder strBldNam2 = new StringBuilder(Convert.ToString(textBox4.Text));

            // reset del campo challenge
            Array.Clear(challenge, 0, challenge.Length);

            // Layout: the two lengths, then the first string from byte 2, two zero bytes, the
            // second string from byte 4 + len1, and the level in bytes 14 and 15, low byte first.
            // For "AB" and "xyz": [0]=2, [1]=3, [2..3]='A','B', [4..5]=0, [6..8]='x','y','z'.
            challenge[0] = Convert.ToByte(strBldNam1.Length);
            challenge[1] = Convert.ToByte(strBldNam2.Length);

            for (jj = 0; jj < strBldNam1.Length; jj++)
            {
                challenge[jj + 2] = Convert.ToByte(strBldNam1[jj]);
            }

            for (jj = 0; jj < strBldNam2.Length; jj++)
            {
                // The strings fit in front of the level bytes only if len1 + len2 is 10 or less.
                // Bytes written at 14 or 15 are overwritten by the level, and an index of 16 or
                // more throws IndexOutOfRangeException. A char above 255 makes Convert.ToByte
                // throw OverflowException.
                challenge[jj + 4 + strBldNam1.Length] = Convert.ToByte(strBldNam2[jj]);
            }
            challenge[14] = idNum2;
            challenge[15] = idNum1;

            // Calcolo il digest
            digest = GetDigest(challenge);

            // Clearing the frame first keeps its unlisted bytes at zero.
            Array.Clear(bytesAuReq, 0, bytesAuReq.Length);

            bytesAuReq[0] = ASCIIEncoding.ASCII.GetBytes("AUREQ")[0];
            bytesAuReq[1] = ASCIIEncoding.ASCII.GetBytes("AUREQ")[1];
            bytesAuReq[2] = ASCIIEncoding.ASCII.GetBytes("AUREQ")[2];
            bytesAuReq[3] = ASCIIEncoding.ASCII.GetBytes("AUREQ")[3];
            bytesAuReq[4] = ASCIIEncoding.ASCII.GetBytes("AUREQ")[4];
            // Bytes 5 to 9 are always four zeros and a final 0x0a line feed, and the frame is
            // always ten bytes. The challenge and its digest follow it.
            bytesAuReq[5] = 0x00;
            bytesAuReq[6] = 0x00;
            bytesAuReq[7] = 0x00;
            bytesAuReq[8] = 0x00;
            bytesAuReq[9] = 0x0a;

            // The three writes go out back to back in this order: the 10-byte frame, the 16-byte
            // challenge and the 16-byte digest, 42 bytes in all.
            serial.WriteBinary(bytesAuReq, bytesAuReq.Length);
            serial.WriteBinary(challenge, challenge.Length);
            serial.WriteBinary(digest, digest.Length);

            // Invio il messaggio di richiesta di autenticazione

            timeOut = 0;

        }

        


        private void SetVersion(string strVer)
        {
            nomeVer = strVer;
        }

        /// <summary>
        /// Marshals itself to listBox2's thread. It then hides the password box and disables Login
        /// and Abort, so button1 cannot start a second attempt while one is running.
        /// </summary>
        private void DisableAll()
        {
            if (listBox2.InvokeRequired)
                listBox2.Invoke(new MethodInvoker(DisableAll));
            else
            {
                textBox4.Visible = false;
                label1.Visible = false;
                label4.Visible = false;
                button1.Enabled = false;
                button2.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds listBox2 from the identity arrays and fills listedIdentities in step with its
        /// rows, so a row index maps back to an array index. When nothing is listed, no row is
        /// selected and loginSelect stays 0.
        /// </summary>
        private void Clear()
        {
            loginSelect = 0;
            listBox2.Items.Clear();
            listedIdentities.Clear();
            textBox4.Clear();

            for (int ii = 0; ii < LevelLista.Length; ii++)
            {
                if ((int)LevelLista[ii] > userLevelLimit)
                {
                    // Read again for each candidate, and matched as a substring of the first name,
                    // not as an exact match.
                    string ss = GetCompositeName(tNames.cfUsername);

                    if (Convert.ToString(FirstNameLista[ii]).Contains(ss))
                    {
                        listBox2.Items.Add(LevelToString(LevelLista[ii]) + "  " + FirstNameLista[ii] + "  " + FamilyNameLista[ii] + "  " + CompanyLista[ii]);
                        listedIdentities.Add(ii);
                    }
                }
            }

            if (listBox2.Items.Count > 0)
            {
                listBox2.SelectedIndex = 0;
                loginSelect = (int)LevelLista[listedIdentities[listBox2.SelectedIndex]];
            }
        }

        /// <summary>
        /// Gets the selected username.
        /// </summary>
        /// <returns></returns>
        private int GetSelectedUsername()
        {
            return 0;
        }

        private void StartAuthenticationRequest()
        {
            // Sends GSGI8 followed by a carriage return. It then zeroes timeOut, so timer1
            // measures the login timeout from this send.
            numByteToWrite = 2048;
            byte[] bytesSGI8 = ascii.GetBytes("GSGI8" + '\r');
            serial.WriteBinary(bytesSGI8, bytesSGI8.Length);

            timeOut = 0;

        }

        /// <summary>
        /// Casts the selected row index of comboBox1 to ConnectedType, so the combo's item order
        /// must follow that enum's order.
        /// </summary>
        private void AuthenticationAllowed(int level)
        {
            SetLevel((tUserLevel)level);
            SetArrCode((ConnectedType)comboBox1.SelectedIndex, level);
        }

        /// <summary>
        /// Authentications complete, 
        /// </summary>
        private void GuiAuthenticated()
        {
            // Shows entry 3 of loginLista and grants communication rights. When the user's access
            // is complete, the user's CN is also stored under the ConnFirstNameComboBoxStr name.
            ControlSetText(textBox1, loginLista[3]);
            UsrCommunicationRightsGranted();

            switch (GetUser().AccessStatus)
            {
                case tAccessStatus.AccesCompleted:
                    {
                        if (SetCompositeName == null)
                            return;

                        SetCompositeName.Invoke(GetUser().CN, ConnFirstNameComboBoxStr);

                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        private void GuiAuthDenied()
        {
            ControlSetText(textBox1, loginLista[4]);
        }

        #endregion
        #region 
        private void HeaderDownloadGeneric()
        {
            LogMessage("HeaderDownloadGeneric");
            numByteToWrite = 2048;

            // Invoke runs the delegate on the button's thread and blocks until it finishes, so
            // Refresh is already disabled when the commands go out.
            refreshButton.Invoke((MethodInvoker)delegate
            {
                refreshButton.Enabled = false;
            });
            
            // strGAA is static and button3_Click sends it too, so it is set back to "GAA" before
            // the bytes are taken.
            strGAA = "GAA";
            byte[] bytesGAA = ASCIIEncoding.ASCII.GetBytes(strGAA);

            #region waitingPacketGAA()

            headerPacketOK = false;

            //  Invio il GAA, aspetto il risultato e      
            timeOut = 0;

            //  attende la risposta GAA
            PutText2Verbose("WFA   " + strGAA, 1);
            // Starts backgroundWorker2's progress loop for bckCount seconds. RunWorkerAsync throws
            // InvalidOperationException if that worker is still busy.
            if (bckCount > 0)
                backgroundWorker2.RunWorkerAsync(bckCount);
            else
                PutText2Verbose("IFODWL  6f 09 to do  ", 1);


            #region Version Control

            WriteText2File("devstats Version");
#pragma warning disable CS0429 // Unreachable expression code detected
#pragma warning disable CS0429 // Unreachable expression code detected
            // With the black-box log feature on, GBBLOG with a carriage return is sent first and
            // its answer is awaited. Only the reply BBLOGOR starts backgroundWorker4 with a count
            // of 6.
            if (IsFeatureEnabled(VersionContainer.tFeature.BlackBoxLog) == true)
#pragma warning restore CS0429 // Unreachable expression code detected
#pragma warning restore CS0429 // Unreachable expression code detected
            {
                byte[] bytesBBLOG = ascii.GetBytes("GBBLOG" + '\r');
                serial.WriteBinary(bytesBBLOG, bytesBBLOG.Length);

                WaitingAnswer();
                if (answer == "BBLOGOR")
                {
                    backgroundWorker4.RunWorkerAsync(6);   // wait 6 seconds
                    WriteText2File("GAA - BlackBoxLog ok");
                }
                else
                    WriteText2File("GAA - BlackBoxLog not ok");
            }
            else
                WriteText2File("fetchAllUnits Version");      // "GAA"

            #endregion

            // GAA is sent as three bare bytes, with no carriage return, unlike GSGI8 and GBBLOG.
            serial.WriteBinary(bytesGAA, bytesGAA.Length);


            // messaggio di attesa stimato

            timeOut = 0;

            #endregion

            #region waitingPacket()

            headerPacketOK = false;

            //  Invio il GAA, aspetto il risultato e      
            timeOut = 0;

            //  attende la risposta

            j = 0;

            PutText2Verbose("WFA   " + strGAA, 1);
            // The loop ends when the receive handler sets the flag or after 128 passes, and Wait's
            // message pumping lets UI-thread handlers run meanwhile. Each pass waits about 64
            // passes of 1 ms. In Test2 mode it leaves after one pass.
            while ((!headerPacketOK) && (timeOut < 128))
            {
                Wait(64);
                timeOut++;
                PutText2Verbose("##>  " + strGAA, 255, 128, 20);

                if (Test2Config.isTest2Enable)
                    break;
            }

            #endregion
        }

        /// <summary>
        /// Checks one candidate header in arrByteRec. The sizeHeader + 2 bytes starting at offset 4
        /// are checksummed, and the result is compared with the byte right after them, at
        /// sizeHeader + 6. For sizeHeader 10, bytes 4 to 15 are summed and byte 16 is compared. The
        /// local cki and ckj hide the static fields of the same names.
        /// </summary>
        private bool CheckHeaderCandidate(int sizeHeader)
        {
            bool retVal = false;

            int cki;
            int ckj;

            byte[] crc_byte = new byte[1];
            byte[] arrByte_ = new byte[sizeHeader + 2];

            Array.Copy(arrByteRec, 4, arrByte_, 0, sizeHeader + 2);
            cki = ComputeChecksum(arrByte_);
            crc_byte[0] = (byte)cki;
            ckj = (int)arrByteRec[sizeHeader + 6];

            retVal = (ckj == cki);

            // A matching checksum sets StatusSerialResult only for packet lengths 55 and 41. With
            // any other packetLen the method still returns true but leaves the status as it was.
            if (retVal)
            {
                switch (packetLen)
                {
                    case 55:
                        StatusSerialResult = tStatusSerialResult.HeaderListOk;
                        break;
                    case 41:
                        StatusSerialResult = tStatusSerialResult.HeaderFetchAll;
                        break;
                }
            }
            return retVal;
        }

        private void FakeHeaderDownload()
        {
            backgroundWorker2.CancelAsync();
            PrepareForPacketListen();
        }

        private void PrepareClose()
        {
            // Re-invokes itself on the UI thread and returns, so PrepareForClose runs once, and
            // only on that thread.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)PrepareClose);
                return;
            }

            PrepareForClose();
        }

        public bool IsUpConnection()
        {
            // Reads connectionUp on the UI thread. A call from another thread blocks until the UI
            // thread has returned the value.
            if (InvokeRequired)
                return (bool)(Invoke((Func<bool>)IsUpConnection));
            return connectionUp;
        }

        private void PrepareExitOnError()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)PrepareExitOnError);
                return;
            }

            // After an error the form goes back to the state it has before an authentication,
            // ready for a new attempt.
            PrepareForAuthentication();
        }


        #endregion

        #region T H R E A D    S A F E

        // All the following has been written to enable
        // writing to different ambiets and different forms

        // main code can call control methods directly
        // if called from other forms or threads, the
        // calls must passa trough InvokeRequired method

        #region ControlSetText

        private void ControlSetText(Control control, string text)
        {
            // The same self re-invoke pattern as SetTextBoxConnect. Any control works, because the
            // thread check is made on the target control itself.
            this.myControlSetTextCallback = ControlSetText;

            if (control.InvokeRequired)
                control.Invoke(this.myControlSetTextCallback, new object[] { control, text });
            else
                control.Text = text;
        }

        #endregion

        #region ControlSetEnable

        private void ControlSetEnable(Control control, [MarshalAs(UnmanagedType.U1)] bool en)
        {
            this.myControlSetEnableCallback = ControlSetEnable;

            if (control.InvokeRequired)
                control.Invoke(this.myControlSetEnableCallback, new object[] { control, en });
            else
                control.Enabled = en;
        }

        #endregion

        #region ControlFocus

        private bool ControlFocus(Control control)
        {
            // Focus runs on the control's own thread, and its result is carried back to the
            // calling thread.
            if (control.InvokeRequired)
                return (bool)control.Invoke((Func<bool>)(() => control.Focus()));
            else
                return control.Focus();
        }

        #endregion

        #region TextBoxSetReadOnly

        private void TextBoxSetReadOnly(TextBox textBox, [MarshalAs(UnmanagedType.U1)] bool en)
        {
            // The value en goes to the text box's Enabled property, set on the box's own thread.
            this.myTextBoxSetReadOnlyCallback = TextBoxSetReadOnly;

            if (textBox.InvokeRequired)
                textBox.Invoke(this.myTextBoxSetReadOnlyCallback, new object[] { textBox, en });
            else
                textBox.Enabled = en;
        }

        #endregion

        #region StatusStripSetText (HOME PAGE)

        private void StatusStripSetText(string text)
        {
            // Has no thread check, so callers must already be on the UI thread.
            toolStripStatusLabel1.Text = text;
        }

        #endregion

        #endregion

        #endregion

        #region COMPONENT DESIGNER

        /// <summary>
        /// Creates and places the form's controls. AcceptButton makes Enter click Login, and
        /// CancelButton makes Escape click Abort. It wires the click, tick, Shown and worker
        /// events, and ends with InitializeComponentDue for the remaining setup.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Connect));
            statusStrip1 = new StatusStrip();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            StatusProgressBar = new ToolStripProgressBar();
            label1 = new Label();
            textBox1 = new TextBox();
            textBox2 = new TextBox();
            label2 = new Label();
            textBox3 = new TextBox();
            label3 = new Label();
            textBox4 = new TextBox();
            label4 = new Label();
            button1 = new Button();
            button2 = new Button();
            button3 = new Button();
            timer1 = new System.Windows.Forms.Timer(components);
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            statusStrip1.SuspendLayout();
            base.SuspendLayout();

            label2.SetBounds(216, 128 + 26 + 4, 64, 20);
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            label2.ImageAlign = ContentAlignment.MiddleLeft;
            label2.Name = "label1";
            label2.Size = new Size(64, 20);
            label2.TabIndex = 0;
            label2.Text = "n:";

            label3.SetBounds(216, 80 + 26, 88, 20);
            label3.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            label3.ImageAlign = ContentAlignment.MiddleLeft;
            label3.Name = "label2";
            label3.Size = new Size(88, 20);
            label3.TabIndex = 0;
            label3.Text = "v:";

            label4.SetBounds(472, 16 + 26, 104, 16);
            label4.Name = "label3";
            label4.Visible = false;
            label4.Size = new Size(104, 16);
            label4.TabIndex = 0;
            label4.Text = "Password Policy";

            button1.SetBounds(216, 16 + 26, 120, 24);
            button1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            button1.Name = "button1";
            button1.Text = "Login";
            button1.Click += new EventHandler(this.button1_Click);

            button2.SetBounds(216, 56 + 26, 120, 24);
            button2.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            button2.Name = "button2";
            button2.TabIndex = 2;
            button2.Text = "Abort";
            button2.Click += new EventHandler(this.button2_Click);

            button3.SetBounds(744, 16 + 26, 120, 56);
            button3.FlatStyle = FlatStyle.Flat;
            button3.Name = "button3";
            button3.TabIndex = 5;
            button3.Text = "Reset";
            button3.Click += new EventHandler(this.button3_Click);

            timer1.Enabled = false;
            timer1.Tick += new EventHandler(this.timer1_Tick);

            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new Size(885, 17);
            toolStripStatusLabel1.Spring = true;
            toolStripStatusLabel1.Text = "...";
            toolStripStatusLabel1.TextAlign = ContentAlignment.MiddleLeft;

            StatusProgressBar.AutoSize = false;
            StatusProgressBar.Name = "StatusProgressBar";
            StatusProgressBar.Size = new Size(150, 16);

            base.AcceptButton = this.button1;
            base.CancelButton = this.button2;
            base.Icon = (Icon)resources.GetObject("$this.Icon");

            base.Name = "Connect";
            this.Text = "Login form";

            this.Shown += new EventHandler(this.Connect_Shown);

            backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker2.DoWork += new DoWorkEventHandler(this.backgroundWorker2_DoWork);
            backgroundWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            InitializeComponentDue();
        }

        #endregion

        private void textBox4_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // A board type must be chosen before anything is sent.
            if (comboBox1.SelectedItem == null)
            {
                MessageBox.Show("A Board type must be selected.", this.Text + " warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                serialLogWriteStatus("Auth.: no Board Type selected");
                return;
            }

            // The attempt runs only when the selected board type equals CbValDual and FullCommProt
            // is false. FaseZero zeroes timeOut before timer1 starts, so the timer counts from the
            // GSGI8 send.
            if ((comboBox1.SelectedItem.Equals(CbValDual)) && (FullCommProt == false))
            {
                clearForm();
                DisableAll();
                FaseZero();
                timer1.Start();
            }
            else
            {
                serialLogWriteStatus("Auth.: access level insufficient");
                MessageBox.Show("USBCOM: " + LangMan.haveNotAccessLevel("board type " + comboBox1.SelectedItem),
                    this.Text + " warning            USBCOM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // ClosingForm runs first. Setting DialogResult on a form shown modally then closes it
            // with Cancel.
            ClosingForm();
            //user closes form
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            byte[] bytesGAA = ASCIIEncoding.ASCII.GetBytes(strGAA);

            timeOut = 0;
            // With this status, backgroundWorker2's completion handler restarts the worker for as
            // long as bckCount is positive.
            resultStatus = tStatusSerialResult.UnderResizingSema;
            // The old buffer is zeroed before it is dropped for a zero-length array, and the
            // serial receive queue is cleared, so data from an earlier exchange is not kept.
            Array.Clear(packetRecBuffer, 0, packetRecBuffer.Length);
            packetRecBuffer = (byte[])Array.CreateInstance(typeof(byte), 0);
            serial.ClearRQ();

            serialLogWriteStatus("SETUP: Send GAA command");
            PutText2Verbose("SETUP: Send GAA command " + strGAA, 128);

            serial.WriteBinary(bytesGAA, bytesGAA.Length);

            StayWaitWithRefresh(6);
        }

        #region TIMER1

        /// <summary>
        /// A login step (general info, authentication) that gets no answer in LoginTimeOut ms ends
        /// the login: the form is ready for the next one.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Once the phase is Idle, the timer stops without reporting an error.
            if (phase == tPhase.Idle)
            {
                timer1.Stop();
                return;
            }
            // Adds the interval in ms on each tick. If LoginTimeOut were 1000, an interval of 250
            // would end the attempt on the fourth tick without a reset.
            timeOut += timer1.Interval;
            if (timeOut < LoginTimeOut)
                return;
            timer1.Stop();
            serialLogWriteStatus("Auth.: no answer");
            PrepareExitOnError();
            ControlSetText(textBox1, loginLista[5]);
        }

        #endregion

        #region TimerWavesConnect

        private void TimerWavesConnect_Tick(object sender, System.EventArgs e)
        {
        }

        void StartWaves()
        {
        }

        void StopWaves()
        {
        }

        private void StatusProgressBarSetValue(int val)
        {
            // Clamps to 0..100 before any marshalling, so 150 becomes 100 and -5 becomes 0. The
            // re-invoked call then passes the checks unchanged.
            if (val > 100)
                val = 100;

            if (val < 0)
                val = 0;

            myStatusProgressBarSetValueCallback = StatusProgressBarSetValue;

            // Checks the thread of the progress bar's hosted control and invokes this same method
            // there.
            if (StatusProgressBar.Control.InvokeRequired)
                StatusProgressBar.Control.Invoke(myStatusProgressBarSetValueCallback, new object[] { val });
            else
                StatusProgressBar.Value = val;

        }

        #endregion

        private void Connect_Shown(object sender, EventArgs e)
        {
            return;
        }

        #region BACKGROUNDWORKER 001
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            //  se gestito nel costruttore, ottengo logserialmessage duplicato sul listener
            InitializeComponent();
        }
        #endregion


        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs e.Argument + 1 passes of about one second each. The step 100 / n uses
                // integer division, so n = 6 gives 0, 16, 32 … 96, and the bar reaches 100 only
                // through the completion handler. An argument of 0 or null divides by zero, and
                // the catch block logs that.
                for (int i = 0; i <= Convert.ToInt32(e.Argument); i++)
                {
                    Wait(1000);
                    StatusProgressBarSetValue(i * (100 / (Convert.ToInt32(e.Argument))));

                    if (Test2Config.isTest2Enable)
                        break;
                }
            }
            catch
            {
                PutText2Verbose("############### DIM PACCHETTO sbagliata");
            }
        }

        #region BACKGROUNDWORKER 002 (SETUP COMMAND)

        private void backgroundWorker2_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Picks the next step from the shared resultStatus. UnderResizingSema restarts this
            // worker for another bckCount seconds, so the cycle repeats until a header status
            // replaces it. Both header states start backgroundWorker3 with 5, change timer1 to 250
            // ms ticks and fill the bar.
            switch (resultStatus)
            {
                case tStatusSerialResult.UnderResizingSema:
                    {
                        if (bckCount > 0)
                            backgroundWorker2.RunWorkerAsync(bckCount);

                        break;
                    }
                case tStatusSerialResult.HeaderFetchAll:
                    {
                        PutText2Verbose("########## devstats OK!  ...trying with header large");

                        backgroundWorker3.RunWorkerAsync(5);

                        timer1.Interval = 250;

                        StatusProgressBarSetValue(100);
                        break;
                    }
                case tStatusSerialResult.HeaderListOk:
                    {
                        backgroundWorker3.RunWorkerAsync(5);

                        timer1.Interval = 250;

                        StatusProgressBarSetValue(100);
                        break;
                    }
                default:
                    break;
            }
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool b)
        {
            // Managed components, timer1 among them, are disposed only when the call comes from
            // Dispose and not from a finalizer.
            if (b)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(b);
        }
        #endregion
    }
}
