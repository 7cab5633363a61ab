using Android.Support.Design.Widget;
using Android.Views;
using EldeRex.AndroidShared.Controls;
using EldeRex.Documents;

namespace EldeRex.AndroidShared.Extensions
{
    /// <summary>
    /// Pads lists and views so their last item can scroll clear of a floating action button or
    /// menu.
    /// </summary>
    public static class FloatingActionButtonExtensions
    {
        /// <summary>
        /// Calculates what the bottom padding for a list should be for a floating action button to appear at the end
        /// but not cover any items in the list.
        /// </summary>
        /// <param name="fab">Floating action button that is on top of the list</param>
        /// <param name="listView">List to pad.</param>
        public static void DontCoverBottomOfView(this FloatingActionButton fab, DocumentsList listView)
        {
            // We need to pad by 2x 16dp because the regular padding is normally 8dp, and the FAB produces
            // 8dp on all sides. The distributors requested a maximum gap size of 16dp
            var spacing = (int) (2 * listView.Resources.GetDimension(Resource.Dimension.GeneralPadding));
            // For example, a 56px FAB with 16px GeneralPadding gives 56 + 32 = 88px of bottom
            // padding.
            var height = fab.Height + spacing;

            // Uses the list's own padding setter instead of SetPadding. The other sides keep their
            // current values.
            listView.SetListPadding(listView.PaddingLeft, listView.PaddingTop, listView.PaddingRight, height);
        }

        /// <summary>
        ///  Calculates what the bottom padding for a view should be for a floating action button to appear at the end
        /// but not cover any items in the view.
        /// </summary>
        /// <param name="fab">Floating action button that is on top of the view</param>
        /// <param name="view">View to pad.</param>
        public static void DontCoverBottomOfView(this FloatingActionButton fab, View view)
        {
            // We need to pad by 2x 16dp because the regular padding is normally 8dp, and the FAB produces
            // 8dp on all sides. The distributors requested a maximum gap size of 16dp
            var spacing = (int)(2 * view.Resources.GetDimension(Resource.Dimension.GeneralPadding));
            var height = fab.Height + spacing;

            view.SetPadding(view.PaddingLeft, view.PaddingTop, view.PaddingRight, height);
        }

        /// <summary>
        /// Calculates what the bottom padding for a view should be for a floating action menu to appear at the end
        /// but not cover any items in the view.
        /// </summary>
        /// <param name="fam">Floating action button that is on top of the view</param>
        /// <param name="view">View to pad.</param>
        public static void DontCoverBottomOfView(this XactFloatingActionMenu fam, View view)
        {
            // The menu is measured by its main button only, so expanded menu items add no extra
            // padding.
            var fab = fam.MainButton.Fab;

            // We need to pad by 2x 16dp because the regular padding is normally 8dp, and the FAB produces
            // 8dp on all sides. The distributors requested a maximum gap size of 16dp
            var spacing = (int)(2 * view.Resources.GetDimension(Resource.Dimension.DocumentsListItemPadding));
            var height = fab.Height + spacing;

            view.SetPadding(view.PaddingLeft, view.PaddingTop, view.PaddingRight, height);
        }

        /// <summary>
        ///  Calculates what the bottom padding for a scrollview should be for a floating action button to appear at the end
        /// but not cover any items in the view.
        /// </summary>
        /// <param name="fab">Floating action button that is on top of the view</param>
        /// <param name="spacerView">View to pad.</param>
        public static void DontCoverBottomOfScrollView(this FloatingActionButton fab, View spacerView)
        {
            // We need to pad by 2x 16dp because the regular padding is normally 8dp, and the FAB produces
            // 8dp on all sides. The distributors requested a maximum gap size of 16dp
            var spacing = (int)(2 * spacerView.Resources.GetDimension(Resource.Dimension.GeneralPadding));
            // Sets the spacer's height rather than its padding. The new height takes effect on the
            // next layout pass, and LayoutParameters must already exist.
            spacerView.LayoutParameters.Height = fab.Height + spacing;
        }
    }
}
