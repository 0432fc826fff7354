using System;
using belberia;

namespace belberia {
	///<summary>
    ///Events for detecting focus changes between text1 fields
	///</summary>
	public class TextFocusEventArgs : EventArgs
	{
		/// <summary>
        /// Type of event to be captured.
		/// </summary>
        private tTextFocus state;
		

		/// <summary>
		/// Simple event arg class constructor. Initiates event arg with no paramaters.
		/// </summary>
		public TextFocusEventArgs() {
		}
	
        /// <summary>
        /// Get Event status
        /// </summary>
        /// <returns>tTextFocus state</returns>
        public tTextFocus GetState(){
            // Returns the default tTextFocus value if SetState was never called.
            return state;
        }
        /// <summary>
        /// Set event state
        /// </summary>
        public void SetState(tTextFocus st){
            // Handlers share this instance, so later handlers see a state set here.
            this.state = st;
        }
	}
}
