using System.Windows.Forms;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace belberia
{
	/// <summary>
	/// Summary description for CrossEnable.
	/// </summary>
	public class CrossEnable
	{
        private string enableCondition = null;

        /// <summary>
        /// Evaluation goes through a delegate. The raw condition text is kept in enableCondition.
        /// </summary>
        private EvalArrLogicalDelegate EvalArrCondition = null;

        private ParameterPanel[] arrCause = null;

        /// <summary>
        /// Effects are plain Panels, so a rule can switch any panel. Causes must be
        /// ParameterPanels.
        /// </summary>
        private Panel[] arrEffect = null;

        private ParameterPanel helpPP = null;

        private ControlSetBooleanDelegate myControlSetEnableCallback;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CrossEnable(ParameterPanel[] cause, Panel[] effect, string condition, LogicalExpressionParser refLEP) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckAndEnableArr(ParameterPanel sender) { }

        // Procedure to Set Control Enabled
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlSetEnable(Control control, bool en) { }//end ControlSetEnable
	}
}
