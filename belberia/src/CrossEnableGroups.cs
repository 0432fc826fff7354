/*
 * Enables or disables a set of effect controls according to one logical condition evaluated over a
 * set of cause panels. The constructor copies the cause array, keeps the effect array as given,
 * binds the evaluator to the parser's EvalLogical and applies the condition once at once.
 * CheckAndEnableArr evaluates the condition again and applies it to every effect control, and
 * ControlSetEnable moves the change onto the control's own thread when needed.
 */
using System.Text;
using System.Windows.Forms;

namespace belberia
{
    public class CrossEnableGroups
    {
        private string enableCondition;

        private EvalArrLogicalDelegate EvalArrCondition;

        private ParameterPanel[] arrCause;

        private object[] arrEffect;

        private CommandsGenericObject helpCG;
        private CfgSectionObject helpCS;

        private ControlSetBooleanDelegate myControlSetEnableCallback;

        private VersionContainer myVC;

        public CrossEnableGroups(ParameterPanel[] cause, object[] effect, string condition, LogicalExpressionParser refLEP, VersionContainer refVC, StringBuilder sbMsg)
        {
            // A new array holds the same panel references, so later changes to the caller's array
            // do not change which panels are evaluated.
            arrCause = new ParameterPanel[cause.Length];

            for (int i = 0; i < arrCause.Length; i++)
            {
                arrCause[i] = cause[i];
            }
            arrEffect = effect;
            helpCG = new CommandsGenericObject(sbMsg);
            helpCS = new CfgSectionObject(sbMsg);
            enableCondition = condition;
            EvalArrCondition = new EvalArrLogicalDelegate(refLEP.EvalLogical);

            myControlSetEnableCallback = new ControlSetBooleanDelegate(ControlSetEnable);
            myVC = refVC;
            // The sender is not read, so null is accepted here.
            CheckAndEnableArr(null);
        }

        public void CheckAndEnableArr(ParameterPanel sender)
        {
            for (int j = 0; j < arrEffect.Length; j++)
            {
                // The condition is evaluated again for each effect control, and each element of
                // arrEffect must be a Control or the cast throws.
                ControlSetEnable((Control)arrEffect[j], EvalArrCondition(enableCondition, arrCause));
            }
        }

        #region ControlCommunication

        private void ControlSetEnable(Control control, bool en)
        {
            if (control.InvokeRequired != true)
            {
                control.Enabled = en;
            }
            else
            {
                // Invoke runs this method again on the control's thread, where InvokeRequired is
                // false and Enabled is set directly.
                control.Invoke(myControlSetEnableCallback, control, en);
            }
        }
        #endregion
    }

}
