/*
 * Carries one text line to event handlers: SetLine stores it, GetLine returns it, null until set.
 */
using System;

namespace belberia
{
    public class PiSerialDataEventArgs : EventArgs
    {
        private string line;

        public PiSerialDataEventArgs()
        {

        }
        public String GetLine()
        {
            return line;
        }
        public void SetLine(String str)
        {
            line = str;
        }
    }
}
