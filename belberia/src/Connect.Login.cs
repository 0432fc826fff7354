using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

using bytearray = System.Collections.Generic.List<byte>;

namespace belberia
{
    /// <summary>
    /// Board types offered by the login form (comboBox1, same order). Only the dual board logs in.
    /// </summary>
    public enum ConnectedType
    {
        Dual
    }

    public enum CommandTypeList
    {
        Welravia
    }

    /// <summary>
    /// Whether the terminal may send: the login form clears it while a GSM call holds the line.
    /// </summary>
    public static class TerminalToSend
    {
        public static bool isWriteEnabled = true;
    }

    /// <summary>
    /// Test2 mode: the waits of the login form leave after one pass.
    /// </summary>
    public static class Test2Config
    {
        public static bool isTest2Enable = false;
    }

    public static class LangMan
    {
        public static string haveNotAccessLevel(string what)
        {
            return "access level insufficient for " + what;
        }
    }

    /// <summary>
    /// Status strip renderer that draws no border line.
    /// </summary>
    public class MyRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }

    /// <summary>
    /// The login with the datalogger, all on the port in Connect mode (every received byte comes
    /// to Serial_DataReceived):
    /// 1. Login sends "GSGI8\r"; the board answers its 8 general info lines (CR LF each): line 1
    ///    the serial number, line 2 the firmware version.
    /// 2. FaseUno sends the AUREQ frame (10 bytes), the 16-byte challenge and its 16-byte digest
    ///    (MD5 of the challenge); the board answers "AUOK" when the digest is the one of the
    ///    challenge and the password in it is the one of the level in it, else "AUKO".
    /// 3. HeaderDownloadGeneric sends "GAA"; the board answers the header packet: "GAA", the
    ///    header size n (1 byte), n + 2 header bytes and their checksum (byte sum mod 256).
    /// The general info, the serial number, the header and the peer ("DL") then land in
    /// GeneralInfoDue, SessionContainer and VersionContainer.
    /// </summary>
    public partial class Connect : Form
    {
        private delegate void SetTextBox(tTextBox tbNumber, string text);

        private enum tPhase
        {
            Idle, GenInfo, Auth
        }

        private class ConnectUser
        {
            public tAccessStatus AccessStatus;
            public tNames CN = tNames.cfUsername;
        }

        #region CONTROLS

        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ListBox listBox2;
        private System.Windows.Forms.Label labelHrName;
        private System.Windows.Forms.Button refreshButton;
        private System.ComponentModel.BackgroundWorker backgroundWorker3;
        private System.ComponentModel.BackgroundWorker backgroundWorker4;

        #endregion

        #region LOST PART VARIABLES

        private CommonSerial serial;
        private int timeOut;
        private static int LoginTimeOut = 5000;
        private int numByteToWrite;
        private static string CbValDual = ConnectedType.Dual.ToString();
        private static bool FullCommProt = false;
        private static int numGenInfoLines = 8;
        private string CommandPath;
        private string CommandPathSource;
        private string CommandPathScript;
        private CommandTypeList commandTypeList;
        private ConnectedType connectedType;
        private int levelCode;
        private ConnectUser connectUser = new ConnectUser();
        private string ConnFirstNameComboBoxStr;
        private string ConnFamilyNameComboBoxStr;
        private tPhase phase;
        private bytearray rxConnect = new bytearray();
        private int sizeHeader;

        private tStatusSerialResult StatusSerialResult
        {
            get { return resultStatus; }
            set { resultStatus = value; }
        }

        #endregion

        /// <summary>
        /// The controls InitializeComponent leaves out, the places of all of them, and the form.
        /// </summary>
        private void InitializeComponentDue()
        {
            comboBox1 = new ComboBox();
            listBox2 = new ListBox();
            labelHrName = new Label();
            refreshButton = new Button();
            backgroundWorker3 = new BackgroundWorker();
            backgroundWorker4 = new BackgroundWorker();

            textBox1.SetBounds(8, 8, 856, 20);
            textBox1.ReadOnly = true;
            comboBox1.SetBounds(8, 16 + 26, 200, 21);
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Name = "comboBox1";
            listBox2.SetBounds(8, 44 + 26, 456, 82);
            listBox2.Name = "listBox2";
            label1.SetBounds(8, 128 + 26, 80, 20);
            label1.Text = "Password";
            textBox4.SetBounds(88, 128 + 26, 120, 20);
            textBox4.PasswordChar = '*';
            textBox4.MaxLength = MaxLenPwd;
            textBox4.KeyDown += new KeyEventHandler(this.textBox4_KeyDown);
            labelHrName.SetBounds(8, 156 + 26, 456, 20);
            labelHrName.Name = "labelHrName";
            button1.Location = new Point(472, 72 + 26);
            button2.Location = new Point(472, 100 + 26);
            label3.SetBounds(600, 72 + 26, 24, 20);
            textBox3.SetBounds(624, 72 + 26, 112, 20);
            textBox3.ReadOnly = true;
            label2.SetBounds(600, 100 + 26, 24, 20);
            textBox2.SetBounds(624, 100 + 26, 112, 20);
            textBox2.ReadOnly = true;
            refreshButton.SetBounds(744, 80 + 26, 120, 24);
            refreshButton.Name = "refreshButton";
            refreshButton.Text = "Header";
            refreshButton.Enabled = false;
            refreshButton.Click += new EventHandler(this.refreshButton_Click);

            statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel1, StatusProgressBar });

            backgroundWorker3.DoWork += new DoWorkEventHandler(this.backgroundWorkerWait_DoWork);
            backgroundWorker3.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker3_RunWorkerCompleted);
            backgroundWorker4.DoWork += new DoWorkEventHandler(this.backgroundWorkerWait_DoWork);
            FormClosed += new FormClosedEventHandler(this.Connect_FormClosed);

            ClientSize = new Size(880, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Controls.AddRange(new Control[] { textBox1, comboBox1, listBox2, label1, textBox4, label4, labelHrName,
                button1, button2, button3, refreshButton, label3, textBox3, label2, textBox2, statusStrip1 });

            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void fixFormPosition(Form form)
        {
            form.StartPosition = FormStartPosition.CenterParent;
        }

        private void SetCommandTypeList(CommandTypeList val)
        {
            commandTypeList = val;
        }

        /// <summary>
        /// The terminal may not send while a GSM call holds the line.
        /// </summary>
        private void GetGsmEn()
        {
            TerminalToSend.isWriteEnabled = !GetGsmStatus();
        }

        /// <summary>
        /// The full communication protocol is off: only the dual board logs in.
        /// </summary>
        private void DeActivateFCD()
        {
            FullCommProt = false;
        }

        /// <summary>
        /// No general info from this login yet; with clearLines the lines kept here go too.
        /// </summary>
        private void DeActivateGEN(bool clearLines)
        {
            if (clearLines)
                arrGenInfo = new string[numGenInfoLines];
            else
                SetGenInfoLoadCompleted(false);
        }

        /// <summary>
        /// Every level is offered (filtered by the last user's name in Clear), then the form is
        /// made ready for a login.
        /// </summary>
        private void UserManagement()
        {
            userLevelLimit = (int)tUserLevel.Unknown;
            InitForm();
        }

        private string LevelToString(tUserLevel level)
        {
            return level.ToString();
        }

        /// <summary>
        /// The form as it starts a login: the port in Connect mode, the board types, the
        /// identities, Login and Abort enabled.
        /// </summary>
        private void PrepareForAuthentication()
        {
            loginLista = new string[] { "Select the board type and the user, then Login", "Connecting...",
                "Authenticating...", "Authenticated", "Access denied", "No answer from the board (timeout)" };
            phase = tPhase.Idle;
            connectionUp = false;
            lock (rxConnect)
                rxConnect.Clear();
            serial.CommonSerialDataGsmConnect -= Serial_DataReceived;
            serial.CommonSerialDataGsmConnect += Serial_DataReceived;
            serial.SetMode(tSerialMode.Connect);

            if (comboBox1.Items.Count == 0)
                comboBox1.Items.AddRange(Enum.GetNames(typeof(ConnectedType)));
            comboBox1.SelectedItem = CbValDual;
            Clear();
            textBox4.Visible = true;
            label1.Visible = true;
            button1.Enabled = true;
            button2.Enabled = true;
            ControlSetText(textBox1, loginLista[0]);
        }

        /// <summary>
        /// A new login: the texts cleared, the general info lines to come.
        /// </summary>
        private void clearForm()
        {
            arrGenInfo = new string[numGenInfoLines];
            j = 0;
            phase = tPhase.GenInfo;
            ControlSetText(textBox1, loginLista[1]);
            ControlSetText(textBox2, "");
            ControlSetText(textBox3, "");
            StatusProgressBarSetValue(0);
        }

        /// <summary>
        /// Drops the port's Connect mode, on Abort or at the end.
        /// </summary>
        private void ClosingForm()
        {
            serial.CommonSerialDataGsmConnect -= Serial_DataReceived;
            serial.SetMode(tSerialMode.Generic);
        }

        private void PrepareForClose()
        {
            ClosingForm();
            serialLogWriteStatus("Connected: " + GetStringConnectedPeer() + " " + strSN);
            DialogResult = DialogResult.OK;
        }

        private void PrepareForPacketListen()
        {
            lock (rxConnect)
                rxConnect.Clear();
            answerIsAvailable = false;
            bckCount = 6;
            StatusSerialResult = tStatusSerialResult.UnderResizingSema;
        }

        /// <summary>
        /// Waits seconds (in passes of Wait) for the header GAA asked.
        /// </summary>
        private void StayWaitWithRefresh(int seconds)
        {
            headerPacketOK = false;
            for (int i = 0; i < seconds * 10 && !headerPacketOK; i++)
                Wait(100);
            if (headerPacketOK)
                HeaderReceived();
        }

        /// <summary>
        /// Waits (TimeOutLocal) for the answer line to the command just sent.
        /// </summary>
        private void WaitingAnswer()
        {
            TimeOutResetLocal();
            while (!answerIsAvailable && !TimeOutLocal(1))
                ;
            if (!answerIsAvailable)
                answer = null;
            answerIsAvailable = false;
        }

        private void SetArrCode(ConnectedType type, int level)
        {
            connectedType = type;
            levelCode = level;
        }

        private ConnectUser GetUser()
        {
            return connectUser;
        }

        private void UsrCommunicationRightsGranted()
        {
            connectionUp = true;
            ControlSetEnable(refreshButton, true);
        }

        /// <summary>
        /// MD5 of the challenge.
        /// </summary>
        private byte[] GetDigest(byte[] arr)
        {
            using (MD5 md5 = MD5.Create())
                return md5.ComputeHash(arr);
        }

        /// <summary>
        /// Sum of the bytes, mod 256.
        /// </summary>
        private int ComputeChecksum(byte[] arr)
        {
            int sum = 0;
            foreach (byte b in arr)
                sum = (sum + b) % 256;
            return sum;
        }

        #region LOG

        private void WriteText2File(string str)
        {
            strDebug += str + "\r\n";
            if (dbBool && dbStr != "")
                File.AppendAllText(dbStr, str + "\r\n");
        }

        private void PutText2Verbose(string str, params int[] levels)
        {
            WriteText2File(str);
            LogMessage(str);
        }

        private void serialLogWriteStatus(string str)
        {
            if (InvokeRequired)
                BeginInvoke(myStatusStripSetTextCallback, new object[] { str });
            else
                StatusStripSetText(str);
            LogMessage(str);
        }

        #endregion

        #region RECEIVE

        /// <summary>
        /// All the bytes the port received in Connect mode (poll thread): a header packet, or lines.
        /// What touches the form goes on to the form's thread.
        /// </summary>
        private void Serial_DataReceived(object sender, CommonSerialDataEventArgs e)
        {
            string line;
            lock (rxConnect)
            {
                rxConnect.AddRange(e.GetBuffer());
                while (true)
                {
                    if (rxConnect.Count >= 3 && rxConnect[0] == 'G' && rxConnect[1] == 'A' && rxConnect[2] == 'A')
                    {
                        if (rxConnect.Count < 4 || rxConnect.Count < rxConnect[3] + 7)
                            return;
                        packetLen = rxConnect[3] + 7;
                        arrByteRec = rxConnect.GetRange(0, packetLen).ToArray();
                        rxConnect.RemoveRange(0, packetLen);
                        if (CheckHeaderCandidate(packetLen - 7))
                        {
                            sizeHeader = packetLen - 7;
                            headerDownloadBuffer = new byte[sizeHeader + 2];
                            Array.Copy(arrByteRec, 4, headerDownloadBuffer, 0, sizeHeader + 2);
                            headerPacketOK = true;
                        }
                        continue;
                    }
                    int end = rxConnect.IndexOf((byte)'\n');
                    if (end < 0)
                        return;
                    line = ascii.GetString(rxConnect.GetRange(0, end).ToArray()).TrimEnd('\r');
                    rxConnect.RemoveRange(0, end + 1);
                    LineReceived(line);
                }
            }
        }

        private void LineReceived(string line)
        {
            switch (phase)
            {
                case tPhase.GenInfo:
                    arrGenInfo[j++] = line;
                    if (j == numGenInfoLines)
                    {
                        phase = tPhase.Auth;
                        BeginInvoke((MethodInvoker)GenInfoReceived);
                    }
                    break;
                case tPhase.Auth:
                    strAURQ = line;
                    phase = tPhase.Idle;
                    BeginInvoke((MethodInvoker)AuthenticationAnswer);
                    break;
                default:
                    answer = line;
                    answerIsAvailable = true;
                    break;
            }
        }

        #endregion

        #region STEPS

        /// <summary>
        /// The general info lines came: they go to GeneralInfoDue, the serial number and the
        /// version to the form; then the authentication request.
        /// </summary>
        private void GenInfoReceived()
        {
            strSN = arrGenInfo[0];
            SetVersion(arrGenInfo[1]);
            SetArrGenInfo((string[])arrGenInfo.Clone());
            SetGenInfoLoadCompleted(true);
            SetTextBoxConnect(tTextBox.Due, strSN);
            ControlSetText(textBox3, nomeVer);
            ControlSetText(textBox1, loginLista[2]);
            FaseUno();
        }

        private void AuthenticationAnswer()
        {
            int index = listedIdentities[listBox2.SelectedIndex];
            if (strAURQ != "AUOK")
            {
                connectUser.AccessStatus = tAccessStatus.Denied;
                SetAccessStatus(tAccessStatus.Denied);
                serialLogWriteStatus("Auth.: denied");
                PrepareExitOnError();
                GuiAuthDenied();
                return;
            }

            ConnFirstNameComboBoxStr = FirstNameLista[index];
            ConnFamilyNameComboBoxStr = FamilyNameLista[index];
            connectUser.AccessStatus = tAccessStatus.AccesCompleted;
            SetAccessStatus(tAccessStatus.AccesCompleted);
            SetUser(new tUserId { IdCode = IdCodeLista[index], FirstName = FirstNameLista[index],
                FamilyName = FamilyNameLista[index], Company = CompanyLista[index] });
            AuthenticationAllowed((int)LevelLista[index]);
            GuiAuthenticated();
            labelHrName.Text = ConnFirstNameComboBoxStr + " " + ConnFamilyNameComboBoxStr + "  " + ShowLevel();

            RefreshHeader();
        }

        private void RefreshHeader()
        {
            PrepareForPacketListen();
            HeaderDownloadGeneric();
            if (headerPacketOK)
                HeaderReceived();
            else
            {
                StatusSerialResult = tStatusSerialResult.TimedOut;
                serialLogWriteStatus("GAA: no header");
                ControlSetEnable(refreshButton, true);
            }
        }

        /// <summary>
        /// The header came: it, the serial number and the peer go to the session.
        /// </summary>
        private void HeaderReceived()
        {
            SetHeader(headerDownloadBuffer, headerDownloadBuffer.Length);
            SetSerialNumberSC(strSN);
            SetConnected("DL");
            StatusProgressBarSetValue(100);
            ControlSetEnable(refreshButton, true);
            serialLogWriteStatus("Header " + headerDownloadBuffer.Length + " bytes, SN " + strSN + ", " + nomeVer);
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            ControlSetEnable(refreshButton, false);
            RefreshHeader();
        }

        private void Connect_FormClosed(object sender, FormClosedEventArgs e)
        {
            ClosingForm();
        }

        private void backgroundWorkerWait_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(Convert.ToInt32(e.Argument) * 100);
        }

        private void backgroundWorker3_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            PrepareClose();
        }

        #endregion
    }
}
