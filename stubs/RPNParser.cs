// Stands in for the outside expression library (namespace ExpressionParser, class RPNParser) that
// LogicalExpressionParser holds. Only what LogicalExpressionParser calls: turn an integer
// expression into postfix (reverse Polish) order, and evaluate that order. Operands are decimal
// integers (the caller has already put the variables' values and the hex literals in decimal);
// operators, C precedence: ! ~ unary -  |  * / %  |  + -  |  << >>  |  < <= > >=  |  == !=  |  &
// |  ^  |  |  |  &&  |  ||, and parentheses. Comparisons and logical operators give 1 or 0.
using System;
using System.Collections;
using System.Globalization;

namespace ExpressionParser
{
    public class RPNParser
    {
        private static readonly string[] binary = { "||", "&&", "|", "^", "&", "==", "!=", "<=", ">=", "<<", ">>", "<", ">", "+", "-", "*", "/", "%" };

        private static int Precedence(string op)
        {
            switch (op)
            {
                case "||": return 1;
                case "&&": return 2;
                case "|": return 3;
                case "^": return 4;
                case "&": return 5;
                case "==": case "!=": return 6;
                case "<": case "<=": case ">": case ">=": return 7;
                case "<<": case ">>": return 8;
                case "+": case "-": return 9;
                case "*": case "/": case "%": return 10;
                default: return 11; // unary: "!", "~", "neg"
            }
        }

        /// <summary>
        /// Postfix order of the expression: operands as long, operators as string. Throws
        /// FormatException on a character or a sequence it does not know.
        /// </summary>
        public ArrayList GetPostFixNotation(string expr)
        {
            ArrayList output = new ArrayList();
            Stack ops = new Stack();
            bool expectOperand = true;
            int i = 0;
            while (i < expr.Length)
            {
                char c = expr[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (char.IsDigit(c))
                {
                    int start = i;
                    while (i < expr.Length && char.IsDigit(expr[i])) i++;
                    if (!expectOperand) throw new FormatException("operator expected at " + start + " in '" + expr + "'");
                    output.Add(long.Parse(expr.Substring(start, i - start), CultureInfo.InvariantCulture));
                    expectOperand = false;
                    continue;
                }
                if (c == '(')
                {
                    if (!expectOperand) throw new FormatException("operator expected at " + i + " in '" + expr + "'");
                    ops.Push("("); i++; continue;
                }
                if (c == ')')
                {
                    while (ops.Count > 0 && (string)ops.Peek() != "(") output.Add(ops.Pop());
                    if (ops.Count == 0 || expectOperand) throw new FormatException("unbalanced ')' at " + i + " in '" + expr + "'");
                    ops.Pop(); i++; expectOperand = false; continue;
                }
                if (expectOperand)
                {
                    string un = c == '!' ? "!" : c == '~' ? "~" : c == '-' ? "neg" : c == '+' ? "pos" : null;
                    if (un == null) throw new FormatException("operand expected at " + i + " in '" + expr + "'");
                    ops.Push(un); i++; continue;
                }
                string op = null;
                foreach (string b in binary)
                {
                    if (string.CompareOrdinal(expr, i, b, 0, b.Length) == 0) { op = b; break; }
                }
                if (op == null) throw new FormatException("unknown operator at " + i + " in '" + expr + "'");
                while (ops.Count > 0 && (string)ops.Peek() != "(" && Precedence((string)ops.Peek()) >= Precedence(op))
                    output.Add(ops.Pop());
                ops.Push(op);
                i += op.Length;
                expectOperand = true;
            }
            if (expectOperand) throw new FormatException("expression ends without an operand: '" + expr + "'");
            while (ops.Count > 0)
            {
                string op = (string)ops.Pop();
                if (op == "(") throw new FormatException("unbalanced '(' in '" + expr + "'");
                output.Add(op);
            }
            return output;
        }

        public long EvaluateRPN(ArrayList rpn)
        {
            Stack st = new Stack();
            foreach (object item in rpn)
            {
                if (item is long) { st.Push(item); continue; }
                string op = (string)item;
                long b = (long)st.Pop();
                if (op == "!" || op == "~" || op == "neg" || op == "pos")
                {
                    st.Push(op == "!" ? (b == 0 ? 1L : 0L) : op == "~" ? ~b : op == "neg" ? -b : b);
                    continue;
                }
                long a = (long)st.Pop();
                long r;
                switch (op)
                {
                    case "||": r = (a != 0 || b != 0) ? 1 : 0; break;
                    case "&&": r = (a != 0 && b != 0) ? 1 : 0; break;
                    case "|": r = a | b; break;
                    case "^": r = a ^ b; break;
                    case "&": r = a & b; break;
                    case "==": r = a == b ? 1 : 0; break;
                    case "!=": r = a != b ? 1 : 0; break;
                    case "<": r = a < b ? 1 : 0; break;
                    case "<=": r = a <= b ? 1 : 0; break;
                    case ">": r = a > b ? 1 : 0; break;
                    case ">=": r = a >= b ? 1 : 0; break;
                    case "<<": r = a << (int)b; break;
                    case ">>": r = a >> (int)b; break;
                    case "+": r = a + b; break;
                    case "-": r = a - b; break;
                    case "*": r = a * b; break;
                    case "/": r = a / b; break;
                    default: r = a % b; break;
                }
                st.Push(r);
            }
            return (long)st.Pop();
        }
    }
}
