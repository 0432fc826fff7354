/*
 * Carries serial data to event handlers: a text line with the mode to show it in, raw byte
 * buffers, a memory stream, a count and an array of byte arrays. Each part has its own getter and
 * setter, and the sender fills only the parts an event needs, so the others stay null or zero.
 */
using System;
using System.IO;



namespace belberia
{
    public class CommonSerialDataEventArgs : EventArgs
    {
        private string line;
        private tDisplayMode displayMode;
        private byte[] byteBuffer;
        private byte[] monitorBuffer;                       // for big amounts of data
        private int usefulLenBuffer;
        private MemoryStream memStream;
        private int count;
        private byte[][] arrArrData;


        public CommonSerialDataEventArgs(string str, tDisplayMode dm)
        {
            line = str;
            displayMode = dm;
        }


        /// <summary>
        /// A line given without a mode is shown as ASCII; SetLine(string) does the same.
        /// </summary>
        public CommonSerialDataEventArgs(string str)
        {
            line = str;
            displayMode = tDisplayMode.Asc;
        }


        /// <summary>
        /// With no line, the mode starts as Hex, for events that carry bytes instead of text.
        /// </summary>
        public CommonSerialDataEventArgs()
        {
            line = null;
            displayMode = tDisplayMode.Hex;
        }


        public tDisplayMode GetDisplayMode()
        {
            return displayMode;
        }


        public void SetDisplayMode(tDisplayMode mode)
        {
            displayMode = mode;
        }


        public string GetLine()
        {
            return line;
        }


        public void SetLine(string str, tDisplayMode dm)
        {
            line = str;
            displayMode = dm;
        }


        public void SetLine(string str)
        {
            line = str;
            displayMode = tDisplayMode.Asc;
        }


        /// <summary>
        /// Stores a reference to the array itself, not a copy, so later writes by the sender to
        /// that array are seen by handlers.
        /// </summary>
        public void SetBuffer(byte[] arr, int len)
        {
            byteBuffer = arr;
        }


        public byte[] GetBuffer()
        {
            return byteBuffer;
        }


        public void SetArrArrData(byte[][] arrArr)
        {
            arrArrData = arrArr;
        }


        public byte[][] GetArrArrData()
        {
            return arrArrData;
        }


        public void SetLenUseful(int val)
        {
            usefulLenBuffer = val;
        }


        public int GetLenUseful()
        {
            return usefulLenBuffer;
        }


        public MemoryStream GetStream()
        {
            return memStream;
        }


        public void SetStream(MemoryStream stream)
        {
            memStream = stream;
        }


        public int GetCount()
        {
            return count;
        }


        public void SetCount(int num)
        {
            count = num;
        }


        public void SetMonitorBuffer(byte[] arr, int len)
        {
            monitorBuffer = arr;
        }


        public byte[] GetMonitorBuffer()
        {
            return monitorBuffer;
        }


        /// <summary>
        /// Replaces any monitor buffer with a new zero-filled array of len bytes for the receiver
        /// to fill. A len of zero gives an empty array, and a negative len throws.
        /// </summary>
        public void SetDimMonitorBuffer(int len)
        {
            monitorBuffer = new byte[len];
        }
    }
}
