/*
 * Declares global interfaces for swipeable row holders and for list toggle click callbacks.
 */
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

public interface ISwipeableViewHolder
{
    View Foreground { get; }
    bool IsSwipeEnabled { get; }
}

public interface IListViewClickListener
{
    void OnListViewToggleClicked();
}
