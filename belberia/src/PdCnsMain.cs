/*
 * Passes display text from any calling thread through a ThreadChannel queue to one background
 * consumer thread, which hands each line to the display through the public delegates.
 * SendToDisplay stamps each message with the running count of characters the consumer has passed
 * on. The consumer compares that count against the configured maximum and, when it is exceeded,
 * first shows a notice line and calls DisplayReduceBuffer. StartThreads creates the channel, so it
 * must run before SendToDisplay or StopThreads. InitDisplayBuffer sets the count to the length of
 * the given text.
 */
using System;
using System.Threading;


namespace belberia
{
    #region delegates
    public delegate void DisplayAddAndProcessDelegate(TerminalDataEventArgs eventArgs);
    public delegate void DisplayRefreshDelegate(RemoteDisplayDataEventArgs eventArgs);
    #endregion delegates

    public class ProducerConsumer
    {
        #region variables
        // K ThreadMessaging
        Thread consumerThread;
        ThreadMessaging.ThreadChannel channel;
        TerminalMsg msg;
        /// <summary>
        /// Loop flag for Consumer; set true by StartThreads and false by StopThreads.
        /// </summary>
        bool reading;

        /// <summary>
        /// Each callback is checked for null before it is invoked, so an unset delegate is simply
        /// skipped.
        /// </summary>
        public DisplayAddAndProcessDelegate DisplayAddAndProcess;
        public DisplayRefreshDelegate DisplayRefresh;
        public DoSomethingDelegate DisplayReduceBuffer;
        /// <summary>
        /// Read once in the constructor, so a later change to the setting does not affect an
        /// existing instance.
        /// </summary>
        private int rtfDisplayBufferMaxLen;
        // Length of the text the display holds, as far as the consumer has handed it on.
        private int displayBufferSize;
        #endregion variables




  
        #region methods

        #region constructors
        public ProducerConsumer()
        {
            rtfDisplayBufferMaxLen = TerminalMain.AppSettings.RtfDisplayBufferMaxLength;
            InitDisplayBuffer("");
        }
        #endregion constructors

        #region opening and closing of threads
        public bool StartThreads()
        {
            channel = new ThreadMessaging.ThreadChannel();
            consumerThread = new Thread(Consumer);
            consumerThread.Name = "ProducerConsumer";
            reading = true;
            // As a background thread it does not keep the process alive once the foreground
            // threads end.
            consumerThread.IsBackground = true;
            consumerThread.Priority = ThreadPriority.Highest;
            consumerThread.Start();
            return true;
        }

        public bool StopThreads()
        {
            // The loop re-checks this flag only after channel.Read returns: a Quit message wakes it.
            reading = false;
            channel.Write(new TerminalMsg());
            if (consumerThread.ThreadState == ThreadState.Running)
            {
                consumerThread.Join();
            }
            return true;
        }
        #endregion opening and closing of threads

        /// <summary>
        /// Only one thread exists delivering data to be displayed on the display.
        /// Activated by the ThreadChannel  channel.Write();  
        /// </summary>
        //
        public void Consumer()
        {
            string s;
            int limit;
            // One instance is reused for every callback and overwritten by each SetLine, so
            // handlers must not keep a reference to it.
            TerminalDataEventArgs tea = new TerminalDataEventArgs();

            while (reading)
            {
                msg = (TerminalMsg)channel.Read();


                // Only Display messages are acted on; any other event is read, ignored, and the
                // loop waits for the next message.
                switch (msg.evt)
                {
                    case TerminalEvent.Display:
                        limit = rtfDisplayBufferMaxLen;
                        // The count was stamped when the message was queued. For example, with a
                        // limit of 100000 and a stamped size of 100500, the notice is shown and
                        // the buffer reduced, and then the message's own line is still displayed
                        // below.
                        if (msg.DisplayBufferSize > limit)
                        {
                            if (msg.dmode.Equals(tDisplayMode.ByteScan))
                                s = "Byte Scan mode STOPPED due to reach of MaxDisplayBufferSize(see XML file); pres Ctrl-Shift-S to restart";
                            else
                                s = "ReduceBuffer issued due to reach of MaxDisplayBufferSize(see XML file)";
                            tea.SetLine(s, tDirectionOnSerial.Receive, tDisplayMode.Message);
                            if (DisplayAddAndProcess != null)
                                DisplayAddAndProcess(tea);
                            if (DisplayReduceBuffer != null)
                                DisplayReduceBuffer();
                        }
                        s = msg.testoRaw;  
                        // A block longer than two characters that starts with a line break gets a
                        // second one: "\r\nOK" is shown as "\r\n\r\nOK".
                        if ((msg.testoRaw.Length > 2) && (msg.testoRaw.Substring(0, 2).Equals("\r\n")))
                            s = "\r\n" + msg.testoRaw;                     // in questo modo i blocchi trasmessi su COM dal programma non si riperquotono 
                        tea.SetLine(s, msg.dir, msg.dmode);
                        if (DisplayAddAndProcess != null)
                            DisplayAddAndProcess(tea);
                        // Counts the text as actually shown, including any prepended line break,
                        // so the example above adds 6.
                        displayBufferSize += s.Length;
                        if (msg.dmode.Equals(tDisplayMode.ByteScan))
                        {
                            // In ByteScan mode every line pauses the consumer for at least a
                            // millisecond and then requests a buffer reduction.
                            Thread.Sleep(1);
                            if (DisplayReduceBuffer != null)
                                DisplayReduceBuffer();
                        }
                        break;

                 
                }
            }
        }

        public void SendToDisplay(string testoRaw, tDisplayMode dmode, tDirectionOnSerial dir, long ticks)
        {
            TerminalMsg msg = new TerminalMsg(testoRaw, dmode, dir, ticks);
            // Snapshot of the count at queue time; the consumer's limit check uses this value, not
            // the count at the moment the message is processed.
            msg.DisplayBufferSize = displayBufferSize;
            channel.Write(msg);
        }

        /// <summary>
        /// Essendo un metodo delegato del ProducerConsumer va eseguito all'interno
        /// del Thread del ProducerConsumer
        /// </summary>
        public void InitDisplayBuffer(string str)
        {
            displayBufferSize = str.Length;
        }

        #endregion
    }
}
