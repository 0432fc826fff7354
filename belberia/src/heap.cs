using System.Text;

namespace belberia
{
    /// <summary>
    /// Text helpers of the production lists.
    /// </summary>
    public static class heap
    {
        /// <summary>
        /// Shown when a product code has no settings files (Impostazioni\&lt;code&gt;\*.txt).
        /// </summary>
        public static string file_selected = "No settings files for the selected code";

        /// <summary>
        /// str followed by fill until it is width characters long, so that values line up in a
        /// column; a longer str is kept whole.
        /// </summary>
        public static string Incolonna(string str, int width, string fill)
        {
            StringBuilder sb = new StringBuilder(str);
            while (sb.Length < width)
                sb.Append(fill);
            return sb.ToString();
        }
    }
}
