/*
 * Defines the argument objects that carry log lines, progress, status, check reports and UI
 * requests from the code that raises events to the handlers that show them. Most classes are plain
 * holders: their fields keep the default value for their type until a setter or constructor fills
 * them, and nothing checks ranges or nulls. DeviceDataEventArgs has the most logic. Its
 * SetCheckReport calls build up an HTML report and a count, and GetCheckResult reads that count as
 * one result and then resets it. Two setters that write the same field overwrite each other, so
 * the last call wins.
 */
using System;

namespace belberia
{

    /// <summary>
    /// Line and choice are set by separate calls, so a handler gets null or the enum's zero value
    /// for whichever one the sender did not set.
    /// </summary>
    public class LogMessageEventArgs : System.EventArgs
    {
        string line;
        tLogChoice choice;
        public LogMessageEventArgs()
        {
        }
        public string GetLine()
        {
            return line;
        }
        public void SetLine(string str)
        {
            line = str;
        }
        public tLogChoice GetLogChoice()
        {
            return choice;
        }
        public void SetLogChoice(tLogChoice ch)
        {
            choice = ch;
        }
    }

    /// <summary>
    /// A plain holder that does not derive from EventArgs; every field stays at its default (null,
    /// 0, false) unless the creator assigns it.
    /// </summary>
    public class BkgwArgs
    {
        public string commandStr;
        public int timeout;
        public int numLines;
        public bool statusMessageEnable;
    }

    public class MessageBoxEventArgs : System.EventArgs
    {
        string msg;
        string caption;
        public MessageBoxEventArgs()
        {
        }
        /// <summary>
        /// Sets only the message, so GetCaption returns null until Set is called.
        /// </summary>
        public MessageBoxEventArgs(string str)
        {
            msg = str;
        }
        public string GetMsg()
        {
            return msg;
        }
        public string GetCaption()
        {
            return caption;
        }
        /// <summary>
        /// Replaces both message and caption at once; passing null for either clears it.
        /// </summary>
        public void Set(string str1 , string str2)
        {
            msg = str1;
            caption = str2;
        }
    }
    
    public class TablesDataEventArgs : System.EventArgs
    {
        public tTablesStatus status;
        public int tableIndex;
        public string msg;
        public bool wavesOn;
        public TablesDataEventArgs()
        {
        }
        /// <summary>
        /// Each Set overload writes the status plus one other field and leaves the other untouched,
        /// so a reused instance can still carry an old tableIndex or msg.
        /// </summary>
        public void Set(tTablesStatus st, string str)
        {
            status = st;
            msg = str;
        }
        public void Set(tTablesStatus st, int index)
        {
            status = st;
            tableIndex = index;
        }
        public void StartWaves()
        {
            wavesOn = true;
        }
        public void StopWaves()
        {
            wavesOn = false;
        }
        /// <summary>
        /// A request of the command pages, by five flags (the fourth: cancel the confirmation).
        /// </summary>
        public bool[] cmdFlags;
        /// <summary>
        /// Only this constructor creates cmdFlags; the parameterless constructor leaves it null, so
        /// handlers must check for null before indexing.
        /// </summary>
        public TablesDataEventArgs(bool f1, bool f2, bool f3, bool cancel, bool f5)
        {
            // The five entries keep parameter order, giving indices 0 to 4.
            cmdFlags = new bool[] { f1, f2, f3, cancel, f5 };
        }
    }
    
    public class DeviceDataEventArgs : System.EventArgs
    {
        public int percentProgress;
        public tBPEhTableOperation tableOperation;
        public tBPEhConfigOperation configOperation;
        public tBPEhLab3Calibration lab3Calibration;
        public string checkResultStr;
        /// <summary>
        /// Counts reports added by SetCheckReport above the Ok value; GetCheckResult reads it and
        /// resets it to Ok.
        /// </summary>
        tCheckResult checkResult;
        public tDeviceDataSelector selector;
        public string message;
        public bool isVisible;
        public string fullReport;
        public System.Windows.Forms.TabPage sectionTabPage;
        public System.Windows.Forms.TabPage groupTabPage;
        public object backCSO;
        public object nextCSO;
        public tStatusMessageWarningLevel warningLevel;
        public object DeviceSample;
        public int AllowedPageBackValue;
        public int AllowedPageNextValue;
        public int se;
        public int SectionIndex;
        public byte[] DeviceData;

        public DeviceDataEventArgs()
        {
            backCSO = null;
            nextCSO = null;
        }
        /// <summary>
        /// Sets the count back to Ok without touching checkResultStr, so earlier report text stays.
        /// </summary>
        public void ResetCheck()
        {
            checkResult = tCheckResult.Ok;
        }
        /// <summary>
        /// Folds any count above Ok into a single Error and resets to Ok, so a second call returns
        /// Ok. For example, after two reports it returns Error and then Ok. A value at or below Ok
        /// is returned unchanged.
        /// </summary>
        public tCheckResult GetCheckResult()
        {
            if( checkResult > tCheckResult.Ok )
            {
                checkResult = tCheckResult.Ok;
                return( tCheckResult.Error );
            }
            else
                return( checkResult );
        }
        /// <summary>
        /// A non-empty string appends a bold line with a break and raises the count by one. An
        /// empty string clears only the text and leaves the count as it is. A null string throws
        /// NullReferenceException at the Length check.
        /// </summary>
        public void SetCheckReport(string str)
        {
            if( str.Length > 0 )
            {
                // String concatenation treats a null checkResultStr as empty, so the first report
                // needs no prior reset.
                checkResultStr += "<b>** " + str + "</b><br>";
                checkResult++;
            }
            else
                checkResultStr = "";
        }
    }

    public class NumUpDownInitEventArgs : System.EventArgs
    {
        public int min;
        public int max;
        public int step;
        public int val;
        public NumUpDownInitEventArgs()
        {
        }
        /// <summary>
        /// Argument order is min, max, step, value; nothing checks that min is not above max or
        /// that the value lies between them.
        /// </summary>
        public void Set( int m , int M , int s , int v )
        {
            min = m;
            max = M;
            step = s;
            val = v;
        }
    }

    /// <summary>
    /// Progress and message are independent; each getter returns 0 or null until its setter runs.
    /// </summary>
    public class CloneEEDataEventArgs : System.EventArgs
    {
        int progress;
        string message;
        public CloneEEDataEventArgs()
        {
        }
        public int GetProgress()
        {
            return ( progress );
        }
        public void SetProgress(int val)
        {
            progress = val;
        }
        public string GetMessage()
        {
            return ( message );
        }
        public void SetMessage(string val)
        {
            message = val;
        }
    }

    public class UploadDataEventArgs : System.EventArgs
    {
        int progress;
        string message;
        tUploadState state;
        tStatusMessageWarningLevel warning;
        public UploadDataEventArgs()
        {
        }
        public int GetProgress()
        {
            return ( progress );
        }
        public void SetProgress(int val)
        {
            progress = val;
        }
        public string GetMessage()
        {
            return ( message );
        }
        public void SetMessage(string val)
        {
            message = val;
        }
        public tUploadState GetState()
        {
            return ( state );
        }
        public void SetState(tUploadState val)
        {
            state = val;
        }

        // The firmware upload's progress
        public enum Operation { WRITE }
        Operation operation;
        /// <summary>
        /// Fills message, progress and operation; state and warning keep their enum defaults.
        /// </summary>
        public UploadDataEventArgs(string msg, int val, Operation op)
        {
            message = msg;
            progress = val;
            operation = op;
        }
    }

    public class SmartPanelEventArgs : System.EventArgs
    {
        string msg;
        tSmartAutodetectState autodetectState;
        tSmartGenericState genericState;
        int step;
        public SmartPanelEventArgs()
        {
        }
        public string GetMsg()
        {
            return ( msg );
        }
        public tSmartAutodetectState GetAutodetectState()
        {
            return ( autodetectState );
        }
        public tSmartGenericState GetGenericState()
        {
            return ( genericState );
        }
        public int GetGenericStep()
        {
            return ( step );
        }
        /// <summary>
        /// Both state setters write msg, so the message reflects whichever setter ran last, while
        /// each state field keeps its own value.
        /// </summary>
        public void SetAutodetectStateMsg( tSmartAutodetectState st , string str )
        {
            autodetectState = st;
            msg = str;
        }
        /// <summary>
        /// Also stores the step that GetGenericStep returns; SetAutodetectStateMsg never changes
        /// it.
        /// </summary>
        public void SetGenericStateMsg( tSmartGenericState gst , int stp , string str )
        {
            genericState = gst;
            step = stp;
            msg = str;
        }
    }

    public class LedEventArgs : System.EventArgs
    {
        string msg;
        string toolTipMessage;
        tLed state;
        public LedEventArgs()
        {
        }
        /// <summary>
        /// Changes only the state, leaving the earlier message and tooltip in place; SetStateMsg
        /// sets state and message together.
        /// </summary>
        public void SetState( tLed st )
        {
            state = st;
        }
        public void SetMsg(string str)
        {
            msg = str;
        }
        public void SetStateMsg( tLed st , string str )
        {
            state = st;
            msg = str;
        }
        /// <summary>
        /// The tooltip text is kept apart from msg, and no other setter touches it.
        /// </summary>
        public void SetMsgTT(string str)
        {
            toolTipMessage = str;
        }
        public tLed GetState()
        {
            return ( state );
        }
        public string GetMsg()
        {
            return ( msg );
        }
        public string GetMsgTT()
        {
            return ( toolTipMessage );
        }
    }

    public class DiagEventArgs : System.EventArgs
    {
        public string diagMsg;
        public DateTime DateTime;
        public DiagEventArgs()
        {
        }
        /// <summary>
        /// The timestamp is the local time when SetMsg is called, not when the event is raised or
        /// handled.
        /// </summary>
        public void SetMsg(string str)
        {
            diagMsg = str;
            // The field has the same name as its type; C# resolves DateTime.Now to the static
            // property of System.DateTime, so this compiles and reads the clock.
            DateTime = DateTime.Now;
        }
        public string GetMsg()
        {
            return ( diagMsg );
        }
    }

    /// <summary>
    /// State, enabled flag and freeze value are set independently and read back unchanged.
    /// </summary>
    public class SmileyStateEventArgs : System.EventArgs
    {
        tSmileyState smileyState;
        bool enabled;
        tFreeze freezeState;
        public SmileyStateEventArgs()
        {
        }
        public tSmileyState GetState()
        {
            return ( smileyState );
        }
        public void SetState( tSmileyState st )
        {
            smileyState = st;
        }
        public void SetEnabled( bool en )
        {
            enabled = en;
        }
        public bool GetEnabled()
        {
            return ( enabled );
        }
        public void SetFreeze( tFreeze fs )
        {
            freezeState = fs;
        }
        public tFreeze GetFreeze()
        {
            return ( freezeState );
        }
    }

    /// <summary>
    /// Each of the five values has its own getter and setter and starts at its enum's zero value.
    /// </summary>
    public class ActivityEventArgs : System.EventArgs
    {
        tAvailabilitySerialPort availabilitySerialPortState;
        tActiveSection activeSection;
        tActivityTerminal activityTerminal;
        tActivityDatalogger activityDatalogger;
        tActivityUploader activityUploader;
        public ActivityEventArgs()
        {
        }
        public tAvailabilitySerialPort GetAvailabilityState()
        {
            return ( availabilitySerialPortState );
        }
        public tActiveSection GetActiveSection()
        {
            return ( activeSection );
        }
        public tActivityTerminal GetActivityTerminal()
        {
            return ( activityTerminal );
        }
        public tActivityDatalogger GetActivityDatalogger()
        {
            return ( activityDatalogger );
        }
        public tActivityUploader GetActivityUploader()
        {
            return ( activityUploader );
        }
        public void SetAvailabilityState( tAvailabilitySerialPort st )
        {
            availabilitySerialPortState = st;
        }
        public void SetActiveSection( tActiveSection @as )
        {
            activeSection = @as;
        }
        public void SetActivityTerminal( tActivityTerminal at )
        {
            activityTerminal = at;
        }
        public void SetActivityDatalogger( tActivityDatalogger ad )
        {
            activityDatalogger = ad;
        }
        public void SetActivityUploader( tActivityUploader au )
        {
            activityUploader = au;
        }
        /// <summary>
        /// True only for BusySerialPortByBPEL; every other availability value, including the
        /// default, gives false.
        /// </summary>
        public bool IsBusySerialPort()
        {
            return ( availabilitySerialPortState == tAvailabilitySerialPort.BusySerialPortByBPEL );
        }
    }

    /// <summary>
    /// A single flag that is false unless the sender sets it.
    /// </summary>
    public class GsmStateEventArgs : System.EventArgs
    {
        public bool Value;
    }

    /// <summary>
    /// Three independent status values with no accessors; unset ones stay at their enum's zero
    /// value.
    /// </summary>
    public class BPEhStatusEventArgs : System.EventArgs
    {
        public tBPEhDeviceStatus deviceStatus;
        public tBPEhConfigStatus configStatus;
        public tBPEhTablesStatus tablesStatus;
    }

    /// <summary>
    /// A status-bar message and its level, as Form1 shows it.
    /// </summary>
    public class StatusMessageEventArgs : System.EventArgs
    {
        public string message;
        public tStatusMessageWarningLevel level;
    }

    /// <summary>
    /// A .txt operation (send, verify, read tables) and how far it got: the Terminal fills it
    /// while it runs, Form1 shows it. The operation turns into its Aborted value when stopped.
    /// </summary>
    public class TArrowEventArgs : System.EventArgs
    {
        public tArrowOperation operation;
        public string message;
        public int progress;
        /// <summary>Assignments sent or checked; lines read for ReadTables.</summary>
        public int count;
        public int errors;
        /// <summary>The tables read (ReadTables).</summary>
        public string text;

        /// <summary>
        /// Only the operation is set here; message, text, progress, count and errors stay null or 0
        /// until the sender fills them.
        /// </summary>
        public TArrowEventArgs(tArrowOperation op)
        {
            operation = op;
        }
    }

    /// <summary>
    /// A value read from the device (BPEhLink) or a monitor notice with the interval, in ms, of
    /// the monitoring it starts (-1 when none).
    /// </summary>
    public class BPEhMonitorDataEventArgs : System.EventArgs
    {
        public long interval;
        public string message;

        /// <summary>
        /// Uses -1 as the interval, which marks a message that starts no monitoring.
        /// </summary>
        public BPEhMonitorDataEventArgs(string msg)
        {
            interval = -1;
            message = msg;
        }

        /// <summary>
        /// The interval is stored as given, with no check that it is positive.
        /// </summary>
        public BPEhMonitorDataEventArgs(long ms, string msg)
        {
            interval = ms;
            message = msg;
        }
    }
}
