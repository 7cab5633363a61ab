/*
 * Navigates the sketch screen. The master container holds the sketch or a drop-down menu, and the
 * details container holds inventory and item fragments. The current fragments are looked up by the
 * tags kept for the current master and items fragment. Back handling gives the details fragment
 * the first chance to consume the press, then pops the previous items tag stack, and finally
 * removes the details fragment and returns false. There is no secondary back stack.
 */
using Android.OS;
using Android.Support.V4.App;
using Shared.Logging;
using Shared.Project;
using Shared.Util;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items.Inventory;
using Fragment = Android.Support.V4.App.Fragment;

namespace EldeRex.Estimate.Navigators
{
    public class SketchWithItemDrawerNavigator : BaseNavigator, ISketchNavigator
    {
        protected override int MasterId => SketchContent;
        protected override int DetailId => ItemContent;
        private const int SketchContent = Resource.Id.fragment_workspace_holder;
        private const int ItemContent = Resource.Id.ItemFragment;
        /// <summary>
        /// FindFragmentByTag returns null when no fragment carries the tag, so both properties can
        /// be null.
        /// </summary>
        public override Fragment CurrentMasterFragment => _fm.FindFragmentByTag(_currentMasterFragmentTag);
        public override Fragment CurrentDetailsFragment => _fm.FindFragmentByTag(_currentItemsFragmentTag);
        public override int OverviewId => Resource.Id.xObject_Sketch_ItemView;

        public SketchWithItemDrawerNavigator(FragmentManager fm,
                                             Bundle savedState,
                                             IProjectModel projectModel,
                                             IMobileLogger logger)
            : base(fm, savedState, projectModel, logger)
        {
        }

        public override void LaunchDefaultScreen()
        {
            LaunchMasterFragment("SketchFragment");
        }

        public override void LaunchDefaultDetailsScreen()
        {
            LaunchItemsFragment("ItemsInventoryFragment");
        }

        public override void LaunchSubFoldersScreen(int groupId, string groupName, int groupDepth)
        {
            SubFoldersInventoryFragment newDetails = SubFoldersInventoryFragment.Create(groupId, groupName, groupDepth);
            // The new fragment is passed together with its own Tag, so no other fragment is
            // created for it.
            LaunchItemsFragment(newDetails.Tag, newDetails);
        }

        public override bool OnBackButton()
        {
            // A details fragment implementing IBackButtonListener can consume the press, and then
            // nothing else happens.
            if (CurrentDetailsFragment is IBackButtonListener backButtonListener && backButtonListener.OnBackButton())
                return true;

            if (_previousItemsFragmentTagStack.Count > 0)
            {
                string tag = _previousItemsFragmentTagStack.Pop();
                // The previous items screen is restored from the popped tag, and the press counts
                // as handled.
                ChangeSubScreen(tag);
                return true;
            }

            // With nothing left to pop, the details fragment is removed and false lets the manager
            // close its pane.
            RemoveCurrentDetailsFragment();
            return false;
        }

        public override bool OnSecondaryBackButton()
        {
            // Always false, so a manager calling it always runs its own fallback.
            return false;
        }
        
        public void LaunchSketchAndLevelMenu()
        {
            // The factory is used with null-conditional access, so the fragment may be null. Both
            // menus use the same master tag.
            Fragment f = _estimateFragmentFactory?.CreateFragment("EldeRex.Sketch.SelectionMenus.SketchAndLevelsMenu", null);
            LaunchMasterFragment("EldeRex.sketchdroid.DropDownList", f);
        }

        public void LaunchDistoMenu()
        {
            Fragment f = _estimateFragmentFactory?.CreateFragment("EldeRex.sketchdroid.distomenu", null);
            LaunchMasterFragment("EldeRex.sketchdroid.DropDownList", f);
        }

        public void LaunchSketchOptions()
        {
            // Unlike the other menus, the preferences menu goes into the items container, not the
            // master container.
            Fragment f = CreateFragment("EldeRex.Sketch.SelectionMenus.PreferencesMenu");
            LaunchItemsFragment("EldeRex.sketchdroid.DropDownList", f);
        }

        private void RemoveCurrentDetailsFragment()
        {
            // The fragment is saved under its tag before removal. The tag is cleared only when a
            // fragment was actually found and removed.
            SaveFragment(_currentItemsFragmentTag);
            Fragment itemsFragment = CurrentDetailsFragment;
            if (itemsFragment != null)
            {
                _fm.BeginTransaction()
                   .Remove(itemsFragment)
                   .Commit();
                _currentItemsFragmentTag = null;
            }
        }
    }
}
