// Stands in for the outside expression parser ParserMathNet that DrawPanel uses. Only what it
// calls: SimpleExpressionEvaluator.Evaluate(expression, values): the expression's letters a, b,
// c, ... stand for the values in order; numbers (decimal point), + - * / ^, unary minus and
// parentheses, floating-point arithmetic.
using System;
using System.Globalization;

namespace ParserMathNet
{
    public static class SimpleExpressionEvaluator
    {
        public static float Evaluate(string expression, params string[] values)
        {
            double[] v = new double[values.Length];
            for (int i = 0; i < values.Length; i++)
                v[i] = double.Parse(values[i].Trim(), CultureInfo.InvariantCulture);
            Reader r = new Reader(expression.Replace(" ", ""), v);
            double d = r.Sum();
            if (r.pos != r.text.Length)
                throw new FormatException("expression: unexpected '" + r.text[r.pos] + "' in " + expression);
            return (float)d;
        }

        private class Reader
        {
            public string text;
            public int pos;
            private double[] values;

            public Reader(string text, double[] values)
            {
                this.text = text;
                this.values = values;
            }

            private bool Next(char c)
            {
                if (pos < text.Length && text[pos] == c)
                {
                    pos++;
                    return true;
                }
                return false;
            }

            public double Sum()
            {
                double d = Product();
                while (true)
                {
                    if (Next('+')) d += Product();
                    else if (Next('-')) d -= Product();
                    else return d;
                }
            }

            private double Product()
            {
                double d = Power();
                while (true)
                {
                    if (Next('*')) d *= Power();
                    else if (Next('/')) d /= Power();
                    else return d;
                }
            }

            private double Power()
            {
                double d = Unary();
                return Next('^') ? Math.Pow(d, Power()) : d;
            }

            private double Unary()
            {
                if (Next('-')) return -Unary();
                if (Next('+')) return Unary();
                if (Next('('))
                {
                    double d = Sum();
                    if (!Next(')')) throw new FormatException("expression: ')' missing in " + text);
                    return d;
                }
                if (pos < text.Length && char.IsLetter(text[pos]))
                {
                    int i = char.ToLowerInvariant(text[pos++]) - 'a';
                    if (i < 0 || i >= values.Length) throw new FormatException("expression: no value for '" + text[pos - 1] + "' in " + text);
                    return values[i];
                }
                int start = pos;
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
                    pos++;
                if (start == pos) throw new FormatException("expression: a number expected at " + start + " in " + text);
                return double.Parse(text.Substring(start, pos - start), CultureInfo.InvariantCulture);
            }
        }
    }
}
