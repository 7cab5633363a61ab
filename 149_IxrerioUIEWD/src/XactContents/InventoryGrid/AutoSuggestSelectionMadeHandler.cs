
/*
 * Declares the callback signature raised when an auto-suggest choice is made, passing the
 * selection result.
 */
namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
    public delegate void AutoSuggestSelectionMadeHandler(object sender, AutoSuggestSelectionEventArgs result);
}
