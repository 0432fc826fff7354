/*
 * Event payload holding one tLedAmpel value, which the sender writes with SetState and handlers
 * read back with GetState.
 */
using System;



namespace belberia
{
    /// <summary>
    /// Starts idle until SetState is called.
    /// </summary>
    public class LedTxRxEventArgs : EventArgs
    {
        private tLedAmpel state;


        public LedTxRxEventArgs()
        {
            state = tLedAmpel.Idle;
        }

        /// <summary>
        /// Any value is stored as given.
        /// </summary>
        public void SetState(tLedAmpel val)
        {
            state = val;
        }

        public tLedAmpel GetState()
        {
            return state;
        }
    }
}
