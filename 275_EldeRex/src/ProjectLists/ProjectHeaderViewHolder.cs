/*
 * Holds a project list header row, showing its header text between two soft shadow strips drawn
 * with vertical gradients.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Adapters;

namespace EldeRex.ProjectLists {
    public class ProjectHeaderViewHolder : RecyclerView.ViewHolder {
        /// <summary>
        /// ARGB colour of black with alpha 0x0F, used for the dark end of each shadow gradient.
        /// </summary>
        const int FivePercentAlphaBlack = 0x0F000000;

        const int Transparent = 0x00000000;

        readonly TextView textView;

        public ProjectHeaderViewHolder(View v) : base(v) {
            textView = v.FindViewById(Resource.Id.headerTextView) as TextView;

            var topShadow = v.FindViewById(Resource.Id.topShadow);
            var bottomShadow = v.FindViewById(Resource.Id.bottomShadow);

            // The top strip fades from dark at its top edge to transparent, and the bottom strip
            // does the reverse, so both darken toward the header's outer edges.
            topShadow.Background = new GradientDrawable(GradientDrawable.Orientation.TopBottom, new[]
            {
                FivePercentAlphaBlack, Transparent
            });

            bottomShadow.Background = new GradientDrawable(GradientDrawable.Orientation.TopBottom, new[]
            {
                Transparent, FivePercentAlphaBlack
            });
        }

        public void Load(ListHeader lh) {
            textView.Text = lh.HeaderText;
        }
    }
}
