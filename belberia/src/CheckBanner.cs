/*
 * Shows an on, off or idle state as a picture inside a small panel. SetImages supplies one image
 * per state, and SetStateAnsShow records the state and swaps in the matching image. The swap goes
 * through ControlSetImage, which moves the work onto the UI thread when it is called from another
 * thread. GetState and GetStateZeroUno report the last recorded state as text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace belberia
{
  public class CheckBanner : Panel
  {
    PictureBox pBox;
    tLed lastState = global::belberia.tLed.lOff;
    Image imgOn;
    Image imgOff;
    Image imgIdle;
    String msgToolTip;


    public CheckBanner(int w, int h)
    {
      this.pBox = new PictureBox();
      lastState = tLed.lOff;
      msgToolTip = "";
      imgOn = null;
      imgOff = null;
      imgIdle = null;
      //
      // pBox
      // 
      this.pBox.Location = new System.Drawing.Point(7, 2);
      // The picture box takes exactly the width and height passed to the constructor, and Zoom
      // scales each image to fit inside that box.
      this.pBox.Size = new System.Drawing.Size(w, h);
      this.pBox.BorderStyle = BorderStyle.Fixed3D;
      this.pBox.SizeMode = PictureBoxSizeMode.Zoom;
      this.pBox.TabIndex = 0;
      this.pBox.TabStop = false;
      this.pBox.Visible = true;
      //
      // this
      //
      this.Controls.Add(pBox);
      this.Location = new System.Drawing.Point(2, 2);
      // The picture sits at x=7 and y=2, so the panel adds 7 pixels on each side (14) and 2 above
      // and below (4). With w=20 and h=20 and a smaller preferred size, the panel is 34 by 24.
      this.Size = new System.Drawing.Size(Math.Max(pBox.PreferredSize.Width, pBox.Size.Width) + 14, Math.Max(pBox.PreferredSize.Height, pBox.Size.Height) + 4);
      this.AutoSize = false;
      this.BorderStyle = BorderStyle.None;
      this.Visible = true;

      // The delegate is created once so that Invoke can call ControlSetImage again on the UI
      // thread.
      myControlSetImageCallback = new ControlSetImageDelegate(ControlSetImage);
    }

    public string GetState()
    {
      switch (this.lastState)
      {
        case belberia.tLed.lOn:
          return "ON";
        case belberia.tLed.lIdle:
          return "IDLE";
        default:
          return "OFF";
      }
    }

    /// <summary>
    /// An idle state gives an empty string rather than a digit.
    /// </summary>
    public string GetStateZeroUno()
    {
      switch (this.lastState)
      {
        case belberia.tLed.lOn:
          return "1";
        case belberia.tLed.lIdle:
          return "";
        default:
          return "0";
      }
    }

    public void SetImages(Image on, Image off, Image idle)
    {
      this.imgOn = on;
      this.imgOff = off;
      this.imgIdle = idle;
    }

    public void SetStateAnsShow(tLed st)
    {
      // The state is stored even when no image exists for it. The picture then keeps its old
      // image, but GetState already reports the new state.
      this.lastState = st;
      switch (st)
      {
        case belberia.tLed.lIdle:
          if (this.imgIdle != null)
          {
            ControlSetImage(pBox, this.imgIdle);

          }
          break;
        case belberia.tLed.lOn:
          if (imgOn != null)
          {
            ControlSetImage(pBox, this.imgOn);

          }
          break;
        default:
          if (imgOff != null)
          {
            ControlSetImage(pBox, this.imgOff);

          }
          break;
      }
    }

    private delegate void ControlSetImageDelegate(Control control, Image img);
    private ControlSetImageDelegate myControlSetImageCallback;

    /// <summary>
    /// When the call comes from another thread, Invoke blocks and runs this same method on the UI
    /// thread, where InvokeRequired is false. The control must be a PictureBox for the cast to
    /// work.
    /// </summary>
    private void ControlSetImage(Control control, Image img)
    {
      if (control.InvokeRequired)
      {
        control.Invoke(this.myControlSetImageCallback,
        new object[] { control, img });
      }
      else
      {
        ((PictureBox)control).Image = img;
      }
    }


  }
}
