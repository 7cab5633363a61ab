/*
 * Receives which RecyclerView view holder finished its state animation.
 */
using Android.Support.V7.Widget;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public interface IAnimationFinishedListener 
    {
        void OnStateAnimationFinished(RecyclerView.ViewHolder holder);
    }
}
