/*
 * Search panes with explicit values, None = 0 through ExternalItemsSource = 4.
 */
namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public enum SearchPane
    {
        None = 0,
        VendorItems = 1,
        CombinedItems = 2,
        GeneralItems = 3,
        ExternalItemsSource = 4
    }
}
