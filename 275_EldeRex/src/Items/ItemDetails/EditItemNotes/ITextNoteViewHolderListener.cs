/*
 * Text note row callbacks by position, either to toggle expansion or to handle a click.
 */
namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public interface ITextNoteViewHolderListener
    {
        void ToggleItemExpansionState(int position);
        void OnTextItemClick(int position);
    }
}
