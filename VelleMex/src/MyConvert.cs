using System;
using System.Globalization;

namespace VelleMex
{
    /// <summary>
    /// Conversions of the plots: number formats, numbers written as expressions, and the values
    /// of a monitor answer.
    /// </summary>
    public static class MyConvert
    {
        /// <summary>
        /// The format of a value between minY and maxY: as many integer digits as the larger
        /// bound has, two decimals ("000.00" for 0..250).
        /// </summary>
        public static string BuildFloatPredecimalString(float maxY, float minY, CultureInfo ci)
        {
            float m = Math.Max(Math.Abs(maxY), Math.Abs(minY));
            int digits = Math.Max(1, (int)Math.Floor(Math.Log10(Math.Max(1.0f, m))) + 1);
            return new string('0', digits) + ci.NumberFormat.NumberDecimalSeparator + "00";
        }

        /// <summary>
        /// The value of a number ("12.5", "0x3FF") or a product and quotient of numbers
        /// ("4*256/2"), left to right.
        /// </summary>
        public static double NumericFromExpression(string str)
        {
            string s = str.Replace(" ", "");
            double result = 0;
            char op = '*';
            bool first = true;
            int start = 0;
            for (int i = 0; i <= s.Length; i++)
            {
                if (i < s.Length && s[i] != '*' && s[i] != '/')
                    continue;
                string tok = s.Substring(start, i - start);
                double v = tok.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                    ? Convert.ToInt64(tok.Substring(2), 16)
                    : double.Parse(tok, NumberStyles.Float, CultureInfo.InvariantCulture);
                result = first ? v : op == '*' ? result * v : result / v;
                first = false;
                if (i < s.Length) op = s[i];
                start = i + 1;
            }
            return result;
        }

        /// <summary>
        /// Whether obj converts to a boolean ("true", "False", 1, 0, true).
        /// </summary>
        public static bool ForceConvertifAble(object obj)
        {
            try
            {
                Convert.ToBoolean(obj, CultureInfo.InvariantCulture);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
        }

        /// <summary>
        /// The values of a monitor answer, sent in tenths: 123 is 12.3.
        /// </summary>
        public static double[] ConvertPostFloat(short[] arr)
        {
            double[] d = new double[arr.Length];
            for (int i = 0; i < arr.Length; i++)
                d[i] = arr[i] / 10.0;
            return d;
        }
    }
}
