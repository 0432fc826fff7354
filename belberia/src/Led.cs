/*
 * A panel that shows an image-based LED with a text label to its right and tracks an on/off state.
 * SetState stores the state and shows either the on image or the off image given to SetImages;
 * SetText sets the label. Both updates go through helpers that call themselves again on the
 * control's UI thread via Invoke when they are called from another thread, so timer threads can
 * drive the LED.
 */
using System.Drawing;
using System.Windows.Forms;


namespace belberia {
    public class Led : System.Windows.Forms.Panel {
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.PictureBox pBox;
        private tLed state;
        private string msgToolTip;
        private Image imgOn;
        private Image imgOff;
        private ControlSetTextDelegate myControlSetTextCallback;
        private ControlSetImageDelegate myControlSetImageCallback;


        public Led() {
            label = new System.Windows.Forms.Label();
            pBox = new System.Windows.Forms.PictureBox();
            // Uses pBox's width at construction, so later resizing of pBox does not move the
            // label.
            label.Location = new Point(pBox.Width, 0);
            state = tLed.Off;
            myControlSetTextCallback = new ControlSetTextDelegate(ControlSetText);
            myControlSetImageCallback = new ControlSetImageDelegate(ControlSetImage);
            Controls.Add(pBox);
            Controls.Add(label);
        }


        public void SetText(string str) {
            ControlSetText(label, str);
        }

        public void SetImages(Image on, Image off) {
            imgOn = on;
            imgOff = off;
        }

        /// <summary>
        /// Images are null until SetImages runs, in which case the box shows nothing.
        /// </summary>
        private void RefreshState() {
            switch (state) {
                case tLed.On:
                    ControlSetImage(this.pBox, imgOn);
                    break;
                case tLed.Off:
                    ControlSetImage(this.pBox, imgOff);
                    break;
            }
        }

        /// <summary>
        /// Invoke blocks until the UI thread runs this same method through the cached delegate,
        /// where InvokeRequired is false and the text is set and repainted at once.
        /// </summary>
        private void ControlSetText(Control control, string str) {
            if (control.InvokeRequired) {
                object[] p = new object[2];
                p[0] = control;
                p[1] = str;
                control.Invoke(myControlSetTextCallback, p);
            } else {
                control.Text = str;
                control.Refresh();
            }
        }

        /// <summary>
        /// Same marshalling pattern; a control that is not a PictureBox gets no image, but pBox is
        /// repainted either way.
        /// </summary>
        private void ControlSetImage(Control control, Image img) {
            if (control.InvokeRequired) {
                object[] p = new object[2];
                p[0] = control;
                p[1] = img;
                control.Invoke(myControlSetImageCallback, p);
            } else {


                if (control is PictureBox) {
                    PictureBox pb = (PictureBox)control;
                    pb.Image = img;
                }

                pBox.Refresh();

            }
        }



        public void SetState(tLed ls) {
            state = ls;
            RefreshState();

        }
        public tLed GetState() {
            return state;
        }

        /// <summary>
        /// Any state other than On turns the LED On.
        /// </summary>
        public void ToggleState() {

            if (state == tLed.On) {
                SetState(tLed.Off);
            } else {
                SetState(tLed.On);
            }
        }
    }
}
