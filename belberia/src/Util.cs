using System;

namespace belberia
{
    public static class Util
    {
        /// <summary>
        /// "0A1B" gives { 0x0A, 0x1B }; an odd last digit is dropped.
        /// </summary>
        public static byte[] HexStringToByteArray(string hex)
        {
            byte[] arr = new byte[hex.Length / 2];
            for (int i = 0; i < arr.Length; i++)
                arr[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return arr;
        }
    }
}
