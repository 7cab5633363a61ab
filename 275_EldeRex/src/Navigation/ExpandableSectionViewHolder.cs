/*
 * View holder for one row of the expandable navigation list. BindItem draws the label, icon,
 * divider and selection marker from the item. BindSectionData stores the row's section and its
 * position within it, and shades the row when the section is expanded. A click forwards the
 * adapter position together with those two values to the listener.
 */
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace EldeRex.Navigation
{
    public class ExpandableSectionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, SectionViewHolder
    {
        public int Section { get; private set; }
        public int SectionPosition { get; private set; }

        private IExpandableNavClickListener _navClickListener;
        private View Divider { get; set; }
        private View Selector { get; set; }
        private TextView Label { get; set; }
        private ImageView Image { get; set; }

        public ExpandableSectionViewHolder(View view, IExpandableNavClickListener navClickListener) : base(view)
        {
            Divider = view.FindViewById(Resource.Id.nav_list_item_divider);
            Selector = view.FindViewById(Resource.Id.item_selector);
            Image = view.FindViewById<ImageView>(Resource.Id.nav_list_item_image);
            Label = view.FindViewById<TextView>(Resource.Id.nav_list_item_text);
            _navClickListener = navClickListener;
            view.SetOnClickListener(this);
        }

        public void BindItem(ProjectListNavigationItem item, bool sectionSelected)
        {
            // Joins a localized prefix with the lowercased list name, spaces turned into
            // underscores; for example "My Projects" becomes prefix plus "_my_projects".
            ItemView.ContentDescription = $"{ItemView.Resources.GetString(Resource.String.general_navigation_item)}_" +
                                       $"{(item.ListName ?? string.Empty).ToLower().Replace(' ', '_')}";
            Divider.Visibility = item.DividerAbove ? ViewStates.Visible : ViewStates.Gone;
            // Invisible rather than Gone, so the marker keeps its space in the layout.
            Selector.Visibility = item.Selected ? ViewStates.Visible : ViewStates.Invisible;
            Label.Text = item.ListName;
            // Without an icon a placeholder drawable is set and then hidden below, so the icon's
            // space is kept.
            Image.SetImageResource(item.IconId ?? Resource.Drawable.empty_projects_drawer_icon);
            // Dims the icon to 70% unless some item in the same section is selected.
            Image.Alpha = sectionSelected ? 1f : 0.7f;
            Image.Visibility = item.IconId != null ? ViewStates.Visible : ViewStates.Invisible;
        }

        public void BindSectionData(bool isExpanded, int section, int sectionPosition)
        {
            // Expanded sections get the grey3 colour; collapsed ones get a transparent background.
            ItemView.SetBackgroundColor(isExpanded ? new Color(ContextCompat.GetColor(ItemView.Context, Resource.Color.grey3)) : Color.Transparent);
            Section = section;
            SectionPosition = sectionPosition;
        }

        public void OnClick(View v)
        {
            // Section and SectionPosition come from the last BindSectionData call for this holder.
            _navClickListener?.OnNavItemClicked(AdapterPosition, Section, SectionPosition);
        }
    }
}
