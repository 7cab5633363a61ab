/*
 * Puts the master and detail panes in separate containers, with the overview sharing the master
 * container, so both current fragments can be found by tag at the same time. Back on the detail
 * pane pops the items stack and, when that stack is empty, falls back to the quick reference
 * screen. Secondary back pops the master stack. Two launches are overridden to change what reaches
 * the detail back stack.
 */
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V4.App;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Estimate.Factories;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items.Inventory;

namespace EldeRex.Estimate.Navigators
{
    public class ListViewWithDrawerNavigator : BaseNavigator, IListViewNavigator
    {
        private const int SketchContent = 2131231493;
        private const int ItemContent = 2131231001;

        /// <summary>
        /// No shared-container check is needed here, so each property is a plain tag lookup that is
        /// null when no fragment is registered.
        /// </summary>
        public override Fragment CurrentMasterFragment => _fm.FindFragmentByTag(_currentMasterFragmentTag);
        public override Fragment CurrentDetailsFragment => _fm.FindFragmentByTag(_currentItemsFragmentTag);

        protected override int MasterId => SketchContent;
        protected override int DetailId => ItemContent;
        public override int OverviewId => SketchContent;

        public ListViewWithDrawerNavigator(FragmentManager fm, Bundle savedState, Shared.Project.IProjectModel projectModel, Shared.Logging.IMobileLogger logger) : base(fm, savedState, projectModel, logger)
        {
        }

        public override void LaunchDefaultScreen()
        {
            LaunchMasterFragment("ListViewItemsInventoryFragment");
        }

        /// <summary>
        /// Sets the tag directly, so the outgoing detail state is not stored and nothing is pushed.
        /// OnBackButton depends on this when its stack is empty.
        /// </summary>
        public override void LaunchDefaultDetailsScreen()
        {
            var newFragment = _fm.FindFragmentByTag("ListViewQuickReferenceFragment") ??
                                   CreateFragment("ListViewQuickReferenceFragment");
            _currentItemsFragmentTag = "ListViewQuickReferenceFragment";
            ReplaceCurrentFragment(newFragment, DetailId, "ListViewQuickReferenceFragment");
        }

        public override void LaunchSubFoldersScreen(int groupId, string groupName, int groupDepth)
        {
            var subfolderList = SubFoldersListViewInventoryFragment.Create(groupId, groupName, groupDepth);
            LaunchMasterFragment(subfolderList.Tag, subfolderList);
        }

        /// <summary>
        /// Builds the fragment with no stored state and gives it its own Arguments instead of using
        /// SetFragmentState. The outgoing screen is pushed only in add mode.
        /// </summary>
        public override void LaunchItemOverviewScreen(bool isAddMode, bool isBulk = false)
        {
            var fragment = _estimateFragmentFactory.CreateFragment("com.fendanex.jalterelItemOverviewFragment", null);
            fragment.Arguments = new Bundle();
            fragment.Arguments.PutBoolean("IS_BULK", isBulk);
            LaunchItemsFragment("com.fendanex.jalterelItemOverviewFragment", fragment, isAddMode);
        }

        /// <summary>
        /// Same arguments as the base version, but the outgoing detail screen is never pushed.
        /// </summary>
        public override void LaunchInventoryNote(int refItemID, IEnumerable<int> currentlySelectedGroups)
        {
            Bundle args = new Bundle();
            args.PutInt("InventoryNoteFragment.ItemRefID", refItemID);
            args.PutIntArray("InventoryNoteFragment.SelectedGroups", currentlySelectedGroups.ToArray());
            var inventoryNoteFragment = Items.Inventory.InventoryNoteFragment.NewInstance(args);
            LaunchItemsFragment("EldeRex.Items.Inventory.InventoryNoteFragment", inventoryNoteFragment, false);
        }

        public override bool OnBackButton()
        {
            bool consumedBackAction = (CurrentDetailsFragment as IBackButtonListener)?.OnBackButton() ?? false;
            if (consumedBackAction)
            {
                return true;
            }

            // There is no Peek comparison here: the top tag is popped and shown even if it equals
            // the current one.
            if (_previousItemsFragmentTagStack.Count > 0)
            {
                ChangeSubScreen(_previousItemsFragmentTagStack.Pop());
                return true;
            }

            // With nothing to pop, the quick reference screen is shown, yet false is still
            // returned so the caller treats the press as not handled.
            LaunchDefaultDetailsScreen();
            return false;
        }

        public override bool OnSecondaryBackButton()
        {
            bool consumedBackAction = (CurrentMasterFragment as IBackButtonListener)?.OnBackButton() ?? false;
            if (consumedBackAction)
            {
                return true;
            }

            // Returns true only if entries remain after the pop. Popping the last entry still
            // switches the screen but returns false; for example, stack [A] shows A and returns
            // false.
            if (_previousMasterFragmentTagStack.Count > 0)
            {
                ChangeMasterSubScreen(_previousMasterFragmentTagStack.Pop());
                if (_previousMasterFragmentTagStack.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        public void LaunchGroupMultiSelectScreen(int groupId, bool inOverview)
        {
            LaunchMasterFragment("GroupMultiSelectFragment",
                Items.Inventory.GroupMultiSelectFragment.Create(groupId, inOverview));
        }
    }
}
