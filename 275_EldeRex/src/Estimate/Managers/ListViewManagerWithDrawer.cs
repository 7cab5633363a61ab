/*
 * Extends the list manager for a drawer layout, where the details pane can be hidden.
 * _showingDetails tracks whether it is shown and is saved and restored along with the base state.
 * A back press the navigator cannot handle clears editing state, shows the Empty perspective and
 * falls through to secondary back handling; when that also fails, it clears again and turns off
 * master up navigation. Editing and macro selection first move the view into overview details when
 * the manager is in overview mode.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Shared.Project;
using EldeRex.Estimate.Interfaces;
using EldeRex.Sketch.SketchWorkspace;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Estimate.Managers
{
    public class ListViewManagerWithDrawer : ListViewManager
    {
        public override int LayoutResId => Resource.Layout.act_master_detail_drawer;
        public override bool ShowingDetails => _showingDetails;
        private bool _showingDetails;
        /// <summary>
        /// Bundle key for _showingDetails, written by SaveState and read by the constructor.
        /// </summary>
        private const string ShowingDetailsKey = "MasterDetailListViewManager.ShowingDetailsKey";

        public ListViewManagerWithDrawer(IEstimateNavigator navigator,
                                         Bundle bundle,
                                         IProjectModel projectModel)
            : base(navigator, bundle, projectModel)
        {
            // A null bundle or a missing key leaves the details hidden.
            _showingDetails = (bundle?.GetBoolean(ShowingDetailsKey, false) ?? false);
        }

        public override void SaveState(Bundle outState)
        {
            base.SaveState(outState);
            outState.PutBoolean(ShowingDetailsKey, _showingDetails);
        }

        public override void OnBackButton()
        {
            if(!Navigator.OnBackButton())
            {
                // In overview mode the view re-enters the overview before the state is cleared.
                if (_inOverview)
                    View?.EnterOverview(Navigator.OverviewId);
                ClearState();
                SetPerspective(ItemPerspective.Empty);
                OnSecondaryBackButton();
            }
        }

        public override void OnSecondaryBackButton()
        {
            if(!Navigator.OnSecondaryBackButton())
            {
                ClearState();
                SetPerspective(ItemPerspective.Empty);
                View?.SetMasterToolbarUpNavigation(false); 
            }
        }

        public override void SetupDefault()
        {
            base.SetupDefault();
            // The base call leaves NavigationNone; ShowQuickReference then sets Empty and launches
            // quick reference, so the screen ends in the Empty perspective.
            ShowQuickReference();
        }

        public override void OnConnect(IEstimateView view, IRetainTransferItemStorage itemStorage)
        {
            base.OnConnect(view, itemStorage);
            // The details pane is opened on every connect, whatever _showingDetails holds.
            View?.OnOpenDetails();
        }

        public override void ToggleDetails()
        {
            // The details search screen is chosen by instance type and launched through
            // ChangeSubScreen. Unlike the base class, _navTag is kept and its item is reselected.
            string newDetails = CurrentProjectModel.IsXactContentsInstance ? "ContentsCombinedSearchFragment" : "PricelistSearchFragment";
            Navigator?.ChangeSubScreen(newDetails);
            View?.SetNavItemByTag(_navTag);
            SetPerspective(ItemPerspective.Main);
            _showingDetails = true;
        }

        public override void FindRelatedItems(string catSel, string catDocCode)
        {
            SetPerspective(ItemPerspective.Main);
            View?.OnOpenRelatedItems();
            // Passes the flag as it was before this call, then marks details as shown. For
            // example, with details hidden the navigator receives false, and afterwards the flag
            // is true.
            Navigator?.LaunchRelatedItem(catSel, catDocCode, _showingDetails);
            _showingDetails = true;
        }

        public override bool ClearState()
        {
            _showingDetails = false;
            // Only a details fragment implementing ISaveableItemFragment is quick-saved.
            // FinishEditingItem then resets the toolbar and _editTag before the base reset runs.
            if (Navigator?.CurrentDetailsFragment is Estimate.Interfaces.ISaveableItemFragment fragment)
            {
                fragment.QuickSaveItem();
                FinishEditingItem();
            }
            return base.ClearState();
        }

        public override void EnterGroupMultiSelectMode(int groupId, bool inOverview)
        {
            base.EnterGroupMultiSelectMode(groupId, inOverview);
            // State is cleared after the multi-select screen is launched.
            ClearState();
        }

        public override void ShowQuickReference()
        {
            _showingDetails = false;
            base.ShowQuickReference();
            Navigator?.LaunchQuickReferenceScreen();
        }

        public override void ShowSelectMultipleQuickReference()
        {
            base.ShowSelectMultipleQuickReference();
            Navigator?.LaunchSelectMultipleQuickReferenceScreen();
        }

        public override void EditItem(IRetainTransferItemStorage itemStorage)
        {
            if(_inOverview)
            {
                // The view returns an animation duration, and the base edit is posted after that
                // many milliseconds. A null duration gives 0, so for example 300 starts editing
                // 300 ms later. A view that is not an Android View edits at once.
                int? duration = View?.EnterOverviewDetails(Navigator.OverviewId);
                var androidView = View as View;
                if (androidView != null)
                    androidView.PostDelayed(() => base.EditItem(itemStorage), duration??0);
                else
                    base.EditItem(itemStorage);
            }
            else
                base.EditItem(itemStorage);
        }

        public override void EnterSelectMacro(List<TransferItemDoc> selectedItems, bool addCurrentToStack = true)
        {
            base.EnterSelectMacro(selectedItems, addCurrentToStack);
            if(_inOverview)
            {
                // The duration returned here is not used; the macro screen is already launched.
                View?.EnterOverviewDetails(Navigator.OverviewId);
            }
        }
    }
}
