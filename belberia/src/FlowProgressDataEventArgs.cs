/*
 * Carries a transfer's progress to event handlers as a whole percentage, together with the id of a
 * repeated packet. The second constructor also carries a dump status and a message.
 */
using System;


namespace belberia
{
    public class FlowProgressDataEventArgs : EventArgs
    {
        private int perCentProgress;
        private int idRepeatedPacket;


        /// <summary>
        /// Built this way, the status stays at its enum default and the message stays null.
        /// </summary>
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

        /// <summary>
        /// A step of the black-box dump: the dump, its status, the message to show or log.
        /// </summary>
        public FlowProgressDataEventArgs(BlackBoxDumpMachineDue.tDMChoice choice, tStatusDumpCable status, byte[][] data,
            string message, int numPackets, float progress, int repeatedPacket, int state, int transition)
        {
            this.status = status;
            this.message = message;
            // The cast drops the fraction, so 99.9 becomes 99 and only 100.0 reports 100.
            perCentProgress = (int)progress;
            idRepeatedPacket = repeatedPacket;
        }

        private tStatusDumpCable status;
        private string message;

        public tStatusDumpCable GetStatus()
        {
            return status;
        }

        public string GetMessage()
        {
            return message;
        }
    }
}
