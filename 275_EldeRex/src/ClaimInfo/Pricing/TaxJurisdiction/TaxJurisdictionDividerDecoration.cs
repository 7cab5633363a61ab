/*
 * Draws a horizontal line with stroke width 1, in the textEntryPinkValue colour, across the list's
 * full width at the top edge of the first visible header row whose HasDivider flag is set, above
 * the list's contents.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Support.V4.Content;

namespace EldeRex.ClaimInfo.Pricing.TaxJurisdiction
{
    public class TaxJurisdictionDividerDecoration : RecyclerView.ItemDecoration
    {
        private Paint _paint;

        public TaxJurisdictionDividerDecoration(Context context)
        {
            _paint = new Paint();
            _paint.Color = new Color(ContextCompat.GetColor(context, Resource.Color.textEntryPinkValue));
            _paint.StrokeWidth = 1.0f;
        }

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(c, parent, state);

            // Only attached children are scanned, and the loop stops at the first divider header,
            // so each pass draws one line at most; GetDecoratedTop includes the decoration
            // offsets.
            for (int i = 0; i < parent.ChildCount; i++)
            {
                var child = parent.GetChildAt(i);

                TaxJurisdictionAdapter.HeaderViewHolder headerViewHolder = parent.GetChildViewHolder(child) as TaxJurisdictionAdapter.HeaderViewHolder;

                if (headerViewHolder != null && headerViewHolder.HasDivider)
                {
                    var top = parent.GetLayoutManager().GetDecoratedTop(child);
                    c.DrawLine(0.0f, top, parent.Width, top, _paint);
                    break;
                }
            }
        }
    }
}
