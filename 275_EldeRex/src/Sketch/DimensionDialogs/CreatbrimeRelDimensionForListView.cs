using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Extensions;
using Shared.Logging.AnalyticsLogging;
using Shared.Logging.AnalyticsStrings;
using Shared.Project.SketchDimensioning;
using Shared.Res;
using Sketch.Busi;
using Sketch.Interface;
using System.Collections.Generic;
using System.Linq;
using EldeRex.AndroidShared.Controls;
using static EldeRex.AndroidShared.ModelManager;
using View = Android.Views.View;
using FeatureLogging = Shared.Logging.AnalyticsLogging.FeatureLogging;

namespace EldeRex.Sketch.DimensionDialogs
{
    public class CreatbrimeRelDimensionForListView : CreatbrimeRelDimensionDialogFragment, Android.Widget.CompoundButton.IOnCheckedChangeListener
    {
        protected XactSpinner _levels;
        protected SwitchCompat _dimensionedSwitch;
        private List<LevelPropData> _levelsData;

        public CreatbrimeRelDimensionForListView() { }

        protected CreatbrimeRelDimensionForListView(string title) : base(title)
        {
            // intentionally left blank
        }

        public static CreatbrimeRelDimensionForListView CreateRoomDialog()
        {
            var dialog = new CreatbrimeRelDimensionForListView(RS.DIMENSION_ROOM);
            dialog.Arguments.PutInt(DimensionTypeKey, (int)DimensionDialogType.Room);
            return dialog;
        }

        public static CreatbrimeRelDimensionForListView CreateRoofDialog()
        {
            var dialog = new CreatbrimeRelDimensionForListView(RS.DIMENSION_ROOF);
            dialog.Arguments.PutInt(DimensionTypeKey, (int)DimensionDialogType.Roof);
            return dialog;
        }

        public static CreatbrimeRelDimensionForListView CreateDimensionDialogWithArguments(string title, Bundle bundle)
        {
            var dialog = new CreatbrimeRelDimensionForListView(title);
            dialog.Arguments.PutAll(bundle);
            return dialog;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            var controller = CurrentProjectModel.WorkspaceController;
            _levelsData = controller.GetLevelPropData().OrderByDescending(level => level.Elevation).ToList();

            _levels = view.FindViewById<XactSpinner>(Resource.Id.LayoutSketchCreateRoomLevelSpinner);
#if !SKYLINE_COW
            _levels.Visibility = ViewStates.Visible;
            _levels.SetOptions(_levelsData.Select(level => level.Name).ToArray());
            _levels.SetSelection(_levelsData.FindIndex(level => level.Code == controller.GetCurrentLevel().Code));
            _levels.SetListener(this);
#endif
            _dimensionedSwitch = view.FindViewById<SwitchCompat>(Resource.Id.layout_sketch_toggle_dimensioned);
            _dimensionedSwitch.Text = RS.DIMENSIONED;
            _dimensionedSwitch.SetOnCheckedChangeListener(this);
            _dimensionedSwitch.Visibility = Arguments.GetInt(DimensionTypeKey) == (int)DimensionDialogType.Room ? ViewStates.Visible : ViewStates.Gone;

            base.Initialize(savedInstanceState, view);
        }

        protected override void LogRoomCreated(AutoAddShape shape)
        {
            if (IsStairs(shape))
            {
                var stairType = GetDimensionedTypeString(shape, DimensionedStairType.Unknown);
                FeatureLogging.SketchLogger.NewDimensionedStair(stairType);
            }
            else
                base.LogRoomCreated(shape);
        }

        protected override void GenerateRoomData()
        {
            DimensioningDataGenerator.AddRoomData(_model, IsMetric, true);
        }

        public override void OnItemSelected(XactSpinner view, string value, int position)
        {
            if (view == _levels)
            {
                var level = _levelsData.First(lvl => lvl.Code == _levelsData.ElementAt(position).Code);
                CurrentProjectModel.WorkspaceController.SetCurrentLevel(level.ID);
            }
            else
            {
                base.OnItemSelected(view, value, position);
            }
        }

        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            var visibility = isChecked ? ViewStates.Visible : ViewStates.Gone;
            _dimensions.Visibility = visibility;
            _dimensionType.Visibility = visibility;
            _imageView.Visibility = visibility;
            _roomType.Visibility = GetIsRoomTypeVisible() ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override void SaveDimensionObject(int index)
        {
            if (_dimensionedSwitch.Checked)
            {
                base.SaveDimensionObject(index);
            }
            else
            {
                var level = CurrentProjectModel.WorkspaceController.GetCurrentLevel();
                _model.AddNonDimensionedGroup(level.GrpID, index);
            }
        }

        protected override bool GetIsRoomTypeVisible()
        {
            return _dimensionedSwitch.Checked && base.GetIsRoomTypeVisible();
        }
    }
}
