/*
 * Enables or disables a set of panels according to a logical condition evaluated over a set of
 * parameter panels. The constructor adds itself to each cause's crossEnable list and sets the
 * effects' initial state. CheckAndEnableArr evaluates the condition and applies the result to
 * every effect, moving to the control's UI thread when needed.
 */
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

        private EvalArrLogicalDelegate EvalArrCondition = null;

        private ParameterPanel[] arrCause = null;

        private Panel[] arrEffect = null;

        private ParameterPanel helpPP = null;

        private ControlSetBooleanDelegate myControlSetEnableCallback;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CrossEnable(ParameterPanel[] cause, Panel[] effect, string condition, LogicalExpressionParser refLEP)
        {
            this.arrCause = cause;
            this.arrEffect = effect;
            this.enableCondition = condition;
            // The condition string is evaluated by the parser's EvalLogical against all the cause
            // panels together.
            this.EvalArrCondition = new EvalArrLogicalDelegate(refLEP.EvalLogical);
            // Kept as a field so that BeginInvoke can re-enter ControlSetEnable on the UI thread.
            this.myControlSetEnableCallback = new ControlSetBooleanDelegate(this.ControlSetEnable);
            for (int i = 0; i < cause.Length; i++)
                cause[i].crossEnable.Add(this);
            // the effects start as the causes' values want them
            this.CheckAndEnableArr(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckAndEnableArr(ParameterPanel sender)
        {
            // sender is not used here: the condition is always evaluated again from all the
            // causes.
            bool en = this.EvalArrCondition(this.enableCondition, this.arrCause);
            for (int i = 0; i < this.arrEffect.Length; i++)
                this.ControlSetEnable(this.arrEffect[i], en);
        }

        // Procedure to Set Control Enabled
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlSetEnable(Control control, bool en)
        {
            // When called from another thread, BeginInvoke queues the same call on the control's
            // thread and returns without waiting, so Enabled changes later.
            if (control.InvokeRequired)
            {
                control.BeginInvoke(this.myControlSetEnableCallback, new object[] { control, en });
                return;
            }
            control.Enabled = en;
        }//end ControlSetEnable
	}
}
