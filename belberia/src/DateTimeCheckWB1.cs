/*
 * Reads 4 bytes of a buffer, starting at index, into a boxed UInt32 and marks the result Ok.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace belberia
{
   public class DateTimeCheckWB1
   {
      public ValueType DT;
      public bool Ok;
      public Exception e;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public DateTimeCheckWB1(byte[] buffer, int index)
      {
         byte[] tmp = { 0, 0, 0, 0 };  // WB1- LITLE ENDIAN
         for (int i = 0; i < 4; i++)
            tmp[i] = buffer[i + index];
         // BitConverter uses the machine's byte order; on little-endian hosts tmp[0] is the least
         // significant byte.
         DT = BitConverter.ToUInt32(tmp, 0);
         Ok = true;
      }
   }
}
