/*
 * Exposes the foreground View of a swipeable view holder as a read-only property.
 */
using Android.Views;

namespace EldeRex.Items
{
    public interface ISwipeViewHolder
    {
        View Foreground { get; }
    }
}
