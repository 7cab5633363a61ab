/*
 * Runs the expand or collapse animation and returns its AnimatorSet to the caller.
 */
using Android.Animation;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public interface IExpandCollapseViewHolder
    {
        AnimatorSet RunExpandAnimation();
        AnimatorSet RunCollapseAnimation();
    }
}
