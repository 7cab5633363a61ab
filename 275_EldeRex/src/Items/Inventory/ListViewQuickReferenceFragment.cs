/*
 * Builds the quick-reference panel for the inventory list view. It inflates a fixed layout and
 * fills the title and three heading and instruction pairs with localized RS strings. Only the
 * first pair depends on state: it uses level and room wording when the current project has a
 * sketch loaded, and plain folder wording otherwise.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Shared.Res;
using EldeRex.AndroidShared;

namespace EldeRex.Items.Inventory
{
    /// <summary>
    /// Fragment that shows a quick reference layout for the list view.
    /// </summary>
    public class ListViewQuickReferenceFragment : Fragment
    {
        public const string FragmentTag = nameof(ListViewQuickReferenceFragment);

        /// <summary>
        /// Adds nothing to the base behavior; all view setup happens in OnCreateView.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with attachToRoot false, so the fragment machinery, not this method, adds
            // the view to the container.
            View rootView = inflater.Inflate(Resource.Layout.layout_list_view_quick_ref, container, false);
            rootView.FindViewById<TextView>(Resource.Id.ItemsEntryMode_TitleLabel).Text = RS.LIST_VIEW_REFERENCE;

            TextView heading = rootView.FindViewById<TextView>(Resource.Id.ItemsEntryMode_ReferenceOneHeading);
            TextView headingInstruct = rootView.FindViewById<TextView>(Resource.Id.ItemsEntryMode_ListViewSelectMultipleHeadingInstruct);
            // Read each time the view is created, so the heading wording follows the sketch state
            // at that moment.
            bool isSketchLoaded = ModelManager.CurrentProjectModel.IsSketchLoaded;
            heading.Text = isSketchLoaded ? RS.ADD_LEVEL_ROOM_FOLDER : RS.ADD_A_FOLDER;
            headingInstruct.Text = isSketchLoaded ? RS.TAP_ADD_FOLDER : RS.SIMPLY_TAP_ADD_FOLDER;

            TextView subheading = rootView.FindViewById<TextView>(Resource.Id.ItemsEntryMode_ReferenceTwoSubheading);
            TextView subheadingInstr = rootView.FindViewById<TextView>(Resource.Id.ItemsEntryMode_ReferenceTwoSubheadingInstruct);
            subheading.Text = RS.ATTACH_ESTIMATE_ITEMS;
            subheadingInstr.Text = RS.TAP_FOLDER_SEARCH_ITEMS;

            TextView subTitle = rootView.FindViewById<TextView>(Resource.Id.ItemsEntryMode_ReferenceThreeSubheading);
            TextView subInstr = rootView.FindViewById<TextView>(Resource.Id.ItemsEntryMode_ReferenceThreeSubheadingInstruct);
            subTitle.Text = RS.EDIT_LINE_ITEM;
            subInstr.Text = RS.TAP_LINE_ITEM_EDIT;

            return rootView;
        }
    }
}
