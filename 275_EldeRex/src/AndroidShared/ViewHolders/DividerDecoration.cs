/*
 * Draws a thin horizontal line above each visible header row whose header state asks for a
 * divider. The line is inset from both sides by the layout padding.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class DividerDecoration : RecyclerView.ItemDecoration
    {
        private readonly Paint _paint;
        private readonly int _horizontalMargin;

        /// <summary>
        /// The colour, stroke width and margin are read from resources once, so the same Paint is
        /// reused for every draw.
        /// </summary>
        public DividerDecoration(Context context)
        {
            _paint = new Paint();
            _paint.Color = new Color(ContextCompat.GetColor(context, Resource.Color.ixrerio_Gray_Disabled));
            _paint.StrokeWidth = (int)context.Resources.GetDimension(Resource.Dimension.ixrerio_Thin_Shadow);
            _horizontalMargin = (int)context.Resources.GetDimension(Resource.Dimension.ixrerio_Layout_Padding);
        }

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(c, parent, state);
            for(var i = 0; i < parent.ChildCount; ++i)
            {
                var child = parent.GetChildAt(i);
                if (!(parent.GetChildViewHolder(child) is HeaderViewHolder holder)) continue; //only headers

                var header = holder.State.ToHeaderState();
                if(!header.HasDividerLine) continue;

                // GetDecoratedTop includes this row's top decoration, so the line sits at the top
                // of the decorated area. It is drawn after the children, on top of them.
                var lineY = parent.GetLayoutManager().GetDecoratedTop(child);
                c.DrawLine(_horizontalMargin, lineY, parent.Width - _horizontalMargin, lineY, _paint);
            }
        }
    }
}
