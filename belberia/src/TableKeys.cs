namespace belberia
{
    /// <summary>
    /// Holds a matching square-bracket pair as shared static string fields, no instance needed.
    /// </summary>
    public class TableKeys
    {
        public static string DescriBegin = "[";
        public static string DescriEnd = "]";
    }
}
