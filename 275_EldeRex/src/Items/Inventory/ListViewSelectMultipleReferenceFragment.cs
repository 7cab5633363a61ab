/*
 * Builds the select-multiple reference panel for the inventory list view by inflating its layout
 * and setting a title, a heading with its instruction, and one subheading pair from RS strings.
 * The heading text is fixed. Its instruction switches to level and room wording when the current
 * project has a sketch loaded.
 */
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Shared.Res;
using EldeRex.AndroidShared;

namespace EldeRex.Items.Inventory
{
    public class ListViewSelectMultipleReferenceFragment : Fragment
    {
        public const string FragmentTag = nameof(ListViewSelectMultipleReferenceFragment);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View rootView = inflater.Inflate(Resource.Layout.layout_list_view_select_multiple, container, false);
            rootView.FindViewById<TextView>(Resource.Id.ItemsEntryMode_TitleLabel).Text = RS.LIST_VIEW_REFERENCE;

            TextView heading = rootView.FindViewById<TextView>(Resource.Id.ItemsEntryMode_ListViewSelectMultipleHeading);
            TextView headingInstruct = rootView.FindViewById<TextView>(Resource.Id.ItemsEntryMode_ListViewSelectMultipleHeadingInstruct);
            // Only the heading instruction depends on this flag; the subheading pair below is the
            // same either way.
            bool isSketchLoaded = ModelManager.CurrentProjectModel.IsSketchLoaded;
            heading.Text = RS.SELECT_MULTIPLE_FOLDERS;
            headingInstruct.Text = isSketchLoaded ? RS.TAP_MULTIPLE_LEVELS_OR_ROOMS : RS.YOU_CAN_ADD_OR_EDIT_SELECTION;

            TextView subheading = rootView.FindViewById<TextView>(Resource.Id.ItemsEntryMode_ReferenceOneSubheading);
            TextView subheadingInstr = rootView.FindViewById<TextView>(Resource.Id.ItemsEntryMode_ReferenceOneSubheadingInstruct);
            subheading.Text = RS.ADD_ITEMS_TO_SELECTED_FOLDERS;
            subheadingInstr.Text = RS.SEARCH_FOR_AND_ADD_EM;

            return rootView;
        }
    }
}
