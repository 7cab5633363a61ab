/*
 * Maps a fragment tag string to a new fragment instance for the estimate screens, then optionally
 * seeds it with saved data. Most tags create the fragment with its default constructor. The sketch
 * fragment and the three phone selection menus use factory methods instead, and several
 * depth-suffixed tags share one class. An unknown tag throws InvalidOperationException, so every
 * tag a caller passes must appear here spelled exactly. When a bundle is given, fragments
 * implementing IBundleStorage pull state from it, and the bundle becomes the fragment's arguments
 * unless arguments are already set.
 */
using System;
using Android.Support.V4.App;
using Android.OS;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items.Search;
using EldeRex.Items.Inventory;
using EldeRex.Items.ReferenceSearch;
using EldeRex.Items.ItemDetails;
using EldeRex.Items.Macros;
using EldeRex.Items.ItemDetails.EditItemNotes;
using EldeRex.Items.Contents;
using EldeRex.Sketch;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Items;
using EldeRex.Sketch.SelectionMenus;
using Shared.Res;


namespace EldeRex.Estimate.Factories
{
public class EstimateFragmentFactory : IEstimateFragmentFactory
{
/// <summary>
/// The tag both selects the class and is passed to Retrieve along with the bundle. With null data
/// the new fragment is returned as created.
/// </summary>
public Fragment CreateFragment(string tag, Bundle data)
{
    Fragment fragment;
 
    switch(tag)
    {
        case "SketchFragment":
            fragment = SketchFragment.NewInstance(false);
            break;
        case "PricelistSearchFragment":
            fragment = new PricelistSearchFragment();
            break;
        case "ItemsInventoryFragment":
            fragment = new ItemsInventoryFragment();
            break;
        case "EldeRex.fragments.MacrosFragment":
            fragment = new MacrosFragment();
            break;
        case "EldeRex.fragments.RefSearchFragment":
            fragment = new RefSearchFragment();
            break;
        case "com.fendanex.jalterel.fragments.ItemPricingFragment":
            fragment = new ItemPricingFragment();
            break;
        case "com.fendanex.jalterel.fragments.BulkItemDetailsFragment":
            fragment = new BulkItemDetailsFragment();
            break;
        case "ItemDetailsFragment":
            fragment = new ItemDetailsFragment();
            break;
        // Tags follow no single naming scheme; this one has no dot before the class name. Matching
        // is exact, so callers must use this spelling.
        case "com.fendanex.jalterelItemOverviewFragment":
            fragment = new ItemOverviewFragment();
            break;
        case "com.fendanex.jalterel.EditItemDetails.ItemNotesFragment":
            fragment = new ItemNotesListFragment();
            break;
        case "com.fendanex.jalterel.EditItemDetails.EditItemNotes.EditVoiceNoteFragment":
            fragment = new EditItemVoiceNoteFragment();
            break;
        case "com.fendanex.jalterel.EditItemDetails.EditItemNotes.AddVoiceNoteFragment":
            fragment = new CreateItemVoiceNoteFragment();
            break;
        case "com.fendanex.jalterel.EditItemDetails.EditItemNotes.ItemTextNoteFragment":
            fragment = new ItemTextNoteFragment();
            break;
        case "ItemPriceEditFragmentTag":
            fragment = new ItemPriceEditFragment();
            break;
        case "ContentsCombinedSearchFragment":
            fragment = new ContentsCombinedSearchFragment();
            break;
        case "EldeRex.sketchdroid.SketchPropertiesView":
            fragment = new SketchPropertiesFragment();
            break;
        case "EldeRex.fragments.RefSearchResultsFragment":
            fragment = new RefSearchResultsFragment();
            break;
        case "EldeRex.fragments.MacroDetailFragment":
            fragment = new MacroDetailFragment();
            break;
        case "EldeRex.fragments.SelectMacroFragment":
            fragment = new SelectMacroFragment();
            break;
        case "RelatedItemsFragment":
            fragment = new RelatedItemsFragment();
            break;
        case "SimilarItemsFragment":
            fragment = new SimilarItemsFragment();
            break;
        case "EldeRex.fragments.XactContentsFilterFragment":
            fragment = new XactContentsFilterFragment();
            break;
        case "ListViewItemsInventoryFragment":
            fragment = new ListViewItemsInventoryFragment();
            break;
        case "GroupMultiSelectFragment":
            fragment = new GroupMultiSelectFragment();
            break;
        case "ListViewQuickReferenceFragment":
            fragment = new ListViewQuickReferenceFragment();
            break;
        case "ListViewSelectMultipleReferenceFragment":
            fragment = new ListViewSelectMultipleReferenceFragment();
            break;
        case "EldeRex.Sketch.SelectionMenus.SketchAndLevelsMenu":
            // Each selection menu passes its own tag to Create with a title string, so one class
            // serves all three menus.
            fragment = PhoneSelectionMenuFragment.Create(tag, RS.SKETCH);
            break; 
        case "EldeRex.sketchdroid.distomenu":
            fragment = PhoneSelectionMenuFragment.Create(tag, RS.DISTO);
            break;
        case "EldeRex.Sketch.SelectionMenus.PreferencesMenu":
            fragment = PhoneSelectionMenuFragment.Create(tag, RS.VIEWS);
            break;
        case "EldeRex.Items.Inventory.InventoryNoteFragment":
            fragment = new InventoryNoteFragment();
            break;
        case "com.fendanex.jalterelItemAttributesFragment":
            fragment = new ItemAttributesFragment();
            break;
        // Depths 0 through 4 map to the same class; a suffix such as Depth5 reaches the default
        // case and throws.
        case "SubFoldersInventoryFragment.Depth0":
        case "SubFoldersInventoryFragment.Depth1":
        case "SubFoldersInventoryFragment.Depth2":
        case "SubFoldersInventoryFragment.Depth3":
        case "SubFoldersInventoryFragment.Depth4":
            fragment = new SubFoldersInventoryFragment();
            break;
        case "SubFoldersListViewInventoryFragment.Depth0":
        case "SubFoldersListViewInventoryFragment.Depth1":
        case "SubFoldersListViewInventoryFragment.Depth2":
        case "SubFoldersListViewInventoryFragment.Depth3":
        case "SubFoldersListViewInventoryFragment.Depth4":
            fragment = new SubFoldersListViewInventoryFragment();
            break;
        default:
            throw new InvalidOperationException(string.Format("Invalid Fragment Tag: {0}", tag));
    }

    if (data != null)
    {
        (fragment as IBundleStorage)?.Retrieve(data, tag);
        // Arguments already present win, for instance if a factory method set them. Otherwise the
        // given bundle is attached.
        fragment.Arguments = fragment.Arguments ?? data;
    }

	return fragment;
}

}
}
