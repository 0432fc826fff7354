namespace VelleMex
{
   using System;
   using System.Drawing;
   using System.Windows.Forms;



   #region TransparentLabel

    /// <summary>
    /// A new label with a property to set the rotation angle of displayed text.
    /// </summary>
    public class RotatingLabel:System.Windows.Forms.Label
    {

        private int m_RotateAngle;
        /// <summary>
        /// This text is drawn rotated, separately from the Label's own Text.
        /// </summary>
        private String m_NewText = String.Empty;

        /// <summary>
        /// Gets or sets the label's rotation angle.
        /// </summary>
        public int RotateAngle
        {
            get { return m_RotateAngle; }
            set
            {
                m_RotateAngle = value;
                // This repaints, and the repaint also recomputes the label size.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the new text to be rotated
        /// </summary>
        public String NewText
        {
            get { return m_NewText; }
            set
            {
                m_NewText = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Draw the rotated text and resize the label to fit it
        /// </summary>
        /// <param name="e">Paint event args</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // text to display
            Brush brush1 = new SolidBrush(ForeColor);
            // measure new text size
            SizeF size = e.Graphics.MeasureString(NewText, Font, Parent.Width);

            //Make sure the angle is between 0 and 360 degrees
            int angle = ((RotateAngle % 360) + 360) % 360;

            //Calculate the size of the new bitmap that will 
            //contain this rotated text
            double rAngle = (Math.PI * angle) / 180.0f;
            // These give the bounding box of the rotated text. For example, 100x20 text at 30°
            // gives a width of 10+87=97 and a height of 50+18=68.
            int height1 = (int)Math.Ceiling(size.Height * Math.Sin(rAngle));
            int width2 = (int)Math.Ceiling(size.Width * Math.Cos(rAngle));
            int width1 = (int)Math.Ceiling(size.Width * Math.Sin(rAngle));
            int height2 = (int)Math.Ceiling(size.Height * Math.Cos(rAngle));

            int totalWidth = Math.Abs(height1) + Math.Abs(width2);
            int totalHeight = Math.Abs(width1) + Math.Abs(height2);

            //Set match label size with the new size
            Width = totalWidth;
            // The size follows the text on every paint, overriding any size set elsewhere.
            Height = totalHeight;

            //Calculate the position of the point of origin 
            //for the text.
            int quadrant = (angle >= 0 && angle < 90) ? 1 :
                (angle >= 90 && angle < 180) ? 2 :
                (angle >= 180 && angle < 270) ? 3 : (angle >= 270 && angle < 360) ? 4 : 0;

            // The origin is shifted so the rotated text box lands fully inside 0..totalWidth by
            // 0..totalHeight. Quadrant 0 cannot occur after normalising.
            int offsetX = 0;
            int offsetY = 0;
            if (quadrant == 1)
            {
                offsetX = Math.Abs(height1);
            }
            else if (quadrant == 2)
            {
                offsetX = totalWidth;
                offsetY = Math.Abs(height2);
            }
            else if (quadrant == 3)
            {
                offsetX = Math.Abs(width2);
                offsetY = totalHeight;
            }
            else if (quadrant == 4)
            {
                offsetY = Math.Abs(width1);
            }

            //Core of the algorithm, rotate all the graphics

            e.Graphics.TranslateTransform(offsetX, offsetY);
            // The raw angle gives the same rotation as the normalised one, because rotation
            // repeats every 360 degrees. For example, -90 and 270 are the same rotation.
            e.Graphics.RotateTransform(RotateAngle);
            e.Graphics.DrawString(NewText, Font, brush1, 0, 0);

            base.OnPaint(e);
        }

    }
    #endregion
}
