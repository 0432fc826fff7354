using System.Text.RegularExpressions;

namespace belberia
{
    /// <summary>
    /// Whether device descriptions are read through the custom (WELRAVIA) encoder instead of
    /// UTF-8. The custom encoder is not part of this program: descriptions are plain UTF-8.
    /// </summary>
    public static class WELRAVIAParamsClass
    {
        public static bool GetCustomEncoderEnabled()
        {
            return false;
        }
    }

    public static class Utils
    {
        /// <summary>
        /// No blanks around curly brackets: "{ \"a\": 1 }" gives "{\"a\": 1}".
        /// </summary>
        public static string SubroutineTidyTightCurly(string str)
        {
            return Regex.Replace(str, @"\s*([{}])\s*", "$1");
        }

        /// <summary>
        /// No blanks around square brackets.
        /// </summary>
        public static string SubroutineTidyTightSquare(string str)
        {
            return Regex.Replace(str, @"\s*([\[\]])\s*", "$1");
        }
    }
}
