/*
 * View holder for a row of the flat project-list navigation; it binds the label, icon, divider and
 * selection marker from a ProjectListNavigationItem and forwards clicks with the adapter position
 * only.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace EldeRex.Navigation
{
    public class ProjectListItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        private INavItemClickListener _navItemClickListener;
        private View Divider { get; set; }
        private View Selector { get; set; }
        private TextView Label { get; set; }
        private ImageView Image { get; set; }

        public ProjectListItemViewHolder(View view, INavItemClickListener navItemClickListener) : base(view)
        {
            Divider = view.FindViewById(Resource.Id.nav_list_item_divider);
            Selector = view.FindViewById(Resource.Id.item_selector);
            Image = view.FindViewById<ImageView>(Resource.Id.nav_list_item_image);
            Label = view.FindViewById<TextView>(Resource.Id.nav_list_item_text);
            view.SetOnClickListener(this);
            _navItemClickListener = navItemClickListener;
        }

        public void BindItem(ProjectListNavigationItem item)
        {
            // Same description format as the expandable list: a localized prefix, then the
            // lowercased name with spaces turned into underscores.
            ItemView.ContentDescription = $"{ItemView.Resources.GetString(Resource.String.general_navigation_item)}_" +
                                          $"{(item.ListName ?? string.Empty).ToLower().Replace(' ', '_')}";
            Divider.Visibility = item.DividerAbove ? ViewStates.Visible : ViewStates.Gone;
            Selector.Visibility = item.Selected ? ViewStates.Visible : ViewStates.Invisible;
            Label.Text = item.ListName;

            // Alpha follows this item's own selection, not its section's.
            if (item.IconId.HasValue)
            {
                Image.SetImageResource(item.IconId.Value);
                Image.Alpha = item.Selected ? 1f : 0.7f;
            }
            else
            {
                // Clears the image so a recycled holder does not keep the icon of an earlier row.
                Image.SetImageDrawable(null);
            }
        }

        public void OnClick(View v)
        {
            _navItemClickListener?.OnNavItemClicked(AdapterPosition);
        }
    }
}
