namespace belberia
{
	using System.ComponentModel;
	using System.Windows.Forms;

	public class HeaderDLDue
	{
		// Private members
		private byte[] tmpBuffer;
		private static string ansStr;
		private static int numPackets;
		private static int packetLen;
		private int currentNum;
		private bool running;
		private bool uploadCompleted;
		private bool readCompleted;
		private bool timedOut;
		private static string strHPU;


		private static string strGHP;


		private byte[] packetRecBuffer;

		private byte[] headerBuffer;

		private byte[] uploadBuffer;

		private byte[] readBuffer;

		private WriteAndGetLineDelegate WriteAndGetLine;

		private SetModeDelegate SetMode;

		public GetModeDelegate GetMode;

		private WriteAndGetBytesPacketDelegate WriteAndGetBytesPacket;

		private WriteBinaryAndGetLineDelegate WriteBinaryAndGetLine;

		private DoSomethingDelegate TimeOutCheck;

		private WriteDelegate Write;

		private SetIntDelegate Wait;

		private System.ComponentModel.Container components;

		public HeaderDLDue(CommonSerial refSerial)
		{
			// Each delegate is bound to refSerial's own method, so every serial call made here
			// acts on that shared port object and its state. refSerial must not be null.
			this.SetMode = refSerial.SetMode;
			this.GetMode = refSerial.GetMode;
			this.WriteAndGetLine = refSerial.WriteAndGetLine;
			this.WriteAndGetBytesPacket = refSerial.WriteAndGetBytesPacket;
			this.WriteBinaryAndGetLine = refSerial.WriteBinaryAndGetLine;
			this.TimeOutCheck = refSerial.TimeOutCheck;
			this.Write = refSerial.Write;
			this.Wait = refSerial.Wait;

			// Create header read/up buffers
			this.readBuffer = new byte[256];
			// The upload and read buffers hold 256 bytes, twice the 128 bytes of the header and
			// received-packet buffers.
			this.uploadBuffer = new byte[256];
			this.headerBuffer = new byte[128];
			this.packetRecBuffer = new byte[128];
		}

		public void TimeOut()
		{
		}

		public bool TimedOut() => 
			true;

		public void Open(byte[] headerArr)
		{
		}

		public void Close()
		{
		}

		public void StartUpload()
		{
		}

		public void StartRead()
		{
		}

		public void UploadNextPacket()
		{
		}

		public bool IsUploadCompleted() => 
			true;

		public bool IsRunning() => 
			true;

		public bool IsReadCompleted() => 
			true;

		public void ReadNextPacket()
		{
		}

		public int GetCurrentNum()
		{
			return 0;
		}

		public int GetNumPackets()
		{
			return 0;
		}

		public bool Verify()
		{
			return true;
		}

		public byte[] GetReadBuffer()
		{
			return null;
		}

		static HeaderDLDue()
		{
			// These strings are static and shared by every instance. They are set once, before the
			// class is first used.
			strHPU = "hByte";
			strGHP = "gByte";
		}
	}
}
