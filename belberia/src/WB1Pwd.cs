/*
 * Holds a serial number and four password slots, byte0 to byte3, each null or exactly pwdLen (5)
 * bytes, with arrays copied on the way in and out. Slot numbering depends on the method: SetByte
 * and GetByte take levels 1 to 4 for byte0 to byte3, SetString, GetString and SetByStr take 0 to
 * 3, and AutoGen's 1 to 3 reach byte1 to byte3. USER and CODE wrap string levels 0 and 1, GetPsw
 * reads byte0 through GetByte(1), and Close empties all four slots.
 */
namespace belberia
{
	public class WB1Pwd
	{
		/// <summary>
		/// SetByte refuses any other length and SetString pads or cuts to it, so every slot is
		/// pwdLen bytes; pwdMaxLen is only reported by MaxLen.
		/// </summary>
		private static int pwdLen = 5;
		private static int pwdMaxLen = 8;
		private static int rangeMin = 0;
		private static int rangeMax = 35;

		
		public WB1Pwd() 
		{
		}
			
		private byte[] byte0;
		private byte[] byte1;
		private byte[] byte2;
		private byte[] byte3;
		private string strSerialNumber;

		/// <summary>
		/// A null or wrong-length array clears the slot instead of keeping its old value; levels
		/// outside 1 to 4 change nothing.
		/// </summary>
		public void SetByte(int level, byte[] byteIn)
		{
			switch (level) {
				case 1:
					if (byteIn == null || byteIn.Length != WB1Pwd.pwdLen) {
						this.byte0 = null;
					} else {
						this.byte0 = (byte[])byteIn.Clone();
					}
					break;
				case 2:
					if (byteIn == null || byteIn.Length != WB1Pwd.pwdLen) {
						this.byte1 = null;
					} else {
						this.byte1 = (byte[])byteIn.Clone();
					}
					break;
				case 3:
					if (byteIn == null || byteIn.Length != WB1Pwd.pwdLen) {
						this.byte2 = null;
					} else {
						this.byte2 = (byte[])byteIn.Clone();
					}
					break;
				case 4:
					if (byteIn == null || byteIn.Length != WB1Pwd.pwdLen) {
						this.byte3 = null;
					} else {
						this.byte3 = (byte[])byteIn.Clone();
					}
					break;
			}


				
		}
		
		/// <summary>
		/// Returns a copy, or null for an empty slot or an unknown level.
		/// </summary>
		public byte[] GetByte(int level)
		{
			switch (level) {
				case 1:
					if (this.byte0 == null) {
						return (byte[])null;
					} else {
						return (byte[])this.byte0.Clone();
					}
				case 2:
					if (this.byte1 == null) {
						return (byte[])null;
					} else {
						return (byte[])this.byte1.Clone();
					}
				case 3:
					if (this.byte2 == null) {
						return (byte[])null;
					} else {
						return (byte[])this.byte2.Clone();
					}
				case 4:
					if (this.byte3 == null) {
						return (byte[])null;
					} else {
						return (byte[])this.byte3.Clone();
					}

					default: return null;
			}

		}
		
		/// <summary>
		/// Replaces the chosen slot with a new pwdLen-byte array and writes nothing into it; byte0
		/// is out of reach and other counts do nothing.
		/// </summary>
		public void AutoGen(int count)
		{
			switch (count) {
				case 1:
					this.byte1 = new byte[WB1Pwd.pwdLen];
					break;
				case 2:
					this.byte2 = new byte[WB1Pwd.pwdLen];
					break;
				case 3:
					this.byte3 = new byte[WB1Pwd.pwdLen];
					break;
			}
		}
		
		/// <summary>
		/// A null string clears the slot; a level outside 0 to 3 changes nothing.
		/// </summary>
		public void SetString(int level, string strIn)
		{
			if (strIn == null) {
				switch (level) {
					case 0:
						this.byte0 = null;
						break;
					case 1:
						this.byte1 = null;
						break;
					case 2:
						this.byte2 = null;
						break;
					case 3:
						this.byte3 = null;
						break;
				}
				return;
			}
			
			switch(level) {
				case 0:
					this.byte0 = new byte[WB1Pwd.pwdLen];
					// Each char keeps only its low byte; longer strings are cut, so "abcdefg"
					// stores "abcde", while "ab" leaves three bytes that GetString returns as '\0'
					// characters.
					for (int i=0; (i<WB1Pwd.pwdLen) && (i < strIn.Length); i++) {
						this.byte0[i] = (byte)strIn[i];
					}
					break;
				case 1:
					this.byte1 = new byte[WB1Pwd.pwdLen];
					for (int i=0; (i<WB1Pwd.pwdLen) && (i < strIn.Length); i++) {
						this.byte1[i] = (byte)strIn[i];
					}
					break;
				case 2:
					this.byte2 = new byte[WB1Pwd.pwdLen];
					for (int i=0; (i<WB1Pwd.pwdLen) && (i < strIn.Length); i++) {
						this.byte2[i] = (byte)strIn[i];
					}
					break;
				case 3:
					this.byte3 = new byte[WB1Pwd.pwdLen];
					for (int i=0; (i<WB1Pwd.pwdLen) && (i < strIn.Length); i++) {
						this.byte3[i] = (byte)strIn[i];
					}
					break;
			}
		}
		
		/// <summary>
		/// arr needs at least five elements: arr[0] is the serial number and arr[1] to arr[4] fill
		/// slots 0 to 3.
		/// </summary>
		public void SetArrayString(string[] arr)
		{
			this.strSerialNumber = new string(arr[0].ToCharArray());
			this.SetString(0, arr[1]);
			this.SetString(1, arr[2]);
			this.SetString(2, arr[3]);
			this.SetString(3, arr[4]);
		}
		
		public void SetByStr(string p0, string p1, string p2, string p3) 
		{
			this.SetString(0, p0);
			this.SetString(1, p1);
			this.SetString(2, p2);
			this.SetString(3, p3);
		}
		
		/// <summary>
		/// ASCII decoding turns bytes above 127 into '?', so a stored 'é' reads back as "?".
		/// </summary>
		public string GetString(int level)
		{
			switch(level) {
				case 0:
					return this.byte0 == null ? null : System.Text.Encoding.ASCII.GetString(this.byte0);
				case 1:
					return this.byte1 == null ? null : System.Text.Encoding.ASCII.GetString(this.byte1);
				case 2:
					return this.byte2 == null ? null : System.Text.Encoding.ASCII.GetString(this.byte2);
				case 3:
					return this.byte3 == null ? null : System.Text.Encoding.ASCII.GetString(this.byte3);

				default: return null;
					
			}
		}
		
		public string GetSerialNumberStr()
		{
			return this.strSerialNumber;
		}
		
		public int Len()
		{
			return WB1Pwd.pwdLen;
		}
		
		public int MaxLen()
		{
			return WB1Pwd.pwdMaxLen;
		}
		
		/// <summary>
		/// Maps 0 to 9 onto '0' to '9' and 10 to 35 onto 'a' to 'z', so 12 gives 'c'; larger values
		/// give 0.
		/// </summary>
		private byte TranformRangeLowerCase(byte n)
		{
			if (n <= 9) {
				return ((byte)(n + 48));
			} else {
				if (n <= 35) {
 					return ((byte)((n - 10) + 97));
 				} else {
					// NOT VALID!!!
					return 0;
				}
 			}
		}
		
		/// <summary>
		/// Same mapping with capitals, so 12 gives 'C'.
		/// </summary>
		private byte TranformRangeUpperCase(byte n)
		{
			if (n <= 9) {
				return ((byte)((n + 48)));
			} else {
				if (n <= 35) {
 						return ((byte)((n - 10) + 65));
 				} else {
							// NOT VALID!!!
							return 0;
				}
 			}
		}

		// The batch and passwords the production lists read and write (Produzione)

		/// <summary>
		/// The serial number (a batch's first one).
		/// </summary>
		public string s {
			// Reads and writes the same field as GetSerialNumberStr and SetArrayString.
			get { return this.strSerialNumber; }
			set { this.strSerialNumber = value; }
		}

		/// <summary>
		/// The number of pieces of the batch.
		/// </summary>
		public string N;

		/// <summary>
		/// The first level's password (byte0, the one GetPsw sends): PWD-2 of the lists.
		/// </summary>
		public string USER {
			// Goes through string level 0, so a short password reads back with its '\0' padding.
			get { return GetString(0); }
			set { SetString(0, value); }
		}

		/// <summary>
		/// The second level's password (byte1): PWD-1 of the lists.
		/// </summary>
		public string CODE {
			get { return GetString(1); }
			set { SetString(1, value); }
		}

		// What GeneralInfoDue.UpLoadPwd sends to the datalogger

		/// <summary>
		/// The user the password is handed over for: the program's one user (User keeps it
		/// shared).
		/// </summary>
		public User GetUser()
		{
			return new User();
		}

		/// <summary>
		/// The first level's password (byte0), sent to the datalogger.
		/// </summary>
		public byte[] GetPsw()
		{
			// GetByte counts levels from 1, so this is the slot USER writes through string level
			// 0.
			return GetByte(1);
		}

		/// <summary>
		/// Forgets the passwords once they are sent.
		/// </summary>
		public void Close()
		{
			// Only the four slots are cleared; the serial number and N stay.
			SetByStr(null, null, null, null);
		}
	}
}
