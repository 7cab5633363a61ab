/*
 * Bundles the three sketch preference areas into child flag objects created at construction.
 */
using static Core.Data.PreferenceChanges;
using Ixrerio.MP.ControlCenter.Data.Preferences.Sketch.ViewEdit;

namespace Ixrerio.MP.ControlCenter.Data.Preferences.Sketch
{
    public class SketchPreferencesDataChanged : ChangeFlagsBase<SketchPreferencesDataChanged>
    {
        public ViewEditChanged ViewEditChanged { get; } = new ViewEditChanged();

        public PlacementDataChanged PlacementChanged { get; } = new PlacementDataChanged();

        public CalculationsDataChanged CalculationsChanged { get; } = new CalculationsDataChanged();

        /// <summary>
        /// Asks each group in turn and stops at the first that reports a change, since ||
        /// short-circuits.
        /// </summary>
        public override bool AnyChanged()
        {
            return ViewEditChanged.AnyChanged() || PlacementChanged.AnyChanged() || CalculationsChanged.AnyChanged();
        }
    }
}
