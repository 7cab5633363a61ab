/*
 * Holds a rectangular hot spot linked to an RSTopic and a code, and tests whether a point falls
 * inside its bounds.
 */
#region

using Core.Interface.ITables;

#endregion

namespace Shared.RefSearch
{
    public class HotSpot
    {
        public long Id { get; set; }

        public RSTopic Topic { get; set; }

        public int Height { get; set; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public string Code { get; set; }

        public bool Contains(int x, int y)
        {
            // The edges are excluded. With Left 10 and Width 20, only x from 11 to 29 counts, and
            // the same holds for y against Top and Height.
            if (x > Left && x < Left + Width && y > Top && y < Top + Height)
                return true;

            return false;
        }
    }
}
