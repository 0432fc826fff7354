using System;
using belberia;

namespace belberia {
	///<summary>
    ///Event carrying a feed object and its recording type
	///</summary>
	public class FeedEventArgs : EventArgs
	{
        /// <summary>
        /// The feed is held as object, so a handler must cast it before use.
        /// </summary>
        private object feedObj;
        private tRegistrazioneType tipoReg;

        public FeedEventArgs(object obj, tRegistrazioneType rt) {
            this.feedObj = obj;
            this.tipoReg = rt;
        }

		/// <summary>
		/// Simple event arg class constructor. Initiates event arg with no paramaters.
		/// </summary>
		public FeedEventArgs() {
		}

        /// <summary>
        /// Returns null, and GetTipoReg the default value, when the parameterless constructor was
        /// used.
        /// </summary>
        public object GetFeedObject() {
            return this.feedObj;
        }

        public tRegistrazioneType GetTipoReg(){
            return this.tipoReg;
        }
	}
}
