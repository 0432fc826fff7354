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
			return true;
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitDownloadParameters(byte[] buffer)
		{
		}	

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitUploadParameters(byte[] buffer)
		{
		}
		#region comunicazioni background worker
		/// <summary>
		/// Runs on a thread-pool thread, so it must not touch form controls directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs ea)
		{
		}

		/// <summary>
		/// Raised on the thread that called RunWorkerAsync when that thread has a synchronization
		/// context, such as the UI thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnProgressChanged(CloneEEDataEventArgs ea)
		{
		}
		#endregion

		#region Schede

		/// <summary>
		/// Funzione per il download seriale
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Download(string filepath)
		{
		}		
		
		/// <summary>
		/// Funzione per l'upload
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Upload(byte[] buffer)
		{
		}
		#endregion

		#region COMMSERIAL
				//connessione system.IO.Port
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Open()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Close()
		{
		}
		#endregion
		#region support stringhe &&& Port.IO Port
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CheckIsReady(string syntaxErr)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CheckIsReady()
		{
		}


		/// <summary>
		/// Metodo generico di lettura stringa di risposta
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadAnsStr(string expression)
		{
			return "";
		}

		/// <summary>
		/// Attesa con timeout della risposta seriale
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadAnsStr(string expression, int timeout)
		{
			return "";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CheckAlive()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteDelay(string str, int del)
		{
		}
		#endregion
		#region Nuove funzioni di lettura 
		/// <summary>
		/// Funzione di ritorno del buffer di lettura
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] GetReadBuffer()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WaitDelay(int val)
		{
		}

		/// <summary>
		/// funzione di scrittura stringa e gestione risposta
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SendTerminatedLineNoAns(string str)
		{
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
