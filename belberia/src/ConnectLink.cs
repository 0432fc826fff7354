using System;
using System.Threading;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;

namespace belberia
{
    public partial class ConnectLink
    {
        #region Attributi
        private BoardFamilyContainer myBFC;
        // Variabile contenente il tempo massimo da aspettare prima di uscire per timeout
        private int timeOut;
        private int waitTimeTunnel;
        private bool gsmIsRunning;
        /// <summary>
        /// These fields are static and are overwritten by every constructor call, so the most
        /// recently built instance owns them.
        /// </summary>
        static WriteAndGetPacketsResultDelegate WriteAndGetPacketsResult;
        static IAsyncResult ar;
        static string msg;
        private string ans;
        private string terminatore;
        private byte[] ansArr;
        static byte[][] helpArrArr;
        // creo delegati per le funzioni di seriale del CommonSerial, che mi servono per lavorare le funzioni WriteAndGetPacket...
        private SetModeDelegate SetMode;
        private GetModeDelegate GetMode;
        private WriteAndGetLineTimeDelegate WriteAndGetLineTime;
        private WriteDelayDelegate WriteDelay;
        private DoSomethingDelegate TimeOutCheck;
        private WriteAndGetBytesPacketDelegate WriteAndGetBytesPacket;
        private WriteBinaryDelegate WriteBinary;
        // Dichiaro un delegate InitFlow, utile per mandare il pacchetto con la risposta del datalogger
        private InitHeaderFlowDelegate InitHeaderFlow;
        static tStatusSerialResult resultStatus;
        static AutoResetEvent autoEvent;
        private tDataloggerType dlType;
        #endregion

        #region Costruttore
        // Costruttore
        public ConnectLink(CommonSerial refSerial, BoardFamilyContainer refBFC)
        {
            //inizializzo attributi interni
            myBFC = refBFC;              
            myCS = refSerial;
            // Alloco degli array di dimensione fissa, per questioni di velocita'
            helpArrArr = new byte[255][];
            // Starts as an empty array, not null.
            ansArr = new byte[0];

            // Creo uno dei delegati da usare poi nel thread di ricezione della scheda (lo faccio qui per ottimizzare velocita)
            WriteAndGetPacketsResult = new WriteAndGetPacketsResultDelegate(refSerial.WriteAndGetPacketsResultTimer);
            autoEvent = new AutoResetEvent(false);
        }
        #endregion

        #region Metodi

        /// <summary>Inizializzazione del flusso per leggere pacchetti di testa da scheda</summary>
        /// <param name="size">[in]Size dell'header iniziale in byte</param>
        /// <param name="num">[in]Numero di pacchetti da ricevere dopo l'header iniziale</param>
        /// <param name="len">[in]Numero di byte del singolo pacchetto che si va a leggere</param>    
        public void InitFlow(int size, int num, int len)
        {
            // Creo una istanza del delegato associandolo al metodo che gestisce la ricezione
            this.InitHeaderFlow = new InitHeaderFlowDelegate(myCS.InitHeaderFlow);

            this.InitHeaderFlow(size, num, len);

        }

        /// <summary>
        /// Lettura del flusso di pacchetti da scheda; possono arrivare anche senza richiesta
        /// </summary>
        /// <returns>Array bidimensionale contenente tutti i byte ricevuti</returns>
        public byte[][] ReceivePacketsFlow(int numPackets, int packetLen)
        {
            // ciclo nel quale aspetto di ricevere le H di ciascun pacchetto per conteggiarle, finchè non le ho ricevute tutte
            int i = 0;
            // Polls for the first header with up to six reads; the exception is thrown when the
            // sixth read still returns null or 5 bytes or fewer.
            while (true)
            {
                // leggo eventuali pacchetti ricevuti dalla scheda (0x5D + HEADER + 0xD5 + DATI)
                byte[] commandAnsArr = WriteAndGetPacket("", 11);

                i++;
                if (commandAnsArr != null)
                    if (commandAnsArr.Length > 5)
                        break;

                // se non ho ricevuto dati per un tot di volte vado in errore
                if (i > 5)
                {
                    throw new Exception("Non sono stati ricevute delle H di pacchetto dati aspettate, e quindi non si e' ricevuto l'intero flusso, e' necessario rileggere!");
                }
            }

            // inizializzo un array di array di byte, sulla base dei dati ricevuti dall'header: numero pacchetti e lunghezza pacchetti
            Byte[][] rcvData = new Byte[numPackets][];
            int j = 0;
            while (j < numPackets)
            {
                // A packet that never arrives leaves an all-zero slot of packetLen bytes rather
                // than raising an error, so the result always has numPackets entries.
                Byte[] dataByteArr = new Byte[packetLen];  // definisco l'array che conterra' le misure di ogni singolo pacchetto
                byte[] arr = WriteAndGetPacket("", packetLen);

                // se sono arrivati dei dati (i 160 della lettura del record), allora li salvo su array
                if (arr != null)
                    if (arr.Length > 5)
                    {
                        // Drops 2 leading bytes and 3 trailing bytes, so a 165-byte reply fills
                        // the first 160 bytes of the slot.
                        Array.Copy(arr, 2, dataByteArr, 0, arr.Length - 5);
                    }

                rcvData[j] = dataByteArr;
                j++;
            }

            // Trailing 5-byte read that closes the flow; only a null or empty reply counts as
            // failure, and its content is not checked.
            byte[] checkArrSeq = WriteAndGetPacket("", 5);

            if (checkArrSeq == null)
            {
                throw new Exception("Non sono stati ricevute delle H di pacchetto dati aspettate, e quindi non si e' ricevuto l'intero flusso, e' necessario rileggere!");
            }

            return rcvData;
        }

        /// <summary>
        /// Apertura comunicazione con centralina
        /// </summary>
        public void Open()
        {
            try
            {
                log.Write("Inizio apertura porta seriale...");

                // la porta seriale e' quella scelta nel programma
                log.Write("Utilizzo la porta COM: " + myCS.GetPortName());

                myCS.Open();
                dlType = dataloggerType;
                // Creo una istanza del delegato associandolo ai metodi che gestiscono la configurazione ed il update dell'initialstate
                this.SetMode = new SetModeDelegate(myCS.SetMode);
                this.GetMode = new GetModeDelegate(myCS.GetMode);
                this.WriteAndGetBytesPacket = new WriteAndGetBytesPacketDelegate(myCS.WriteAndGetBytesPacketTimer);
                this.WriteAndGetLineTime = new WriteAndGetLineTimeDelegate(myCS.WriteAndGetLineTimer);
                this.WriteDelay = new WriteDelayDelegate(myCS.WriteDelay);
                this.TimeOutCheck = new DoSomethingDelegate(myCS.TimeOutCheck);
                this.WriteBinary = new WriteBinaryDelegate(myCS.WriteBinary);     
            }
            catch (Exception ex)
            {
                // Close swallows all of its own exceptions, so the original failure is the one
                // that reaches the caller.
                Close();
                throw ex;
            }

            this.SetMode(tSerialMode.WAITTERMINATOR);
            // Metto il datalogger in modalita' HAYES
            WriteAndGetLine("+++");
            
            // The APN and init-packet-size commands are sent only for the basic GSM/GPRS logger
            // type.
            if (dlType == tDataloggerType.GSM_GPRS_BASIC)
            {
                WriteAndGetLine(apn);
                WriteAndGetLine(dbInitPacketSizeCommand);
            }

            // Whether the GSM call is up is kept here; BoardFamily_DataReceived asks the port.
            this.gsmIsRunning = myCS.IsGsmRunning();
        }


        public void Close()
        {
            // Every step is wrapped so that Close still works from Open's failure path, even when
            // the delegates were never created.
            try
            {
                // Entro in modalità TUNNEL, per uscire dal comando AT
                WriteAndGetLine("+++");
                Thread.Sleep(20);
                // Eseguo un riavvio dispositivo, poi comunico subito
                WriteAndGetLine("AT_RSTSYS");
                // Waits half a second after the system reset before sending the next command.
                Thread.Sleep(500);
                WriteAndGetLine("AT_TCMDE=0");
                Thread.Sleep(20);
                WriteAndGetLine("AT_BLE=0");
                Thread.Sleep(20);
            }
            catch { }

            // The port is closed in its own block so it runs even when the shutdown commands fail.
            try
            {
                myCS.ReleaseSerialPort();
            }
            catch { }
        }
        #region metodi di dominio globale

        public void GoDatalogger()
        {
            SetBoardMode(tSerBoardMode.DATALOGGER);
        }

        public void GoMainBoard()
        {
            SetBoardMode(tSerBoardMode.MAINBOARD);
        }
        #endregion
        #region Wrappers

        public string WriteAndGetLine(string str)
        {
            try
            {
                // The mode is reset on every call because WriteAndGetPacket leaves the shared port
                // in WAITLENGTH.
                SetMode(tSerialMode.WAITTERMINATOR);
                ans = (string)WriteAndGetLineTime(str, tStatusReceive.WaitLineCrNlSkipBlank, -1);
                // An empty reply is returned as null, just like a missing one.
                if ((ans == null) || (ans == ""))
                    return null;

                return ans;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string WriteAndGetLineTimeoutPlaceholder(string str)
        {
            try
            {
                SetMode(tSerialMode.WAITTERMINATOR);
                ans = (string)WriteAndGetLineTime(str, tStatusReceive.WaitLineCrNlSkipBlank, 0);
                if ((ans == null) || (ans == ""))
                    return null;

                return ans;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public byte[] WriteAndGetPacket(string str, int len)
        {
            try
            {
                SetMode(tSerialMode.WAITLENGTH);
                // Replies are framed up to the bytes 0xD5, LF, CR, within the len bytes read.
                terminatore = "" + (char)0xd5 + (char)0x0a + (char)0x0d;
                ansArr = (byte[])WriteAndGetBytesPacket(str, tStatusReceive.WaitBinaryPacketSingle, len);

                if ((ansArr == null))
                {
                    return null;
                }

                // An empty reply is turned into null, so callers only need a null check.
                if (ansArr.Length == 0)
                {
                    return null;
                }

                return ansArr;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
        public void WriteBin(byte[] arr, int len)
        {
            WriteBinary(arr, len);

        }

        #region Gestori Eventi

        public void GsmState_DataReceived(object sender, GsmStateEventArgs gsea)
        {
        }

        public void BoardFamily_DataReceived(object sender, BoardFamilyEventArgs bfea)
        {
            // Ignores events once the GSM call is up; otherwise notes whether it came up.
            if (gsmIsRunning == true)
            {
                return;
            }

            log.Write("Controllo lo stato GSM.");
            gsmIsRunning = myCS.IsGsmRunning();
        }

        /// <summary>
        /// Completion callback for the async packet read; it stores the result in the shared array.
        /// </summary>
        public static void PacketsResultCompleted(IAsyncResult ar)
        {
            // Get the delegate object from the AsyncResult.
            AsyncResult OpResult = (AsyncResult)ar;
            // Get the delegate.
            WriteAndGetPacketsResultDelegate del = (WriteAndGetPacketsResultDelegate)OpResult.AsyncDelegate;
            // Call EndInvoke.
            helpArrArr = del.EndInvoke(OpResult).GetPackets();

            // COMPLETED is set only when every slot is non-null; otherwise resultStatus keeps its
            // previous value.
            bool check = true;
            for (int i = 0; i < helpArrArr.Length; i++)
            {
                if (helpArrArr[i] == null)
                {
                    check = false;
                    break;
                }
            }

            if (check == true)
            {
                resultStatus = tStatusSerialResult.COMPLETED;
            }

            // Signals in every case, so the waiter must read resultStatus to tell a full read from
            // a partial one.
            autoEvent.Set();
        }

        #endregion

        #endregion
    }
}
