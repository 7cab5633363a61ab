/*
 * Shares one container between master and detail, like ListViewNavigator, and tracks the tag last
 * placed there in _currentFragmentTag. The master default is the sketch and the detail default is
 * the inventory list; subfolders open in the detail pane. Back on the detail side pops the items
 * stack and, with nothing left to pop, shows the master fragment again if it is not the one
 * displayed. The three menu launchers share one detail tag.
 */
using Android.OS;
using Android.Support.V4.App;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Estimate.Factories;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items.Inventory;

namespace EldeRex.Estimate.Navigators
{
    public class SketchNavigator : BaseNavigator, ISketchNavigator
    {
        private const int SketchContent = 2131231001;
        private const int ItemContent = 2131231001;

        private const string CurrentFragmentKey = "SketchNavigator.CurrentFragmentKey";

        /// <summary>
        /// Tag of the fragment last put in the shared container. It is set before each commit and
        /// restored under CurrentFragmentKey.
        /// </summary>
        protected string _currentFragmentTag;

        protected override int MasterId => SketchContent;
        protected override int DetailId => ItemContent;
        public override int OverviewId => 2131230999;

        /// <summary>
        /// Null whenever the other pane's fragment is the one displayed, even though both current
        /// tags stay set.
        /// </summary>
        public override Fragment CurrentMasterFragment => _currentFragmentTag == _currentMasterFragmentTag ? _fm.FindFragmentByTag(_currentMasterFragmentTag) : null;
        public override Fragment CurrentDetailsFragment => _currentFragmentTag == _currentItemsFragmentTag ? _fm.FindFragmentByTag(_currentItemsFragmentTag) : null;

        public SketchNavigator(FragmentManager fm, Bundle savedState, Shared.Project.IProjectModel projectModel, Shared.Logging.IMobileLogger logger) : base(fm, savedState, projectModel, logger)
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
            LaunchMasterFragment("SketchFragment");
        }

        /// <summary>
        /// Uses ChangeSubScreen, so the outgoing detail tag is not pushed.
        /// </summary>
        public override void LaunchDefaultDetailsScreen()
        {
            ChangeSubScreen("ItemsInventoryFragment");
        }

        /// <summary>
        /// Unlike the list-view navigators, subfolders go to the detail pane and push the previous
        /// detail tag. The fragment's own Tag is used as the key.
        /// </summary>
        public override void LaunchSubFoldersScreen(int groupId, string groupName, int groupDepth)
        {
            var subfolderList = SubFoldersInventoryFragment.Create(groupId, groupName, groupDepth);
            LaunchItemsFragment(subfolderList.Tag, subfolderList);
        }

        public override bool OnBackButton()
        {
            bool consumedBackAction = (CurrentDetailsFragment as IBackButtonListener)?.OnBackButton() ?? false;
            if (consumedBackAction)
            {
                return true;
            }

            // The Peek guard stops back from showing the tag that is already displayed.
            if (_previousItemsFragmentTagStack.Count > 0 && _previousItemsFragmentTagStack.Peek() != _currentFragmentTag)
            {
                ChangeSubScreen(_previousItemsFragmentTagStack.Pop());
                return true;
            }

            // If there is no fragment currently in master pane, relaunch the current master fragment
            if (CurrentMasterFragment == null)
            {
                // Clearing the detail tag first means CurrentDetailsFragment no longer matches
                // once the master is shown again. The tag passed equals the current master tag, so
                // nothing is pushed. False is returned even after the relaunch.
                _currentItemsFragmentTag = null;
                LaunchMasterFragment(_currentMasterFragmentTag);
            }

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
            // switches the master screen but returns false.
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

        /// <summary>
        /// The three menus share the tag "EldeRex.sketchdroid.DropDownList", and
        /// LaunchItemsFragment pushes only when the tag changes. Switching from one menu to another
        /// therefore adds no back entry. This one is built with no stored state, while
        /// LaunchSketchOptions uses the state stored under its factory key.
        /// </summary>
        public void LaunchSketchAndLevelMenu()
        {
            var fragment = _estimateFragmentFactory?.CreateFragment("EldeRex.Sketch.SelectionMenus.SketchAndLevelsMenu", null);
            LaunchItemsFragment("EldeRex.sketchdroid.DropDownList", fragment);
        }

        public void LaunchDistoMenu()
        {
            var newFragment = _estimateFragmentFactory?.CreateFragment("EldeRex.sketchdroid.distomenu", null);
            LaunchItemsFragment("EldeRex.sketchdroid.DropDownList", newFragment);
        }

        public void LaunchSketchOptions()
        {
            var newFragment = CreateFragment("EldeRex.Sketch.SelectionMenus.PreferencesMenu");
            LaunchItemsFragment("EldeRex.sketchdroid.DropDownList", newFragment);
        }

        /// <summary>
        /// Records the new tag before calling the base. Unlike ListViewNavigator, it stores no
        /// state for the previously displayed fragment here.
        /// </summary>
        protected override void ReplaceCurrentFragment(Fragment fragment, int contentContainerId, string curFragmentTag)
        {
            _currentFragmentTag = curFragmentTag;
            base.ReplaceCurrentFragment(fragment, contentContainerId, curFragmentTag);
        }
    }
}
