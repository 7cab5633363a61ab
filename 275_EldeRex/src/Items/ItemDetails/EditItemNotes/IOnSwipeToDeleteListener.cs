/*
 * Receives the position of a row swiped away for deletion.
 */
namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public interface IOnSwipeToDeleteListener
    {
        void OnSwipeDelete(int position);
    }
}
