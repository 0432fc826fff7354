using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace belberia
{
    // rules between parameters: a condition or an expression over the cause panels' values
    public delegate bool EvalArrLogicalDelegate(string condition, ActivePanel[] causes);
    public delegate double EvalArithmeticDelegate(string expr, ActivePanel[] causes, out string show);

    /// <summary>
    /// Sent with ActivePanel.PanelEnterFired: whether the panel lies outside the grid, or the
    /// panel and the message it asks to be relocated with.
    /// </summary>
    public class PanelMouseEventArgs : EventArgs
    {
        public bool outgrid;
        public ActivePanel panel;
        public CmdMsg msg;

        public PanelMouseEventArgs(bool outgrid)
        {
            this.outgrid = outgrid;
        }

        public PanelMouseEventArgs(ActivePanel panel, CmdMsg msg)
        {
            this.panel = panel;
            this.msg = msg;
        }
    }

    public class CmdMsg
    {
        public string Cmd;
        public string TimeStamp;
    }

    /// <summary>
    /// The labels of a panel a rule rewrites (CrossRefresh), and the text they show by default.
    /// </summary>
    public class ActivePanelCtrl
    {
        public ArrayList arrBPELabel = new ArrayList();
        public string defaultMessage;
    }

    public static class ReflectionUtils
    {
        /// <summary>
        /// The image of a button sits where its text does.
        /// </summary>
        public static ContentAlignment ConvertToImageAlign(ContentAlignment align)
        {
            return align;
        }

        /// <summary>
        /// a followed by b; a null a gives b.
        /// </summary>
        public static int[] Append(int[] a, int[] b)
        {
            if (a == null) return b;
            int[] r = new int[a.Length + b.Length];
            a.CopyTo(r, 0);
            b.CopyTo(r, a.Length);
            return r;
        }
    }

    /// <summary>
    /// The narrow panel beside a parameter's value (the column right of it in a table layout).
    /// </summary>
    public class tagCancellinoPanel : Panel
    {
    }

    /// <summary>
    /// What a command does (its kind: send, explore, exec) and the states applied before
    /// (Pre) and after (Post) it.
    /// </summary>
    public class CommandAction
    {
        public tCommandAction kind = tCommandAction.Send;
        public CommandActionStep Pre = new CommandActionStep();
        public CommandActionStep Post = new CommandActionStep();

        /// <summary>
        /// The kind by name; an empty or unknown name is Send.
        /// </summary>
        public void Load(string str)
        {
            tCommandAction k;
            if (!string.IsNullOrEmpty(str) && System.Enum.TryParse(str.Trim(), true, out k))
                kind = k;
        }

        /// <summary>
        /// The text with the Post states applied: each state "from=to" replaces from with to.
        /// </summary>
        public string Execute(string text)
        {
            foreach (object st in Post.states)
            {
                string[] kv = st.ToString().Split('=');
                if (kv.Length == 2) text = text.Replace(kv[0], kv[1]);
            }
            return text;
        }
    }

    public class CommandActionStep
    {
        public ArrayList states = new ArrayList();
        public int absFrameRow;
        public int absFrameCol;
    }

    /// <summary>
    /// Command texts and memos with the states of their action applied, and the panels called
    /// back by name when their states change.
    /// </summary>
    public static class ExpressionParsing
    {
        private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.KeyValuePair<object, string>> callbacks = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.KeyValuePair<object, string>>();

        /// <summary>
        /// The text with the cell reference {row,col} (of the frame) put in: "{r,c}" marks.
        /// </summary>
        public static string EvalExpr(string expr, int row, int col)
        {
            return expr.Replace("{r}", row.ToString()).Replace("{c}", col.ToString());
        }

        /// <summary>
        /// The memo with its date marks ("{date}", "{time}") put in.
        /// </summary>
        public static string EvalExprDataType(string expr)
        {
            return expr.Replace("{date}", System.DateTime.Now.ToShortDateString()).Replace("{time}", System.DateTime.Now.ToShortTimeString());
        }

        public static void addCallback(string name, object target, string method)
        {
            callbacks[name] = new System.Collections.Generic.KeyValuePair<object, string>(target, method);
        }
    }
}
