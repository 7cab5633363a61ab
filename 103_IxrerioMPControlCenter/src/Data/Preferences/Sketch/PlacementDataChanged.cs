/*
 * One bool flag per sketch placement default, covering ceiling height, wall type and thickness,
 * door and window sizes and styles, and staircase riser, tread and width; each starts false and is
 * independent of the others.
 */
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.ControlCenter.Data.Preferences.Sketch
{
    public class PlacementDataChanged : ChangeFlagsBase<PlacementDataChanged>
    {
        public bool CeilingHeightChanged { get; set; }

        public bool DefaultStaircaseCeilingTypeChanged { get; set; }

        public bool DefaultWallTypeChanged { get; set; }

        public bool DoorAngleChanged { get; set; }

        public bool DoorDistFromFloorChanged { get; set; }

        public bool DoorDoubleChanged { get; set; }

        public bool DoorHeightChanged { get; set; }

        public bool DoorStyleChanged { get; set; }

        public bool DoorSwingChanged { get; set; }

        public bool DoorTypeChanged { get; set; }

        public bool DoorWidthChanged { get; set; }

        /// <summary>
        /// The on/off setting and its length are tracked apart, so changing only the length sets
        /// ExtendExtWallsDownLengthChanged alone.
        /// </summary>
        public bool ExtendExtWallsDownChanged { get; set; }

        public bool ExtendExtWallsDownLengthChanged { get; set; }

        public bool IgnoreDoorOperationsChanged { get; set; }

        public bool RiserHeightChanged { get; set; }

        public bool ShowLabelChanged { get; set; }

        public bool StaircaseWidthChanged { get; set; }

        public bool TreadDepthChanged { get; set; }

        public bool WallThichnessChanged { get; set; }

        public bool WindowChoiceChanged { get; set; }

        public bool WindowDisplayGridChanged { get; set; }

        public bool WindowDistFromFloorChanged { get; set; }

        public bool WindowHeightChanged { get; set; }

        /// <summary>
        /// Window shape, type, choice and display grid each have their own flag, apart from the
        /// size and position flags around them.
        /// </summary>
        public bool WindowShapeChanged { get; set; }

        public bool WindowTypeChanged { get; set; }

        public bool WindowWidthChanged { get; set; }
    }
}
