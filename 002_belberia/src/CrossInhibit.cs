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
        public CrossInhibit(ParameterPanel[] arrParPanel, string condition, LogicalExpressionParser refLEP, int[] arrDef, string msg) { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckFailed(ParameterPanel sender)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string FailureMessage()
        {
            return null;
        }
	}
}
