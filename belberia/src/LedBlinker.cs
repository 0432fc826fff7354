/*
 * Drives an Led from a System.Threading.Timer in a mode chosen by a text command: steady on or
 * off, a fixed-frequency toggle, or a counted blink burst that may be followed by an off pause.
 * Set parses the command, stores the mode and periods, clears the burst counter and stops the
 * timer. OnThTimerTick then acts on each tick using that shared state, and can re-arm the timer
 * with a new period itself. The timer is created stopped, so ticks begin only once Change is
 * called on it with a finite due time.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace belberia {
    public partial class LedBlinker : Led {
        private tBlinkMode blinkMode;
        private int blinkNumber;
        /// <summary>
        /// Counts ticks within one burst; Set and the end of each burst reset it to zero.
        /// </summary>
        private int blinkCount;
        /// <summary>
        /// Number parsed before the first space of a blink command; zero means bursts repeat with
        /// no off pause.
        /// </summary>
        private int blinkPause;
        /// <summary>
        /// Off-pause length in the timer's period units, applied after the last toggle of a burst.
        /// </summary>
        private int selfTimerPause;
        private int selfTimerPeriod;
        private int runBlinkOrder;
        private int runLength;
        private int runPeriod;
        private System.Threading.Timer thTimer;
        private System.Threading.TimerCallback timerDelegate;
        private int thDueTime;
        /// <summary>
        /// Period used when re-arming the timer; SetHz and SetBlinkNumber compute it, and pause
        /// steps replace it with selfTimerPause.
        /// </summary>
        private int thPeriod;


        public LedBlinker() {
            blinkMode = tBlinkMode.blank;
            timerDelegate = new System.Threading.TimerCallback(OnThTimerTick);
            // Infinite due time and period create the timer without letting it tick.
            thTimer = new System.Threading.Timer(timerDelegate, null, Timeout.Infinite, Timeout.Infinite);
        }

        //delegate function for thTimer
        private void OnThTimerTick(Object tickInfo) {
            switch (blinkMode) {

                case tBlinkMode.blank:
                    //do nothing
                    break;

                case tBlinkMode.constOn:
                    SetState(tLed.On);
                    break;

                case tBlinkMode.constOff:
                    SetState(tLed.Off);
                    break;

                case tBlinkMode.pause:
                    if (thPeriod != selfTimerPause)
                        thPeriod = selfTimerPause;
                    thTimer.Change(thDueTime, selfTimerPause);
                    SetState(tLed.Off);
                    break;

                case tBlinkMode.hz:
                    ToggleState();

                    break;

                case tBlinkMode.Blink:
                    if (blinkNumber == 0)//twinkle for ever
                    {
                        ToggleState();
                        thTimer.Change(thDueTime, thPeriod);
                        break;
                    }

                    if (blinkPause == 0) {
                        // Without a pause, 2n toggles make n blinks; the next tick only resets the
                        // counter and skips the increment, so n=3 gives six toggles plus one idle
                        // tick per cycle.
                        if (blinkCount >= blinkNumber * 2) {
                            blinkCount = 0;
                            break;
                        }

                        ToggleState();
                    } else//with pause
                     {
                        if (blinkCount >= blinkNumber * 2 + 1) {
                            blinkCount = 0;
                            break;
                        } else if (blinkCount == blinkNumber * 2) {
                            if (thPeriod != selfTimerPause)
                                thPeriod = selfTimerPause;
                            thTimer.Change(thDueTime, selfTimerPause);
                            SetState(tLed.Off);
                        } else {
                            ToggleState();
                        }
                    }
                    blinkCount++;
                    break;
                default:
                    break;
            }
        }

        public void Set(string str) {
            if (str == "off") {
                blinkMode = tBlinkMode.constOff;
            } else if (str == "on") {
                blinkMode = tBlinkMode.constOn;
            } else if (str.IndexOf("Hz") > 0) {
                blinkMode = tBlinkMode.hz;
                SetHz(str);
            } else {
                blinkMode = tBlinkMode.Blink;
                SetBlinkNumber(str);
            }

            // Clearing the counter together with stopping the timer makes the next burst start
            // from its first toggle.
            blinkCount = 0;

            // Reset timer for a new start on next clk change
            thTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void SetHz(string str) {
            int hzPos;
            int pos;
            string subStr;
            int hzVal;

            hzPos = str.IndexOf("Hz");
            pos = str.LastIndexOf(":", hzPos);
            subStr = str;
            // Keeps the text between the last colon before Hz and Hz; with no colon pos is -1 and
            // the whole prefix is kept. For "x:5Hz", hzPos 3 and pos 1 give "5".
            subStr = subStr.Remove(0, pos + 1);
            subStr = subStr.Substring(0, hzPos - pos - 1);

            Int32.TryParse(subStr, out hzVal);
            // A failed parse leaves 0, and 0 or -1 fall back to 1 Hz.
            if (hzVal == 0 || hzVal == -1)
                hzVal = 1;
            // Half a cycle in ms: 5 Hz gives 1/10*1000 = 100, 1 Hz gives 500.
            selfTimerPeriod = (int)(1 / ((double)(hzVal * 2)) * 1000);
            thPeriod = selfTimerPeriod;
        }

        private void SetBlinkNumber(string str) {
            int blinkPos;
            int blinkPausePos;
            int pos;
            int p2;
            string subStr;

            // Expects "<pause> <count>/...": the text before the first space is the pause and the
            // text between that space and the slash is the count, so "2 3/..." gives pause 2 and
            // count 3; "0 /..." gives count 0, toggling forever.
            blinkPos = str.IndexOf("/");//The Period position on the blink pattern
            p2 = str.LastIndexOf(" ", blinkPos);
            pos = str.IndexOf(" ");
            subStr = str;
            subStr = subStr.Remove(pos);

            Int32.TryParse(subStr, out blinkPause);
            if (blinkPause == 0) {
                p2 = pos + 1;
                if (p2 == blinkPos) {
                    blinkNumber = 0;//twinkle for ever
                } else {
                    subStr = str.Substring(p2);
                    subStr = subStr.Remove(blinkPos - p2);
                    Int32.TryParse(subStr, out blinkNumber);
                }
            } else {
                subStr = str;
                subStr = subStr.Remove(pos);
                Int32.TryParse(subStr, out blinkPause);

                subStr = str.Substring(pos + 1);
                blinkPausePos = subStr.IndexOf("/");
                subStr = subStr.Remove(blinkPausePos);

                Int32.TryParse(subStr, out blinkNumber);
            }

            if (blinkPause == 0)//no Pause; twinkling for ever toggles at the period of one blink
            {
                // Math.Max keeps a count of 0, used for endless toggling, from dividing by zero.
                thPeriod = SECOND / (INFO_CYCLE_BLINK_LED_CLK_HZ * 2 * Math.Max(blinkNumber, 1));
                selfTimerPause = blinkPause;
                selfTimerPeriod = thPeriod;
            } else//Pause
             {
                thPeriod = (SECOND * blinkPause) / (INFO_CYCLE_BLINK_LED_CLK_HZ * 2 * blinkNumber);
                // The pause is one clock cycle of SECOND / INFO_CYCLE_BLINK_LED_CLK_HZ minus
                // thPeriod * blinkNumber; 2*x/2 is exact in integer math.
                selfTimerPause = SECOND / INFO_CYCLE_BLINK_LED_CLK_HZ - 2 * thPeriod * blinkNumber / 2;
                selfTimerPeriod = thPeriod;
            }
        }

        public void SetRunBlinkOrder(int ord, int len) {
            runBlinkOrder = ord;
            runLength = len;
            // A len of 0 throws DivideByZeroException here.
            runPeriod = SECOND / (INFO_CYCLE_RUN_LED_CLK_HZ * runLength);
            SetState(tLed.Off);
        }

    }
}
