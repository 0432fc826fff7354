/*
 * Builds one display row: a CheckBanner plus four read-only text boxes for status, legend, code
 * and solution. The constructor sets their colours, fonts and alignment from its flags, fills them
 * from the objects passed in, and sizes the panel one way for a header row and another for an
 * ordinary row. After that, SetAndShow passes a new state to the banner, and the getters read back
 * the trimmed texts or the banner's state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace belberia
{
  public class CheckItem : Panel
  {
    int x_ch, y_ch;
    /// <summary>
    /// w_tB is always 0. w_tBS and w_tBC hold the extra widths used only in the header size.
    /// </summary>
    int w_ch, w_tB, w_tBS, w_tBC;
    bool isIntestazione;
    bool isAlignLeft;
    bool errorMode;
    Point dbLoc;
    TextBox textBox, textBoxSoluz, textBoxCode, textBoxStatus;
    CheckBanner  check;

    public CheckItem(
      bool bck, bool isIntest, int w, int h, ContentAlignment calgn, bool isLeft, bool isV,
       Image imgOn, Image imgOff, Image imgIdle, float fontSize, ContextMenuStrip cms, bool em, System.Windows.Forms.BorderStyle bs, int bw, object status,
       object code, object legenda, object soluzione, int mw2, int mw3)
    {
      errorMode = em;
      this.isIntestazione = isIntest;
      isAlignLeft = isLeft;
      w_ch = w;
      w_tB = 0;
      w_tBS = mw2;
      w_tBC = mw3;
      x_ch = 2;
      y_ch = 2;
      // The panel is placed to the right of the banner width. With w=20 it lands at (28,2).
      dbLoc = new System.Drawing.Point(w_ch + w_tB + 8, 2);
      // The banner takes the constructor's w and h, so the panel size below depends on them.
      this.check = new CheckBanner(w , h);
      check.SetImages(imgOn, imgOff, imgIdle);
      //
      //  statusLabel
      //
      this.textBoxStatus = new System.Windows.Forms.TextBox();
      this.textBoxStatus.BackColor = SystemColors.Window;
      this.textBoxStatus.BackColor = System.Drawing.SystemColors.Window;
      this.textBoxStatus.Font = new System.Drawing.Font("Segoe UI Black", fontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
      // bck chooses the Info background. errorMode overrides both choices with a light red, and it
      // does so only on the status box.
      if (bck)
        this.textBoxStatus.BackColor = errorMode ? System.Drawing.Color.FromArgb(255, 128, 128) : System.Drawing.SystemColors.Info;
      else
        this.textBoxStatus.BackColor = errorMode ? System.Drawing.Color.FromArgb(255, 128, 128) : System.Drawing.SystemColors.Window;
      this.textBoxStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
      // The status text is left-aligned only for a header row with isLeft set. Every other case
      // centres it.
      if (isIntest)
      {
        if (isLeft)
          this.textBoxStatus.TextAlign = HorizontalAlignment.Left;
        else
          this.textBoxStatus.TextAlign = HorizontalAlignment.Center;
      }
      else
        this.textBoxStatus.TextAlign = HorizontalAlignment.Center;

      this.textBoxStatus.TabIndex = 0;
      this.textBoxStatus.TabStop = false;
      this.textBoxStatus.ReadOnly = true;
      if (status != null)
        this.textBoxStatus.Text = status.ToString();

      //
      // textBox
      //
      this.textBox = new System.Windows.Forms.TextBox();
      if (bck)
        this.textBox.BackColor = System.Drawing.SystemColors.Info;
      else
        this.textBox.BackColor = System.Drawing.SystemColors.Window;
      this.textBox.BorderStyle = bs;
      this.textBox.Font = new System.Drawing.Font("Segoe UI Black", fontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
      this.textBox.TabIndex = 0;
      this.textBox.TabStop = false;
      this.textBox.ReadOnly = true;
      // Only the horizontal part of the ContentAlignment is kept. Any Left variant gives Left, any
      // Right variant gives Right, and Top/Middle/BottomCenter give Center.
      if (calgn == ContentAlignment.TopLeft || calgn == ContentAlignment.MiddleLeft || calgn == ContentAlignment.BottomLeft)
        this.textBox.TextAlign = HorizontalAlignment.Left;
      else if (calgn == ContentAlignment.TopRight || calgn == ContentAlignment.MiddleRight || calgn == ContentAlignment.BottomRight)
        this.textBox.TextAlign = HorizontalAlignment.Right;
      else
        this.textBox.TextAlign = HorizontalAlignment.Center;
      if (legenda != null)
        this.textBox.Text = legenda.ToString();

      //
      //  code
      //
      this.textBoxCode = new System.Windows.Forms.TextBox();
      if (bck)
        this.textBoxCode.BackColor = System.Drawing.SystemColors.Info;
      else
        this.textBoxCode.BackColor = System.Drawing.SystemColors.Window;
      this.textBoxCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBoxCode.Font = new System.Drawing.Font("Segoe UI Black", fontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
      // isV right-aligns the code text. Otherwise it is left-aligned.
      if (isV)
        this.textBoxCode.TextAlign = HorizontalAlignment.Right;
      else
        this.textBoxCode.TextAlign = HorizontalAlignment.Left;

      this.textBoxCode.TabIndex = 0;
      this.textBoxCode.TabStop = false;
      this.textBoxCode.ReadOnly = true;
      if (code != null)
        this.textBoxCode.Text = code.ToString();

      //
      //  soluzione
      //
      this.textBoxSoluz = new System.Windows.Forms.TextBox();
      if (bck)
        this.textBoxSoluz.BackColor = System.Drawing.SystemColors.Info;
      else
        this.textBoxSoluz.BackColor = System.Drawing.SystemColors.Window;
      this.textBoxSoluz.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBoxSoluz.Font = new System.Drawing.Font("Segoe UI Black", fontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
      this.textBoxSoluz.TextAlign = HorizontalAlignment.Left;
      this.textBoxSoluz.TabIndex = 0;
      this.textBoxSoluz.TabStop = false;
      this.textBoxSoluz.ReadOnly = true;
      if (soluzione != null)
        this.textBoxSoluz.Text = soluzione.ToString();

      //
      //   this
      //
      check.BorderStyle = bck ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None;
      this.Controls.Add(this.check);
      this.Controls.Add(this.textBoxStatus);
      this.Controls.Add(this.textBoxCode);
      this.Controls.Add(this.textBox);
      this.Controls.Add(this.textBoxSoluz);
      this.Location = dbLoc;
      if (isIntest)
      {
        // A header row is wide enough for the banner, the status box, the code and solution widths
        // and 20 pixels of slack. Its height is the banner height plus h plus 2.
        this.Size = new System.Drawing.Size(
          this.check.Size.Width + this.textBoxStatus.Size.Width + w_tBC + w_tB + w_tBS + 20, this.check.Height + h + 2);
        // This puts the status box on top of the z-order, so it draws over any control it
        // overlaps.
        this.textBoxStatus.BringToFront();
      }
      else
      {
        if (isAlignLeft)
        {
          // Because w_tB is 0, this width covers only the banner plus 5 pixels.
          this.Size = new System.Drawing.Size(this.check.Size.Width + w_tB + 5, h + 2);
        }
        else
        {
          // A non-header row that is not left-aligned is wide enough for the banner and the legend
          // box.
          this.Size = new System.Drawing.Size(this.check.Size.Width + this.textBox.Size.Width + 5, h + 2);
        }
      }
      this.Visible = true;
      this.Name = "ciao";

    }

    public void SetAndShow(tLed state )
    {
      // Threading is handled inside the banner, so this can be called from any thread.
      check.SetStateAnsShow(state);
    }

    public string GetDescription()
    {
        // Trim drops any padding, so a legend made only of spaces comes back empty.
        return this.textBox.Text.ToString().Trim();
    }

    public string GetSoluzione()
    {
        return this.textBoxSoluz.Text.ToString().Trim();
    }

    public string GetValueOnOff()
    {
        // This returns "ON", "IDLE" or "OFF" from the banner's last stored state, not from the
        // image shown.
        return this.check.GetState().ToString().Trim();
    }

    public string GetValueZeroUno()
    {
        // An idle state gives an empty string.
        return this.check.GetStateZeroUno().ToString().Trim();
    }

  }

}
