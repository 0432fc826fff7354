/*
 * Drives a datalogger's general info exchange through delegates bound in the constructor to one
 * CommonSerial instance, so every call here reaches that port. CheckReady probes the device, puts
 * its last reply into arrConnect[0], then lets a Yes/No dialog set the load flag. Load replaces
 * arrConnect with the received lines, and Store sends them back in order. UpLoadPwd sends a
 * password and raises a static flag, shared by every instance, that IsUploadPwdCompleted reports
 * once and clears.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Timers;

namespace belberia
{
    /// <summary>
    /// Keeps connection lines in arrConnect, accessed 1-based through LoadLine and StoreLine.
    /// Load reads the datalogger's general info lines ("GSGI8" answered by 8 lines), Store writes
    /// each line back ("SSGI&lt;pos&gt;=&lt;text&gt;" answered by "OK").
    /// </summary>
    public class GeneralInfoDue
    {
        private User authentUser;
        private static bool completedUpLoadPwd = false;
        private static Char[] arrTerminatori = new char[] { '\r', '\n' };
        private byte[] a1;
        private WriteBytesDelegate WriteSerial;
        private SetStatusReceiveDelegate SetStatusRec;
        private WriteBinaryAndGetLineDelegate WriteAndGetLine;
        private WriteAndGetLinesTimeDelegate WriteAndGetLines;
        private WriteAndGetLineTimeDelegate WriteAndGetLineTime;
        private static int numGenInfoLines = 8;
        private static int timeOutGenInfo = 2000;
        private SetModeDelegate SetMode;
        private DoSomethingDelegate TimeOutCheck;
        private SetIntDelegate Wait;
        public string[] arrConnect;

        private bool completedLoad;

        private System.ComponentModel.Container components = null;

        // Metodo costruttore
        public GeneralInfoDue(CommonSerial refSerial)
        {
            WriteSerial = delegate (byte[] arr) { refSerial.WriteBinary(arr, arr.Length); };
            SetStatusRec = refSerial.SetStatusReceive;
            WriteAndGetLine = refSerial.WriteBinaryAndGetLineTimer;
            WriteAndGetLines = refSerial.WriteAndGetLinesTimer;
            WriteAndGetLineTime = refSerial.WriteAndGetLineTimer;
            SetMode = refSerial.SetMode;
            TimeOutCheck = refSerial.TimeOutCheck;
            Wait = refSerial.Wait;
            // A one-element array lets CheckReady write slot 0 before any Load. Load and
            // SetArrConnect replace it with an array of their own length, which Store and the
            // 1-based accessors then follow.
            arrConnect = new string[1];
        }

        public void SetArrConnect(string[] arr) { this.arrConnect = arr; }

        public void SetLoadCompleted(bool val) { completedLoad = val; }

        public bool GetLoadCompleted() { return completedLoad; }

        public void CheckReady()
        {
            Wait(500);
            // All ten rounds run with no early exit. Each sends ESC, sets idle status, sends the
            // query frame and keeps only its reply in a1, so the last round's answer is the one
            // stored below.
            for (int idx = 0; idx < 10; ++idx)
            {
                Close();
                WriteSerial(StrEncode.map["ESC"]);
                Wait(200);
                SetStatusRec(tStatusReceive.statIdle);
                byte[] query = Encoding.ASCII.GetBytes(new char[]{ (char)eSymbol.SOH, 't', (char)eSymbol.STX,
                       '2', (char)eSymbol.STX, '1', (char)eSymbol.STX, '0', (char)eSymbol.ETX });
                a1 = Encoding.ASCII.GetBytes(WriteAndGetLine(query, 0, query.Length, tStatusReceive.statIdle));
                Wait(150);
                Close();
            }

            arrConnect[0] = Encoding.ASCII.GetString(a1);

            Close();
            WriteSerial(StrEncode.map["ESC"]);
            Wait(200);
            SetStatusRec(tStatusReceive.statIdle);

            // Yes marks loading completed; No or closing the dialog leaves it not completed.
            switch (MessageBox.Show("CommonSerial Port: connection ok -->\r\nEntrare nel modo utente? -->\r\nSì per \"loadIn()\" No per \"logIn()\".", "cPort", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    SetLoadCompleted(true);
                    break;
                default:
                    SetLoadCompleted(false);
                    break;
            }

        }

        public void Close()
        {
            SetStatusRec(tStatusReceive.statIdle);
        }

        /// <summary>
        /// Reads the general info lines from the datalogger into arrConnect. Loading stays not
        /// completed when they don't all come.
        /// </summary>
        public void Load()
        {
            SetLoadCompleted(false);
            // Asks for eight lines within 2000 ms. When null comes back, the flag cleared above
            // stays false and arrConnect keeps its previous lines.
            string[] lines = WriteAndGetLines("GSGI" + numGenInfoLines, tStatusReceive.WaitLines, timeOutGenInfo, numGenInfoLines);
            if (lines == null)
                return;
            SetArrConnect(lines);
            SetLoadCompleted(true);
        }

        /// <summary>
        /// Writes every line of arrConnect to the datalogger; false at the first one it does not
        /// confirm.
        /// </summary>
        public bool Store()
        {
            for (int pos = 1; pos <= arrConnect.Length; pos++)
            {
                // Positions are 1-based in the command, so a three-line array sends "SSGI1=...",
                // "SSGI2=..." and "SSGI3=...". Lines already sent before a failing one are not
                // undone.
                if (WriteAndGetLineTime("SSGI" + pos + "=" + arrConnect[pos - 1], tStatusReceive.WaitLineCrNl, timeOutGenInfo) != "OK")
                    return false;
            }
            return true;
        }

        public string LoadLine(int pos)
        {
            // pos runs from 1 to arrConnect.Length; 0 or a larger value throws
            // IndexOutOfRangeException, here and in StoreLine.
            return arrConnect[pos - 1];
        }

        public void StoreLine(int pos, string itemStr)
        { arrConnect[pos - 1] = itemStr; }

        //Metodo che invia la Password al dispositivo
        public void UpLoadPwd(WB1Pwd passedPwd)
        {
            authentUser = passedPwd.GetUser();
            // The password bytes pass through ASCII both ways before sending, so only 7-bit values
            // reach the port as they were.
            string psw = Encoding.ASCII.GetString(passedPwd.GetPsw());

            // The STXNUL sequence goes first, and each write is followed by TimeOutCheck before
            // the mode switches to modeSecrPwd and the password object is closed.
            WriteSerial(StrEncode.map["STXNUL"]);
            TimeOutCheck();
            WriteSerial(Encoding.ASCII.GetBytes(psw));
            TimeOutCheck();
            SetMode(tSerialMode.modeSecrPwd);
            passedPwd.Close();
            completedUpLoadPwd = true;
        }


        //Metodo che verifica la valutazione di Completamento del Uploading della Password
        public bool IsUploadPwdCompleted()
        {
            // Reading clears the flag, so only the first call after an upload returns true.
            if (completedUpLoadPwd == true)
            {
                completedUpLoadPwd = false;
                return true;
            }
            else
                return false;
        }
    }
}
