/*
 * Declares TerminalEvent, the kinds of message the terminal passes between threads, and
 * RemoteDisplayDataEventArgs, a line of text with a display mode for the remote display. Both
 * constructors that take a tag set the mode to RemoteDisplayService. The setters mirror
 * TerminalDataEventArgs and wrap the text in the same start-tag markers.
 */
using System;

namespace belberia
{
    #region declarations
    /// <summary>
    /// Quit is the first member and so has the value 0, the default for this enum; the consumer in
    /// ProducerConsumer acts only on Display.
    /// </summary>
    public enum TerminalEvent { Quit, Display, DisplayMon, ProgramId, Signal, BN };
    #endregion declarations


    public class RemoteDisplayDataEventArgs : EventArgs
    {
        #region variables
        private string line;
        private tDisplayMode displayMode;
        #endregion variables

        #region constructors
        /// <summary>
        /// Leaves line null and the mode at the enum's default value.
        /// </summary>
        public RemoteDisplayDataEventArgs()
        {
        }

        /// <summary>
        /// A remote display packet: a marker carries no line.
        /// </summary>
        public RemoteDisplayDataEventArgs(tReceivePackages tag, tCallerLineTag caller)
        {
            this.displayMode = tDisplayMode.RemoteDisplayService;
        }

        public RemoteDisplayDataEventArgs(tReceivePackages tag, tCallerLineTag caller, string str, string[] arr)
        {
            this.line = str;
            this.displayMode = tDisplayMode.RemoteDisplayService;
        }
        #endregion constructors


        #region methods
        public tDisplayMode GetDisplayMode()
        {
            return this.displayMode;
        }

        public string GetLine()
        {
            return this.line;
        }

        public void SetLine(string str, tDirectionOnSerial dir, tDisplayMode dm)
        {
            this.line = str;
            this.displayMode = dm;
        }

        public void SetLine(string str)
        {
            this.line = str;
            // Resets the mode to DisplayChar, which replaces RemoteDisplayService.
            this.displayMode = tDisplayMode.DisplayChar;
        }


        public void SetLineWithTag(string str, tDisplayLineTag tag, tDirectionOnSerial dir, tDisplayMode dm)
        {
            switch (tag)
            {
                // "abc" becomes {\op:abc:}, and StartCommand_DoubleFwdSlash gives {\oc:abc:}; any
                // other tag leaves the text unchanged.
                case tDisplayLineTag.StartSend_FwdSlash: str = "{\\op:" + str + ":}"; break;
                case tDisplayLineTag.StartCommand_DoubleFwdSlash: str = "{\\oc:" + str + ":}"; break;
            }

            this.line = str;
            this.displayMode = dm;
        }

        #endregion methods
    }
}
