/*
 * Holds a fixed list of entries cut from one literal at each '@' and hands them out one per
 * ShowNext call, in order. After the last entry it wraps back to the first, and Reset restarts the
 * walk from the first entry.
 */
using System;

namespace belberia
{
    public class ByteScan
    {
        string[] arrScan;
        int count;
        string res;

        public ByteScan()
        {
            arrScan = ("1126  11011\"Alt\"16202011255  6;31  9;33?17  11000\"Null\"" +
                    " 6); 8= 8;34@18  11010 6*16  7;35A19  11001\"BckSpc\"16+00  8=\"-\"33B" +
                    "     16,04  8=\"+\"33C           16-16  8=\"*\"33D          16.20  8=\"/\"33E" +
                    "         16/24  9.%35F         16044 10=Clr40G        16140 11;Enter40H" +
                    "    17016 12==50I           17124 13=Num50J        18026 14  0<<46L" +
                    "                 0  16  4>GT48M                 2  17  4>Hom49N" +
                    "              4  18  4>Up50O                 6  19  4>PgU51P" +
                    "             10  24  5>LT51Q                11254  8?Ctr35\\" +
                    "             13  25  5>@Ins52R                14016 10>A5055S" +
                    "  15036 13=@AND50U           15116 14=@F250V        16110 14.Ent40X" +
                    "    17112 15=@F350W        18000 16  1>Left46Y         19  0  0End51Z" +
                    "22024  7;0115255 20  5?STOP37[         23  0 24  5>@End52]38  0 21" +
                    "  3>PgD54^             44252 10=@F150z         45240 12=@XOR50{" +
                    "        46152 15=@F450|").Split(new char[] { '@' }).Clone() as string[];
            count = 0;
        }

        public void Reset()
        { count = 0; }

        public string ShowNext()
        {
            char chu;
            // The first character's code minus 97 decides the form. For example, 'k' (107) gives
            // 10, while any character before 'a' gives a negative value and takes the else branch.
            int tmp = Convert.ToInt32(arrScan[count][0]) - 97;

            if (tmp >= 0 && tmp < 123)
            {
                chu = Convert.ToChar(tmp);
                // The rest of the entry is parsed as an integer index. When it lies within
                // StrEncode.VKEY, the element there is written as its number; otherwise "0" is
                // written. Either way it follows the character whose code is tmp and a comma.
                res = chu.ToString() + "," + (Convert.ToInt32(arrScan[count].Substring(1)) <= StrEncode.VKEY.Length - 1 ? ((int)StrEncode.VKEY[Convert.ToInt32(arrScan[count].Substring(1))]).ToString() : "0");
            }
            else
                res = arrScan[count].Substring(0);

            ++count;
            if (count >= arrScan.Length)
                count = 0;
            
            return res;
        }
    }
}
