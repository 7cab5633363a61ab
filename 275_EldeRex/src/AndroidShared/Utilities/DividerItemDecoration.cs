/*
 * Draws a one-pixel divider in the divider color below each RecyclerView item. GetItemOffsets
 * reserves one pixel under every item, and OnDrawOver paints into that pixel after the children
 * are drawn, across the padded width. Items whose view holder implements INoDividerViewHolder keep
 * the space but get no line.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Content;
using Android.Support.V4.Content;
using Android.Views;

namespace EldeRex.AndroidShared.Utilities
{
    public partial class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        private Paint _paint;

        public DividerItemDecoration(Context context)
        {
            _paint = new Paint();
            _paint.Color = new Color(ContextCompat.GetColor(context, Resource.Color.divider));
            _paint.StrokeWidth = 1f;
        }

        public override void OnDrawOver(Canvas canvas, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(canvas, parent, state);

            RecyclerView.LayoutManager layoutManager = parent.GetLayoutManager();
            int left = parent.PaddingLeft;
            int right = parent.Width - parent.PaddingRight;

            int childCount = parent.ChildCount;
            for (int i = 0; i < childCount; i++)
            {
                View child = parent.GetChildAt(i);
                if (!(parent.GetChildViewHolder(child) is INoDividerViewHolder))
                {
                    // GetDecoratedBottom includes the reserved pixel, so subtracting one puts the
                    // line on it; for example, a decorated bottom of 200 draws at y 199.
                    int top = layoutManager.GetDecoratedBottom(child) - 1;
                    canvas.DrawLine(left, top, right, top, _paint);
                }
            }
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // This applies to every item, including those that get no line.
            outRect.Bottom = 1;
        }
    }
}
