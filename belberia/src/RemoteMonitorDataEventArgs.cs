/*
 * Holds two lines of remote monitor text and a timeout flag. RecvLogString scrolls the lines so
 * that line1 keeps the previous line and line2 the newest.
 */
using System;

namespace belberia
{
    public class RemoteMonitorDataEventArgs : EventArgs
    {
        #region variables
        private string line1;
        private string line2;
        /// <summary>
        /// Set only through SetTimeOut, and reported by TimeOut.
        /// </summary>
        private bool timeout;
        #endregion variables

        #region constructors
        /// <summary>
        /// Leaves both lines null and timeout false until a setter runs.
        /// </summary>
        public RemoteMonitorDataEventArgs()
        {
        }
        #endregion constructors


        #region methods
        public string GetLine1()
        {
            return this.line1;
        }

        public string GetLine2()
        {
            return this.line2;
        }

        public void SetLine1(string str)
        {
            this.line1 = str;
        }

        public void SetLine2(string str)
        {
            this.line2 = str;
        }

        public void SetLines(string str1, string str2)
        {
            this.line1 = str1;
            this.line2 = str2;
        }

        public void SetTimeOut(bool val)
        {
            this.timeout = val;
        }

        public bool TimeOut()
        {
            return this.timeout;
        }

        /// <summary>
        /// A received line: the second line moves up to the first, str becomes the second.
        /// </summary>
        public void RecvLogString(string str)
        {
            // Called with "A" and then "B", it leaves line1 = "A" and line2 = "B"; the first call
            // moves a null line2 into line1.
            this.line1 = this.line2;
            this.line2 = str;
        }
        #endregion methods
    }
}
