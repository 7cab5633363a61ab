/*
 * An inventory list fragment rooted at one item group. Its group id, group name and fragment tag
 * live in Arguments, which are set by Create and rebuilt by Retrieve. The tag comes from the
 * nesting depth, so each level has its own entry in the fragment manager. Its grouping model uses
 * a subgroup flattener moved to the root group, and its list model starts with an empty group
 * selection. Store and Retrieve copy the three argument values to and from a bundle alongside the
 * base class's state.
 */
using System.Collections.Generic;
using Android.OS;
using Shared;
using Shared.Project.ItemEntry;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Estimate.Interfaces;

namespace EldeRex.Items.Inventory
{
    public class SubFoldersListViewInventoryFragment : ListViewItemsInventoryFragment, IBundleStorage
    {
        public const string RootGroupIdKey = "RootGroupId";
        public const string RootGroupNameKey = "RootGroupName";
        private const string FragmentTagKey = "FragmentTag";
        private const string FragmentClassName = nameof(SubFoldersListViewInventoryFragment);
        private const string DepthIdentifier = ".Depth";

        // Not nice, but we use the poor man's recursion: have a constant number of fragments defined.
        public const string FragmentTagDepth0 = FragmentClassName + DepthIdentifier + "0";
        public const string FragmentTagDepth1 = FragmentClassName + DepthIdentifier + "1";
        public const string FragmentTagDepth2 = FragmentClassName + DepthIdentifier + "2";
        public const string FragmentTagDepth3 = FragmentClassName + DepthIdentifier + "3";
        public const string FragmentTagDepth4 = FragmentClassName + DepthIdentifier + "4";
        
        /// <summary>
        /// Title and Tag read from Arguments, so they need Create or Retrieve to have filled them
        /// first.
        /// </summary>
        public override string Title =>
            Arguments.GetString(RootGroupNameKey);

        public override string Tag =>
            Arguments.GetString(FragmentTagKey);

        public static SubFoldersListViewInventoryFragment Create(int rootGroupId, string rootGroupName, int rootGroupDepth)
        {
            SubFoldersListViewInventoryFragment fragment = new SubFoldersListViewInventoryFragment {
                Arguments = new Bundle()
            };

            fragment.Arguments.PutInt(RootGroupIdKey, rootGroupId);
            fragment.Arguments.PutString(RootGroupNameKey, rootGroupName);
            // The tag is derived from the depth by
            // SubFoldersInventoryFragment.GetFragmentTagFromDepth, which keeps each nesting level
            // under a separate tag.
            fragment.Arguments.PutString(FragmentTagKey, SubFoldersInventoryFragment.GetFragmentTagFromDepth(typeof(SubFoldersListViewInventoryFragment), rootGroupDepth));

            return fragment;
        }

        public override void OnResume()
        {
            base.OnResume();

            (_provider?.ProvideManager() as IListViewManager)?.EnterSubFoldersScreen();
        }

        protected override bool ShowSketchesSpinner()
        {
            return false;
        }

        protected override ItemsEntryGroupingModel LoadItemGroupingModel()
        {
            ItemModelFactory itemModelFactory = ModelManager.CurrentProjectModel.ItemModelFactory;
            IItemsGroupFlattener flattener = ModelManager.CurrentProjectModel.ItemsGroupFlattenerFactory.CreateSubgroupsFlattener();
            ItemsEntryGroupingModel itemsEntryGroupingModel =
                itemModelFactory.CreateItemsEntryGroupingModel(flattener);

            // The flattened grouping is narrowed to the subtree of the root group id given to
            // Create.
            itemsEntryGroupingModel.MoveToSubgroup(Arguments.GetInt(RootGroupIdKey));
            
            return itemsEntryGroupingModel;
        }

        protected override ItemsEntryListModel CreateItemModel()
        {
            ItemsEntryListModel model = ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemsEntryListModel();
            // The list model begins with an empty list of selected groups.
            model.SetSelectedGroups(new List<int>(), true);
            return model;
        }

        public override void Retrieve(Bundle bundle, string uniqueKey)
        {
            base.Retrieve(bundle, uniqueKey);

            // Arguments is replaced as a whole. A missing group id reads back as 0, and a missing
            // name or tag as null.
            Arguments = new Bundle();
            Arguments.PutString(RootGroupNameKey, bundle.GetString(RootGroupNameKey));
            Arguments.PutInt(RootGroupIdKey, bundle.GetInt(RootGroupIdKey));
            Arguments.PutString(FragmentTagKey, bundle.GetString(FragmentTagKey));
        }

        public override void Store(Bundle bundle, string uniqueKey)
        {
            // The base class's state is stored first, then the three argument values under the
            // same keys that Retrieve reads.
            base.Store(bundle, uniqueKey);

            bundle.PutString(RootGroupNameKey, Arguments.GetString(RootGroupNameKey));
            bundle.PutInt(RootGroupIdKey, Arguments.GetInt(RootGroupIdKey));
            bundle.PutString(FragmentTagKey, Arguments.GetString(FragmentTagKey));
        }
    }
}
