/*
 * Runs a remote monitor session over the serial line. Open raises RTS and, unless dialing, DTR,
 * then starts the session log and a 15 s timer. Each buffer CommonSerial reports is cut into
 * packets starting with "DL+"; ParseDLplus collects the text of data packets, and the handler acks
 * each one. An EOT packet ends the session, writes the log and raises RemoteMonitorData. Without
 * data, OnTimedEvent keeps waiting while DSR is held. isOpen and counterTimeOut are static, so
 * every instance shares them.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Timers;

namespace belberia
{
    /// <summary>
    /// Reads one received packet: false for a data packet, which must be acknowledged.
    /// </summary>
    public delegate bool DLplusParser(byte[] packet, int size, string tag);

    /// <summary>
    /// Monitor remoto
    /// </summary>
    public class RemoteMonitor
    {
        //var lacali x generali:
        private static int counterTimeOut = 0;  //Contatore per gestire time-out
        /// <summary>
        /// Created fresh by each Open and filled by ParseDLplus and OnTimedEvent; it is null until
        /// the first Open.
        /// </summary>
        public RemoteMonitorDataEventArgs remoteMonitorDataEventArgs;

        private CommonSerial myCommonSerial;

        private SetIdleDelegate SetIdle;
        private ClearRQDelegate ClearRQ;
        private WriteDelegate WriteSerial;
        private SetStatusReceiveDelegate SetStatusRec;
        private DoSomethingDelegate ResetRxBuffer;
        private SetModeDelegate SetMode;

        /// <summary>
        /// Set by Open and cleared only by an EOT packet. While it is false, received buffers are
        /// recorded but not parsed.
        /// </summary>
        private static bool isOpen;
        private StringBuilder showStato;
        public System.Timers.Timer timer;
        private DLplusParser myDLpP;
        private ReadBinaryDelegate GetHeader;
        private GetIntDelegate GetSizeHeader;
        private SetIntDelegate SetPacketLenRM;

        private static string legenda = "";
        private string[] arrStr;
        private StringBuilder sbLog;
        private GetNamesDelegate GetPath;
        private GetStringDelegate GetNameVerDate;
        /// <summary>
        /// Set by LogInit. LogWrite does nothing while this is null, which holds until the first
        /// LogInit.
        /// </summary>
        private string fullLogPath;
        private StringBuilder sbLogLegenda_0;
        private StringBuilder sbLogLegenda_1;
        private StringBuilder sbLogLegenda_2;
        private string[] arrColonnaLegenda;
        private static string[] arrSepLegenda = new string[] { "" };
        /// <summary>
        /// The line count of the path2 file plus one, set by LogInit. SetLegenda uses it for the
        /// same centring split as the header padding.
        /// </summary>
        private int colWidth;
        private int waitCounter;

        public event RemoteMonitorDataEventHandler RemoteMonitorData;




        /// <summary>
        /// RemoteMonitor's constructor.
        /// </summary>
        public RemoteMonitor(CommonSerial refSerial, SessionContainer refSC, NamesContainer refNC, VersionContainer refVC)
        {

            SetIdle = refSerial.SetIdle;
            WriteSerial = refSerial.Write;
            ClearRQ = refSerial.ClearRQ;
            SetStatusRec = refSerial.SetStatusReceive;
            ResetRxBuffer = refSerial.ResetRxBuffer;
            SetMode = refSerial.SetMode;

            myCommonSerial = refSerial;

            //Ho separato TimeStampCk, myDLpP da myCommonSerial, prima appartenevano entrambi
            //all'oggetto unico serial, ma avendone  bisogno processi separati, hanno le proprie
            //variabili d'istanza passate per riferimento (quindi sono bound e si aggiornano)
            myDLpP = ParseDLplus;

            GetHeader = PacketHeader;
            GetSizeHeader = SizeHeader;
            SetPacketLenRM = refSerial.SetPacketLenRemoteMonitor;
            myCommonSerial.CommonSerialDataRemoteMonitor += new CommonSerialDataRemoteMonitorEventHandler(myCommonSerial_CommonSerialDataReceived);
            showStato = new StringBuilder(1024);

            Array.Resize(ref arrStr, 0);  //inizializzo l'array a 0.

            // The timer is only created here. Open starts it and OnTimedEvent stops it on entry,
            // so it rearms only where Open or that handler calls Start.
            timer = new System.Timers.Timer(15000);  // Crea l'oggetto timer. (in Modo_RM non deve rilanciarsi)
            timer.Interval = 15000; // Imposta il valore dell'intervallo in ms.
            timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent); // Imposta gestore eventi.

            //NC e VP serviranno eventualmente per le statistiche in LogWrite() e LogInit()
            GetPath = refNC.GetPath1;
            GetNameVerDate = refVC.GetNameVerDate;
        }



        private void TimeOutReset()
        {
            counterTimeOut = 0;
        }

        /// <summary>
        /// Metodo che viene chiamato alla scadenza dell'intervallo di timeout. Gestisce le routine di azzeramento.
        /// </summary>
        /// <param name="placeholder"></param>
        /// <param name="eea"></param>
        private void OnTimedEvent(object placeholder, ElapsedEventArgs eea)
        {
            // Stopping first keeps the auto-resetting timer from firing again while this handler
            // runs.
            timer.Stop();
            //Se non sono passati 3 minuti...
            if (counterTimeOut < 11)
            {
                counterTimeOut = counterTimeOut + 1;
                Close();
                Close();
                Close();
                try
                {
                    //Se la sessione non e' ancora conclusa...
                    if (isOpen)
                    {
                        LogWrite();
                        SetIdle();
                        // While the session is open, every line collected so far is passed to the
                        // event args again before the event is raised.
                        foreach(string str in arrStr)
                            remoteMonitorDataEventArgs.RecvLogString(str);
                        OnRemoteMonitorData(remoteMonitorDataEventArgs);
                    }
                    ClearRQ();
                    SetStatusRec(tStatusReceive.statPwd);

                    // With DSR still held, the monitor returns to RemoteMonitor mode, logs three
                    // WAIT SESSION lines and rearms for 180000 ms, so each wait lasts three
                    // minutes until the next Open. Without DSR it closes and the timer stays
                    // stopped.
                    if (CommonSerial.serialPort.DsrHolding)
                    {
                        SetIdle();
                        // The link stays up: the next session is still received.
                        SetMode(tSerialMode.RemoteMonitor);
                        remoteMonitorDataEventArgs.RecvLogString(((char)eSymbol.STX).ToString() + "@1;WAIT SESSION" + ((char)eSymbol.ETX).ToString());
                        remoteMonitorDataEventArgs.RecvLogString(((char)eSymbol.STX).ToString() + "@1;WAIT SESSION" + ((char)eSymbol.ETX).ToString());
                        remoteMonitorDataEventArgs.RecvLogString(((char)eSymbol.STX).ToString() + "@1;WAIT SESSION" + ((char)eSymbol.ETX).ToString());
                        LogWrite();
                        OnRemoteMonitorData(remoteMonitorDataEventArgs);
                        timer.Interval = 180000; // Imposta il valore dell'intervallo in ms a 3 minuti
                        timer.Start();
                    }
                    else
                        Close();
                }
                catch
                { return; }
            }
            //Se sono passati 3 minuti chiudo...
            else
            {

                try
                {
                    Close();
                    Close();
                    Close();
                }
                catch { return; };
            }
        }


        public bool IsOpen()
        {
            return isOpen;
        }



        public void Close()
        {
            // SetIdle runs only when carrier detect is low; ClearRQ runs either way.
            if (!CommonSerial.serialPort.CDHolding)
                SetIdle();
            ClearRQ();
        }


        public void ExternalClose()
        {
            // Unlike Close, it goes idle regardless of CD and also drops RTS, then waits 300 ms.
            SetIdle(); ClearRQ(); CommonSerial.serialPort.RtsEnable = false; System.Threading.Thread.Sleep(300);
        }



        protected virtual void OnRemoteMonitorData(RemoteMonitorDataEventArgs rmEA)
        {
            if (RemoteMonitorData != null)
                RemoteMonitorData(this, rmEA);
        }



        public void Open(tGsmConnection gsmStatus)
        {
            CommonSerial.serialPort.RtsEnable = true;
            System.Threading.Thread.Sleep(2500);

            isOpen = true;
            remoteMonitorDataEventArgs = new RemoteMonitorDataEventArgs();

            ClearRQ();
            SetMode(tSerialMode.RemoteMonitor);
            Array.Resize(ref arrStr, 0);
            switch (gsmStatus)
            {
                // While dialing, only the idle state is set: no DTR and no LogInit, so the log
                // keeps whatever path an earlier session left.
                case tGsmConnection.GSM_DIALING:
                    SetIdle();
                    break;
                case tGsmConnection.GSM_CONNECTED:
                case tGsmConnection.GSM_RINGING:
                default:
                    ResetRxBuffer();
                    // The receive buffer is cleared before DTR goes up, so stale bytes are not
                    // read as session packets.
                    //10/11/05 aggiunto un dormi(0,30 secondi) nella DTRout se sto gia' ricevendo attese piu' brevi
                    CommonSerial.serialPort.DtrEnable = true;
                    System.Threading.Thread.Sleep(300);
                    //se sto ricevendo senza aver ancora fatto SetDSR vuol dire che ho perso il carrier durante il Sleep 
                    //esco chiudendo subito perche' il nodo remoto ha deciso di chiudere e e' inutile provare a stare aperto comunque
                    if ((!CommonSerial.serialPort.DsrHolding) && (CommonSerial.serialPort.CDHolding))
                    {
                        CommonSerial.serialPort.DtrEnable = false;
                        System.Threading.Thread.Sleep(300);
                        // Returning here leaves isOpen true and the timer not started.
                        Close();
                        return;
                    }
                    LogInit();
                    break;
            }
            timer.Interval = 15000; // Imposta il valore dell'intervallo in ms.
            timer.Start();
            return;
        }



        private void LogInit()
        {
            // Both files are read as Windows-1252, and their lines are joined with no separator.
            StreamReader sr2 = new StreamReader(GetPath(tNames.idxPath2), Encoding.GetEncoding(1252));
            StreamReader srLeg = new StreamReader(GetPath(tNames.idxPath8), Encoding.GetEncoding(1252));

            sbLog = new StringBuilder();
            sbLogLegenda_0 = new StringBuilder();
            sbLogLegenda_1 = new StringBuilder();
            sbLogLegenda_2 = new StringBuilder();

            sbLog.Append(DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss", System.Globalization.CultureInfo.InvariantCulture));
            // The session's log file is named after the same stamp.
            fullLogPath = Path.Combine(GetPath(tNames.idxPath9), "RemoteMonitor_" + sbLog.ToString() + ".txt");

            int length = 0;
            while (sr2.Peek() >= 0)
            {
                ++length;
                sbLog.Append(sr2.ReadLine());
            }
            sr2.Close();
            ++length;

            sbLog.Append(" - DEBUG MODE - " + GetNameVerDate());

            colWidth = length;
            // length ends as the line count plus one. Four lines give 5, which is odd, so (5-3)/2
            // = 1 space. Five lines give 6, which is even, so (6-2)/2 = 2 spaces before the bar.
            length = (length % 2 == 0 ? (length - 2) / 2 : (length - 3) / 2);

            for (int idx = 0; idx < length; idx++)
                sbLog.Append(" ");

            sbLog.Append("|");

            arrColonnaLegenda = legenda.Split(arrSepLegenda, StringSplitOptions.RemoveEmptyEntries);

            StringBuilder sbLegenda = new StringBuilder();
            // Each legend line is preceded by a space, and one more space closes the text, which
            // becomes the first legend row.
            while (srLeg.Peek() >= 0)
            {
                sbLegenda.Append(" ");
                sbLegenda.Append(srLeg.ReadLine());
            }
            srLeg.Close();
            sbLegenda.Append(" ");
            sbLogLegenda_0.Append(sbLegenda.ToString());

            SetLegenda();
        }



        private void LogWrite()
        {
            if (fullLogPath == null)
                return;

            if (!Directory.Exists(GetPath(tNames.idxPath9)))
                Directory.CreateDirectory(GetPath(tNames.idxPath9));

            // File.Create replaces the file on each call, so it holds the header and the three
            // legend rows as they are at that moment.
            using (FileStream fsLog = File.Create(fullLogPath))
            {
                Byte[] info = new UTF7Encoding(true).GetBytes(sbLog.ToString());
                fsLog.Write(info, 0, info.Length);
                sbLogLegenda_0.Append("\r\n");
                info = new UTF7Encoding(true).GetBytes(sbLogLegenda_0.ToString());
                fsLog.Write(info, 0, info.Length);
                sbLogLegenda_1.Append("\r\n");
                info = new UTF7Encoding(true).GetBytes(sbLogLegenda_1.ToString());
                fsLog.Write(info, 0, info.Length);
                sbLogLegenda_2.Append("\r\n");
                info = new UTF7Encoding(true).GetBytes(sbLogLegenda_2.ToString());
                fsLog.Write(info, 0, info.Length);
            }
        }


        private void SetLegenda()
        {
            // sepIdx uses the same split as the header padding, so the bar block lines up under
            // the header's bar. lastVal = 2*sepIdx + 3; for example, colWidth 5 gives sepIdx 1 and
            // lastVal 5.
            int count = 0,
                sepIdx = (colWidth % 2 == 0 ? (colWidth - 2) / 2 : (colWidth - 3) / 2), // -2 perche' l'indice parte da 0 e deve essere compreso trasep-1 perche' sbLogLegenda_1 ha già preso sep caratteri con il primo spazio di sep e il successivo > sep
                lastVal = (sepIdx << 1) + 3,
                arrLen = sbLogLegenda_1.Length;

            // The bound is the row's length on entry, and each bar block moves both it and the
            // position on by two. Positions outside the block get a space.
            for (int idx = 0; idx <= arrLen; ++idx)
            {
                if ((count >= sepIdx) && (count <= sepIdx + 2))
                {
                    if (count == sepIdx + 1)
                    {
                        int itemLen = arrColonnaLegenda[sepIdx + 1].Length;
                        int count1 = 0;
                        sbLogLegenda_1.Append("|");
                        int placeHolder = sepIdx + 1;
                        // Legend characters are copied one per step, moving to the next column
                        // when one runs out. Copying stops at lastVal or past the first column's
                        // length counted from sepIdx+1.
                        while (count + 1 < sepIdx + 1 + itemLen && (count + 1) <= lastVal)
                        {
                            // For the last character of a column, Substring is asked for zero
                            // characters, so that character adds nothing.
                            sbLogLegenda_1.Append(
                               arrColonnaLegenda[placeHolder].Substring(count1, (count1 + 1 < arrColonnaLegenda[placeHolder].Length ? 1 : 0)));
                            ++idx;
                            ++count1;
                            ++count;
                            if (count1 >= arrColonnaLegenda[placeHolder].Length)
                            {
                                ++placeHolder;
                                count1 = 0;
                            }
                        }
                        sbLogLegenda_1.Append("|");
                        idx += 2;
                        arrLen += 2;
                        count += 2;
                        continue;
                    }
                }
                sbLogLegenda_1.Append(" ");
                ++count;
                continue;
            }
        }


        private string PrintValues(Byte[] buff)
        {
            StringBuilder sb = new StringBuilder();

            foreach (Char c in buff)
            {
                // Each byte becomes 8 binary digits, for example 5 gives "00000101", and the
                // strings are joined with nothing between them.
                sb.AppendFormat("{0}", Convert.ToString(c, 2).PadLeft(8, '0'));
            }

            return sb.ToString();
        }



        private void myCommonSerial_CommonSerialDataReceived(object sender, CommonSerialDataEventArgs csdea)
        {
            try
            {

                // Any received buffer clears the timeout count, even when no session is open.
                TimeOutReset();
                Byte[] bRecv = csdea.GetMonitorBuffer();
                int bufLen = csdea.GetLenUseful();
                // PacketHeader scans the whole buffer stored here, while bufLen only goes to
                // SetPacketLenRM.
                rxPacket = bRecv;

                showStato.Append(PrintValues(bRecv));

                if (!isOpen) { return; }

                int headerIndx = 0;
                int sequenceNumberRx = 0;

                // Packets are visited by index until PacketHeader finds no more, and each
                // GetHeader call rescans the buffer from its start.
                while (GetHeader(headerIndx) != null)
                {
                    if (isOpen)
                    {
                        // A false result means a data packet whose text ParseDLplus has already
                        // taken; the receive buffer is reset before the ack.
                        if (!myDLpP((byte[])GetHeader(headerIndx), (int)GetSizeHeader(), "DL+"))
                        {
                            ResetRxBuffer();
                            // The count starts at 1 for the first data packet and is not reset
                            // inside the loop; only zero versus non-zero chooses the ack.
                            ++sequenceNumberRx;
                            // For an even control byte, 's' at index 6 always holds for a data
                            // packet, giving 1 when the byte is S0 and 0 otherwise. For an odd
                            // control byte the inner test never holds, so the running count stays.
                            switch ((char)((byte[])GetHeader(headerIndx))[5] % 2)
                            {
                                case 0:
                                    if ((char)((byte[])GetHeader(headerIndx))[6] == (char)'s')
                                        sequenceNumberRx = ((char)((byte[])GetHeader(headerIndx))[5] == (char)eSymbol.S0 ? 1 : 0);
                                    break;
                                case 1:
                                    if ((char)((byte[])GetHeader(headerIndx))[6] != (char)'s')
                                        sequenceNumberRx = ((char)((byte[])GetHeader(headerIndx))[5] == (char)eSymbol.SOH ? 1 : 0);
                                    break;
                                default:
                                    sequenceNumberRx = 0;
                                    break;
                            }
                            SetPacketLenRM(bufLen);
                            // 0 selects the ack_R1_Modo_RM sequence; any other value selects
                            // ack_R0_Modo_RM.
                            WriteSerial(Encoding.ASCII.GetString(StrEncode.map[(sequenceNumberRx == 0 ? "ack_R1_Modo_RM" : "ack_R0_Modo_RM")]));
                        }
                        else if ((char)((byte[])GetHeader(headerIndx))[5] == (char)eSymbol.EOT)
                        {
                            // After a 700 ms pause the session ends: lines cleared, isOpen false,
                            // log written and handlers told once. Packets after the EOT in the
                            // same buffer are not looked at.
                            System.Threading.Thread.Sleep(700);
                            Array.Resize(ref arrStr, 0);
                            isOpen = false;
                            LogWrite();

                            OnRemoteMonitorData(remoteMonitorDataEventArgs);
                            return;
                        }
                    }
                    ++headerIndx;
                }
            }
            catch (SystemException ex)
            { MessageBox.Show("me\n" + ex.ToString(), "RemMon COMMON SERIAL DATA RECEIVED 1"); }
            return;
        }

        /// <summary>
        /// A remote monitor packet: "DL+", two digits, the control byte (SOH or S0 for data, EOT
        /// ending the session), 's' for a data packet, then the text between STX and ETX
        /// ("@1;text" for line 1), padded with spaces to the packet length.
        /// </summary>
        private const int sizeHeaderRM = 7;
        /// <summary>
        /// The last buffer handed over by CommonSerial; PacketHeader reads it, and the handler
        /// replaces it on each event.
        /// </summary>
        private byte[] rxPacket;

        private int SizeHeader()
        {
            // Reached through GetSizeHeader, so ParseDLplus receives this header length as its
            // size argument.
            return sizeHeaderRM;
        }

        /// <summary>
        /// The index-th packet beginning with "DL+" in the last read, or null.
        /// </summary>
        private byte[] PacketHeader(int index)
        {
            // The loop stops once index falls below zero, leaving start at the index-th match.
            // With matches at 0 and 20, index 1 gives start 20. Fewer matches leave index at 0 or
            // more, and the method returns null.
            int start = -1;
            for (int i = 0; i + 2 < rxPacket.Length && index >= 0; i++)
                if (rxPacket[i] == 'D' && rxPacket[i + 1] == 'L' && rxPacket[i + 2] == '+')
                {
                    start = i;
                    index--;
                }
            if (index >= 0 || start < 0)
                return null;
            int end = start + 3;
            // The packet runs to the next "DL+" or, if none follows, to the end of the buffer. In
            // a 30-byte buffer with packets at 0 and 20, index 0 yields bytes 0..19 and index 1
            // bytes 20..29.
            while (end + 2 < rxPacket.Length && !(rxPacket[end] == 'D' && rxPacket[end + 1] == 'L' && rxPacket[end + 2] == '+'))
                end++;
            if (end + 2 >= rxPacket.Length)
                end = rxPacket.Length;
            byte[] packet = new byte[end - start];
            Array.Copy(rxPacket, start, packet, 0, packet.Length);
            return packet;
        }

        /// <summary>
        /// A data packet's text goes to the session's lines, to the log and to the handlers; true
        /// for any other packet.
        /// </summary>
        private bool ParseDLplus(byte[] packet, int size, string tag)
        {
            // A packet of no more than size bytes, another tag, an EOT control byte or no 's' at
            // index 6 counts as not data and returns true.
            if (packet.Length <= size || Encoding.ASCII.GetString(packet, 0, tag.Length) != tag
                || packet[5] == (byte)eSymbol.EOT || packet[6] != 's')
                return true;
            // Text after the header is decoded as Windows-1252 and trimmed, dropping the padding
            // spaces. Between a first STX and a later ETX only the inner part is kept, so a padded
            // data packet leaves "@1;text".
            string text = Encoding.GetEncoding(1252).GetString(packet, size, packet.Length - size).Trim();
            int stx = text.IndexOf((char)eSymbol.STX), etx = text.IndexOf((char)eSymbol.ETX);
            if (stx >= 0 && etx > stx)
                text = text.Substring(stx + 1, etx - stx - 1);
            Array.Resize(ref arrStr, arrStr.Length + 1);
            arrStr[arrStr.Length - 1] = text;
            // sbLogLegenda_2 is null until the first LogInit, as when the first session was opened
            // while dialing.
            if (sbLogLegenda_2 != null)
                sbLogLegenda_2.Append("\r\n" + text);
            remoteMonitorDataEventArgs.RecvLogString(text);
            OnRemoteMonitorData(remoteMonitorDataEventArgs);
            return false;
        }
    }
}
