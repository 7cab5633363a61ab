using Ixrerio.MP.EWD.Model.XactContents;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    /// <summary>
    /// Bulk Update BackstageViewModel needs all Searches (Main and Inventory) to be paused.
    /// It also needs some details about what the User has selected in the Search Grids.
    /// </summary>
    public interface VelroFenContentsSelectedItemProvider
    {
        /// <summary>
        /// The Inventory Search (from XactContents) has a selected item.
        /// Let's grab it and give it back to the caller.
        /// </summary>
        InventoryGridRow GetSelectedItem();
    }
}
