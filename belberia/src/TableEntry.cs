using System.Globalization;

namespace belberia
{
    /// <summary>
    /// class TableEntry
    /// stores the columns of the table used by the ColumnTester.
    /// </summary>
    public class TableEntry
    {
        #region members

        /// <summary>
        /// Fields a constructor does not fill are null, so the number of non-null columns shows
        /// which constructor built the entry.
        /// </summary>
        public string sourceX;
        public string sourceY;
        public string sourceZ;
        public string sourceX2;
        public string sourceY2;

        public string retrievedX;
        public string retrievedY;
        public string retrievedZ;
        public string retrievedX2;
        public string retrievedY2;

        /// <summary>
        /// Numeric columns of a Table row; a row of Double.MaxValue is the "wend" end marker.
        /// </summary>
        private double x, y, x2, y2, z;

        #endregion members

        #region methods

        #region constructors        


        /// <summary>
        /// Constructor  4 input e 4 output
        /// </summary>
        public TableEntry(string s1, string s2, string s3, string s4, string r1, string r2, string r3, string r4)
        {
            sourceX = s1;
            sourceY = s2;
            sourceZ = s3;
            sourceX2 = s4;
            // No string constructor sets sourceY2 or retrievedY2; they stay null unless assigned
            // directly.
            sourceY2 = null;

            retrievedX = r1;
            retrievedY = r2;
            retrievedZ = r3;
            retrievedX2 = r4;
            retrievedY2 = null;

        }


        /// <summary>
        /// Constructor  3 input e 3 output
        /// </summary>
        public TableEntry(string s1, string s2, string s3, string r1, string r2, string r3)
        {
            // Parameters pair in order: s1 to s3 go to the source columns, and r1 to r3 go to the
            // retrieved ones.
            sourceX = s1;
            sourceY = s2;
            sourceZ = s3;
            sourceX2 = null;
            sourceY2 = null;

            retrievedX = r1;
            retrievedY = r2;
            retrievedZ = r3;
            retrievedX2 = null;
            retrievedY2 = null;
        }


        /// <summary>
        /// Constructor  2 input e 2 output
        /// </summary>
        public TableEntry(string s1, string s2, string r1, string r2)
        {
            this.sourceX = s1;
            this.sourceY = s2;
            this.sourceZ = null;
            this.sourceX2 = null;
            this.sourceY2 = null;

            this.retrievedX = r1;
            this.retrievedY = r2;
            this.retrievedZ = null;
            this.retrievedX2 = null;
            this.retrievedY2 = null;
        }

        /// <summary>
        /// Constructor of a Table row: x, y and, for a double table, x2, y2
        /// </summary>
        public TableEntry(double x, double y, double x2, double y2)
        {
            this.x = x;
            this.y = y;
            this.x2 = x2;
            this.y2 = y2;
        }

        /// <summary>
        /// Constructor of a Table row with a third column z
        /// </summary>
        public TableEntry(double x, double y, double x2, double y2, double z) : this(x, y, x2, y2)
        {
            this.z = z;
        }

        #endregion constructors

        public double GetX()
        {
            return this.x;
        }

        /// <summary>
        /// The numeric columns as "x,y,x2,y2,z", written with the invariant culture.
        /// </summary>
        public string toString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4}", x, y, x2, y2, z);
        }

        #endregion methods
    }
}
