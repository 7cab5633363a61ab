/*
 * Draws a sketch token as four small L-shaped corner marks in _brackColor, each 4 pixels long and
 * inset 3 pixels from a corner of the token's rectangle, with no fill or full border.
 */
using System.Drawing;
using Ixrerio.UI.Global;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.Reporting
{
    internal class GUISketch:GUIToken
    {
      public  Color _brackColor=Color.Black;
      private  SizeF _prevSize=new Size(0,0);
         public GUISketch(IXm8State xm8State) : base(xm8State)
        {}

        public GUISketch(IXm8State xm8State, float x, float y, float width, float height)
            : base(xm8State, x, y, width, height)
        {}


        internal override void Draw(Graphics g) 
        {
            SolidBrush blackBrush = new SolidBrush(_brackColor);
            Pen blackPen = new Pen(blackBrush, 1);
            // Top-left corner: one horizontal stroke and one vertical stroke meeting at (X+3,
            // Y+3); the other three pairs mirror it.
            g.DrawLine(blackPen, X + 3, Y + 3, X + 7, Y + 3);
            g.DrawLine(blackPen, X + 3, Y + 3, X + 3, Y + 7);

            g.DrawLine(blackPen, X + 3, Y + Height - 3, X + 7, Y + Height - 3);
            g.DrawLine(blackPen, X + 3, Y + Height - 3, X + 3, Y + Height - 7);

            g.DrawLine(blackPen, X + Width - 3, Y + 3, X + Width - 7, Y + 3);
            g.DrawLine(blackPen, X + Width - 3, Y + 3, X + Width - 3, Y + 7);

            g.DrawLine(blackPen, X + Width - 3, Y + Height - 3, X + Width - 7, Y + Height - 3);
            g.DrawLine(blackPen, X + Width - 3, Y + Height - 3, X + Width - 3, Y + Height - 7); 
        }
    }
}
