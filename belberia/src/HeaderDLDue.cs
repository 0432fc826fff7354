namespace belberia
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Uploads the datalogger's header and reads it back, packetLen bytes a packet. Upload
	/// packet n: "hByte", n (1 byte) and the packet's bytes, answered by the line "OK". Read
	/// packet n: "gByte" and n (1 byte), sent as a line, answered by the packet's bytes.
	/// </summary>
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
			this.WriteAndGetLine = refSerial.WriteAndGetLineTimer;
			this.WriteAndGetBytesPacket = refSerial.WriteAndGetBytesPacketTimer;
			this.WriteBinaryAndGetLine = refSerial.WriteBinaryAndGetLineTimer;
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

		/// <summary>
		/// The datalogger did not answer a packet: the transfer stops.
		/// </summary>
		public void TimeOut()
		{
			timedOut = true;
			running = false;
		}

		public bool TimedOut() => 
			timedOut;

		/// <summary>
		/// Keeps the header (at most headerBuffer's 128 bytes) for upload and compare.
		/// </summary>
		public void Open(byte[] headerArr)
		{
			headerBuffer = new byte[headerArr.Length];
			Array.Copy(headerArr, headerBuffer, headerArr.Length);
			numPackets = (headerBuffer.Length + packetLen - 1) / packetLen;
			currentNum = 0;
			running = false;
			uploadCompleted = false;
			readCompleted = false;
			timedOut = false;
		}

		public void Close()
		{
			running = false;
		}

		public void StartUpload()
		{
			Array.Clear(uploadBuffer, 0, uploadBuffer.Length);
			Array.Copy(headerBuffer, uploadBuffer, headerBuffer.Length);
			currentNum = 0;
			uploadCompleted = false;
			timedOut = false;
			running = true;
		}

		public void StartRead()
		{
			Array.Clear(readBuffer, 0, readBuffer.Length);
			currentNum = 0;
			readCompleted = false;
			timedOut = false;
			running = true;
		}

		/// <summary>
		/// Sends packet currentNum; the last one completes the upload.
		/// </summary>
		public void UploadNextPacket()
		{
			tmpBuffer = new byte[strHPU.Length + 1 + packetLen];
			System.Text.Encoding.ASCII.GetBytes(strHPU, 0, strHPU.Length, tmpBuffer, 0);
			tmpBuffer[strHPU.Length] = (byte)currentNum;
			Array.Copy(uploadBuffer, currentNum * packetLen, tmpBuffer, strHPU.Length + 1, packetLen);
			ansStr = WriteBinaryAndGetLine(tmpBuffer, 0, tmpBuffer.Length, tStatusReceive.WaitLineCrNl);
			if (ansStr != "OK")
			{
				TimeOut();
				return;
			}
			if (++currentNum == numPackets)
			{
				uploadCompleted = true;
				running = false;
			}
		}

		public bool IsUploadCompleted() => 
			uploadCompleted;

		public bool IsRunning() => 
			running;

		public bool IsReadCompleted() => 
			readCompleted;

		/// <summary>
		/// Reads packet currentNum into readBuffer; the last one completes the read.
		/// </summary>
		public void ReadNextPacket()
		{
			packetRecBuffer = WriteAndGetBytesPacket(strGHP + (char)currentNum, tStatusReceive.WaitBinaryPacketGHP, packetLen);
			if (packetRecBuffer == null)
			{
				TimeOut();
				return;
			}
			Array.Copy(packetRecBuffer, 0, readBuffer, currentNum * packetLen, packetLen);
			if (++currentNum == numPackets)
			{
				readCompleted = true;
				running = false;
			}
		}

		public int GetCurrentNum()
		{
			return currentNum;
		}

		public int GetNumPackets()
		{
			return numPackets;
		}

		/// <summary>
		/// True when the header read back is the one opened.
		/// </summary>
		public bool Verify()
		{
			for (int i = 0; i < headerBuffer.Length; i++)
			{
				if (readBuffer[i] != headerBuffer[i])
					return false;
			}
			return true;
		}

		/// <summary>
		/// The header read back, as long as the one opened.
		/// </summary>
		public byte[] GetReadBuffer()
		{
			byte[] arr = new byte[headerBuffer.Length];
			Array.Copy(readBuffer, arr, arr.Length);
			return arr;
		}

		static HeaderDLDue()
		{
			// These strings are static and shared by every instance. They are set once, before the
			// class is first used.
			strHPU = "hByte";
			strGHP = "gByte";
			packetLen = 8;
		}
	}
}
