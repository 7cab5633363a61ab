/*
 * Spaces the items of a grid evenly. Outer edges get a full space, and inner edges get half a
 * space on each side, so two neighbouring halves add up to the same gap as at the border.
 */
using System;

using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace EldeRex.Photos
{
    public class GridListSpacesItemDecoration : RecyclerView.ItemDecoration
    {
        readonly private int _space;
        readonly private int _halfSpace;
        readonly private int _numColumns;

        public GridListSpacesItemDecoration(int space, int numColumns)
        {
            _space = space;
            _halfSpace = _space / 2;
            _numColumns = numColumns;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            var position = parent.GetChildLayoutPosition(view);
            var positionInRow = position % _numColumns;
            var row = position / _numColumns;
            // Example with 3 columns and 7 items: totalRows is 3. Position 6 has positionInRow 0
            // and row 2, so it gets a full left space, half on the right, half on top and a full
            // bottom space.
            var totalRows = (int)Math.Ceiling(state.ItemCount / (double)_numColumns);

            // With a single column every item takes this branch, so its right edge gets only half
            // a space.
            if (positionInRow == 0)
            {
                outRect.Left = _space;
                outRect.Right = _halfSpace;
            }
            else if (positionInRow == _numColumns - 1)
            {
                outRect.Left = _halfSpace;
                outRect.Right = _space;
            }
            else
            {
                outRect.Left = _halfSpace;
                outRect.Right = _halfSpace;
            }

            // The first-row test comes first, so in a grid with only one row the bottom edge gets
            // half a space.
            if (position < _numColumns)
            {
                outRect.Top = _space;
                outRect.Bottom = _halfSpace;
            }
            else if (row == totalRows - 1)
            {
                outRect.Top = _halfSpace;
                outRect.Bottom = _space;
            }
            else
            {
                outRect.Top = _halfSpace;
                outRect.Bottom = _halfSpace;
            }
        }
    }
}
