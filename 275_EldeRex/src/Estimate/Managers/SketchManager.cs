/*
 * Manages the sketch screen, where the sketch fills the master area and items open in a details
 * pane. _detailsShowing records whether the pane is open; it is saved with the base state and
 * replayed to the view on connect, together with the saved perspective. OpenDetails and
 * CloseDetails notify the view only when the flag changes. Menu actions open the pane and launch
 * menus when the navigator is an ISketchNavigator, and overview entry and exit also switch the
 * perspective and the details toolbar title.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Util;
using Android.Views;
using Shared.Project;
using Sketch.Data;
using Sketch.Interface;
using Sketch.Sys;
using Shared.Util;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Estimate.Interfaces;
using EldeRex.Sketch;
using EldeRex.Sketch.SketchWorkspace;
using Ixrerio.Busi.Transfer;
using Fragment = Android.Support.V4.App.Fragment;
using RS = Shared.Res.RS;

namespace EldeRex.Estimate.Managers
{
    public class SketchManager : BaseEstimateManager, ISketchManager
    {
        public override int         ContentHolderResId => Resource.Id.fragment_container;
        /// <summary>
        /// The layout comes from the constructor, so the same manager can run in different layouts.
        /// </summary>
        public override int         LayoutResId => _layoutRes;
        protected override bool     HasInventoryViewAvailable => true;

        private const string DetailsShowing     = "SketchManager.DetailsShowing";

        private int             _layoutRes;
        private bool            _detailsShowing;

        public SketchManager(IEstimateNavigator navigator,
                             int layoutRes,
                             Bundle bundle, 
                             IProjectModel projectModel)
            : base(navigator, bundle, projectModel)
        {
            // A null bundle or a missing key starts with the details pane closed.
            _detailsShowing   = bundle?.GetBoolean(DetailsShowing, false) ?? false;
            _layoutRes        = layoutRes;
        }

        public override void OnConnect(IEstimateView view, IRetainTransferItemStorage itemStorage)
        {
            base.OnConnect(view, itemStorage);
            // Both restores run after the base connect, so View is set; the perspective is applied
            // before the drawer state.
            RestorePerspective();
            RestoreDrawerState();
        }

        public override void SaveState(Bundle outState)
        {
            base.SaveState(outState);
            outState.PutBoolean(DetailsShowing, _detailsShowing);
        }
        
        public override void SetupDefault()
        {
            // The grouping check passes false here, while ListViewManager's workspace setup passes
            // true.
            VerifyProjectGrouping();
            SetPerspective(ItemPerspective.NavigationNone);
            View?.OnLeaveDetails();
            Navigator?.LaunchDefaultScreen();
        }

        public override void OnBackButton()
        {
            // Navigator is dereferenced without a check. When it has nothing left to pop,
            // navigation is hidden, the pane closes and secondary handling runs.
            if(!Navigator.OnBackButton())
            {
                SetPerspective(ItemPerspective.NavigationNone);

                CloseDetails();
                OnSecondaryBackButton();
            }
        }

        public override void OnSecondaryBackButton()
        {
            if (!Navigator.OnSecondaryBackButton())
            {
                View?.SetMasterToolbarUpNavigation(false);
            }
        }

        public override void ToggleDetails()
        {
            // Opening the pane: the default details are launched and the perspective is set to
            // Main. The listener is detached while the navigation tag is reset to empty, so any
            // change the view reports during the reset does not reach this manager.
            if (!_detailsShowing)
            {
                Navigator?.LaunchDefaultDetailsScreen();
                OpenDetails();
                SetPerspective(ItemPerspective.Main);
                View?.SetViewChangeListener(null);
                _navTag = string.Empty;
                View?.SetNavItemByTag(_navTag);
                View?.SetViewChangeListener(this);

            }
            else
            {
                // When the pane is already open, toggling behaves exactly like a back press.
                OnBackButton();
            }
        }

        public void SketchOptionsClicked()
        {
            OpenDetails();
            (this.Navigator as ISketchNavigator)?.LaunchSketchOptions();
        }

        public override int? EnterOverview()
        {
            // The perspective and title are set before the base call, which sets the overview flag
            // and returns the view's result.
            SetPerspective(ItemPerspective.NavigationNone);
            View?.SetDetailsToolbarTitle(RS.OVERVIEW);
            return base.EnterOverview();
        }

        public override int? ExitOverview()
        {
            SetPerspective(ItemPerspective.Main);
            View?.SetDetailsToolbarTitle(RS.ITEMS);
            return base.ExitOverview();
        }

        protected override List<(string title, string tag, int id)> GetEditItemPerspective()
        {
            // The same three edit sub-screens as the list manager, with tags matching those
            // handled by OnSubViewChanged.
            List<(string title, string tag, int id)> captions = new List<(string title, string tag, int id)>
            {
                (RS.DETAILS, "ItemDetailsFragment", Resource.String.co_Details),
                (RS.NOTES, "com.fendanex.jalterel.EditItemDetails.ItemNotesFragment", Resource.String.co_Notes),
                (RS.PRICING, "com.fendanex.jalterel.fragments.ItemPricingFragment", Resource.String.co_Pricing)
            };
            return captions;
        }

        public void ShowSketchAndLevelMenu()
        {
            OpenDetails();
            (this.Navigator as ISketchNavigator)?.LaunchSketchAndLevelMenu();
        }

        public void ShowDistoMenu()
        {
            OpenDetails();
            (this.Navigator as ISketchNavigator)?.LaunchDistoMenu();
        }

        private void OpenDetails()
        {
            // The view is told only on the change from closed to open, so repeated calls do not
            // reopen the pane.
            if (!_detailsShowing)
                View?.OnOpenDetails();
            _detailsShowing = true;
        }

        private void CloseDetails()
        {
            if (_detailsShowing)
                View?.OnLeaveDetails();
            _detailsShowing = false;
        }

        private void RestoreDrawerState()
        {
            // Replays the flag without comparing it to the view's current state, because a freshly
            // connected view has none of its own.
            if (_detailsShowing)
                View?.OnOpenDetails();
            else
                View?.OnLeaveDetails();
        }

        private void RestorePerspective()
        {
            SetPerspective(_perspective);
        }

        private void VerifyProjectGrouping()
        {
            CurrentProjectModel.VerifySketchDocsAreInGrouping(false);
        }
    }
}
