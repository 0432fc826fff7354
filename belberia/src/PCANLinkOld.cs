/*
 * Wraps a PEAK PCAN-USB adapter through the PCAN-Basic API so callers can open a channel at a
 * chosen bit rate, send extended CAN frames and poll for received frames within a timeout. Init
 * must run first: it scans USB channels 1 to 8, keeps the available ones, and opens the first of
 * them (or USB channel 1 if none is found). Received frames are drained from the driver queue by
 * ReadMessage and recorded twice, in a flat list and in a text buffer. ReadFrameTimeout returns
 * that buffer as raw text, while ReadMessagesTimeout parses it into MessageStatus objects through
 * ExtractMessages. Each read of the buffer empties it, so a frame is reported to only one caller.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

using System.Windows.Forms;
using Peak.Can.Basic;
using TPCANHandle = System.UInt16;

namespace belberia
{
    public partial class PCANLink
    {
        private System.ComponentModel.Container components;
        private bool m_IsFD;
        private System.ValueType m_PcanHandle;
        private System.Enum m_Baudrate;
        private System.Enum m_HwType;
        /// <summary>
        /// Flat list holding eleven entries per received frame (ID, type, length, then eight data
        /// bytes), guarded by its SyncRoot.
        /// </summary>
        private System.Collections.ArrayList m_LastMsgsList;
        private PCANLink.ReadDelegateHandler m_ReadDelegate;
        private System.Threading.AutoResetEvent m_ReceiveEvent;
        private System.Threading.Thread m_ReadThread;
        /// <summary>
        /// Handles of every channel that reported itself available during the last scan; null until
        /// Init runs, which ClearMsgList checks for.
        /// </summary>
        private System.ValueType[] m_HandlesArray;
        private System.String[] arrStrChannel;
        private System.Collections.ArrayList channelList;
        private bool initEnabled;
        private bool releaseEnabled;
        private bool timeStampAsPeriod;
        /// <summary>
        /// Text form of received frames, filled by InsertMsgEntry and emptied under its own lock by
        /// ShowMessages and ExtractMessages.
        /// </summary>
        private System.Text.StringBuilder sbMessages;
        private System.Threading.Timer stateTimer;
        private System.Threading.TimerCallback timerDelegate;
        private System.Threading.AutoResetEvent autoEvent;
        private TimerChecker timeoutChecker;

        private delegate void ReadDelegateHandler();

        public PCANLink()
        {
            m_LastMsgsList = new System.Collections.ArrayList();
            sbMessages = new System.Text.StringBuilder();
            m_PcanHandle = PCANBasic.PCAN_USBBUS1;
            // The timer callback only signals the AutoResetEvent passed as its state, which lets
            // the polling loops wake on each timer tick instead of waiting a full second.
            timerDelegate = state => ((AutoResetEvent)state).Set();
        }

        /// <summary>
        /// kBaud is in kbit/s; any value not listed, such as 500 or 333, falls through to 500
        /// kbit/s. An exception during setup is shown in a message box naming the current channel
        /// and is not rethrown.
        /// </summary>
        public void Init(int kBaud)
        {
            try
            {
                switch (kBaud)
                {
                    case 1000:
                        m_Baudrate = TPCANBaudrate.PCAN_BAUD_1M;
                        break;
                    case 800:
                        m_Baudrate = TPCANBaudrate.PCAN_BAUD_800K;
                        break;
                    case 250:
                        m_Baudrate = TPCANBaudrate.PCAN_BAUD_250K;
                        break;
                    case 125:
                        m_Baudrate = TPCANBaudrate.PCAN_BAUD_125K;
                        break;
                    case 100:
                        m_Baudrate = TPCANBaudrate.PCAN_BAUD_100K;
                        break;
                    case 50:
                        m_Baudrate = TPCANBaudrate.PCAN_BAUD_50K;
                        break;
                    case 20:
                        m_Baudrate = TPCANBaudrate.PCAN_BAUD_20K;
                        break;
                    case 10:
                        m_Baudrate = TPCANBaudrate.PCAN_BAUD_10K;
                        break;
                    case 5:
                        m_Baudrate = TPCANBaudrate.PCAN_BAUD_5K;
                        break;
                    default:
                        m_Baudrate = TPCANBaudrate.PCAN_BAUD_500K;
                        break;
                }

                InitializeBasicComponents();
            }
            catch (Exception)
            { belberia.NRMessageBox.Show(this.FormatChannelName(m_PcanHandle)); return; }
        }

        public string ReadFrameTimeout(int timeOut)
        {
            string result = null;

            // Timeouts below 5 are rejected with null, matching the 5 ms timer period used below.
            if (timeOut < 5)
            {
                return result;
            }

            autoEvent = new AutoResetEvent(false);
            TimerChecker checker = new TimerChecker("PEAKLink", "Timeout for PEAk PCAN Objects usb");

            // Drains whatever is already queued, so a frame that arrived before the call is
            // returned at once without starting the timeout.
            ReadMessages();
            // Fires immediately and then every 5 ms, so each WaitOne(1000) in the loop normally
            // returns after a few milliseconds rather than a second.
            stateTimer = new System.Threading.Timer(timerDelegate,
                               autoEvent, 0, 5);

            if (this.sbMessages.Length > 0)
            {
                result = this.ShowMessages();
                stateTimer.Dispose();
                return result;
            }


            // The timeout starts only here, after the first drain found nothing.
            checker.SetStart(DateTime.UtcNow, timeOut);
            timeoutChecker = checker;
            autoEvent.WaitOne(5, false);
            // Each pass drains the driver queue, then returns the accumulated text such as
            // "291,PCAN_MESSAGE_EXTENDED,2,0A,1B,00,00,00,00,00,00;" or null once the checker
            // reports the timeout elapsed.
            while (true)
            {
                ReadMessages();
                if (this.sbMessages.Length > 0)
                {
                    result = this.ShowMessages();
                    break;
                }
                else if (timeoutChecker.GetElapsed())
                {
                    result = null;
                    break;
                }

                autoEvent.WaitOne(1000, false);
            }

            stateTimer.Dispose();

            return result;

        }

        /// <summary>
        /// Same polling loop as ReadFrameTimeout, but the result is parsed; on timeout
        /// ExtractMessages finds an empty buffer and returns null.
        /// </summary>
        public MessageStatus[] ReadMessagesTimeout(int timeOut)
        {
            if (timeOut < 5)
            {
                return null;
            }

            autoEvent = new AutoResetEvent(false);
            TimerChecker checker = new TimerChecker("PEAKLink", "Timeout for PEAk PCAN Objects usb");

            ReadMessages();
            stateTimer = new System.Threading.Timer(timerDelegate,
                               autoEvent, 0, 5);

            checker.SetStart(DateTime.UtcNow, timeOut);
            timeoutChecker = checker;
            autoEvent.WaitOne(5, false);
            while (true)
            {
                ReadMessages();
                if (this.sbMessages.Length > 0)
                {
                    break;
                }
                else if (timeoutChecker.GetElapsed())
                {
                    break;
                }

                autoEvent.WaitOne(1000, false);
            }

            stateTimer.Dispose();

            return this.ExtractMessages();
        }

        public void Write(uint id, byte len, byte[] data)
        {
            WriteFrame(id, len, data);
        }

        private System.Enum WriteFrame(uint id, byte len, byte[] data)
        {
            TPCANStatus peakOutError;

            // DATA is always eight bytes; longer input is cut to eight, shorter input leaves the
            // rest zero. LEN is taken from len alone, so it can differ from data.Length.
            TPCANMsg CANMsg = new TPCANMsg();
            CANMsg.DATA = new byte[8];
            Array.Copy(data, CANMsg.DATA, Math.Min(data.Length, 8));
            CANMsg.LEN = len;
            CANMsg.ID = id;
            CANMsg.MSGTYPE = TPCANMessageType.PCAN_MESSAGE_EXTENDED;

            //The message is sent using the PCAN-Basic API function
            //
            TPCANStatus peakWriteError;
            // The status is returned but Write discards it, so callers never see a send failure.
            peakWriteError = PCANBasic.Write((TPCANHandle)m_PcanHandle, ref CANMsg);

            switch (peakWriteError)
            {
                case TPCANStatus.PCAN_ERROR_OK:
                    break;
                case TPCANStatus.PCAN_ERROR_BUSOFF:
                    try
                    {
                        // Bus-off is answered by resetting the channel queues; if the driver
                        // library cannot be loaded, the user is told and the channel is released.
                        peakOutError = PCANBasic.Reset((TPCANHandle)m_PcanHandle);
                    }
                    catch (DllNotFoundException)
                    {
                        MessageBox.Show("Unable to find the library!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Release();
                    }
                    break;
                case TPCANStatus.PCAN_ERROR_XMTFULL:

                    break;
                case TPCANStatus.PCAN_ERROR_NODRIVER:
                    // Driver and illegal-argument errors empty both the driver queues of every
                    // scanned channel and the local frame list.
                    this.ClearMsgList();

                    break;
                case TPCANStatus.PCAN_ERROR_ILLDATA:
                    this.ClearMsgList();

                    break;
                case TPCANStatus.PCAN_ERROR_ILLOPERATION:
                    this.ClearMsgList();

                    break;
                case TPCANStatus.PCAN_ERROR_ILLMODE:
                    this.ClearMsgList();

                    break;
                case TPCANStatus.PCAN_ERROR_ILLPARAMTYPE:
                    this.ClearMsgList();

                    break;
                case TPCANStatus.PCAN_ERROR_ILLPARAMVAL:
                    this.ClearMsgList();

                    break;
                default:
                    break;
            }

            return peakWriteError;
        }

        /// <summary>
        /// Reset queues and local list first, then close the channel; the receive event and read
        /// thread are touched only if the driver reports the close succeeded.
        /// </summary>
        public void Release()
        {
            this.ClearMsgList();
            TPCANStatus peakError = PCANBasic.Uninitialize((TPCANHandle)m_PcanHandle);

            if (peakError == TPCANStatus.PCAN_ERROR_OK)
            {
                //The semaphore is reset
                //
                // -> Terminates the thread
                //
                if (null != m_ReceiveEvent)
                {
                    // Signalling the event wakes CANReadThreadFunc, which waits on it.
                    m_ReceiveEvent.Set();
                }

                if (null != m_ReadThread)
                {
                    // -> Waits until the thread has finished to close
                    //
                    m_ReadThread.Join();
                }

            }
        }

        /// <summary>
        /// Resets the queues of all channels found by the scan, not only the one in use, then
        /// empties the flat frame list; before Init only the list is cleared.
        /// </summary>
        public void ClearMsgList()
        {
            // Resets the queues of the used PCAN-Channels
            //
            if (null != m_HandlesArray)
            {
                foreach (System.ValueType value in m_HandlesArray)
                    PCANBasic.Reset((TPCANHandle)value);
            }

            // The message list is cleaned
            //
            if (null != m_LastMsgsList)
            {
                m_LastMsgsList.Clear();
            }
        }

        private void InitializeBasicComponents()
        {
            TPCANStatus stsResult;

            ConfigureLogFile();

            UInt32 iBuffer;
            Boolean blnResult;

            channelList = new System.Collections.ArrayList();
            // A channel counts as available only if the condition query succeeds and the
            // PCAN_CHANNEL_AVAILABLE bit is set in the returned flags.
            for (TPCANHandle handle = PCANBasic.PCAN_USBBUS1; handle <= PCANBasic.PCAN_USBBUS8; handle++)
            {
                UInt32 iCondition;
                stsResult = PCANBasic.GetValue(handle, TPCANParameter.PCAN_CHANNEL_CONDITION, out iCondition, sizeof(UInt32));
                if (stsResult == TPCANStatus.PCAN_ERROR_OK && (iCondition & PCANBasic.PCAN_CHANNEL_AVAILABLE) == PCANBasic.PCAN_CHANNEL_AVAILABLE)
                {
                    channelList.Add(handle);
                }
            }

            m_HandlesArray = new System.ValueType[channelList.Count];
            channelList.CopyTo(m_HandlesArray);

            arrStrChannel = new System.String[channelList.Count];
            for (int i = 0; i < m_HandlesArray.Length; i++)
            {
                arrStrChannel[i] = FormatChannelName(m_HandlesArray[i]);
            }

            // Falls back to USB channel 1 when no channel was found, so the Initialize below then
            // reports the driver error for that channel.
            m_PcanHandle = (m_HandlesArray.Length > 0) ? m_HandlesArray[0] : PCANBasic.PCAN_USBBUS1;
            // Uninitializing first lets Init be called again on a channel that is still open; its
            // status is overwritten by the next call.
            stsResult = PCANBasic.Uninitialize((TPCANHandle)m_PcanHandle);
            stsResult = PCANBasic.Initialize((TPCANHandle)m_PcanHandle, (TPCANBaudrate)m_Baudrate);

            if (stsResult == TPCANStatus.PCAN_ERROR_OK)
            {
                // The acceptance filter is opened only after a successful Initialize, so all IDs
                // are received.
                iBuffer = PCANBasic.PCAN_FILTER_OPEN;
                stsResult = PCANBasic.SetValue((TPCANHandle)m_PcanHandle, TPCANParameter.PCAN_MESSAGE_FILTER, ref iBuffer, sizeof(UInt32));

                blnResult = belberia.ErrorCodeInfo.getInstance().StoreError("PCANLink", "", "PCAN HW Initialized");
            }

            // Runs on success and failure alike, logging the last status obtained (Initialize or
            // SetValue).
            belberia.ErrorCodeInfo.getInstance().PrintErrorInfo(stsResult, "Init");
        }

        private string FormatChannelName(System.ValueType handle)
        {
            // Writes the handle in hex; a handle value of 81 gives "(Available ID: 0x51)".
            return "(Available ID: 0x" + ((TPCANHandle)handle).ToString("X") + ")";
        }

        private string FormatChannelName(System.ValueType handle, Boolean isFD)
        {
            return "(Available ID: 0x" + ((TPCANHandle)handle).ToString("X") +
                   ((isFD) ? (" for CAN FD Operation)") : ")");
        }

        private string GetFormatedError(System.Enum error)
        {
            StringBuilder strTemp;

            // Gets the text using the GetErrorText API function
            // If the function success, the translated error is returned. If it fails,
            // a text describing the current error is returned.
            //
            strTemp = new StringBuilder(256);

            // The error text is written into a 256-character buffer; if the API cannot supply it,
            // a message holding the raw code is built instead.
            if (PCANBasic.GetErrorText((TPCANStatus)error, 9, strTemp) != TPCANStatus.PCAN_ERROR_OK)
            {
                return "An error occurred. Error-code's text (" + error + ") couldn't be retrieved";
            }
            else
            {
                return strTemp.ToString();
            }
        }

        private void ConfigureLogFile()
        {
        }

        private void ConfigureTraceFile()
        {
        }

        private void IncludeTextMessage(String strMsg)
        {
        }

        private void SetConnectionStatus(Boolean bConnected)
        {
        }

        /// <summary>
        /// Waits up to one second for the receive event; when it is set, frames are read one at a
        /// time until the driver reports its receive queue empty, and in FD mode the queue is also
        /// drained in bulk after each read.
        /// </summary>
        private void CANReadThreadFunc()
        {
            TPCANStatus stsResult;

            while (true)
            {
                // We wait until the Receive-Event is signaled or the 1 second time-out is thrown.
                //
                if (m_ReceiveEvent.WaitOne(1000, false))
                {
                    // We read the received messages
                    //
                    do
                    {
                        stsResult = (TPCANStatus)ReadMessage();
                        if (m_IsFD)
                            ReadMessages();

                        // Process the received messages until the queue is empty
                        //
                    } while (TPCANStatus.PCAN_ERROR_QRCVEMPTY != stsResult);
                }
            }
        }

        private System.Enum ReadMessage()
        {
            // Before Init no bit rate is set, so reading is refused with ILLOPERATION, which also
            // ends the ReadMessages loop.
            if (m_Baudrate == null)
                return (TPCANStatus.PCAN_ERROR_ILLOPERATION);

            TPCANMsg theMsg;
            TPCANTimestamp itsTimeStamp;
            TPCANStatus stsResult = PCANBasic.Read((TPCANHandle)m_PcanHandle, out theMsg, out itsTimeStamp);
            if (stsResult == TPCANStatus.PCAN_ERROR_OK)
            {
                // Only successful reads are recorded; the hardware timestamp is passed on but not
                // stored by InsertMsgEntry.
                ProcessMessage(theMsg, itsTimeStamp);
            }

            return stsResult;
        }

        /// <summary>
        /// Reads until any status other than OK, which normally means the receive queue is empty
        /// but also stops on any driver error.
        /// </summary>
        private void ReadMessages()
        {
            TPCANStatus stsResult = TPCANStatus.PCAN_ERROR_OK;

            do
            {
                stsResult = (TPCANStatus)ReadMessage();
            } while (stsResult == TPCANStatus.PCAN_ERROR_OK);
        }

        private void ProcessMessage(System.ValueType theMsg, System.ValueType itsTimeStamp)
        {
            // The list is locked here so the flat entries of one frame are added together when
            // readers and the receive thread run at once.
            lock (m_LastMsgsList.SyncRoot)
            {
                InsertMsgEntry(theMsg, itsTimeStamp);
            }
        }

        private void ProcessMessage(System.ValueType theMsg, ulong itsTimeStamp)
        {
            lock (m_LastMsgsList.SyncRoot)
            {
                InsertMsgEntry(theMsg, itsTimeStamp);
            }
        }

        private void InsertMsgEntry(System.ValueType newMsg, System.ValueType timeStamp)
        {
            // Every frame adds exactly eleven entries, so entry k of frame n sits at index 11*n+k.
            m_LastMsgsList.Add(((TPCANMsg)newMsg).ID);
            m_LastMsgsList.Add(((TPCANMsg)newMsg).MSGTYPE);
            m_LastMsgsList.Add(((TPCANMsg)newMsg).LEN);
            m_LastMsgsList.Add(((TPCANMsg)newMsg).DATA[0]);
            m_LastMsgsList.Add(((TPCANMsg)newMsg).DATA[1]);
            m_LastMsgsList.Add(((TPCANMsg)newMsg).DATA[2]);
            m_LastMsgsList.Add(((TPCANMsg)newMsg).DATA[3]);
            m_LastMsgsList.Add(((TPCANMsg)newMsg).DATA[4]);
            m_LastMsgsList.Add(((TPCANMsg)newMsg).DATA[5]);
            m_LastMsgsList.Add(((TPCANMsg)newMsg).DATA[6]);
            m_LastMsgsList.Add(((TPCANMsg)newMsg).DATA[7]);

            TPCANMsg msg = (TPCANMsg)newMsg;
            lock (sbMessages)
            {
                // ID and length are written in decimal, the type as its enum name, and each data
                // byte as two hex digits, with ';' ending the record; ExtractMessages depends on
                // this exact layout.
                sbMessages.Append(msg.ID).Append(',').Append(msg.MSGTYPE).Append(',').Append(msg.LEN);
                for (int i = 0; i < 8; i++)
                {
                    sbMessages.Append(',').Append(msg.DATA[i].ToString("X2"));
                }
                sbMessages.Append(';');
            }
        }

        private void HwScan()
        {
        }

        private void InitBasicData()
        {
        }

        public string ShowMessages()
        {
            string text;

            lock (sbMessages)
            {
                // Copying and clearing happen under one lock, so a frame appended by another
                // thread is either in this result or left for the next call, never lost.
                text = sbMessages.ToString();
                sbMessages.Remove(0, sbMessages.Length);
            }

            return text;
        }

        public belberia.MessageStatus[] ExtractMessages()
        {
            string text;

            lock (sbMessages)
            {
                text = sbMessages.ToString();
                sbMessages.Remove(0, sbMessages.Length);
            }
            // An empty buffer yields null, not an empty array.
            if (text.Length == 0)
            {
                return null;
            }

            // The final '.' consumes the ';' after each record. Only records whose type text is
            // PCAN_MESSAGE_STANDARD or PCAN_MESSAGE_EXTENDED match; others are skipped while still
            // removed from the buffer.
            string rx = @"(?<id>[0-9]{1,})" +
                    @",(?<msgType>PCAN_MESSAGE_STANDARD|PCAN_MESSAGE_EXTENDED),(?<len>[0-9]{1,}),(?<data0>[0-9ABCDEF]{2,})" +
                @",(?<data1>[0-9ABCDEF]{2,}),(?<data2>[0-9ABCDEF]{2,}),(?<data3>[0-9ABCDEF]{2,}),(?<data4>[0-9ABCDEF]{2,})" +
                @",(?<data5>[0-9ABCDEF]{2,}),(?<data6>[0-9ABCDEF]{2,}),(?<data7>[0-9ABCDEF]{2,}).";

            MatchCollection matches = Regex.Matches(text, rx);

            belberia.MessageStatus[] messages = new belberia.MessageStatus[matches.Count];

            uint cntr = 0;

            foreach (Match match in matches)
            {
                byte[] tData = new byte[8];
                for (int i = 0; i < 8; i++)
                {
                    // Each two-digit hex group becomes one byte; only the first byte of the
                    // converted array is kept.
                    tData[i] = belberia.Util.HexStringToByteArray(match.Groups["data" + i].Value)[0];
                }

                // The ID is parsed back from decimal, and the timestamp is the time of extraction,
                // not of reception, so frames drained together share nearly the same time.
                messages[cntr++] = new belberia.MessageStatus(uint.Parse(match.Groups["id"].Value),
                                                                byte.Parse(match.Groups["len"].Value),
                                                                tData,
                                                                DateTime.Now);
            }

            return messages;
        }
    }
}
