/*
 * Shrinks or grows a photo cell's image when its selected state changes. It reuses the same view
 * holder and runs a short scale animation instead of the default change animation.
 */
using Android.Support.V7.Widget;
using Android.Views.Animations;
using EldeRex.Photos.MediaList;

namespace EldeRex.Photos
{
    internal class PhotoSelectionItemAnimator : DefaultItemAnimator
    {
        public override bool CanReuseUpdatedViewHolder(RecyclerView.ViewHolder viewHolder)
        {
            return true;
        }

        public override bool AnimateChange(RecyclerView.ViewHolder oldHolder, RecyclerView.ViewHolder newHolder, int fromLeft, int fromTop, int toLeft, int toTop)
        {
            var holder = newHolder as PhotoViewHolder;
            if (holder == null)
            {
                return false;
            }

            // The change is reported finished for the old holder at once. The scale below is a
            // plain view animation that the item animator does not track, so false is returned.
            DispatchAnimationFinished(oldHolder);

            if (holder.Selected.HasValue)
            {
                var context = newHolder.ItemView.Context;
                var resId = holder.Selected.Value ? Resource.Dimension.photo_novideo_selected_margin : Resource.Dimension.photo_novideo_unselected_margin;
                // Adding 0.5 before the int cast rounds the pixel size to the nearest whole value,
                // e.g. 7.6 becomes 8.
                var newMargin = (int)(context.Resources.GetDimension(resId) + 0.5f);

                var endScale = 1f;
                var startScale = CalculateScale(holder.Margin, newMargin, holder.ImageView.Width);

                var scaleOut = new ScaleAnimation(endScale, startScale,
                    endScale, startScale,
                    Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f);
                scaleOut.Duration = 100;
                scaleOut.Interpolator = new DecelerateInterpolator();
                scaleOut.FillAfter = true;

                holder.ImageView.StartAnimation(scaleOut);
            }

            return false;
        }

        private float CalculateScale(int oldMargin, int newMargin, int width)
        {
            // The margin changes on both sides, hence the factor of 2. E.g. at width 100, margins
            // 4 to 10 give 1 - 12/100 = 0.88, while 10 to 4 give 1/0.88 ≈ 1.136.
            return (oldMargin < newMargin)
                       ? 1 - ((float)((newMargin - oldMargin) * 2)) / (float)width // resizing larger
                       : 1 / (1 - ((float)((oldMargin - newMargin) * 2)) / (float)width); // resizing smaller
        }
    }
}
