using System;
using belberia;
using Melsatra;

namespace belberia {
	///<summary>
    ///Event carrying a status message, its enabled flag and warning level
	///</summary>
	public class MessageEnWlEventArgs : EventArgs
	{
        /// <summary>
        /// These fields are public and writable by any handler. The parameterless constructor
        /// leaves message null and enabled false.
        /// </summary>
        public string message;
        public bool enabled;
        public tStatusMessageWarningLevel warningLevel;

        /// <summary>
        /// Values are stored as given; a null msg stays null.
        /// </summary>
        public MessageEnWlEventArgs(string msg, bool en, tStatusMessageWarningLevel wl) {
            this.message = msg;
            this.enabled = en;
            this.warningLevel = wl;
        }
	

		/// <summary>
		/// Simple event arg class constructor. Initiates event arg with no paramaters.
		/// </summary>
		public MessageEnWlEventArgs() {
		}
	
	}
}
