/*
 * Draws thin divider lines under RecyclerView rows whose view holder implements IDividerItem and
 * returns true for ShowDividerSeparator. GetItemOffsets reserves a bottom gap of one divider
 * height under every row, whether or not that row draws a line. OnDrawOver then paints the line
 * after the rows, spanning the list's width inside its left and right padding.
 */
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Content;
using Android.Views;
using Jalterel.SketchCam.Shared;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus
{
    public class MenuDividerDecoration : RecyclerView.ItemDecoration
    {
        Paint _paint;

        int _dividerHeight;

        public MenuDividerDecoration(Context context)
        {
            _paint = new Paint();
            _paint.Color = new Color(ContextCompat.GetColor(context, Resource.Color.sketch_dropdown_divider));
            // Adding 0.5 before the int cast rounds to the nearest pixel. For example, 1.5 becomes
            // 2 and 1.4 becomes 1.
            _dividerHeight = (int)(context.Resources.GetDimension(Resource.Dimension.sketch_dropdown_divider_height) + 0.5f);
            _paint.StrokeWidth = _dividerHeight;
        }

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(c, parent, state);

            var layoutManager = parent.GetLayoutManager();
            var left = parent.PaddingLeft;
            var right = parent.Width - parent.PaddingRight;

            int childCount = parent.ChildCount;
            for (int i = 0; i < childCount; i++)
            {
                View child = parent.GetChildAt(i);

                var vHolder = parent.GetChildViewHolder(child);
                // Holders that are not IDividerItem, or that return false, are skipped, but their
                // bottom gap stays.
                if ((vHolder as IDividerItem)?.ShowDividerSeparator != true) continue;

                // The line is drawn one divider height above the decorated bottom of the row,
                // which includes the offset from GetItemOffsets.
                int top = layoutManager.GetDecoratedBottom(child) - _dividerHeight;
                c.DrawLine(left, top, right, top, _paint);
            }
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
            outRect.Bottom = _dividerHeight;
        }
    }
}
