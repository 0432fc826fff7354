using System;
using belberia;

namespace Melsatra {
	///<summary>
    ///Event carrying the parameters of a data search
	///</summary>
	public class FindDataEventArgs : EventArgs
	{
		/// <summary>
        /// Type of search.
		/// </summary>
		public tSearch tipo;
        /// <summary>
        /// The strings start as null and indice as zero until a caller assigns them.
        /// </summary>
        public String codice;
        public String descrizione;
        public String descrizioneDue;
        public int indice;

		/// <summary>
		/// Simple event arg class constructor. Initiates event arg with no paramaters.
		/// </summary>
        public FindDataEventArgs() {
		}
	}
	public delegate void FindDataEventHandler(object sender, FindDataEventArgs e);
}
