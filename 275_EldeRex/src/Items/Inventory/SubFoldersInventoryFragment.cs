/*
 * Shows the inventory list for one folder's subgroups at a given nesting depth. Create stores the
 * root group id, name and a depth-based tag in Arguments, and Title and Tag read them back.
 * LoadItemGroupingModel uses the id to open that subgroup. Store and Retrieve copy the same three
 * entries through a saved bundle so the fragment can be rebuilt. A change in sketch selection
 * leaves this view through the activity's back handling.
 */
using Android.OS;
using Shared.Project;
using Shared.Project.ItemEntry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EldeRex.AndroidShared.Interfaces;

namespace EldeRex.Items.Inventory
{
    public class SubFoldersInventoryFragment : ItemsInventoryFragment, IBundleStorage
    {
        #region members
        const string RootGroupIdKey = "RootGroupId";
        const string RootGroupNameKey = "RootGroupName";
        const string FragmentTagKey = "FragmentTag";
        const string FragmentClassName = nameof(SubFoldersInventoryFragment);
        /// <summary>
        /// Tags take the form class name, ".Depth", depth digit, such as
        /// "SubFoldersInventoryFragment.Depth1"; GetFragmentTagFromDepth finds them by that
        /// trailing digit.
        /// </summary>
        public const string FragmentTagDepth1 = FragmentClassName + DepthIdentifier +
                                                "1";

        public const string FragmentTagDepth2 = FragmentClassName + DepthIdentifier + "2";
        public const string FragmentTagDepth3 = FragmentClassName + DepthIdentifier + "3";
        public const string FragmentTagDepth4 = FragmentClassName + DepthIdentifier + "4";
        public const string FragmentTagDepth0 = FragmentClassName + DepthIdentifier + "0";

        /// <summary>
        /// This propety is required for the ActionBar title bar to display the correct title when user comes back in this view after navigating away.
        /// </summary>
        public override string Title
        {
            get
            {
                // Reads from Arguments, so it needs the bundle set by Create or Retrieve.
                return Arguments.GetString(RootGroupNameKey);
            }
        }

        public override string Tag
        {
            get
            {
                // Replaces the fragment's tag with the depth-based tag stored at creation.
                return Arguments.GetString(FragmentTagKey);
            }
        }

        const string DepthIdentifier = ".Depth";
        #endregion

        #region methods
        public static SubFoldersInventoryFragment Create(int rootGroupId, string rootGroupName, int rootGroupDepth)
        {
            var fragment = new SubFoldersInventoryFragment() { Arguments = new Bundle() };
            fragment.Arguments.PutInt(RootGroupIdKey, rootGroupId);
            fragment.Arguments.PutString(RootGroupNameKey, rootGroupName);
            // Example: depth 3 matches FragmentTagDepth3 and gives
            // "SubFoldersInventoryFragment.Depth3".
            fragment.Arguments.PutString(FragmentTagKey, GetFragmentTagFromDepth(fragment.GetType(), rootGroupDepth));


            return fragment;
        }

        protected override ItemsEntryGroupingModel LoadItemGroupingModel()
        {
            var factory = AndroidShared.ModelManager.CurrentProjectModel.ItemModelFactory;
            var flattener = AndroidShared.ModelManager.CurrentProjectModel.ItemsGroupFlattenerFactory.CreateSubgroupsFlattener();
            var itemGroupingModel = factory.CreateItemsEntryGroupingModel(flattener);
            // Moves the new grouping model to the stored root group so the list starts at that
            // folder's subgroups.
            itemGroupingModel.MoveToSubgroup(Arguments.GetInt(RootGroupIdKey));

            return itemGroupingModel;
        }

        public override void OnSketchSelectionChanged(List<int> newSelections)
        {
            // Any change in sketch selection leaves this subfolder view rather than refreshing it.
            Activity.OnBackPressed();
        }

        public override void Retrieve(Bundle bundle, string uniqueKey)
        {
            base.Retrieve(bundle, uniqueKey);

            // Arguments is rebuilt from the bundle, so Title, Tag and LoadItemGroupingModel see
            // the restored values.
            Arguments = new Bundle();
            Arguments.PutString(RootGroupNameKey, bundle.GetString(RootGroupNameKey));
            Arguments.PutInt(RootGroupIdKey, bundle.GetInt(RootGroupIdKey));
            Arguments.PutString(FragmentTagKey, bundle.GetString(FragmentTagKey));
        }

        public override void Store(Bundle bundle, string uniqueKey)
        {
            base.Store(bundle, uniqueKey);
            // These three entries use fixed keys, independent of uniqueKey, and must match the
            // keys read in Retrieve.
            bundle.PutString(RootGroupNameKey, Arguments.GetString(RootGroupNameKey));
            bundle.PutInt(RootGroupIdKey, Arguments.GetInt(RootGroupIdKey));
            bundle.PutString(FragmentTagKey, Arguments.GetString(FragmentTagKey));
        }

        public static string GetFragmentTagFromDepth(Type type, int depth)
        {
            // Takes the first public static field whose value ends with the depth digits. Depth 10
            // would match "...Depth0" as well, and a depth with no matching field gets a tag
            // built from the type name and the depth.
            return type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                        .Select(field => field.GetValue(null).ToString())
                        .FirstOrDefault(fieldValue => fieldValue.EndsWith(depth.ToString()))
                   ?? type.Name + DepthIdentifier + depth.ToString();
        }
        #endregion

    }
}
