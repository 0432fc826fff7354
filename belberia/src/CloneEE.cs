using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace belberia
{
	/// <summary>
	/// Class per inizializzazione e gestione seriale
	/// </summary>
	public class CloneEE
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CloneEE(CommonSerial refSerial, BoardFamilyContainer refBFC)
		{
			myCommonSerial = refSerial;

			ClearRQ = myCommonSerial.ClearRQ;
			WriteSerial = myCommonSerial.Write;
			WriteSerialCharDelay = myCommonSerial.WriteCharDelay;
			WriteAndGetLineTime = myCommonSerial.WriteAndGetLineTimer;
			WriteAndGetLineTimeoutCharDelay = myCommonSerial.WriteAndGetLineTimeoutCharDelay;
			SetMode = myCommonSerial.SetMode;
			GetMode = myCommonSerial.GetMode;
			WriteAndGetBytesPacket = myCommonSerial.WriteAndGetBytesPacketTimer;
			WriteBinaryAndGetLine = myCommonSerial.WriteBinaryAndGetLineTimer;
			ReadLineTimer = myCommonSerial.ReadLineTimer;
			ReadStrExisting = myCommonSerial.ReadStrExisting;
			GetRxBuffer = myCommonSerial.GetRxBuffer;
			ResetRxBuffer = myCommonSerial.ResetRxBuffer;
			ReadLineTimerDue = myCommonSerial.ReadLineTimerDue;
			WriteAndGetBytesPacketDue = myCommonSerial.WriteAndGetBytesPacketTimerDue;
			WriteAndGetBytesPacketTre = myCommonSerial.WriteAndGetBytesPacketTimerTre;
			ReadLineTimerTre = myCommonSerial.ReadLineTimerTre;
			ReadLineTimerQuattro = myCommonSerial.ReadLineTimerQuattro;
			ReadStrTimer = myCommonSerial.ReadStrTimer;
			TimeOutCheck = myCommonSerial.TimeOutCheck;

			backgroundWorker = new System.ComponentModel.BackgroundWorker();
			backgroundWorker.DoWork += backgroundWorker_DoWork;
			backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
			backgroundWorker.WorkerReportsProgress = true;
			backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
		}

		#region DELEGATES
			//classe delegata per le funzioni di scrittura e compatibilità indietro
		private ClearRQDelegate ClearRQ;
		private WriteDelegate WriteSerial;
		private WriteDelayDelegate WriteSerialCharDelay;
		private WriteAndGetLineTimeDelegate WriteAndGetLineTime;
		private WriteAndGetLineTimeoutCharDelayDelegate WriteAndGetLineTimeoutCharDelay;
		private SetModeDelegate SetMode;
		public GetModeDelegate GetMode;
		private WriteAndGetBytesPacketDelegate WriteAndGetBytesPacket;
		private WriteBinaryAndGetLineDelegate WriteBinaryAndGetLine;
		//classe delegata per le funzioni di lettura
		private ReadLineTimerDelegate ReadLineTimer;
		private GetStringDelegate ReadStrExisting; 
		private GetBufferDelegate GetRxBuffer;
		private DoSomethingDelegate ResetRxBuffer;
		private ReadLineTimerDelegate ReadLineTimerDue;
		private WriteAndGetBytesPacketDelegate WriteAndGetBytesPacketDue;
		private WriteAndGetBytesPacketTimeDelegate WriteAndGetBytesPacketTre;
		private ReadLineTimerDelegate ReadLineTimerTre;
   		private ReadLineTimerDelegate ReadLineTimerQuattro;
		private ReadLineTimerDelegate ReadStrTimer;			//stringa in lettura gestita temporizzata
		#endregion
				
		/// <summary>
		/// Starting with an empty handler keeps the event non-null for subscribers, so raising it
		/// needs no null check.
		/// </summary>
		public event CloneEEDataEventHandler ProgressChanged = delegate
		{
		};
		#region Common Variables

		private bool gsmIsRunning = false;
		
		private int connectionTimeOut = 5000;		//timeout connessione ms
		private int waitPriorToSendCounter;			//delay prima di inviare
		/// <summary>
		/// Static, so every CloneEE instance reads and overwrites this same answer string.
		/// </summary>
		private static string ansStr = "";			//stringa seriale letta
		private string ansTabStr = "";				//stringa letta immediata (e diretta)
		private string sendTabStr = "";
		private int waitTimeTx;						//tempo di attesa in tx per avere assegnato il controller
		private string terminatorSend;				//terminatore di stringhe
		
		private tDataloggerType dlType;				//tipologia datalogger
		private string suffixZeroSpan;

		string dbStr;
		
		#endregion

		#region Common Members

		private CommonSerial myCommonSerial;
		
		/// <summary>
		/// Timer callbacks run on a thread-pool thread, so work they do on a form must be
		/// marshalled to the UI thread.
		/// </summary>
		private System.Threading.Timer delayTimer;
		private TimerCallback timerDelegate;
		/// <summary>
		/// An AutoResetEvent resets itself after releasing one waiting thread, so each Set wakes
		/// only a single waiter.
		/// </summary>
		private AutoResetEvent autoEvent;
		private TimerChecker delayChecker;
		private DoSomethingDelegate TimeOutCheck;
		
		private CloneEEDataEventHandler qe;
		private CloneEEDataEventArgs cea;
		
		/// <summary>
		/// DoWork runs on a thread-pool thread; progress and completion are raised on the starting
		/// thread when it has a synchronization context.
		/// </summary>
		private System.ComponentModel.BackgroundWorker backgroundWorker;		//background worker per progress bar
		private int percentProgress;
		private string msg;

		private byte[] tmpBuffer;

		// For new Download function

		private int numPacchettiPar;
		private int numPacchettiTab;
		private int numBytesPar;
		private int numBytesTab;
		private int numBytesTotali;
		private int dimPacchettoPar;
		private int dimPacchettoTab;

		private byte[] readBuffer;
		private byte[] writeBuffer;
		#endregion

		#region supportCRC
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CheckCRC(byte[] buffer)
		{
			// The last two bytes are the CRC-16 of the others, low byte first.
			if (buffer == null || buffer.Length < 2)
				return false;
			byte[] data = new byte[buffer.Length - 2];
			Array.Copy(buffer, data, data.Length);
			int crc = new Crc16CLS().ComputeChecksum(data);
			return buffer[buffer.Length - 2] == (crc & 0xFF) && buffer[buffer.Length - 1] == ((crc >> 8) & 0xFF);
		}

		/// <summary>
		/// buffer with its CRC-16 appended, low byte first.
		/// </summary>
		private byte[] AddCRC(byte[] buffer, int offset, int len)
		{
			byte[] frame = new byte[len + 2];
			Array.Copy(buffer, offset, frame, 0, len);
			byte[] data = new byte[len];
			Array.Copy(buffer, offset, data, 0, len);
			int crc = new Crc16CLS().ComputeChecksum(data);
			frame[len] = (byte)(crc & 0xFF);
			frame[len + 1] = (byte)((crc >> 8) & 0xFF);
			return frame;
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitDownloadParameters(byte[] buffer)
		{
			InitSizes(buffer);
			readBuffer = new byte[sizeInfo + numBytesTotali];
			Array.Copy(buffer, readBuffer, sizeInfo);
		}

		/// <summary>
		/// The image's sizes, from its info (the first sizeInfo bytes, low bytes first): bytes of
		/// the parameters, their packet size, bytes of the tables, their packet size.
		/// </summary>
		private void InitSizes(byte[] buffer)
		{
			numBytesPar = buffer[0] | (buffer[1] << 8);
			dimPacchettoPar = buffer[2] | (buffer[3] << 8);
			numBytesTab = buffer[4] | (buffer[5] << 8);
			dimPacchettoTab = buffer[6] | (buffer[7] << 8);
			numPacchettiPar = dimPacchettoPar == 0 ? 0 : (numBytesPar + dimPacchettoPar - 1) / dimPacchettoPar;
			numPacchettiTab = dimPacchettoTab == 0 ? 0 : (numBytesTab + dimPacchettoTab - 1) / dimPacchettoTab;
			numBytesTotali = numBytesPar + numBytesTab;
		}

		private const int sizeInfo = 8;	

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitUploadParameters(byte[] buffer)
		{
			InitSizes(buffer);
			writeBuffer = buffer;
		}
		#region comunicazioni background worker
		/// <summary>
		/// Runs on a thread-pool thread, so it must not touch form controls directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs ea)
		{
			object[] job = (object[])ea.Argument;
			CheckAlive();
			CheckIsReady();
			if ((tActivityUploader)job[0] == tActivityUploader.CloneEEdown)
			{
				InitDownloadParameters(tmpBuffer);
				TransferPackets("Par", numPacchettiPar, dimPacchettoPar, numBytesPar, sizeInfo, false);
				TransferPackets("Tab", numPacchettiTab, dimPacchettoTab, numBytesTab, sizeInfo + numBytesPar, false);
				File.WriteAllBytes((string)job[1], readBuffer);
			}
			else
			{
				// The image must have the board's info and sizes.
				bool fits = writeBuffer.Length == sizeInfo + numBytesTotali;
				for (int i = 0; i < sizeInfo; i++)
					fits = fits && tmpBuffer[i] == writeBuffer[i];
				if (!fits)
					throw new Exception("The image does not fit this board");
				TransferPackets("Par", numPacchettiPar, dimPacchettoPar, numBytesPar, sizeInfo, true);
				TransferPackets("Tab", numPacchettiTab, dimPacchettoTab, numBytesTab, sizeInfo + numBytesPar, true);
			}
			ea.Result = job[0];
		}

		/// <summary>
		/// Reads (line "Par n", answer: the packet and its CRC) or writes (frame "Par=", n in two
		/// bytes high first, the packet, then the CRC of all these; answer line "OK") the packets of
		/// one section.
		/// </summary>
		private void TransferPackets(string name, int num, int dim, int total, int offset, bool write)
		{
			for (int n = 0; n < num; n++)
			{
				int len = Math.Min(dim, total - n * dim);
				if (write)
				{
					byte[] frame = new byte[6 + len];
					System.Text.Encoding.ASCII.GetBytes(name + "=", 0, 4, frame, 0);
					frame[4] = (byte)(n >> 8);
					frame[5] = (byte)(n & 0xFF);
					Array.Copy(writeBuffer, offset + n * dim, frame, 6, len);
					frame = AddCRC(frame, 0, frame.Length);
					ansStr = WriteBinaryAndGetLine(frame, 0, frame.Length, tStatusReceive.WaitLineCrNl);
					if (ansStr != "OK")
						throw new Exception(name + " " + n + " refused: " + ansStr);
				}
				else
				{
					tmpBuffer = WriteAndGetBytesPacketTre(name + " " + n, tStatusReceive.WaitBinaryPacketSingle, len + 2, connectionTimeOut);
					if (!CheckCRC(tmpBuffer))
						throw new Exception(name + " " + n + ": " + (tmpBuffer == null ? "no answer" : "CRC error"));
					Array.Copy(tmpBuffer, 0, readBuffer, offset + n * dim, len);
				}
				percentProgress = 100 * (offset - sizeInfo + n * dim + len) / Math.Max(1, numBytesTotali);
				msg = name + " " + (n + 1) + "/" + num;
				backgroundWorker.ReportProgress(percentProgress, msg);
			}
		}

		/// <summary>
		/// Raised on the thread that called RunWorkerAsync when that thread has a synchronization
		/// context, such as the UI thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			cea = new CloneEEDataEventArgs();
			if (e.Error != null)
			{
				cea.SetProgress(0);
				cea.SetMessage("Clone failed: " + e.Error.Message);
			}
			else
			{
				cea.SetProgress(100);
				cea.SetMessage("Clone completed: " + ((tActivityUploader)e.Result == tActivityUploader.CloneEEdown ? "EEPROM read" : "EEPROM written"));
			}
			OnProgressChanged(cea);
		}

		private void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			cea = new CloneEEDataEventArgs();
			cea.SetProgress(e.ProgressPercentage);
			cea.SetMessage((string)e.UserState);
			OnProgressChanged(cea);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnProgressChanged(CloneEEDataEventArgs ea)
		{
			qe = ProgressChanged;
			qe(this, ea);
		}
		#endregion

		#region Schede

		/// <summary>
		/// Funzione per il download seriale
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Download(string filepath)
		{
			backgroundWorker.RunWorkerAsync(new object[] { tActivityUploader.CloneEEdown, filepath });
		}		
		
		/// <summary>
		/// Funzione per l'upload
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Upload(byte[] buffer)
		{
			InitUploadParameters(buffer);
			backgroundWorker.RunWorkerAsync(new object[] { tActivityUploader.CloneEEup, null });
		}
		#endregion

		#region COMMSERIAL
				//connessione system.IO.Port
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Open()
		{
			SetMode(tSerialMode.CloneEE);
			ClearRQ();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Close()
		{
			SetMode(tSerialMode.Generic);
		}
		#endregion
		#region support stringhe &&& Port.IO Port
		[MethodImpl(MethodImplOptions.NoInlining)]
		/// <summary>
		/// Asks the board for its EEPROM's info ("EEinfo": the info and its CRC) and keeps it in
		/// tmpBuffer; throws syntaxErr when the board gives none.
		/// </summary>
		public void CheckIsReady(string syntaxErr)
		{
			ClearRQ();
			tmpBuffer = WriteAndGetBytesPacketTre("EEinfo", tStatusReceive.WaitBinaryPacketSingle, sizeInfo + 2, connectionTimeOut);
			if (!CheckCRC(tmpBuffer))
				throw new Exception(syntaxErr);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CheckIsReady()
		{
			CheckIsReady("The board gives no EEPROM info");
		}


		/// <summary>
		/// Metodo generico di lettura stringa di risposta
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadAnsStr(string expression)
		{
			return ReadAnsStr(expression, connectionTimeOut);
		}

		/// <summary>
		/// Attesa con timeout della risposta seriale
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadAnsStr(string expression, int timeout)
		{
			ansStr = WriteAndGetLineTime(expression, tStatusReceive.WaitLineCrNlSkipBlank, timeout) ?? "";
			return ansStr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		/// <summary>
		/// The board must answer "stat" within connectionTimeOut.
		/// </summary>
		public void CheckAlive()
		{
			ClearRQ();
			if (ReadAnsStr("stat") == "")
				throw new Exception("The board does not answer");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteDelay(string str, int del)
		{
			WriteSerial(str);
			WaitDelay(del);
		}
		#endregion
		#region Nuove funzioni di lettura 
		/// <summary>
		/// Funzione di ritorno del buffer di lettura
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] GetReadBuffer()
		{
			return readBuffer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WaitDelay(int val)
		{
			if (val <= 0)
				return;
			autoEvent = new AutoResetEvent(false);
			delayChecker = new TimerChecker(autoEvent);
			// The checker starts the event set: take that signal first.
			autoEvent.WaitOne(0);
			timerDelegate = new TimerCallback(delayChecker.FireTimeElapsed);
			delayTimer = new System.Threading.Timer(timerDelegate, null, val, Timeout.Infinite);
			autoEvent.WaitOne();
			delayTimer.Dispose();
		}

		/// <summary>
		/// funzione di scrittura stringa e gestione risposta
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SendTerminatedLineNoAns(string str)
		{
			WriteSerial(str);
		}
		#endregion
		#region Supporto BoardFamilies
		/// <summary>
		/// Ridefinizione parametri di comunicazione
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshBoardFamily(BoardPropertiesObject bf)
		{
		}
		#endregion
		#region Eventuali eventHandlers
		/// <summary>
		/// Gestore eventi della seriale collegata alla schermata stessa
		/// </summary>
		/// <param name="sender">oggetto generico</param>
		/// <param name="csdea">argomento evento della seriale</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CommonSerialDataReceived(object sender, CommonSerialDataEventArgs csdea)
		{
		}

		/// <summary>
		/// Event handler for datalogger
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BoardFamily_DataReceived(object sender, BoardFamilyEventArgs bfea)
		{
		}
		#endregion
	}

}
