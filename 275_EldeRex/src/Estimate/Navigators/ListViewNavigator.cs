/*
 * Runs both panes in one container, since MasterId and DetailId have the same value, so only the
 * master or the detail fragment is visible at a time. _currentFragmentTag records the tag last
 * placed in that container, and each Current*Fragment property returns a fragment only when its
 * pane's tag matches it. The primary back button walks the detail stack. The secondary one first
 * leaves a detail screen for the master, then walks the master stack.
 */
using Android.OS;
using Android.Support.V4.App;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items.Inventory;

namespace EldeRex.Estimate.Navigators
{
    public class ListViewNavigator : BaseNavigator, IListViewNavigator
    {
        private const int SketchContent = 2131231001;
        private const int ItemContent = 2131231001;

        private const string CurrentFragmentKey = "ListViewNavigator.CurrentFragmentKey";

        protected override int MasterId => SketchContent;
        protected override int DetailId => ItemContent;
        public override int OverviewId => 2131230999;

        /// <summary>
        /// Tag of the fragment last put in the shared container, saved and restored under
        /// CurrentFragmentKey.
        /// </summary>
        protected string _currentFragmentTag;

        /// <summary>
        /// Null whenever the other pane's fragment is the one displayed, even though both current
        /// tags stay set.
        /// </summary>
        public override Fragment CurrentMasterFragment => _currentFragmentTag == _currentMasterFragmentTag ? _fm.FindFragmentByTag(_currentMasterFragmentTag) : null;
        public override Fragment CurrentDetailsFragment => _currentFragmentTag == _currentItemsFragmentTag ? _fm.FindFragmentByTag(_currentItemsFragmentTag) : null;

        public ListViewNavigator(FragmentManager fm, Bundle savedState, Shared.Project.IProjectModel projectModel, Shared.Logging.IMobileLogger logger) : base(fm, savedState, projectModel, logger)
        {
            _currentFragmentTag = savedState?.GetString(CurrentFragmentKey);
        }

        public override void OnSaveState(Bundle savedState)
        {
            base.OnSaveState(savedState);

            if (savedState != null)
            {
                savedState.PutString(CurrentFragmentKey, _currentFragmentTag);
            }
        }

        public override void LaunchDefaultScreen()
        {
            LaunchMasterFragment("ListViewItemsInventoryFragment");
        }

        /// <summary>
        /// Picks the combined contents search when the project is a contents instance, otherwise
        /// the price list search.
        /// </summary>
        public override void LaunchDefaultDetailsScreen()
        {
            var selectedTag = (this._projectModel.IsXactContentsInstance ?
                    "ContentsCombinedSearchFragment" :
                    nameof(Items.Search.PricelistSearchFragment));
            LaunchItemsFragment(selectedTag);
        }

        public override void LaunchSubFoldersScreen(int groupId, string groupName, int groupDepth)
        {
            var subfolderList = SubFoldersListViewInventoryFragment.Create(groupId, groupName, groupDepth);
            LaunchMasterFragment(subfolderList.Tag, subfolderList);
        }

        public override bool OnBackButton()
        {
            // The displayed detail fragment gets the first chance to handle back. A null or
            // non-listener fragment counts as not handled.
            bool consumedBackAction = (CurrentDetailsFragment as IBackButtonListener)?.OnBackButton() ?? false;
            if (consumedBackAction)
            {
                return true;
            }

            // The Peek check stops back from showing the tag that is already displayed. When the
            // top matches, nothing is popped and false is returned.
            if (_previousItemsFragmentTagStack.Count > 0 && _previousItemsFragmentTagStack.Peek() != _currentFragmentTag)
            {
                ChangeSubScreen(_previousItemsFragmentTagStack.Pop());
                return true;
            }

            return false;
        }

        public override bool OnSecondaryBackButton()
        {
            // While a detail tag is set, the first secondary press clears it and shows the master
            // fragment again without popping anything. Later presses go to the master fragment and
            // then the master stack.
            if (_currentItemsFragmentTag != null)
            {
                _currentItemsFragmentTag = null;
                ChangeMasterSubScreen(_currentMasterFragmentTag);
                return true;
            }

            bool consumedBackAction = (CurrentMasterFragment as IBackButtonListener)?.OnBackButton() ?? false;
            if (consumedBackAction)
            {
                return true;
            }

            // Same Peek guard as OnBackButton, applied to the master stack.
            if (_previousMasterFragmentTagStack.Count > 0 && _previousMasterFragmentTagStack.Peek() != _currentFragmentTag)
            {
                ChangeMasterSubScreen(_previousMasterFragmentTagStack.Pop());
                return true;
            }

            return false;
        }

        public void LaunchGroupMultiSelectScreen(int groupId, bool inOverview)
        {
            LaunchMasterFragment("GroupMultiSelectFragment", 
                Items.Inventory.GroupMultiSelectFragment.Create(groupId, inOverview));
        }

        /// <summary>
        /// After the base commits, this stores the state of the fragment previously in the shared
        /// container, then records the new tag. The base launch methods had stored state only for
        /// the pane's own previous tag.
        /// </summary>
        protected override void ReplaceCurrentFragment(Fragment fragment, int contentContainerId, string curFragmentTag)
        {
            base.ReplaceCurrentFragment(fragment, contentContainerId, curFragmentTag);
            SaveFragment(_currentFragmentTag);
            _currentFragmentTag = curFragmentTag;
        }
    }
}
