namespace belberia
{
		/// <summary>
		/// Represents a simple parameter
		/// </summary>

		public class BPEsimpleParameter
		{
        private string parName;
        private string strValue;
        private string memo;//Description of sorts
			
		/// <summary>
		/// Values are stored as given, without checks. Name and value are fixed here, and only the
		/// memo can change afterwards.
		/// </summary>
		public BPEsimpleParameter(string par, string val, string mem)
		{
			parName = par;
			strValue = val;
			memo = mem;
		}//end BPEsimpleParameter:constructor

		public string GetParName()
		{
			return parName;	
		}//end BPEsimpleParameter:GetParName

		public string GetStrValue()
		{
			return strValue;
		}//end BPEsimpleParameter:GetStrValue

		public string GetMemo()
		{
			return memo;
		}//end BPEsimpleParameter:GetMemo
		
		public void SetMemo(string str)
		{
			memo = str;
		}//end BPEsimpleParameter:SetMemo

    }//end class
}
