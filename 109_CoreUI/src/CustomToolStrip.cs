/*
 * After the default painting, a 2-pixel line in the strip's back color is drawn along the bottom
 * row, covering whatever the base painting left there.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Core.UI
{
    public class CustomToolStrip : ToolStrip
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Point startPoint = new Point(0, this.Height - 1);
            Point endPoint = new Point(this.Width, this.Height - 1);

            using (Pen p = new Pen(this.BackColor, 2))
                e.Graphics.DrawLine(p, startPoint, endPoint);
        }
    }
}
