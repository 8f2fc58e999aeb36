/*
 * Button that paints normally, then covers its client area with a translucent light-green to
 * dark-blue gradient.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PelnoNia.Reports
{
    class XLRButton : Button
    {
        public XLRButton() : base()
        {
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // Alpha 64 of 255 leaves the caption and face below visible through the overlay.
            Color startColor = Color.FromArgb(64, Color.LightGreen);
            Color endColor = Color.FromArgb(64, Color.DarkBlue);
            Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, startColor, endColor, 10F);
            pe.Graphics.FillRectangle(brush, this.ClientRectangle);
            brush.Dispose();
        }
    }
}
