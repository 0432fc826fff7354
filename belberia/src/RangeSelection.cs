/*
 * Turns text such as "1-3;7" into its entries and, in expandedValues, every number those entries
 * cover. Parse drops spaces, splits on commas and semicolons, sizes the array in a first pass and
 * fills it in a second. Expand runs Parse and returns that array.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace belberia
{
   public class RangeSelection
   {
      /// <summary>
      /// The program's texts (the message of an entry it cannot read).
      /// </summary>
      private static class GlobalVars
      {
         public static System.Resources.ResourceManager LocRM = Woerter.ResourceManager;
      }

      private static string[] separators;
      private static string[] hyphen;

      private string tmp;
      private string[] arrTmp;
      private ulong[] expandedValues;

      [MethodImpl(MethodImplOptions.NoInlining)]
      static RangeSelection()
      {
         separators = new string[2];
         separators[0] = ",";
         separators[1] = ";";

         hyphen = new string[1];
         hyphen[0] = "-";
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public RangeSelection()
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public string[] Parse(string str)
      {
         tmp = str.Replace(" ", "");
         arrTmp = tmp.Split(separators, StringSplitOptions.RemoveEmptyEntries);

         // Starts at -1 and gets +2 below: one slot per number plus one for ulong.MaxValue. For
         // "1-3,7": -1+3 gives 2, then 3, then 5 slots holding 1, 2, 3, 7 and MaxValue. The
         // Convert.ToInt32 calls throw on non-numeric text or values past int range.
         int sizeExpArr = -1;
         string[] hyphenA;
         foreach (string s in arrTmp)
         {
            // RemoveEmptyEntries turns "-5" into the single entry 5 and "3--5" into the range 3 to
            // 5; "1-2-3" has three parts and is refused.
            hyphenA = s.Split(hyphen, StringSplitOptions.RemoveEmptyEntries);
            if (hyphenA.Length > 2)
            {
               System.Windows.Forms.MessageBox.Show(GlobalVars.LocRM.GetString("RangeSelectionExceptionTxt") + str);
               throw new Exception("RangeSelectionException " + str);
            }
            else if (hyphenA.Length > 1)
               sizeExpArr = sizeExpArr + Math.Abs(Convert.ToInt32(hyphenA[1]) - Convert.ToInt32(hyphenA[0])) + 1;
            else
               sizeExpArr++;
         }

         sizeExpArr += 2;
         expandedValues = new ulong[sizeExpArr];
         int count = 0;
         foreach (string s in arrTmp)
         {
            hyphenA = s.Split(hyphen, StringSplitOptions.RemoveEmptyEntries);
            if (hyphenA.Length > 1)
               // A range may be given high to low: "5-3" stands for 3, 4 and 5.
               for (ulong i = Math.Min(Convert.ToUInt64(hyphenA[0]), Convert.ToUInt64(hyphenA[1])); i <= Math.Max(Convert.ToUInt64(hyphenA[0]), Convert.ToUInt64(hyphenA[1])); i++)
                  expandedValues[count++] = i;
            else
               expandedValues[count++] = Convert.ToUInt64(hyphenA[0]);
         }

         expandedValues[sizeExpArr - 1] = ulong.MaxValue;
         // Ascending sort, so MaxValue ends up last. Duplicates such as "2,2" stay, and empty
         // input yields just [MaxValue].
         Array.Sort(expandedValues);

         // Returns the space-free entries, not the numbers; the numbers stay in expandedValues for
         // Expand.
         return arrTmp;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private ulong[] Expand(string str)
      {
         // the numbers the entries stand for, ascending, ulong.MaxValue last
         Parse(str);
         return expandedValues;
      }
   }
}
