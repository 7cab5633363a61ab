/*
 * Backs a sketch dialog that adds a dimensioned room, roof or stair group to the current project.
 * Each factory stores its dialog type in Arguments under DimensionTypeKey, and later steps read
 * that value back. For rooms, LoadModel also attaches a grouping-type property to the model and
 * fills the model's grouping names from its options. SaveDimensionObject asks the model to add the
 * group: on failure it shows the result's description in an error dialog, and on success it logs
 * an analytics event. That event's type string is derived from the shape on the selected page.
 */
using Android.OS;
using Java.Lang;
using Shared.Extensions;
using Shared.Logging;
using Shared.Logging.AnalyticsLogging;
using Shared.Logging.AnalyticsStrings;
using Shared.Project.SketchDimensioning;
using Shared.Res;
using Sketch.Busi;
using Sketch.Sys;
using Sketch.UI.Logic;
using System.Linq;
using Jalterel.Core.Project;

using static EldeRex.AndroidShared.ModelManager;
using FeatureLogging = Shared.Logging.AnalyticsLogging.FeatureLogging;

namespace EldeRex.Sketch.DimensionDialogs
{
    /// <summary>
    /// Also implements ICanAddAnotherGroup: CreateAddAnotherParams hands back enough state to open
    /// another dialog of the same kind.
    /// </summary>
    public class CreatbrimeRelDimensionDialogFragment : SketchDimensionDialogFragment, Items.ICanAddAnotherGroup
    {
        public CreatbrimeRelDimensionDialogFragment() { }

        protected CreatbrimeRelDimensionDialogFragment(string title) : base(title) { }

        public static SketchDimensionDialogFragment CreateRoofDialog()
        {
            var dialog = new CreatbrimeRelDimensionDialogFragment(RS.DIMENSION_ROOF);
            // The stored type is what LogDimensionedObjectAdded switches on and what
            // CreateAddAnotherParams copies forward.
            dialog.Arguments.PutInt(DimensionTypeKey, (int)DimensionDialogType.Roof);
            return dialog;
        }

        public static SketchDimensionDialogFragment CreateRoomDialog()
        {
            var dialog = new CreatbrimeRelDimensionDialogFragment(RS.DIMENSION_ROOM);
            dialog.Arguments.PutInt(DimensionTypeKey, (int)DimensionDialogType.Room);
            return dialog;
        }

        public static SketchDimensionDialogFragment CreateStairDialog()
        {
            var dialog = new CreatbrimeRelDimensionDialogFragment(RS.DIMENSION_STAIRS);
            dialog.Arguments.PutInt(DimensionTypeKey, (int)DimensionDialogType.Stair);
            return dialog;
        }

        protected override void LoadModel(DimensionDialogType type)
        {
            base.LoadModel(type);
            if (type == DimensionDialogType.Room)
            {
                var controller = CurrentProjectModel.WorkspaceController;
                // The grouping options for rooms come from a property whose default is
                // GroupingType.Unknown, and new rooms start ungrouped.
                var groupingTypeProperty = new Property(PropID.GroupType, GroupingType.Unknown, controller.IsMetric);
                // The property must be on the model before SetGroupingNamesFromProperty runs,
                // because that method reads it back from _model.GroupingTypeProperty.
                _model.GroupingTypeProperty = groupingTypeProperty;
                SetGroupingNamesFromProperty();
                _model.GroupingType = GroupingType.Unknown;
            }
        }

        protected override void SaveDimensionObject(int index)
        {
            // A result code other than RC_OK means the group was not added; result.Desc supplies
            // the text shown to the user.
            var result = _model.AddDimensionedGroup(index);
            if (result.Code != ResultCodes.RC_OK)
            {
                // Set false on failure and true on success, so the positive button's dismissal
                // depends on whether the add succeeded.
                DismissOnPositiveButton = false;
                AndroidShared.Dialogs.XactMessageDialogFragment.CreateDismissing(RS.ERROR, result.Desc, RS.OK).Show(FragmentManager, FragmentTag);
            }
            else
            {
                DismissOnPositiveButton = true;
                LogDimensionedObjectAdded();
            }
        }

        private void LogDimensionedObjectAdded()
        {
            // -1 means no type was stored, and nothing is logged then. A stored value outside
            // Room, Roof and Stair also matches no case and logs nothing.
            var type = Arguments.GetInt(DimensionTypeKey, -1);
            if (type != -1)
            {
                // The shape comes from the page selected when the save happened.
                var shape = _model.Pages[SelectedDimensionPageIndex].Shape;
                switch ((DimensionDialogType)type)
                {
                    case DimensionDialogType.Room:
                        LogRoomCreated(shape);
                        break;
                    case DimensionDialogType.Roof:
                        LogRoofCreated(shape);
                        break;
                    case DimensionDialogType.Stair:
                        LogStairCreated(shape);
                        break;
                }
            }
        }

        protected virtual void LogRoofCreated(AutoAddShape shape)
        {
            var roofType = GetDimensionedTypeString(shape, DimensionedRoofType.Unknown);
            FeatureLogging.SketchLogger.NewDimensionedRoofCreated(roofType);
        }

        protected virtual void LogRoomCreated(AutoAddShape shape)
        {
            var roomType = GetDimensionedTypeString(shape, DimensionedRoomType.Unknown);
            FeatureLogging.SketchLogger.NewDimensionedRoomCreated(roomType);
        }

        protected virtual void LogStairCreated(AutoAddShape shape)
        {
            var stairType = GetDimensionedTypeString(shape, DimensionedStairType.Unknown);
            FeatureLogging.SketchLogger.NewDimensionedStair(stairType);
        }

        /// <summary>
        /// Maps a shape to an analytics value and keeps it only if it is of type T, so one shape
        /// table serves the room, roof and stair loggers. Shapes not listed, and shapes whose value
        /// belongs to another category, yield defaultValue.
        /// </summary>
        protected T GetDimensionedTypeString<T>(AutoAddShape shape, T defaultValue) where T : IAnalyticsString
        {
            IAnalyticsString type;

            switch (shape)
            {
                case AutoAddShape.Sloped:
                    type = DimensionedRoomType.Sloped;
                    break;
                case AutoAddShape.Peaked:
                    type = DimensionedRoomType.Peaked;
                    break;
                case AutoAddShape.Tray:
                    type = DimensionedRoomType.Tray;
                    break;
                case AutoAddShape.Flat:
                    type = DimensionedRoomType.Box;
                    break;
                case AutoAddShape.Angled:
                    type = DimensionedRoomType.IntersectingCubes;
                    break;
                case AutoAddShape.LShaped:
                    type = DimensionedRoomType.LShaped;
                    break;
                case AutoAddShape.Stair:
                    type = DimensionedStairType.Staircase;
                    break;
                case AutoAddShape.LShapeStair:
                    type = DimensionedStairType.LShapedStaircase;
                    break;
                case AutoAddShape.Gable:
                    type = DimensionedRoofType.Gable;
                    break;
                case AutoAddShape.Hip:
                    type = DimensionedRoofType.Hip;
                    break;
                default:
                    type = null;
                    break;
            }

            // Example: a Sloped shape gives DimensionedRoomType.Sloped. With T as
            // DimensionedRoofType the check fails, so LogRoofCreated reports
            // DimensionedRoofType.Unknown.
            return type is T t ? t : defaultValue;
        }

        private void SetGroupingNamesFromProperty()
        {
            var property = _model.GroupingTypeProperty;
            // Default options are set and localized before they are read, so the names added come
            // from the localized display strings.
            property.SetDefaultGroupingTypeOptions();
            property.Localize();
            // Each option's display string is added to GroupingNames together with its item cast
            // to GroupingType. The lambda's second parameter is the element index and is not used.
            property.GetOptions().Select((item, type) => new { Name = item.DisplayString, Type = (GroupingType)item.Item }).ToList().ForEach(item => _model.GroupingNames.Add(item.Name, item.Type));
        }

        public Bundle CreateAddAnotherParams()
        {
            var extras = new Bundle();
            // Carries forward the dialog type, or -1 if none was stored, along with the selected
            // page index under GroupTypeKey.
            extras.PutInt(DimensionTypeKey, Arguments.GetInt(DimensionTypeKey, -1));
            extras.PutInt(GroupTypeKey, SelectedDimensionPageIndex);

            return extras;
        }
    }
}
