/*
 * Wraps a CommonSerial port to exchange text commands and replies with a board. Most methods clear
 * the receive buffer, write a command string and read a reply line, string or buffer within a
 * timeout. Some go through the delegate fields bound in the constructor and others call
 * myCommonSerial directly. SendAndWaitAnsWarning is the retrying send that CheckIsReady, the
 * ReadAnsCmd family, ReadPlausibility and the GSM handler build on. Shared state includes the
 * static ansStr, the gsmIsRunning flag written by GsmState_DataReceived and read by
 * CommonSerialDataReceived, and readBuffer, which SendLineCfg fills and GetReadBuffer returns. The
 * port must be given to the constructor, and Open must be called before traffic.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Text;


namespace belberia
{
	/// <summary>
	/// Most traffic goes through delegate fields bound to the CommonSerial given to the
	/// constructor. Without one (the constructor without arguments) they stay null and a call
	/// throws NullReferenceException.
	/// </summary>
	public class BPEhLink {
		#region Fields

		/// <summary>
		/// Set by GsmState_DataReceived. While it is false, CommonSerialDataReceived returns at
		/// once without touching the port.
		/// </summary>
		private bool gsmIsRunning;
		private int connectionTimeOut;
		private byte[] tmpBuffer;
		private User authentUser;
		/// <summary>
		/// Static, so it is shared by every instance. Only ResetTimeOut writes it, and it sets it
		/// to zero.
		/// </summary>
		private static int counterTimeOut;
		
		/// <summary>
		/// Static and shared across instances. SendAndWaitAnsWarning clears it on every call. The
		/// CheckIsReady overloads declare a local ansStr that hides it.
		/// </summary>
		private static string ansStr = "";
		private static int numPackets;
		private static int packetLen = 8;
		private int currentNum;
		/// <summary>
		/// Null until the first SendLineCfg call, after which it holds the bytes of the last line
		/// read.
		/// </summary>
		private byte[] readBuffer;
		
		/// <summary>
		/// Many methods call this reference directly instead of going through the delegates, so
		/// they also throw when it is null.
		/// </summary>
		private CommonSerial myCommonSerial;
		
		private ClearRQDelegate ClearRQ;
		
		public WriteDelegate WriteSerial;
		private WriteDelayDelegate WriteSerialCharDelay;
		private DoSomethingDelegate WaitLines;
		public ResetRxBufferDelegate ResetRxBuffer;
		public WriteAndGetLineTimeDelegate WriteAndGetLineTime;
		public WriteAndGetLinesTimeDelegate WriteAndGetLinesTime;
		public ReadLineTimeDelegate ReadLineTime;
		private WriteAndGetLineTimeoutCharDelayDelegate WriteAndGetLineTimeoutCharDelay;
		private SetModeDelegate SetMode;
		public GetModeDelegate GetMode;
		
		private WriteAndGetBytesPacketTimeDelegate WriteAndGetBytesPacketTre;
		public WriteBinaryAndGetLineDelegate WriteBinaryAndGetLine;
		public WriteBinaryAndGetLineTimeoutDelegate WriteBinaryAndGetLineTimeout;
		
		private int waitPriorToSendCounter;
		
		/// <summary>
		/// Multicast list behind the BPEhMonitorData event. mdea keeps the last arguments
		/// published.
		/// </summary>
		private BPEhMonitorDataEventHandler od;
		private BPEhMonitorDataEventArgs mdea;
		/// <summary>
		/// Multicast list behind the TimeOut event. toea keeps the last arguments built by WaitStr.
		/// </summary>
		private MessageBoxEventHandler oe;
		private MessageBoxEventArgs toea;
		
		#endregion
		#region Fields from BPESerial

		private string ansTabStr;
		private string sendTabStr;
		
		private int maxZToSend;
		
		private string firstSep;
		private string secondSep;
		private string thirdSep;
		private int thirdSepLen;
		private bool sentFirstRtab;
		private bool sentFirstWtab;
		
		private int rest;
		private int lastIndexX;
		private int lastIndexZ;
		
		private BoardFamilyContainer bfcRef;

		#endregion
		
		private string suffixZeroSpan = "00.0";
		private string dbStr = "";

		#region Added for scripting engine
		private System.Threading.Timer delayTimer;
		private System.Threading.TimerCallback timerDelegate;
		private System.Threading.AutoResetEvent autoEvent;
		private TimerChecker delayChecker;
		#endregion

		public DoSomethingDelegate TimeOutCheck;
		private System.ComponentModel.Container components;

        /// <summary>
        /// The constructor takes as paramater a reference to the actual serial port class used.
        /// </summary>
		public BPEhLink(CommonSerial refSerial, BoardFamilyContainer refBFC)
        {
            // Each delegate is bound once here. The public delegate fields can later be
            // reassigned, which redirects the methods that call through them, such as ResetRx and
            // SendLineCfg, but not the ones that use myCommonSerial directly.
            myCommonSerial = refSerial;
            bfcRef = refBFC;
            if (myCommonSerial != null)
            {
                ClearRQ = myCommonSerial.ClearRQ;
                WriteSerial = myCommonSerial.Write;
                WriteSerialCharDelay = myCommonSerial.WriteCharDelay;
                WaitLines = myCommonSerial.WaitLines;
                ResetRxBuffer = myCommonSerial.ResetRxBuffer;
                WriteAndGetLineTime = myCommonSerial.WriteAndGetLineTimer;
                WriteAndGetLinesTime = myCommonSerial.WriteAndGetLinesTimer;
                ReadLineTime = myCommonSerial.ReadLineTimer;
                WriteAndGetLineTimeoutCharDelay = myCommonSerial.WriteAndGetLineTimeoutCharDelay;
                SetMode = myCommonSerial.SetMode;
                GetMode = myCommonSerial.GetMode;
                WriteAndGetBytesPacketTre = myCommonSerial.WriteAndGetBytesPacketTimerTre;
                WriteBinaryAndGetLine = myCommonSerial.WriteBinaryAndGetLineTimer;
                WriteBinaryAndGetLineTimeout = myCommonSerial.WriteBinaryAndGetLineTimerTimeout;
                TimeOutCheck = myCommonSerial.TimeOutCheck;
            }
        }

        /// <summary>
        /// Passes null for both the port and bfcRef, so no delegate is bound.
        /// </summary>
        public BPEhLink() : this(null, null)
        {
        }

        /// <summary>
        /// bck (the panels' debug back colour) plays no part in the link.
        /// </summary>
        public BPEhLink(bool bck, CommonSerial refSerial, BoardFamilyContainer refBFC) : this(refSerial, refBFC)
        {
        }

		#region BPEhMonitorData EventHandler delegate list
		public event BPEhMonitorDataEventHandler BPEhMonitorData
		{
			add
			{
				// Delegate.Combine appends the handler. Adding the same handler twice makes it run
				// twice per event.
				od = (BPEhMonitorDataEventHandler)Delegate.Combine(od, value);
			}
			remove
			{
				// Delegate.Remove drops the last matching registration and leaves od unchanged if
				// the handler was never added.
				od = (BPEhMonitorDataEventHandler)Delegate.Remove(od, value);
			}
		}

		#endregion

		#region MessageBox Event delegate list
		public event MessageBoxEventHandler TimeOut
		{
			// WaitStr raises this event through OnCommTimeout whenever it finds no bytes buffered.
			add
			{
				oe = (MessageBoxEventHandler)Delegate.Combine(oe, value);
			}
			remove
			{
				oe = (MessageBoxEventHandler)Delegate.Remove(oe, value);
			}
		}

		#endregion

		#region TIMEOUT CHECK HOW?
		public void SetTimeOut(int val)
		{
            // Changes the port timeout that ReadAnsStr(expression), PlausibilityCheckAlive and
            // CommonSerialDataReceived use as their default wait.
            myCommonSerial.TimeOut = val;
		}
		public void ResetTimeOut()
		{
            // Clears the shared static counter and sets the port timeout to -1.
            counterTimeOut = 0;
            myCommonSerial.TimeOut = -1;
		}
		public int GetTimeOut()
		{
		    return myCommonSerial.TimeOut;
		}
		#endregion

		#region Open/Close
		public void Open()
		{
            // Checking first makes repeated Open calls harmless.
            if (!myCommonSerial.IsOpen())
            {
				myCommonSerial.Open();

            }
		}
        public void Close()
        {
            // The port is released only when it is open, so Close can be called more than once.
            if (myCommonSerial.IsOpen())
            {
                myCommonSerial.ReleaseSerialPort();
            }
        }
		#endregion

        #region CheckIsReady() methods
        /// <summary>
        /// Returns true whatever doCheck is.
        /// </summary>
        public bool CheckIsReadyBeforeCommand(bool doCheck)
        {
            return true;
        }
		/// <summary>
		/// Neither parameter is read. The method polls with "$board;" and 20 ms reads until the
		/// answer is "$CONSOLE;", sleeping 200 ms between tries. Once counter passes 5 it throws
		/// BPECommTimeOutException. It then sends "$debug 2;" with a 6 ms timeout, and that call
		/// can itself throw after its ten tries.
		/// </summary>
		public void CheckIsReady(string syntaxErr, int waitAfterStop)
		{
			int counter = 0;
			string ansStr;
			
			ansStr = WriteAndGetLineTime("$board;", tStatusReceive.WaitLineCrNl, 20);
			
			while (ansStr != "$CONSOLE;" && counter <= 5)
			{
				System.Threading.Thread.Sleep(200);
				counter++;
				ansStr = WriteAndGetLineTime("$board;", tStatusReceive.WaitLineCrNl, 20);
			}
			if(counter > 5)
			{
				throw new BPECommTimeOutException(LanguageCenter.ApplicationResource.getString("StringBPECommTimeoutCheckCable"));
			}
			SendAndWaitAns("$debug 2;", 6);


		}

        public void CheckIsReady(string syntaxErr)
        {
            int counter = 0;
            string ansStr;

            // The concatenation "$" + 1 + ";" gives "$1;". The first read waits 100 ms and each
            // retry waits 50 ms.
            ansStr = WriteAndGetLineTime("$" + 1 + ";", tStatusReceive.WaitLineCrNl, 100);
            // There are six sends in total. On the sixth pass counter becomes 6 and the exception
            // is thrown before anything more is sent.
            while (ansStr != "$CONSOLE;" && counter <= 5)
            {
                counter++;
                if (counter > 5)
                {
                    throw new BPECommTimeOutException(LanguageCenter.ApplicationResource.getString("StringBPECommTimeoutCheckCable"));
                }
                ansStr = WriteAndGetLineTime("$" + 1 + ";", tStatusReceive.WaitLineCrNl, 50);
            }
        }
        public void CheckIsReady()
        {
            // The reply, if any, is discarded.
            WriteAndGetLineTime("$29 2;", tStatusReceive.WaitLineCrNl, 1000);
        }
        #endregion

        #region README depends on platform
        public string CheckIsReadyAndGetVer()
        {
            // Always returns an empty string.
            return "";
        }
        #endregion

        #region ReadAnsStr() methods
        public string ReadAnsStr(string expression)
		{
			// Uses the current port timeout, so it depends on SetTimeOut or ResetTimeOut.
			return ReadAnsStr(expression, myCommonSerial.TimeOut);
		}
		public string ReadAnsStr(string expression, int timeout)
		{
		    // expression is not sent. This only reads whatever string arrives within timeout ms.
		    return myCommonSerial.ReadStrTimer(timeout);
		}
		/// <summary>
		/// Re-reads up to 501 more times while the first result is empty. The outer loop then ends
		/// when a 500 ms read matches that result, when it is "TIMEOUT", or when the read is empty;
		/// a first result still empty is returned as it is. On a read of "TIMEOUT", "~C" is sent.
		/// </summary>
		public string ReadPlausibility(string expression, int timeout)
		{
			char[] tmp;
			bool b = false;
			string tmpReadAnsStr = "";
			string resultReadAnsStr = "";
			string stringTemp = "";
			bool endString = false;
			int counter = 0;
			string[] symb = new string[] {"/", "|", @"\", "-"};
			
			resultReadAnsStr = ReadAnsStr(expression, timeout);
			
			while (resultReadAnsStr == "" && counter <= 500)
			{
				resultReadAnsStr = ReadAnsStr(expression, timeout);
				counter++;
			}
			while(!endString)
			{
			
				// When resultReadAnsStr is non-empty, the inner if is always true, so each outer
				// pass does exactly one 500 ms read.
				while(!b && resultReadAnsStr != "")
				{
				    tmpReadAnsStr = myCommonSerial.ReadStrTimer(500);
					
					if(resultReadAnsStr != "")
					{
						if(tmpReadAnsStr == "TIMEOUT")
						{
							SendAndWaitAns("~C",myCommonSerial.TimeOut);
						}
						b = true;
						break;
					}
				}
				
				if(resultReadAnsStr == tmpReadAnsStr || resultReadAnsStr == "TIMEOUT" || tmpReadAnsStr == "")
				{
					endString = true;
				}
				else
				{
					// Each spinner character is replaced by the next symbol in symb, counted over
					// the spinner characters found so far rather than by which character it was.
					// For example, "a/b/c-" becomes "a|b\c-": the first match becomes "|", the
					// second "\", the third "-", and a fourth wraps to "/".
					tmp = resultReadAnsStr.ToCharArray();
					counter = 0;
					stringTemp = resultReadAnsStr;
					int i = 0;
					int j = 0;
					while(i <= tmp.Length - 1)
					{
						if(tmp[i] == '/' || tmp[i] == '|' || tmp[i] == '\\' || tmp[i] == '-')
						{
							j = j+1;
							if(j == symb.Length)
							{
								j = 0;
							}
							tmp[i] = symb[j][0];
						}
						i = i + 1;
					}
					resultReadAnsStr = new string(tmp);
					if(resultReadAnsStr != stringTemp)
					{
						// The rewritten text is echoed after a backspace only when it changed.
						Console.Write("\b"+resultReadAnsStr);
					}
					// Any key waiting on the console ends the read early with "Stop".
					if(Console.KeyAvailable)
					{
						return "Stop";
					}
				}
				b = false;
			}
			if(resultReadAnsStr == "TIMEOUT")
			{
				return "TIMEOUT";
			}
			else
			{
				return resultReadAnsStr;
			}
		}
        /// <summary>
        /// Clears the receive buffer and waits timeout ms. If nothing arrives, it reopens the port
        /// and reports "OK". Otherwise it keeps waiting in steps of the port timeout until a wait
        /// finds nothing buffered, then sends "~C" and reports "FACTORY_CONDITIONS". Both paths
        /// raise the TimeOut event at least once through WaitStr.
        /// </summary>
        public string PlausibilityCheckAlive(int timeout)
        {
            string mResult;

			myCommonSerial.ResetRxBuffer();

			mResult = WaitStr(timeout);
			if(mResult=="TIMEOUT")
			{
            	myCommonSerial.Open();
    		    return "OK";				
			}
			else
			{
				while(mResult != "TIMEOUT")
				{
				    mResult = WaitStr(myCommonSerial.TimeOut);
				}
	            WriteAndGetLinesTime("~C", tStatusReceive.WaitLines, -1, 1);
                return "FACTORY_CONDITIONS";
		   }
		}
		/// <summary>
		/// On a non-empty buffer it returns the whole receive buffer decoded with Encoding.Default.
		/// A device reply that reads "TIMEOUT" looks the same to callers as a real timeout.
		/// </summary>
		public string WaitStr(int timeout)
		{
			myCommonSerial.Wait(timeout);
			if(myCommonSerial.BytesToRead() == 0)
			{
				toea = new MessageBoxEventArgs(LanguageCenter.ApplicationResource.getString("StringBPECommTimeoutPowerCycle"));				
				OnCommTimeout(toea);
				return "TIMEOUT";
			}
			else
			{
				return Encoding.Default.GetString(myCommonSerial.GetRxBuffer());
			}
		}
		#endregion
		
		#region ReadAnsCmdCharDelay: ReadAnsTerminatedCharDelay: ReadAnsCmd() methods
		public string ReadAnsCmdCharDelay(string expression, int charDelay)
		{
			// This send is outside the try, so its BPECommTimeOutException after ten failed tries
			// still reaches the caller.
			SendAndWaitAnsWarning(expression, 2, true);

			try
			{
				WriteSerialCharDelay("$11;", charDelay);
				// Reads one fewer character than the bytes available. Any exception from the write
				// or the read turns into an empty string.
				return myCommonSerial.ReadBuffString(myCommonSerial.BytesToRead() - 1);
			}
			catch
			{
				return "";
			}
		}
		
		public string ReadAnsTerminatedCharDelay(string expression, int charDelay)
		{
			SendAndWaitAnsWarning(expression, 2, true);

			try
			{
				// Same flow as ReadAnsCmdCharDelay, but the follow-up write is the single byte
				// 0x2E, sent with the given character delay.
				WriteSerialCharDelay(Encoding.Default.GetString(new byte[] {0x2E}), charDelay);
				return myCommonSerial.ReadBuffString(myCommonSerial.BytesToRead() - 1);
			}
			catch
			{
				return "";
			}
		}

		public string ReadAnsCmd(string expression)
		{
			// Uses a fixed 2 ms timeout per try, then returns a one-character read from the port
			// buffer.
			SendAndWaitAns(expression, 2);
			return myCommonSerial.ReadBuffString(1);
		}
		public string ReadAnsCmd(string expression, int timeout)
		{
			return ReadAnsCmdMsgChoice(expression, timeout, true);
		}
		public string ReadAnsCmdNoMsgOnTimeout(string expression, int timeout)
		{
			return ReadAnsCmdMsgChoice(expression, timeout, false);
		}
		private string ReadAnsCmdMsgChoice(string expression, int timeout, bool msgOnTimeout)
		{
			SendAndWaitAnsWarning(expression, timeout, msgOnTimeout);
			return myCommonSerial.ReadBuffString(1);
		}
		#endregion
		
		#region ReadMonitorWithAns() methods
		public string ReadMonitorWithAns(string commandToMonitor)
		{
			myCommonSerial.ResetRxBuffer();
			// Each call clears the receive buffer first, so only the reply to this "$DB" command
			// is read, waiting up to 200 ms.
			myCommonSerial.Write("$DB "+commandToMonitor+";\r");
			return myCommonSerial.ReadStrTimer(200);
		}
		public string[] ReadMonitorWithAnsMultiple(string commandToMonitor, int lines)
		{
			int i = 0;
			string str;
			// input[0] holds the command and input[1] the joined replies.
			string[] input = new string[] {null, ""};
			
			input[0] = Convert.ToString(commandToMonitor);
			while(i < lines)
			{
               str = ReadMonitorWithAns(commandToMonitor);
               // Every reply gets a leading "!". With lines = 2 and replies "A" and "B", input[1]
               // is "!A!B". With lines of 0 or less, it stays "".
               input[1] = input[1] + "!" + str;
               i = i+1;
            }
            return input;
		}
    	/// <summary>
    	/// Sends the quoted command, then "$74 1;", then "$db". It keeps reading 40 ms chunks until
    	/// lines reads have each split on '~' into three or more fields. Shorter reads do not
    	/// count, and the loop also ends once tout ms have passed. Only the fields of the last
    	/// read are returned.
    	/// </summary>
    	public string[] ReadMonitorWithAnsMultipleTimeout(string commandToMonitor, int lines, int tout)
    	{
    	    int i;
            int num;

            i = 0;
            num = lines;
    		string[] strArrayAnsMat = null;
    		string strAppoggio = null;
   
    		myCommonSerial.ResetRxBuffer();
    		// The quoted command is sent once before polling and again after the loop.
    		myCommonSerial.WriteStrLow("\r\n\'" + commandToMonitor + ";\r\n");
    
    		SendAndWaitAns("$74 1;", 4);
    		myCommonSerial.ResetRxBuffer();
			myCommonSerial.WriteStrLow("$db " +commandToMonitor + ";\r");
    		int start = Environment.TickCount;

    		// Subtracting TickCount values stays correct across the int wrap-around, because the
    		// arithmetic is unchecked. With lines or tout at 0 or below, no read happens and
    		// strArrayAnsMat stays null.
    		while (i < num && Environment.TickCount - start < tout)
    		{
    		    strAppoggio = myCommonSerial.ReadStrTimer(40);
    			Console.WriteLine("PRINT4 "+strAppoggio);
    			strArrayAnsMat = strAppoggio.Split('~');
    			if(strArrayAnsMat.Length >= 3)
    			{
    				i++;
    			}
    		}
    		
    		myCommonSerial.WriteStrLow("\'" + commandToMonitor + ";\r\n");
    		Console.WriteLine("PRINT7 "+strArrayAnsMat.Length);

    		return strArrayAnsMat;
    	}
		
		
		public string ReadMonitorWithAnsMinimumDelay(string commandToMonitor)
		{
			string input = "";
			
			myCommonSerial.ResetRxBuffer();
			// Unlike ReadMonitorWithAns, the command is sent without a trailing "\r", and a single
			// line is read within 42 ms.
			myCommonSerial.Write("$db "+commandToMonitor+";");
			input = myCommonSerial.ReadLineTimer(42);
			return input;
		}
		#endregion
		
		
		#region ResetRx() method
		public void ResetRx()
		{
			// Goes through the delegate, so it throws on an instance built without a port.
			ResetRxBuffer();
		}
		#endregion

		#region SendAndWaitAnsBPE() - SendAndWaitAns() - SendAndWaitAnsWarning()
		public string SendAndWaitAnsBPE(string str, int timeout)
		{
			string ansStr;
			myCommonSerial.ResetRxBuffer();
			
			// Makes one try only, with no retry or exception of its own. The reply, which may be
			// null, is written to the console and returned.
			ansStr = WriteAndGetLineTimeoutCharDelay(str, tStatusReceive.WaitLineCrNl, timeout, 5);
			Console.WriteLine("SendAndWaitAnsBPE: " + ansStr);
			
			
			return ansStr;
		}
		
        public string SendAndWaitAns(string str, int timeout)
        {
            return SendAndWaitAnsWarning(str, timeout, true);
        }

		/// <summary>
		/// Runs two rounds of up to five tries each, clearing the receive buffer before each try.
		/// After the tenth failed try it throws BPECommTimeOutException with an empty message.
		/// CommonSerialDataReceived, GsmState_DataReceived and the CheckIsReady overloads can all
		/// surface this exception.
		/// </summary>
		public string SendAndWaitAnsWarning(string str, int timeout, bool warning)
		{
		    int counter;
		    int count;
		    bool isOk;
		    string decodedStr = "";

            isOk = false;
		    ansStr = "";
			counter = 0;
			count = 0;
			while(!isOk)
			{
				// counter counts the tries in the current round, and count counts how many times
				// the round has been restarted.
				if(counter<5)
				{
					myCommonSerial.ResetRxBuffer();
					decodedStr = WriteAndGetLineTime(str, tStatusReceive.WaitLineCrNl, timeout);
					// A reply is accepted when its first '$' is its last character. "OK$" passes,
					// while "$OK" and "A$B$" fail. An empty reply also passes, since IndexOf gives
					// -1 and len - 1 is -1. No reply in time (null) is a failed try.
					if(decodedStr != null && decodedStr.IndexOf('$') == decodedStr.Length - 1)
					{
						isOk = true;
						return decodedStr;
					}
					counter++;
				}
				else
				{
					// The first time five tries fail, counter is reset for a second round. The
					// second time, the method throws.
					if (count < 1)
					{
						count++;
						counter = 0;
					}
					else
					{
						isOk = true;
						throw new BPECommTimeOutException("");
					}
				}
			}
			return decodedStr;
		}
        #endregion

		#region SetReadingParameters() - WriteStr()
		/// <summary>
		/// How WriteStr reads: the first answer line within timeOut ms, each further one within
		/// lineTimeOut ms, at most maxLength characters; resetRx drops what came before the
		/// command. The rate (baud / 100) and binary are the board's: the port keeps those it was
		/// opened with.
		/// </summary>
		public BPEhReader SetReadingParameters(int baud100, bool binary, int timeOut, bool resetRx, int lineTimeOut, int maxLength)
		{
			// Only the four timing and length values are kept. No port setting is changed.
			BPEhReader tr = new BPEhReader();
			tr.timeOut = timeOut;
			tr.resetRx = resetRx;
			tr.lineTimeOut = lineTimeOut;
			tr.maxLength = maxLength;
			return tr;
		}

		/// <summary>
		/// Sends cmd and reads up to lines answer lines into tr (joined by separator, "\r\n"
		/// when null); tr.recsiz is 0 when no answer came.
		/// </summary>
		public void WriteStr(string cmd, BPEhReader tr, int lines, object separator)
		{
			StringBuilder sb = new StringBuilder();
			if (tr.resetRx)
				myCommonSerial.ResetRxBuffer();
			myCommonSerial.Write(cmd);
			string line = myCommonSerial.ReadLineTimer(tr.timeOut);
			// Stops when a read returns null or when lines lines have been read. With lines of 1
			// or less, only the first line is read. For example, with lines = 3, answers "A" and
			// "B" and no third line, recbuf is "A\r\nB" and recsiz is 4.
			for (int i = 1; line != null; i++)
			{
				sb.Append(line);
				if (i >= lines)
					break;
				line = myCommonSerial.ReadLineTimer(tr.lineTimeOut);
				// The separator is added only before a line that actually arrived, so the result
				// never ends with one. A separator that is not a string throws
				// InvalidCastException.
				if (line != null)
					sb.Append((string)separator ?? "\r\n");
			}
			// Longer answers are cut to maxLength characters, and recsiz follows the cut length.
			tr.recbuf = sb.Length > tr.maxLength ? sb.ToString(0, tr.maxLength) : sb.ToString();
			tr.recsiz = tr.recbuf.Length;
		}
		#endregion

		#region WriteCmdReadBytesTimer() methods
		public byte[] WriteCmdReadBytesTimer(string cmd, int len, int to)
		{
			// Calls the port directly rather than the WriteAndGetBytesPacketTre delegate. It waits
			// for a single binary packet of len bytes within to ms.
			byte[] buf = myCommonSerial.WriteAndGetBytesPacketTimerTre(cmd, tStatusReceive.WaitBinaryPacketSingle, len, to);

			return buf;
		}
		#endregion
		
	
		
#region FIRENDLY METHODS
		
		// RaiseBPEManagerDataEvent
		protected virtual void OnBPEhMonitorManagerData(BPEhMonitorDataEventArgs mdEA)
		{
			// Stays null until a handler subscribes, hence the check.
			if (this.od != null)
			{
				this.od(this, mdEA);
			}
		}
		
		protected virtual void OnCommTimeout(MessageBoxEventArgs mbea)
		{
			if (this.oe != null)
			{
				this.oe(this, mbea);
			}
		}
		#endregion

        #region WriteDelay(), GetReadBuffer(), GetLineDelay(), WaitDelay()
        public void WriteDelay(string str, int del)
        {
            byte[] tmpStr;
            Console.WriteLine("Serial send command: " + str);
            myCommonSerial.ResetRxBuffer();
            // Sleeps del ms once before the first character. Each byte is then written as its own
            // string, followed by a BPEhLineDelay pause. For "AB" with del 10 and a line delay of
            // 10, that is about 30 ms of sleeping.
            Thread.Sleep(del);
            tmpStr = Encoding.Default.GetBytes(str);

			for(int i = 0; i < tmpStr.Length; ++i)
			{
				myCommonSerial.WriteStrLow(((char)tmpStr[i]) + "");
				Thread.Sleep(myCommonSerial.BPEh.BPEhLineDelay);
			}
        }
        public byte[] GetReadBuffer()
        {
            return readBuffer;
        }

		public int GetLineDelay()
		{
			return myCommonSerial.BPEh.BPEhLineDelay;
		}
		public void WaitDelay(int val)
		{
			// A value of -1 means "use the board's line delay". It is mapped here because
			// Thread.Sleep(-1) would block forever.
			Thread.Sleep(val == -1 ? myCommonSerial.BPEh.BPEhLineDelay : val);
		}
        public void SendLineCfg(string str, int chardelay___)
        {
            WriteDelay(str, chardelay___);
            // Waits for the line with timeout -1. A null line is stored as an empty array instead
            // of null.
            readBuffer = Encoding.Default.GetBytes(ReadLineTime(-1) ?? "");
        }
		
		
		public void SendLineCfg(string str)
		{
			// The default pause before the first character is 10 ms.
			SendLineCfg(str, 10);
		}
		
        public void WaitDelayCurrentBoard()
        {
            WaitDelay(myCommonSerial.BPEh.BPEhLineDelay);
        }
        
        #endregion


        #region Send commands with Ack, NoAns or WaitLine
        public void SendTerminatedLineNoAns(string str)
        {
            // Uses the board's terminal line delay as the wait value.
            SendTerminatedLineNoAnsWaitDelay(str, myCommonSerial.BPEh.BPEhTerminalLineDelay);
        }
		
		public void SendTerminatedLineNoAnsWaitDelay(string str, int waitDelay)
        {
            byte[] tmpStr = Encoding.Default.GetBytes(str);
			
			myCommonSerial.ResetRxBuffer();

			// Each byte is written on its own, with the line delay after it.
			for(int i = 0; i < tmpStr.Length; ++i)
			{
				myCommonSerial.WriteStrLow(((char)tmpStr[i]) + "");
				Thread.Sleep(myCommonSerial.BPEh.BPEhLineDelay);
			}
			
           WaitLines();
        }
		
        /// <summary>
        /// WaitLines runs twice here: once inside SendTerminatedLineNoAnsWaitDelay and once after
        /// it.
        /// </summary>
        public void SendTerminatedLineAndWaitLines(string str)
		{
			SendTerminatedLineNoAns(str);
			WaitLines();
		}
		
		public void SendNothingWaitLines()
		{
            myCommonSerial.ResetRxBuffer();
            WaitLines();
		}
       
        #endregion

        #region SerialMethodsTest - CommonSerialDataReceived - GsmState_DataReceived - BoardFamily_DataReceived

		/// <summary>
		/// Data is dropped while the GSM state last received (GsmState_DataReceived) is false, as
		/// it is until one is received. The handler sends "$board;", and with seven or more bytes buffered it publishes
		/// the last six. After ten failed attempts the BPECommTimeOutException leaves the handler.
		/// </summary>
		private void CommonSerialDataReceived(object sender, CommonSerialDataEventArgs csdea)
		{
            if (gsmIsRunning == false)
            {
                return;
            }

			// The publish check below reads the whole receive buffer as it stands after this
			// exchange.
			SendAndWaitAns("$board;", myCommonSerial.TimeOut);
            if (myCommonSerial.GetRxBuffer().Length >= 7)
            {
                mdea = new BPEhMonitorDataEventArgs(Encoding.Default.GetString(myCommonSerial.TakeLastNReadBuffer(6)));
                OnBPEhMonitorManagerData(mdea);	
            }
		}

        public void GsmState_DataReceived(object sender, GsmStateEventArgs gsea)
        {
            // A false state only clears the flag and sends nothing.
            if (gsea.Value == false)
            {
                this.gsmIsRunning = false;
            }
            else
            {
                this.gsmIsRunning = true;
                //Even if there is a state change, redo a GSM question
                SendAndWaitAns("$gsm;", myCommonSerial.BPEh.BPEhLineDelay + 20);
                // Reads one more string within the port timeout and discards it.
                ReadAnsStr("");
            }
        }

        /// <summary>
        /// The board family event is accepted and ignored.
        /// </summary>
        public void BoardFamily_DataReceived(object sender, BoardFamilyEventArgs bfea)
        {
        }
        #endregion

    }
}
