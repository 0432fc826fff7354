using System.Windows.Forms;

namespace belberia
{
	/// <summary>
	/// Summary description for Cross.
	/// </summary>
	public class CrossInhibit
	{
        private ParameterPanel[] arrCause = null;

        private string errorCondition = null;

        private int[] arrDefault = null;

        /// <summary>
        /// The condition is kept as text and evaluated through a delegate, not parsed by this
        /// class.
        /// </summary>
        private EvalArrLogicalDelegate EvalArrCondition = null;

        private string customMessage = null;

        /// <summary>
        /// Causes must be ParameterPanels. The parser reference is passed in rather than created
        /// here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CrossInhibit(ParameterPanel[] arrParPanel, string condition, LogicalExpressionParser refLEP, int[] arrDef, string msg)
        {
            this.arrCause = arrParPanel;
            this.errorCondition = condition;
            this.EvalArrCondition = new EvalArrLogicalDelegate(refLEP.EvalLogical);
            this.arrDefault = arrDef;
            this.customMessage = msg;
            for (int i = 0; i < arrParPanel.Length; i++)
                arrParPanel[i].crossInhibit.Add(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        /// <summary>
        /// Whether the parameters hold a combination the condition forbids. When they do and
        /// defaults are given (one per parameter), the parameters go back to them.
        /// </summary>
        public bool CheckFailed(ParameterPanel sender)
        {
            if (!this.EvalArrCondition(this.errorCondition, this.arrCause))
            {
                return false;
            }
            if (this.arrDefault != null && this.arrDefault.Length == this.arrCause.Length)
            {
                for (int i = 0; i < this.arrCause.Length; i++)
                    this.arrCause[i].SetStrValue(this.arrDefault[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        /// <summary>
        /// The rule's own message, or one naming the parameters and the condition.
        /// </summary>
        public string FailureMessage()
        {
            if (!string.IsNullOrEmpty(this.customMessage))
            {
                return this.customMessage;
            }
            string names = "";
            foreach (ParameterPanel pp in this.arrCause)
                names += (names.Length > 0 ? ", " : "") + pp.Name;
            return names + ": not allowed (" + this.errorCondition + ")";
        }
	}
}
