/*
 * One bool flag per view/edit user preference for the sketch, covering display toggles, font and
 * handle sizes, rounding, snapping and grid settings; each starts false and changes only when set,
 * and ViewEditChanged reads the group through the inherited AnyChanged.
 */
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.ControlCenter.Data.Preferences.Sketch.ViewEdit
{
    public class ViewEditUserPrefsChanged : ChangeFlagsBase<ViewEditUserPrefsChanged>
    {
        public bool AddExtLevelChanged { get; set; }

        public bool BaseFontSizeChanged { get; set; }

        /// <summary>
        /// Showing a grid and its size are separate flags, as are snap-to-grid and its size further
        /// down, so a size change alone leaves the toggle flag false.
        /// </summary>
        public bool DisplayGridChanged { get; set; }

        public bool DisplayValidationChanged { get; set; }

        public bool DisplayGridSizeChanged { get; set; }

        public bool EnableDistoIntegrationChanged { get; set; }

        public bool EditHandleSizeChanged { get; set; }

        public bool LevelElevationChanged { get; set; }

        public bool MeasurementFontSizeChanged { get; set; }

        public bool MeasurementRoundingChanged { get; set; }

        /// <summary>
        /// MergeSnap and MergeSnapSize follow the same split between toggle and size.
        /// </summary>
        public bool MergeSnapChanged { get; set; }

        public bool MergeSnapSizeChanged { get; set; }

        public bool RoofIntersectChanged { get; set; }

        public bool RoofMeasurementRoundingChanged { get; set; }

        public bool SelectedConfidenceChanged { get; set; }

        public bool SelectedRotateModeChanged { get; set; }

        public bool ShowAllMeasurementsChanged { get; set; }

        public bool ShowAnnotationsChanged { get; set; }

        public bool ShowBearingWallChanged { get; set; }

        public bool ShowCeilingSurfacesChanged { get; set; }

        public bool ShowFloorCoveringChanged { get; set; }

        public bool ShowFootingsChanged { get; set; }

        public bool ShowFramingChanged { get; set; }

        /// <summary>
        /// ShowGrid and ShowGrid3D are distinct from DisplayGrid above; each has its own flag.
        /// </summary>
        public bool ShowGridChanged { get; set; }

        public bool ShowGrid3DChanged { get; set; }

        public bool ShowLabelsChanged { get; set; }

        public bool ShowLegendChanged { get; set; }

        public bool ShowRoofAnnotationChanged { get; set; }

        public bool ShowRoofLocksChanged { get; set; }

        public bool ShowTipboxChanged { get; set; }

        public bool ShowUnderlayChanged { get; set; }

        public bool SnapGridChanged { get; set; }

        public bool SnapGridSizeChanged { get; set; }

        public bool SubroomLabelOptionChanged { get; set; }

        public bool ViewDetailChanged { get; set; }
    }
}
