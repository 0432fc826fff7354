/*
 * Reads and sets a datalogger's clock and calibration over a serial link, through delegates that
 * Setup binds to one CommonSerial. Reading the clock sends the time getter key, takes back 4 raw
 * bytes as a Latin-1 string and decodes them through DateTimeCheckWB1 into a boxed UInt32 of
 * seconds. Setting it packs a boxed UInt32 into helpBuffer, least significant byte first, and
 * writes those 4 bytes on their own. Calibration is read as a plain line command. Calibration is
 * written through ExecCommandWithEndOperation, which resends until an answer holds "OK" and throws
 * otherwise.
 */
using System;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using System.Windows;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace belberia
{
   /// <summary>
   /// Sends clock, calibration and end-of-operation commands through a shared CommonSerial.
   /// The clock is a UInt32 of seconds since epochWB1, 4 bytes least significant first: the
   /// time getter's key is answered by them, the time setter's key by "OK" and then the 4 bytes
   /// follow (SetAnyTimeDate).
   /// </summary>
   public class BlackBoxInitDue : IDisposable
   {
      /// <summary>
      /// Own copy, rebuilt from the name of the culture passed in, so later changes to the caller's
      /// CultureInfo object do not reach it.
      /// </summary>
      CultureInfo currentCI;

      private static readonly tTimeM41T11 timeToSend;

      public static readonly DateTime epochWB1 = new DateTime(2000, 1, 1);
      /// <summary>
      /// Code page 28591 maps each byte value 0 to 255 to the char of the same value and back, so
      /// the 4 time bytes pass through a string unchanged.
      /// </summary>
      private static System.Text.Encoding latin1 = System.Text.Encoding.GetEncoding(28591);

      private static byte[] bytes;
      private ValueType DateTimeWB1;
      /// <summary>
      /// Four-byte clock buffer. Its length is the byte count SendCommand waits for, and
      /// ConvertAnyTimeDate fills it for SendToSerialTimeBinary.
      /// </summary>
      private byte[] helpBuffer;
      /// <summary>
      /// Static, so the last answer stored by ExecCommandWithEndOperation is shared by every
      /// instance.
      /// </summary>
      private static string strAnswer;

      DateTimeCheckWB1 DateTimeWB1Ck;

      private CommonSerial myCommonSerial;
      WriteDelegate WriteSerial;
      SetStatusReceiveDelegate SetStatusRec;
      GetStatusReceiveDelegate GetStatusRec;
      TimeOutDelegate TimeOut;
      TimeOutResetDelegate TimeOutReset;
      WriteAndGetLineDelegate WriteAndGetLine;
      WriteAndGetLineTimeoutDelegate WriteAndGetLineTimeout;
      WriteAndGetBytesDelegate WriteAndGetBytes;
      WriteBinaryDelegate WriteBinary;
      SetModeDelegate SetMode;
      DoSomethingDelegate TimeOutCheck;

      int waitCounter;

      [MethodImpl(MethodImplOptions.NoInlining)]
      static BlackBoxInitDue()
      {
         timeToSend = new tTimeM41T11();
         bytes = new byte[8];
         // for timeg getter
         bytes[0] = 0;
         bytes[1] = 0;
         bytes[2] = 0;
         bytes[3] = 0;
         //for timeg setter
         bytes[4] = 0;
         bytes[5] = 0;
         bytes[6] = 0;
         bytes[7] = 0;
         strAnswer = "";
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public BlackBoxInitDue(CommonSerial refSerial, CultureInfo refCI)
      {
         currentCI = new CultureInfo(refCI.Name);

         myCommonSerial = refSerial;
         Setup();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void Setup(){
         // Must exist before SendCommand runs, because SendCommand reads helpBuffer.Length as the
         // number of bytes to await.
         helpBuffer = new byte[4];

         WriteSerial = myCommonSerial.Write;
         SetStatusRec = myCommonSerial.SetStatusReceive;
         GetStatusRec = myCommonSerial.GetStatusReceive;
         TimeOut = myCommonSerial.TimedOutTimer;
         TimeOutReset = myCommonSerial.TimeOutResetTimer;
         WriteAndGetLine = myCommonSerial.WriteAndGetLineTimer;
         // Both line delegates are bound to WriteAndGetLineTimer; each delegate type picks the
         // overload that matches its signature.
         WriteAndGetLineTimeout = myCommonSerial.WriteAndGetLineTimer;
         WriteAndGetBytes = myCommonSerial.WriteAndGetBytesTimer;
         WriteBinary = myCommonSerial.WriteBinary;
         SetMode = myCommonSerial.SetMode;
         TimeOutCheck = myCommonSerial.TimeOutCheck;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetCurrentCulture(CultureInfo refCI){
         currentCI = new CultureInfo(refCI.Name);
      }

      // ****WB1 prep.

      [MethodImpl(MethodImplOptions.NoInlining)]
      public String GetWB1TimeByte()
      {
         return SendCommand(tCommand.TimeByteGetter);
      }

      /// <summary>
      /// The datalogger's clock in seconds (null when the answer does not come or is not valid).
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public ValueType GetAnyTimeDate()
      {
         string str = GetWB1TimeByte();
         if (str == null)
            return null;
         // The byte at index 0 of the answer is the least significant of the four.
         return ConvertToWin(latin1.GetBytes(str), 0);
      }

      /// <summary>
      /// Sends the command's key: the time getter is answered by the 4 time bytes (returned one
      /// char each), any other command by a line. Null when the answer does not come.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private string SendCommand(tCommand command)
      {
         // The time bytes are raw binary, so they are read as a fixed count of 4 rather than up to
         // CR LF, whose byte values could occur among them.
         if (command == tCommand.TimeByteGetter)
         {
            byte[] arr = myCommonSerial.WriteAndGetBytesPacketTimer(SerialParser.GetKeyCommand(command), tStatusReceive.WaitGetTimeByte, helpBuffer.Length);
            return arr == null ? null : latin1.GetString(arr);
         }
         return WriteAndGetLine(SerialParser.GetKeyCommand(command), tStatusReceive.WaitLineCrNl);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetAnyTimeDate(ValueType anyDateTime)
      {
         ConvertAnyTimeDate(anyDateTime);
         // Writes only the 4 bytes; the setter key and its "OK" answer are not handled here.
         SendToSerialTimeBinary();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void ConvertAnyTimeDate(ValueType anyDateTime)
      {
         // Unboxing needs a boxed uint exactly; a boxed int or long throws InvalidCastException.
         uint fullSeconds = (uint)anyDateTime;

         helpBuffer[0] = (byte)(fullSeconds >> 24);
         helpBuffer[1] = (byte)(fullSeconds >> 16);
         helpBuffer[2] = (byte)(fullSeconds >> 8);
         helpBuffer[3] = (byte)fullSeconds;

         // The shifts put the most significant byte first, and reversing gives least significant
         // first. For example, 0x12345678 is sent as 78 56 34 12, the order DateTimeCheckWB1 reads
         // back.
         Array.Reverse(helpBuffer);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void SendToSerialTimeBinary()
      {
         WriteBinary(helpBuffer, helpBuffer.Length);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private ValueType ConvertToWin(byte[] buffer, int index)
      {
         // Kept in a field, so the last decoded answer stays reachable after the call.
         DateTimeWB1Ck = new DateTimeCheckWB1(buffer, index);
         if (DateTimeWB1Ck.Ok)
            return (ValueType)DateTimeWB1Ck.DT;

         return null;
      }

      // ****M41T11  prep.

      [MethodImpl(MethodImplOptions.NoInlining)]
      public string GetCalib()
      {
         return SendCommand(tCommand.ClockCalGetter);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetCalib(int val)
      {
         // Sends the setter key, a space and the value, e.g. val -5 gives key + " -5", then waits
         // for "OK" with a timeout of 1000.
         ExecCommandWithEndOperation(SerialParser.GetKeyCommand(tCommand.ClockCalSetter) + " " + val, 1000);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void ExecCommandWithEndOperation(string commandStr, int timeout)
      {
         // Reset on each call, so every command gets its own retry count.
         waitCounter = 0;
         tStatusReceive waitStatus = tStatusReceive.IsWaitForEndOpCommand;

         SetStatusRec(waitStatus);
         // This first attempt is outside the try. An I/O error here goes straight to the caller;
         // no answer in time counts as an answer without "OK".
         strAnswer = WriteAndGetLineTimeout(commandStr, waitStatus, timeout) ?? "";

         // For any command but Again, waitCounter++ < 5 passes for 0 to 4: at most 5 resends after
         // the first try, 6 sends in all. For the Again key the || short-circuits, waitCounter is
         // not advanced, and resending goes on until "OK", a timeout or an I/O error.
         while ((strAnswer.IndexOf("OK") == -1) && ((commandStr == SerialParser.GetKeyCommand(tCommand.Again)) || (waitCounter++ < 5)))
         {
            // The receive status is set again before every resend.
            SetStatusRec(waitStatus);

            try
            {
               strAnswer = WriteAndGetLineTimeout(commandStr, waitStatus, timeout) ?? "";
            }
            catch (Exception ex)
            {
               if (ex is TimeoutException)
                  break;
               if (ex is IOException)
               {
                  // On an I/O error the port is released before leaving the loop, and the check
                  // below then throws because no "OK" came.
                  myCommonSerial.ReleaseSerialPort();
                  break;
               }
               // Any other exception reaches the caller with its stack trace kept.
               throw;
            }
         }

         if (strAnswer.IndexOf("OK") == -1)
            throw new Exception("NF Black Box: windows board is not connected");
      }

      // ****IDISPOSABLE

      [MethodImpl(MethodImplOptions.NoInlining)]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Dispose()
      {
         // Only suppresses finalization; myCommonSerial is not closed here.
         GC.SuppressFinalize(this);
      }
   }
}
