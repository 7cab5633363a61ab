/*
 * Presents sketch calculation preferences from a CalculationsModel for binding. Each setter writes
 * straight to the model and raises a change named after its property, so the model holds every
 * value. The unit-scale properties pick their constants by Xm8State.IsGlobalVersion. The three
 * deduction thresholds use SketchUnitSquareFoot to convert between the model's stored value and
 * the one shown.
 */
using Ixrerio.MP.ControlCenter.Data.Preferences.Sketch;
using Ixrerio.MP.ControlCenter.Model.Preferences.Sketch;
using Jalterel.Core.Project;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using SketchDimensionUnit = Core.Sys.SketchDimensionUnit;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.Sketch
{
    public class CalculationsPresenter :  PreferencesPresenterBase<CalculationsDataChanged>
    {
        public CalculationsPresenter(CalculationsModel model) : base(model) {}

        /// <summary>
        /// Every property below reads and writes through this cast of the base's _model; the
        /// constructor accepts only a CalculationsModel.
        /// </summary>
        CalculationsModel CalcModel => _model as CalculationsModel;

        public bool AutoCalculateTotals
        {
            get { return CalcModel.AutoCalculateTotals; }
            set
            {
                CalcModel.AutoCalculateTotals = value;
                OnChange(nameof(AutoCalculateTotals));
            }
        }

        public bool AutoCalculateRoofWaste
        {
            get { return CalcModel.AutoCalculateRoofWaste; }
            set
            {
                CalcModel.AutoCalculateRoofWaste = value;
                OnChange(nameof(AutoCalculateRoofWaste));
            }
        }

        public bool IncludeRidgeHipCap
        {
            get { return CalcModel.IncludeRidgeHipCap; }
            set
            {
                CalcModel.IncludeRidgeHipCap = value;
                OnChange(nameof(IncludeRidgeHipCap));
            }
        }

        public bool IncludeRakeStarterCourse
        {
            get { return CalcModel.IncludeRakeStarterCourse; }
            set
            {
                CalcModel.IncludeRakeStarterCourse = value;
                OnChange(nameof(IncludeRakeStarterCourse));
            }
        }

        public bool IncludeStarterCourse
        {
            get { return CalcModel.IncludeStarterCourse; }
            set
            {
                CalcModel.IncludeStarterCourse = value;
                OnChange(nameof(IncludeStarterCourse));
            }
        }

        public bool ShowRoofWasteNotes
        {
            get { return CalcModel.ShowRoofWasteNotes; }
            set
            {
                CalcModel.ShowRoofWasteNotes = value;
                OnChange(nameof(ShowRoofWasteNotes));
            }
        }

        public ObservableCollection<KeyValuePair<int,string>> Valleys => CalcModel.Valleys;

        /// <summary>
        /// The getter uses the stored key as a position in Valleys, while the setter stores
        /// value.Key. Keys must therefore equal their positions, for example key 2 at index 2, and
        /// a key past the end throws on read.
        /// </summary>
        public KeyValuePair<int, string> SelectedValley
        {
            get { return Valleys[CalcModel.SelectedValley]; }
            set
            {
                CalcModel.SelectedValley = value.Key;
                OnChange(nameof(SelectedValley));
            }
        }

        /// <summary>
        /// Metric when the state is the global version; every unit-scale property below switches on
        /// this.
        /// </summary>
        public bool UseMetric => Xm8State.IsGlobalVersion;

        public SketchDimensionUnit Unit => UseMetric ? SketchDimensionUnit.Millimeters : SketchDimensionUnit.Foot;

        /// <summary>
        /// Area scale used by the three deduction thresholds; the other scales are exposed as is
        /// and are not used in this class.
        /// </summary>
        public int SketchUnitSquareFoot => UseMetric ? 25000000 : 2322576;

        public int SketchUnitFoot => UseMetric ? 1250 : 1524;

        public int SketchUnit6Feet => UseMetric ? 10000 : 9144;

        public int SketchUnit100Feet => UseMetric ? 150000 : 152400;

        public int ThousandFeet => UseMetric ? 333 : 1000;

        public bool UseScrap
        {
            get { return CalcModel.UseScrap; }
            set
            {
                CalcModel.UseScrap = value;
                OnChange(nameof(UseScrap));
            }
        }

        /// <summary>
        /// The fill and overcut values pass through to the model with no unit conversion, unlike
        /// the deduction thresholds.
        /// </summary>
        public int SelectedMaxFillPiece {
            get { return CalcModel.SelectedMaxFillPiece; }
            set {
                CalcModel.SelectedMaxFillPiece = value;
                OnChange(nameof(SelectedMaxFillPiece));
            }
        }

        public double SelectedMinFillCutLength {
            get { return CalcModel.SelectedMinFillCutLength; }
            set {
                CalcModel.SelectedMinFillCutLength = value;
                OnChange(nameof(SelectedMinFillCutLength));
            }
        }

        public double SelectedMinFillCutWidth {
            get { return CalcModel.SelectedMinFillCutWidth; }
            set {
                CalcModel.SelectedMinFillCutWidth = value;
                OnChange(nameof(SelectedMinFillCutWidth));
            }
        }

        public double SelectedRollLengthOvercut {
            get { return CalcModel.SelectedRollLengthOvercut; }
            set {
                CalcModel.SelectedRollLengthOvercut = value;
                OnChange(nameof(SelectedRollLengthOvercut));
            }
        }

        public double SelectedSeamAllowanceOvercut {
            get { return CalcModel.SelectedSeamAllowanceOvercut; }
            set {
                        CalcModel.SelectedSeamAllowanceOvercut = value;
                        OnChange(nameof(SelectedSeamAllowanceOvercut));
            }
        }

        public double SelectedStairOvercut {
            get { return CalcModel.SelectedStairOvercut; }
            set {
                CalcModel.SelectedStairOvercut = value;
                OnChange(nameof(SelectedStairOvercut));
            }
        }

        public bool RemoveLFAreaBehindBlockFloor {
            get { return CalcModel.RemoveLFAreaBehindBlockFloor; }
            set {
                CalcModel.RemoveLFAreaBehindBlockFloor = value;
                OnChange(nameof(RemoveLFAreaBehindBlockFloor));
            }
        }

        public bool RemoveLFAreaBehindBlockCeiling {
            get { return CalcModel.RemoveLFAreaBehindBlockCeiling; }
            set {
                CalcModel.RemoveLFAreaBehindBlockCeiling = value;
                OnChange(nameof(RemoveLFAreaBehindBlockCeiling));
            }
        }

        public bool RemoveSFAreaBehindBlock {
            get { return CalcModel.RemoveSFAreaBehindBlock; }
            set {
                CalcModel.RemoveSFAreaBehindBlock = value;
                OnChange(nameof(RemoveSFAreaBehindBlock));
            }
        }

        public bool RemoveSFAreaBehindBlockFloor {
            get { return CalcModel.RemoveSFAreaBehindBlockFloor; }
            set {
                CalcModel.RemoveSFAreaBehindBlockFloor = value;
                OnChange(nameof(RemoveSFAreaBehindBlockFloor));
            }
        }

        public bool RemoveSFAreaBehindBlockCeiling {
            get { return CalcModel.RemoveSFAreaBehindBlockCeiling; }
            set {
                CalcModel.RemoveSFAreaBehindBlockCeiling = value;
                OnChange(nameof(RemoveSFAreaBehindBlockCeiling));
            }
        }

        /// <summary>
        /// Each deduction pairs an on/off flag with a size threshold that is stored scaled and
        /// shown unscaled.
        /// </summary>
        public bool DeductWindowsFromWall {
            get { return CalcModel.DeductWindowsFromWall; }
            set {
                CalcModel.DeductWindowsFromWall = value;
                OnChange(nameof(DeductWindowsFromWall));
            }
        }

        /// <summary>
        /// The getter divides by SketchUnitSquareFoot and the setter multiplies by it. Entering 2
        /// stores 4,645,152 when not metric and 50,000,000 when metric, and reading gives 2 back.
        /// Switching UseMetric changes how an already stored threshold is shown.
        /// </summary>
        public double DeductWindowsIfGreaterThan {
            get { return CalcModel.DeductWindowsIfGreaterThan / SketchUnitSquareFoot; }
            set {
                CalcModel.DeductWindowsIfGreaterThan = value * SketchUnitSquareFoot;
                OnChange(nameof(DeductWindowsIfGreaterThan));
            }
        }

        public bool DeductDoorFromWall {
            get { return CalcModel.DeductDoorFromWall; }
            set {
                CalcModel.DeductDoorFromWall = value;
                OnChange(nameof(DeductDoorFromWall));
            }
        }

        /// <summary>
        /// Same area scale as the window threshold: 0.5 shown is 1,161,288 stored when not metric.
        /// </summary>
        public double DeductDoorIfGreaterThan {
            get { return CalcModel.DeductDoorIfGreaterThan / SketchUnitSquareFoot; }
            set {
                CalcModel.DeductDoorIfGreaterThan = value * SketchUnitSquareFoot;
                OnChange(nameof(DeductDoorIfGreaterThan));
            }
        }

        public bool DeductMissingWallFromWall {
            get { return CalcModel.DeductMissingWallFromWall; }
            set {
                CalcModel.DeductMissingWallFromWall = value;
                OnChange(nameof(DeductMissingWallFromWall));
            }
        }

        /// <summary>
        /// Same area scale again: 3 shown is 75,000,000 stored when metric.
        /// </summary>
        public double DeductMissingWallIfGreaterThan {
            get { return CalcModel.DeductMissingWallIfGreaterThan / SketchUnitSquareFoot; }
            set {
                CalcModel.DeductMissingWallIfGreaterThan = value * SketchUnitSquareFoot;
                OnChange(nameof(DeductMissingWallIfGreaterThan));
            }
        }
    }
}
