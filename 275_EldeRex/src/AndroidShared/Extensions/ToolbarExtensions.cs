/*
 * Finds and restyles child views of a support Toolbar. The title view and the collapse button are
 * found by scanning the toolbar's direct children rather than by id, so the title and collapse
 * button helpers depend on what those children are. Icons are mutated before being tinted or
 * filtered, so the change does not spread to other drawables that share the same state.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace EldeRex.AndroidShared.Extensions
{
    public static class ToolbarExtensions
    {

        /// <summary>
        /// Sets the toolbar overflow icon color.
        /// </summary>
        /// <param name="toolbar">Changes get the overflow icon color.</param>
        /// <param name="color">The color to use.</param>
        public static void SetOverflowIconColor(this Toolbar toolbar, Color color)
        {
            Drawable overflowIcon = toolbar.OverflowIcon;

            if (overflowIcon != null)
            {
                Drawable mutateIcon = overflowIcon.Mutate();
                mutateIcon.SetColorFilter(new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop));
                toolbar.OverflowIcon = mutateIcon;
            }
        }

        /// <summary>
        /// Gets the title view of the toolbar.
        /// </summary>
        /// <returns>Title view.</returns>
        /// <param name="toolbar">Changes the get title view.</param>
        public static View GetTitleView(this Toolbar toolbar)
        {
            // Returns the first direct TextView child and takes it as the title. Nested layouts
            // are not searched, and null comes back when there is no such child.
            for (var i = 0; i < toolbar.ChildCount; i++)
            {
                var child = toolbar.GetChildAt(i);

                if (child is TextView)
                {
                    return child;
                }
            }

            return null;
        }

        public static void SetTitleClickListener(this Toolbar toolbar, View.IOnClickListener listener)
        {
            toolbar.GetTitleView()?.SetOnClickListener(listener);
            // The title view and the item container each get the same listener when found. Either
            // one may be missing and is then skipped.
            toolbar.GetToolbarItemContainer()?.SetOnClickListener(listener);
        }

        public static LinearLayout GetToolbarItemContainer(this Toolbar toolbar)
        {
            // Searches the toolbar's hierarchy by id and returns null when its layout has no such
            // view.
            return toolbar.FindViewById<LinearLayout>(Resource.Id.toolbarItemContainer);
        }

        public static void SetTitleContentDescription(this Toolbar toolbar, string title)
        {
            if (toolbar.GetTitleView() is TextView titleView && title != null)
            {
                // Turns the title into a description: "Job Details" becomes "cd_job_details". Only
                // spaces are replaced, and nothing is set when the title or the title view is
                // null.
                var titlelower = title.ToLower();
                titleView.ContentDescription = $"cd_{titlelower.Replace(" ", "_")}";
            }
        }

        public static void SetCollapseButtonViewDrawable(this Toolbar toolbar, Context context, int drawableResId, int colorResId)
        {
            var imageButton = toolbar.GetCollapsibleButton();

            if (imageButton != null)
            {
                // Mutate keeps the tint from reaching other uses of the same drawable resource.
                var newDrawable = ContextCompat.GetDrawable(context, drawableResId).Mutate();
                newDrawable.SetTint(ContextCompat.GetColor(context, colorResId));
                imageButton.SetImageDrawable(newDrawable);
            }
        }

        /// <summary>
        /// Returns the first ImageButton child that is not showing the navigation icon.
        /// </summary>
        public static ImageButton GetCollapsibleButton(this Toolbar toolbar)
        {
            // Each button's drawable is compared with the navigation icon so the navigation button
            // is passed over. With no navigation icon, the first ImageButton child is returned.
            var navigationIcon = toolbar.NavigationIcon;

            for (var i = 0; i < toolbar.ChildCount; i++)
            {
                var child = toolbar.GetChildAt(i);

                if (child is ImageButton childButton
                    && (navigationIcon == null || !navigationIcon.Equals(childButton.Drawable)))
                {
                    return childButton;
                }
            }
            return null;
        }
    }
}
