/*
 * Estimate screen view with master and details toolbars. It takes an action bar holder and a view
 * change listener, switches between main details, none, edit, bulk edit, empty and item
 * perspectives, styles both toolbars and the search action view, and enters or exits overview
 * modes.
 */
using Android.Graphics;
using Android.Net;
using Android.Support.V7.Widget;
using Android.Views;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Estimate.Interfaces
{
    public interface IEstimateView
    {
        Toolbar MasterToolbar { get; }
        Toolbar DetailToolbar { get; }

        void SetActionBarHolder(IActionBarHolder actionBarHolder);
        void SetViewChangeListener(IViewChangeListener listener);

        void SetMasterTitle(string title);
        View GetSnackbarRootView();
        void OnOpenDetails();
        void OnLeaveDetails();


        void SetMainDetailsPerspective();
        void SetNonePerspective();
        void SetEditItemPerspective();
        void SetEditBulkItemsPerspective();
        void SetEmptyViewPerspective();
        /// <summary>
        /// The item perspective takes two flags: whether inventory is needed and whether contents
        /// were purchased.
        /// </summary>
        void SetupItemPerspective(bool needsItemInventory, bool hasPurchasedContents);

        /// <summary>
        /// Returns a bool from selecting a navigation item by tag.
        /// </summary>
        bool SetNavItemByTag(string tag);

        void SetDetailsToolbarImage(Uri uri);
        void SetFabIcon(int iconID);
        void SetDetailsToolbarIcon(string icon);
        void SetDetailsToolbarTitle(string title);
        void CollapseToolbar();
        /// <summary>
        /// When arguments are omitted, the button and toolbar colors use fixed integer defaults and
        /// the title uses Android.Resource.Color.White; the next overload takes Color values
        /// directly.
        /// </summary>
        void UpdateDetailsToolbarColor(int btnColorRes = 2131034242, int toolbarColorRes = 2131034304, int titleColorRes = Android.Resource.Color.White);
        void UpdateDetailsToolbarColor(Color btnColor, Color toolbarColor, Color titleColor);
        void UpdateMasterToolbarColor(int btnColorRes = 2131034242, int toolbarColorRes = 2131034304, int titleColorRes = Android.Resource.Color.White);
        void UpdateMasterToolbarColor(Color btnColor, Color toolbarColor, Color titleColor);
        void UpdateSearchActionViewColor(int colorRes);

        void InvalidateToolbars();
        void SetMasterToolbarUpNavigation(bool showIt);
        void OnOpenRelatedItems();

        /// <summary>
        /// Each overview call takes an integer resource id and returns a nullable int.
        /// </summary>
        int? EnterOverview(int overviewResId);
        int? ExitOverview(int overviewResId);

        int? EnterOverviewDetails(int overviewResId);

        void OnOpenInventoryNote();
    }
}
