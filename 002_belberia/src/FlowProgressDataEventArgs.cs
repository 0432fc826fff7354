using System;


namespace belberia
{
    /// <summary>
    /// Both values start at 0. The progress is stored as given, with no range check.
    /// </summary>
    public class FlowProgressDataEventArgs : EventArgs
    {
        private int perCentProgress;
        private int idRepeatedPacket;


        public FlowProgressDataEventArgs()
        {
            perCentProgress = 0;
            idRepeatedPacket = 0;
        }


        public int GetProgress()
        {
            return perCentProgress;
        }

        public void SetProgress(int percent)
        {
            perCentProgress = percent;
            return;
        }

        public int GetIdRepeatedPacket()
        {
            return idRepeatedPacket;
        }


        public void SetIdRepeatedPacket(int num)
        {
            idRepeatedPacket = num;
        }
    }
}
