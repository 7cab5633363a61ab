/*
 * Edits an items group that has no dimensions. A factory builds the fragment with the group id in
 * its arguments. LoadModel resolves that id through a list-view grouping model and sets the
 * display name. Initialize hides every dimension control. Saving passes the group's id and code to
 * the model, so LoadModel must run before SaveDimensionObject.
 */
using Android.OS;
using Android.Views;
using Shared.Data;
using Shared.Project.ItemEntry;
using EldeRex.AndroidShared;

namespace EldeRex.Sketch.DimensionDialogs
{
    public class EditNonDimensionedGroupFragment : CreatbrimeRelDimensionForListView
    {
        private const string GroupIdKey = "com.fendanex.jalterel.SketchDimensionDialog.GroupId";

        private ItemsGroup _selectedGroup;

        public EditNonDimensionedGroupFragment()
        {
        }

        private EditNonDimensionedGroupFragment(string title) : base(title)
        {
        }

        /// <summary>
        /// Stores the id under GroupIdKey so LoadModel can read it back from the arguments.
        /// </summary>
        public static EditNonDimensionedGroupFragment EditRoomDialog(int id)
        {
            EditNonDimensionedGroupFragment dialogFragment = new EditNonDimensionedGroupFragment(Shared.Res.RS.ROOM);
            dialogFragment.Arguments.PutInt(DimensionTypeKey, 0);
            dialogFragment.Arguments.PutInt(GroupIdKey, id);

            return dialogFragment;
        }

        protected override void LoadModel(DimensionDialogType type)
        {
            base.LoadModel(type);

            int id = Arguments.GetInt(GroupIdKey);

            IItemsGroupFlattener listViewFlattener = ModelManager.CurrentProjectModel.ItemsGroupFlattenerFactory
                .CreateListViewFlattener();
            ItemsEntryGroupingModel itemEntryGroupingModel = ModelManager.CurrentProjectModel.ItemModelFactory
                .CreateItemsEntryGroupingModel(listViewFlattener);

            // The group is found by moving the grouping model into the subgroup with this id and
            // reading CurrentGroup. The ?. passes a null name to the translation if CurrentGroup
            // is null.
            itemEntryGroupingModel.MoveToSubgroup(id);
            _selectedGroup = itemEntryGroupingModel.CurrentGroup;
            _model.GroupingName =
                ModelManager.CurrentProjectModel.WorkspaceController.IHost.TranslateGroupNameToDisplay(_selectedGroup?.GroupName);
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            base.Initialize(savedInstanceState, view);

            _dimensionType.Visibility = ViewStates.Gone;
            _roomType.Visibility = ViewStates.Gone;
            _dimensions.Visibility = ViewStates.Gone;
            _imageView.Visibility = ViewStates.Gone;
            _levels.Visibility = ViewStates.Gone;
            _dimensionedSwitch.Visibility = ViewStates.Gone;
        }

        protected override void SaveDimensionObject(int index)
        {
            // Only the id and code of the group stored by LoadModel are sent, so _selectedGroup
            // must already be set.
            _model.UpdateNonDimensionedGroup(_selectedGroup.GroupId, _selectedGroup.Code);
        }

        protected override bool GetIsRoomTypeVisible()
        {
            return false;
        }
    }
}
