// Stands in for the outside linear-algebra library DotNumerics (namespace DotNumerics.LinearAlgebra)
// that WeightCompute and DeflectionCompute call. Only what they call: a dense Matrix (indexer,
// RowCount), a Vector, the singular value decomposition of a matrix and the least-squares solve
// through it, where singular values up to svdThreshold times the largest count as zero. The
// numerics are Math.NET Numerics'.
using MathNet.Numerics.LinearAlgebra;

namespace DotNumerics.LinearAlgebra
{
    public class Matrix
    {
        internal readonly Matrix<double> values;

        public Matrix(int rows, int columns)
        {
            values = Matrix<double>.Build.Dense(rows, columns);
        }

        internal Matrix(Matrix<double> m)
        {
            values = m;
        }

        public double this[int row, int column]
        {
            get { return values[row, column]; }
            set { values[row, column] = value; }
        }

        public int RowCount
        {
            get { return values.RowCount; }
        }
    }

    public class Vector
    {
        internal readonly Vector<double> values;

        public Vector(int length)
        {
            values = Vector<double>.Build.Dense(length);
        }
    }

    /// <summary>
    /// The decomposition A = U·S·Vᵀ of the matrix given, taken when it is used: the callers fill
    /// the matrix after creating this.
    /// </summary>
    public class SingularValueDecomposition
    {
        private readonly Matrix a;

        public SingularValueDecomposition(Matrix a)
        {
            this.a = a;
        }

        internal MathNet.Numerics.LinearAlgebra.Factorization.Svd<double> Decompose()
        {
            return a.values.Svd(true);
        }
    }

    /// <summary>
    /// X minimising |A·X − B| (the smallest such X when A is rank deficient), A the matrix of the
    /// decomposition; the singular values not above svdThreshold times the largest are dropped.
    /// </summary>
    public class LinearLeastSquares
    {
        public double svdThreshold;
        private readonly SingularValueDecomposition svd;

        public LinearLeastSquares(SingularValueDecomposition svd)
        {
            this.svd = svd;
        }

        public Matrix Solve(Matrix B)
        {
            var d = svd.Decompose();
            Matrix<double> utb = d.U.TransposeThisAndMultiply(B.values);
            Matrix<double> x = Matrix<double>.Build.Dense(d.VT.ColumnCount, B.values.ColumnCount);
            double largest = d.S.Count > 0 ? d.S[0] : 0;
            for (int i = 0; i < d.S.Count; i++)
            {
                if (d.S[i] <= svdThreshold * largest || d.S[i] <= 0)
                    continue;
                // x += v_i (u_iᵀ B) / s_i
                x += d.VT.Row(i).ToColumnMatrix() * utb.Row(i).ToRowMatrix() / d.S[i];
            }
            return new Matrix(x);
        }
    }
}
