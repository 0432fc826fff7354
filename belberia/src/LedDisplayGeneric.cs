/*
 * Lays out a row of seven LedBlinker controls from left to right inside a panel and drives them as
 * a group. The constructors create the LEDs and assign their on/off images. SetState passes one
 * character of a pattern string to each LED's blink parser, Start and Stop switch every LED on or
 * off directly, and SetImages loads the on/off pairs from an ImageList.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace belberia {
    public class LedDisplayGeneric : System.Windows.Forms.Panel {
        private string displayTypeStr;


        /// <summary>
        /// Public and fixed at seven entries; the image constructor gives index 0 the error images
        /// and the others the oil images.
        /// </summary>
        public LedBlinker[] arrLed;
        private tLed tmpLedState;


        public LedDisplayGeneric(string displayType) {
            int i;
            displayTypeStr = displayType;
            arrLed = new LedBlinker[7];
            for (i = 0; i < 7; i++) {
                arrLed[i] = new LedBlinker();
                // Placed at i times the LED's default width at y 0, so a width w gives x = 0, w,
                // 2w and so on.
                arrLed[i].Location = new Point(i * arrLed[i].Size.Width, 0);
                Controls.Add(arrLed[i]);
            }
        }

        /// <summary>
        /// The display of a bench panel: its LEDs lit with the oil pictures, the first one (the
        /// error LED) with the error pictures; bck shows the panel's area.
        /// </summary>
        public LedDisplayGeneric(string displayType, string[] arrLegende, string[] arrStrSettings, Image errOff, Image errIdle, Image errOn,
            Image oilOff, Image oilIdle, Image oilOn, bool bck) : this(displayType) {
            int i;
            // LedBlinker.SetImages takes the on image first, then the off image.
            arrLed[0].SetImages(errOn, errOff);
            for (i = 1; i < 7; i++) {
                arrLed[i].SetImages(oilOn, oilOff);
            }
            if (bck)
                BackColor = Color.LightGreen;
        }

        /// <summary>
        /// str needs at least seven characters, or Substring throws; character i goes to
        /// arrLed[i].Set.
        /// </summary>
        public void SetState(string str) {
            int i;
            string subStr;
            for (i = 0; i < 7; i++) {
                subStr = str.Substring(i, 1);
                if (subStr == "0x")
                    continue;

                arrLed[i].Set(subStr);
            }
        }
        private bool SetActive(string str) {
            int i;
            for (i = 0; i < 7; i++) {
                if (i == Int32.Parse(str)) {
                    tmpLedState = arrLed[i].GetState();
                    arrLed[i].SetState(tLed.On);
                    return true;
                } else if (Int32.Parse(str) == 9) {
                    arrLed[i].SetState(tLed.Off);
                } else if (Int32.Parse(str) == 8) {
                    arrLed[i].SetState(tmpLedState);
                } else {
                    arrLed[i].SetState(tLed.Off);
                }
                return false;
            }
            arrLed[i - 1].BackColor = Color.FromArgb(255, 128, 64);
            return false;
        }
        /// <summary>
        /// Images 0–6 are the on images and 7–13 the off images for the LED at the same index, so
        /// the list must hold at least 14 images.
        /// </summary>
        public void SetImages(ImageList iList) {
            int i;
            for (i = 0; i < 7; i++) {
                arrLed[i].SetImages(iList.Images[i], iList.Images[i + 7]);
            }
        }

        /// <summary>
        /// Start and Stop set the state directly and leave each LED's blink mode and timer alone,
        /// so a running timer can overwrite the state on its next tick.
        /// </summary>
        public void Start() {
            int i;
            for (i = 0; i < 7; i++) {
                arrLed[i].SetState(tLed.On);
            }
        }

        public void Stop() {
            int i;
            for (i = 0; i < 7; i++) {
                arrLed[i].SetState(tLed.Off);
            }
        }


    }

}
