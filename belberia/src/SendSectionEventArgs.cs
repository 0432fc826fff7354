using System;
using belberia;

namespace belberia {
	///<summary>
    ///Event carrying the number of a section to be sent
	///</summary>
	public class SendSectionEventArgs : EventArgs
	{
		/// <summary>
        /// Section number.
		/// </summary>
        private int sectionNum;
		

		/// <summary>
		/// Event arg class constructor. Initiates event arg with the section number.
		/// </summary>
		public SendSectionEventArgs(int val) {
            // The number is stored as given, with no range check, so zero or negative values pass
            // through.
            this.sectionNum = val;
		}        
        
        /// <summary>
        /// Get section number
        /// </summary>
        /// <returns>section number</returns>
        public int GetSectionNum(){
            return sectionNum;
        }
        /// <summary>
        /// Set section number
        /// </summary>
        public void SetSectionNum(int val){
            // Handlers share this instance, so a change here reaches later handlers and the
            // raiser.
            this.sectionNum = val;
        }
	}
}
