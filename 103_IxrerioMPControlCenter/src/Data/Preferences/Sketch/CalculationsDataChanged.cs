/*
 * One bool flag per sketch calculation preference, grouped by the blank lines into the update
 * algorithm, roof waste, fill and overcut, behind/under/above-block removal, and opening handling;
 * every flag starts false.
 */
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.ControlCenter.Data.Preferences.Sketch
{
    public class CalculationsDataChanged : ChangeFlagsBase<CalculationsDataChanged>
    {
        public bool ManualUpdateAlgorithmChanged { get; set; }

        /// <summary>
        /// The general AutoCalcRoofWaste setting and each of its five parts have their own flags,
        /// so a change to one part does not mark the others.
        /// </summary>
        public bool AutoCalcRoofWasteChanged { get; set; }
        public bool AutoCalcRoofWasteRidgeHipCapChanged { get; set; }
        public bool AutoCalcRoofWasteRakeStarterChanged { get; set; }
        public bool AutoCalcRoofWasteStarterChanged { get; set; }
        public bool AutoCalcRoofWasteNoteChanged { get; set; }
        public bool AutoCalcRoofWasteValleysChanged { get; set; }

        public bool UseScrapChanged { get; set; }
        public bool MaxFillPiecesChanged { get; set; }
        public bool MinFillCutChanged { get; set; }
        public bool MinFillCutWidthChanged { get; set; }
        public bool RollLengthOverCutChanged { get; set; }
        public bool SeamAllowanceOvercutChanged { get; set; }
        public bool StairOvercutChanged { get; set; }

        public bool RemoveLFBehindBlockChanged { get; set; }
        public bool RemoveLFBehindBlockCeilingChanged { get; set; }
        public bool RemoveSFBehindBlockChanged { get; set; }
        public bool RemoveSFUnderBlockChanged { get; set; }
        public bool RemoveSFAboveBlockChanged { get; set; }

        /// <summary>
        /// Each opening kind, window, door and missing wall, has separate ignore and deduct flags,
        /// so editing one option leaves the other unmarked.
        /// </summary>
        public bool WindowIgnoreOpeningChanged { get; set; }
        public bool WindowDeductOpeningChanged { get; set; }

        public bool DoorIgnoreOpeningChanged { get; set; }        
        public bool DoorDeductOpeningChanged { get; set; }

        public bool MissingWallIgnoreOpeningChanged { get; set; }        
        public bool MissingWallDeductOpeningChanged { get; set; }
    }

}
