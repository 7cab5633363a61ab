/*
 * Edits an existing room or roof in the sketch. Factories store a dimension type and a group id in
 * the arguments. LoadModel finds the group, sets its display name and wraps it in an
 * AutoAddPrimitiveUpdateExisting. It then copies the wrapper's values into the page with the same
 * shape. LoadDataIntoView selects that page in the type selector, which Initialize disables.
 * Saving hands the wrapper and the page index to the model.
 */
using System.Linq;
using Android.OS;
using Android.Views;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using Shared.Project.SketchDimensioning;
using EldeRex.AndroidShared;
using Sketch.UI.Logic;
using Ixdalor.Helpers.SketchHelpers;
using PropID = Sketch.Busi.PropID;
using View = Android.Views.View;

namespace EldeRex.Sketch.DimensionDialogs
{
    public class EditSketchDimensionDialogFragment : SketchDimensionDialogFragment
    {
        private const string GroupIdKey = "com.fendanex.jalterel.SketchDimensionDialog.GroupId";

        public EditSketchDimensionDialogFragment()
        {
        }

        protected EditSketchDimensionDialogFragment(string title) : base(title)
        {
        }

        /// <summary>
        /// The room and roof factories differ only in the title and the dimension type they store.
        /// </summary>
        public static EditSketchDimensionDialogFragment EditRoomDialog(int id)
        {
            EditSketchDimensionDialogFragment dialogFragment = new EditSketchDimensionDialogFragment(Shared.Res.RS.DIMENSION_ROOM);
            dialogFragment.Arguments.PutInt(DimensionTypeKey, 0);
            dialogFragment.Arguments.PutInt(GroupIdKey, id);

            return dialogFragment;
        }

        public static EditSketchDimensionDialogFragment EditRoofDialog(int id)
        {
            EditSketchDimensionDialogFragment dialogFragment = new EditSketchDimensionDialogFragment(Shared.Res.RS.DIMENSION_ROOF);
            dialogFragment.Arguments.PutInt(DimensionTypeKey, 1);
            dialogFragment.Arguments.PutInt(GroupIdKey, id);

            return dialogFragment;
        }

        /// <summary>
        /// Set by LoadModel; LoadDataIntoView and SaveDimensionObject read it, so LoadModel must
        /// run first.
        /// </summary>
        private AutoAddPrimitiveUpdateExisting _prim;

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            base.Initialize(savedInstanceState, view);

            //Right now edit has no option to change group types
            _dimensionType.Enabled = false;
        }

        protected override void LoadModel(DimensionDialogType type)
        {
            base.LoadModel(type);

            if (type == DimensionDialogType.Room)
            {
                // Only room dialogs get the group-type property. First throws if no property has
                // PropID.GroupType.
                var groupingTypeProperty = _loader.SketchPropertiesModel.Properties.First(prop => prop.ID == PropID.GroupType);

                _model.GroupingTypeProperty = groupingTypeProperty;
            }

            int id = Arguments.GetInt(GroupIdKey);

            var workspaceController = ModelManager.CurrentProjectModel.WorkspaceController;

            var group = SketchGroupHelper.GetGroupById(id, workspaceController, ModelManager.CurrentProjectModel.WorkspaceModel);

            var host = workspaceController.IHost;

            // Only Room and Roof2 groups set the name; any other group leaves GroupingName as the
            // base load set it.
            switch (group)
            {
                case Room room:
                    _model.GroupingName = host.TranslateGroupNameToDisplay(room.Name);
                    break;
                case Roof2 roof:
                    _model.GroupingName = host.TranslateGroupNameToDisplay(roof.Name);
                    break;
            }

            _prim = new AutoAddPrimitiveUpdateExisting(group);

            var page = _model.Pages.FirstOrDefault(p => p.Shape == _prim.Shape);

            // Each wrapper value is written into every dimension group on the page that has a
            // field with the same key; values with no matching key are skipped.
            foreach (var i in _prim.Values)
            {
                foreach (var group1 in page.DimensionGroups)
                {
                    if (group1.DimensionValues.ContainsKey(i.Key))
                        group1.DimensionValues[i.Key].Value = IsMetric && i.Key == AutoAddValue.Slope ? SysCore.DegreesToSlope(i.Value) : i.Value;
                }
            }
        }

        protected override void LoadDataIntoView(DimensionDialogType type, Bundle savedInstanceState)
        {
            base.LoadDataIntoView(type, savedInstanceState);

            _dimensionType.SetSelection(_model.Pages.FindIndex(p => p.Shape == _prim.Shape));
        }

        protected override void SaveDimensionObject(int index)
        {
            _model.UpdateDimensionedGroup(_prim, index);
        }
    }
}
