using System.Windows.Forms;

namespace belberia
{
    public class ProgressBarManager
    {
        private int minBar;
        private int maxBar;
        private int valBar;
        private int stepBar;
        private int beginVal;
        private int targetVal;
        private int currrentVal;

        public ProgressBarManager()
        {
            // Starts on a 0..100 range at 0, stepping by 1.
            DefaultReset();
        }
        public void DefaultReset()
        {
            Reset(0,0,100,1);
        }
        /// <summary>
        /// Argument order is value first, then min, max and step; the current value restarts at
        /// val.
        /// </summary>
        public void Reset( int val, int min, int max, int step)
        {
            minBar = min;
            maxBar = max;
            valBar = val;
            stepBar = step;
            currrentVal = val;
        }

        /// <summary>
        /// Counts cnt more units; true once they reach the bar's next step, which then becomes
        /// the bar's value (at most max).
        /// </summary>
        public bool IncrementReady(int cnt)
        {
            currrentVal += cnt;
            if (currrentVal < valBar + stepBar)
                return false;
            valBar = (currrentVal < maxBar) ? currrentVal : maxBar;
            return true;
        }

    }
}
