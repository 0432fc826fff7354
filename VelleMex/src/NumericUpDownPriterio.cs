using System;
using System.Windows.Forms;

namespace VelleMex
{
    /// <summary>
    /// Augmented NumericUpDown with improved mouse and keyboard handling.
    /// </summary>
    public class NumericUpDownPriterio : NumericUpDown
    {
        /// <summary>
        /// These strings use SendKeys syntax; OnMouseWheel sends them as synthetic keystrokes.
        /// </summary>
        protected const string UpKey = "{UP}";
        protected const string DownKey = "{DOWN}";
        protected const string PageUpKey = "{PGUP}";
        protected const string PageDownKey = "{PGDN}";
        /// <summary>
        /// Key presses or wheel notches less than 200 ms apart count as fast input. Gaps over 500
        /// ms reset the multiplier, and gaps in between keep it.
        /// </summary>
        protected const int AccelerationTick = 200;
        protected const int DecelerationTick = 500;
        protected static readonly decimal DefaultMultiplier = 10M;
        protected static readonly decimal BigTeiler = 10M;
        /// <summary>
        /// Each fast key press multiplies the page step by 7/5. For example, 10 becomes 14, then
        /// 19.6.
        /// </summary>
        protected static readonly decimal AcceleratorNenner = 7M;
        protected static readonly decimal AcceleratorTeiler = 5M;
        private int lastKeyTick;
        private int lastWheelTick;
        private int lastKeyDown;
        private string key;
        private bool keyDown;
        private bool mouseDown;
        private decimal fast;
        private decimal maxFast;

        /// <summary>
        /// Constructor
        /// </summary>
        public NumericUpDownPriterio()
        {
            lastWheelTick = Environment.TickCount;
            fast = DefaultMultiplier;
            // Mono's UpDownBase hands its text box's KeyDown on to OnKeyDown, but not its KeyUp.
            if (Type.GetType("Mono.Runtime") != null)
                foreach (Control c in Controls)
                    if (c is TextBox) c.KeyUp += (s, e) => OnKeyUp(e);
        }

        /// <summary>
        /// Call this after Minimum, Maximum and Increment are set. Until it runs, maxFast stays
        /// zero, so the page multiplier cannot grow past its default.
        /// </summary>
        public void InitAcceleration()
        {
            fast = DefaultMultiplier;
            try
            {
                // The cap is the range split into page steps of default size. For example, a range
                // of 0 to 1000 with Increment 1 gives 100. A zero Increment throws
                // DivideByZeroException and falls back to 10.
                maxFast = (Maximum - Minimum) / (DefaultMultiplier * Increment);
            }
            catch (Exception)
            {
                maxFast = DefaultMultiplier;
            }
        }

        /// <summary>
        /// Determines whether the specified key is a regular input key or a special key that requires preprocessing.
        /// </summary>
        /// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys"/> values.</param><filterpriority>1</filterpriority><PermissionSet><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode"/></PermissionSet>
        protected override bool IsInputKey(Keys keyData)
        {
            bool res = false;
            Keys key = keyData & Keys.KeyCode;
            switch (key)
            {
                case Keys.Prior:
                case Keys.Next:
                case Keys.Down:
                case Keys.Up:
                    {
                        res = true;
                        break;
                    }

                default:
                    {
                        res = base.IsInputKey(keyData);
                        break;
                    }
            }
            return res;
        }

        /// <summary>
        /// called when keyboard is used for data input
        /// </summary>
        /// <param name="e">current keyboard event</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // accerleration built in
            if (Environment.TickCount - lastKeyTick < AccelerationTick)
            {
                fast = fast * AcceleratorNenner / AcceleratorTeiler;
                // If growing would reach maxFast, the growth is undone, so fast keeps its previous
                // value.
                fast = fast < maxFast ? fast : fast * AcceleratorTeiler / AcceleratorNenner;
            }

            // deceleration built in
            if (Environment.TickCount - lastKeyTick > DecelerationTick)
            {
                fast = DefaultMultiplier;
            }

            // react on special keys
            if (keyDown)
            {
                // keyDown is still set when another KeyDown arrives without a KeyUp, which is
                // keyboard auto-repeat while a key is held.
                if (e.KeyValue == (decimal)Keys.Down)
                {
                    Value = Value - Increment < Minimum ? Minimum : Value - Increment;
                }
                else if (e.KeyValue == (decimal)Keys.Up)
                {
                    Value = Value + Increment > Maximum ? Maximum : Value + Increment;
                }
                else if ((e.KeyValue == (decimal)Keys.Enter) ||
                         (e.KeyValue == (decimal)Keys.Back) ||
                         (e.KeyValue == (decimal)Keys.Tab))
                {
                    lastKeyDown = e.KeyValue;
                }
                else if ((e.KeyValue >= (decimal)Keys.D0) && (e.KeyValue <= (decimal)Keys.D9))
                {
                    lastKeyDown = e.KeyValue;
                }
            }
            else if (e.KeyValue == (decimal)Keys.PageDown /*{PGDN}*/)
            {
                // The result is clamped because the NumericUpDown Value setter throws for values
                // outside Minimum..Maximum. For example, fast 10 with Increment 0.5 moves 5.
                Value = Value - (fast * Increment) < Minimum ? Minimum : Value - (fast * Increment);
                base.OnValueChanged(e);
            }
            else if (e.KeyValue == (decimal)Keys.PageUp /*{PGUP}*/)
            {
                Value = Value + (fast * Increment) > Maximum ? Maximum : Value + (fast * Increment);
                base.OnValueChanged(e);
            }

            // avoid repeated input
            lastKeyTick = Environment.TickCount;
            // This is set after handling, so later auto-repeat events take the held-key branch
            // above and ValueChanged stays suppressed until OnKeyUp.
            keyDown = true;
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Raises the <see cref="ValueChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnValueChanged(EventArgs e)
        {
            // ValueChanged is held back while a key or mouse button is down. OnKeyUp raises it
            // once when the key is released.
            if (this.keyDown)
            {
                return;
            }

            if (this.mouseDown)
            {
                return;
            }

            base.OnValueChanged(e); // trigger only valid changes
        }

        /// <summary>
        /// called when mouse wheel is used for data input
        /// </summary>
        /// <param name="e">current mouse event</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // One wheel notch becomes an arrow keystroke. Notches within 200 ms become page keys,
            // which step by fast * Increment.
            key = (e.Delta > 0) ? UpKey : DownKey;
            if (Environment.TickCount - lastWheelTick < AccelerationTick)
            {
                key = (e.Delta > 0) ? PageUpKey : PageDownKey;
            }
            lastWheelTick = Environment.TickCount;
            // SendKeys delivers to the active application, so the keystroke reaches this control
            // only while it has focus.
            SendKeys.Send(key);
            // The keystroke does the step, so the base wheel handling is told it is handled.
            if (e is HandledMouseEventArgs) ((HandledMouseEventArgs)e).Handled = true;
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// called when left mouse key was pressed
        /// </summary>
        /// <param name="e">current mouse event</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // avoid triggering ValueChanged event when mouse used
            mouseDown = true;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// called when left mouse key was released
        /// </summary>
        /// <param name="e">current mouse event</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // avoid triggering ValueChanged event when mouse used
            mouseDown = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// overloaded down button method to influence value
        /// </summary>
        public override void DownButton()
        {
            // No step is taken while mouseDown is set.
            if (mouseDown)
            {
                return;
            }
            // This is clamped to avoid the ArgumentOutOfRangeException from the Value setter.
            Value = Value - Increment < Minimum ? Minimum : Value - Increment;
            // This refreshes the displayed text to match the new Value.
            base.UpdateEditText();
        }

        /// <summary>
        /// overloaded up button method to influence value
        /// </summary>
        public override void UpButton()
        {
            if (mouseDown)
            {
                return;
            }
            Value = Value + Increment > Maximum ? Maximum : Value + Increment;
            base.UpdateEditText();
        }

        /// <summary>
        /// Processes a key-up event. If a valid key (e.g. pgDwn, pgUp, arrowUp, arrowDwn)
        /// is pressed, the ValueChanged event is explicitly raised.
        /// </summary>
        /// <param name="e">Key event arguments</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // This is cleared first so the ValueChanged raised below, and later ones, are no
            // longer suppressed.
            keyDown = false;
            if ((e.KeyValue == (decimal)Keys.PageDown) ||
                (e.KeyValue == (decimal)Keys.PageUp) ||
                (e.KeyValue == (decimal)Keys.Down) ||
                (e.KeyValue == (decimal)Keys.Up) ||
                (e.KeyValue == (decimal)Keys.Enter) ||
                (e.KeyValue == (decimal)Keys.Tab))
                {
                // Navigation and confirm keys raise ValueChanged once per release and skip
                // base.OnKeyUp. Digits and Back go on to the base.
                base.OnValueChanged(e);
                return;
            }

            base.OnKeyUp(e); // otherwise timeDependantEvents are enabled
        }

        /// <summary>
        /// raise the onTextChangedEvent
        /// </summary>
        /// <param name="e">event arguments</param>
        protected override void OnTextChanged(EventArgs e)
        {
            // TextChanged is not raised while the user is typing, only when the text is set by the
            // control.
            if (this.UserEdit)
            {
                return;
            }
            base.OnTextChanged(e);
        }
    }
}
