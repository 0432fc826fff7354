/*
 * Holds eight public byte fields for a clock's time, date and calibration; the constructor leaves
 * each at zero.
 */
using System.Runtime.CompilerServices;

namespace belberia
{
   public class tTimeM41T11
   {
      public byte Seconds;
      public byte Minutes;
      public byte Hours;
      public byte Day;
      public byte Date;
      public byte Month;
      public byte Years;
      public byte Calibration;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public tTimeM41T11()
      {
      }
   }
}
