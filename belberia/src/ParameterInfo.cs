namespace belberia
{
    /// <summary>
    /// One parameter of a configuration as ConfigChecker lists it: its name and two values.
    /// </summary>
    public class ParameterInfo
    {
        public string Name;
        public string X1;
        public string X2;

        public ParameterInfo(string name, string x1, string x2)
        {
            Name = name;
            X1 = x1;
            X2 = x2;
        }
    }
}
