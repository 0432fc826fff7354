/*
 * Carries one line of terminal text with its serial direction and display mode to the display
 * handlers. The constructors and the one-argument SetLine default to Receive and DisplayChar. The
 * tagged setters wrap or prefix the text with brace markers of the form {\code:...:} chosen by the
 * tag, and then store it together with the given direction and mode.
 */
using System;

namespace belberia
{
    #region classes

    public class TerminalDataEventArgs : EventArgs
    {
        #region variables
        private string line;
        private tDirectionOnSerial dirS;
        private tDisplayMode displayMode;
        private string singleChar;
        #endregion variables

        #region constructors
        public TerminalDataEventArgs(string str, tDisplayMode dm)
        {
            this.line = str;
            this.dirS = tDirectionOnSerial.Receive;
            this.displayMode = dm;
        }

        public TerminalDataEventArgs(string str)
        {
            this.line = str;
            this.dirS = tDirectionOnSerial.Receive;
            this.displayMode = tDisplayMode.DisplayChar;
        }

        public TerminalDataEventArgs()
        {
            this.line = "";
            this.dirS = tDirectionOnSerial.Receive;
            this.displayMode = tDisplayMode.DisplayChar;
        }
        #endregion constructors


        #region methods
        public tDisplayMode GetDisplayMode()
        {
            return displayMode;
        }

        public tDirectionOnSerial GetDirection()
        {
            return dirS;
        }

        public string GetLine()
        {
            return line;
        }

        public void SetLine(string str, tDirectionOnSerial dir, tDisplayMode dm)
        {
            this.line = str;
            this.dirS = dir;
            this.displayMode = dm;
        }

        /// <summary>
        /// Resets direction and mode to their defaults as well, not only the text.
        /// </summary>
        public void SetLine(string str)
        {
            this.line = str;
            this.dirS = tDirectionOnSerial.Receive;
            this.displayMode = tDisplayMode.DisplayChar;
        }


        public void SetLineWithTag(string str, tDisplayLineTag tag, tDirectionOnSerial dir, tDisplayMode dm)
        {
            // Only the two start tags change the text, so "abc" with StartSend_FwdSlash becomes
            // {\op:abc:}. Any other tag stores the text unchanged.
            switch (tag)
            {
                case tDisplayLineTag.StartSend_FwdSlash: str = "{\\op:" + str + ":}"; break;
                case tDisplayLineTag.StartCommand_DoubleFwdSlash: str = "{\\oc:" + str + ":}"; break;
            }

            this.line = str;
            this.dirS = dir;
            this.displayMode = dm;
        }


        public void SetCharWithTag(string str, tDisplayLineTag tag, tDirectionOnSerial dir, tDisplayMode dm, bool beginLine)
        {
            // At the start of a line the tag goes in front as an empty marker, so "x" with Reset
            // becomes {\cr::}x. Otherwise the marker encloses the text, as in {\cr:x:}. Tags not
            // listed leave the text unchanged in either case.
            if (beginLine == true)
            {
                switch (tag)
                {
                    case tDisplayLineTag.CmdSpaceQuestion:         str = "{\\cs:" + ":}" + str; break;
                    case tDisplayLineTag.CmdSpaceImpunto:          str = "{\\cis:" + ":}" + str; break;
                    case tDisplayLineTag.CmdSpaceEQUALS:           str = "{\\cse:" + ":}" + str; break;
                    case tDisplayLineTag.CmdSpaceSuperminoreInline:str = "{\\csi:" + ":}" + str; break;
                    case tDisplayLineTag.Reset:                    str = "{\\cr:" + ":}" + str; break;
                }
            }
            else
            {
                switch (tag)
                {
                    case tDisplayLineTag.CmdSpaceQuestion:         str = "{\\cs:" + str + ":}"; break;
                    case tDisplayLineTag.CmdSpaceImpunto:          str = "{\\cis:" + str + ":}"; break;
                    case tDisplayLineTag.CmdSpaceEQUALS:           str = "{\\cse:" + str + ":}"; break;
                    case tDisplayLineTag.CmdSpaceSuperminoreInline:str = "{\\csi:" + str + ":}"; break;
                    case tDisplayLineTag.Reset:                    str = "{\\cr:" + str + ":}"; break;
                }
            }
            this.line = str;
            this.dirS = dir;
            this.displayMode = dm; 
        }
        
        #endregion methods
    }
    #endregion classes
}
