using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
    /// <summary>
    /// Edits a FormulaGRFW gable formula with waste. Like the GRF2 controller it builds on
    /// FormulaGableBaseController, but it also loads a second main roof rafter length and an
    /// anticipated waste percentage. The constructor scales stored values by 1524 and bounds them
    /// with the overrides below, which all take their limits from FormulaGRFWProperties; main and
    /// other rafter bounds are the same properties here. OnFocusChanged picks the help text and
    /// picture for the focused input, and SaveFormulaValues writes both main rafter lengths back
    /// after the base save.
    /// </summary>
    public sealed class FormulaGableWithWasteController : FormulaGableBaseController<FormulaGRFW>
    {
        public FormulaGableWithWasteController([NotNull] FormulaGRFW formula)
            : base(formula)
        {
            var minRLen = MinRoofLength;
            var maxRLen = MaxRoofLength;
            // One rafter range is shared by the second main rafter and both tie-in rafters.
            var minRLens = MinRafterLength;
            var maxRLens = MaxRafterLength;
            MainRoofLength = (_formula.Roof1Length * 1524d).KeepInRange(minRLen, maxRLen);
            // The main rafter uses MinMainRafterLength and MaxMainRafterLength, which in this
            // class return the same properties as the other rafter bounds.
            MainRoofRafterLength = (_formula.Rafter1Length * 1524d).KeepInRange(MinMainRafterLength, MaxMainRafterLength);
            MainRoofSecondRafterLength = (_formula.Rafter2Length * 1524d).KeepInRange(minRLens, maxRLens);
            TieInRoofLength = (_formula.Roof2Length * 1524d).KeepInRange(minRLen, maxRLen);
            TieInRoofWidth = (_formula.Roof2Width * 1524d).KeepInRange(MinRoofWidth, MaxRoofWidth);
            TieInRoofRafterLength = (_formula.Roof2RafterLength * 1524d).KeepInRange(minRLens, maxRLens);
            SecondTieInRoofLength = (_formula.Roof3Length * 1524d).KeepInRange(minRLen, maxRLen);
            SecondTieInRoofWidth = (_formula.Roof3Width * 1524d).KeepInRange(MinRoofWidth, MaxRoofWidth);
            SecondTieInRoofRafterLength = (_formula.Roof3RafterLength * 1524d).KeepInRange(minRLens, maxRLens);

            BundlesPerSquare = _formula.Bundle.KeepInRange(MinBundlesPerSquare, MaxBundlesPerSquare);
            // The waste value is also multiplied by 1524 before its bounds are applied; for
            // example, a stored Waste of 0.1 becomes 152.4 before KeepInRange.
            AnticipatedWastePercentage = (_formula.Waste * 1524d).KeepInRange(MinAnticipatedWaste, MaxAnticipatedWaste);

            Image = GetImageString(GABLE);
            // The tie-in flags are assigned last, after every dimension they govern has been
            // loaded.
            TieInChecked = _formula.IsRoof1TieIn;
            SecondTieInChecked = _formula.IsRoof2TieIn;
        }

        public override void OnFocusChanged([NotNull] string focusedControl)
        {
            switch (focusedControl)
            {
                // An unlisted control name returns early and changes neither Status nor Image.
                default:
                    return;
                case "Name":
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(GABLE);
                    break;

                // Waste and bundles have no picture of their own and show the plain gable picture.
                case "AnticipatedWastePercentage":
                    Status = RS.PROJCALCFORMULA_UI_GRFW_WASTE;
                    Image = GetImageString(GABLE);
                    break;
                case "BundlesPerSquare":
                    Status = RS.PROJCALCFORMULA_UI_GRFW_BUNDLE;
                    Image = GetImageString(GABLE);
                    break;
                case "MainRoofLength":
                    Status = RS.PROJCALCFORMULA_UI_GRFW_ROOF1_LENGTH;
                    Image = GetImageString(GABLE_ROOF_LENGTH);
                    break;
                case "MainRoofRafterLength":
                    Status = RS.PROJCALCFORMULA_UI_GRFW_RAFTER1_LENGTH;
                    Image = GetImageString(GABLE_NEAR_RAFTER_LENGTH);
                    break;
                // The second main rafter is the only input that uses the far rafter picture.
                case "MainRoofSecondRafterLength":
                    Status = RS.PROJCALCFORMULA_UI_GRFW_RAFTER2_LENGTH;
                    Image = GetImageString(GABLE_FAR_RAFTER_LENGTH);
                    break;
                case "SecondTieInRoofLength":
                    Status = RS.PROJCALCFORMULA_UI_GRFW_ROOF3_LENGTH;
                    Image = GetImageString(GABLE_TIE_IN_LENGTH);
                    break;
                case "SecondTieInRoofRafterLength":
                    Status = RS.PROJCALCFORMULA_UI_GRFW_ROOF3_RAFTER_LENGTH;
                    Image = GetImageString(GABLE_TIE_IN_RAFTER_LENGTH);
                    break;
                case "SecondTieInRoofWidth":
                    Status = RS.PROJCALCFORMULA_UI_GRFW_ROOF3_WIDTH;
                    Image = GetImageString(GABLE_TIE_IN_WIDTH);
                    break;
                case "TieInRoofLength":
                    Status = RS.PROJCALCFORMULA_UI_GRFW_ROOF2_LENGTH;
                    Image = GetImageString(GABLE_TIE_IN_LENGTH);
                    break;
                case "TieInRoofRafterLength":
                    Status = RS.PROJCALCFORMULA_UI_GRFW_ROOF2_RAFTER_LENGTH;
                    Image = GetImageString(GABLE_TIE_IN_RAFTER_LENGTH);
                    break;
                case "TieInRoofWidth":
                    Status = RS.PROJCALCFORMULA_UI_GRFW_ROOF2_WIDTH;
                    Image = GetImageString(GABLE_TIE_IN_WIDTH);
                    break;
            }
        }

        /// <summary>
        /// The base save runs first, and the two main rafter lengths are then written, each divided
        /// by 1524. For example, 3048 is stored as 2.
        /// </summary>
        protected override void SaveFormulaValues()
        {
            base.SaveFormulaValues();
            _formula.Rafter1Length = MainRoofRafterLength / 1524d;
            _formula.Rafter2Length = MainRoofSecondRafterLength / 1524d;
        }

        /// <summary>
        /// Unlike the GRF2 controller, the waste bounds come from formula properties rather than
        /// being fixed at 0.
        /// </summary>
        public override double MaxAnticipatedWaste => FormulaGRFWProperties.MaxWasteProperty;
        public override double MinAnticipatedWaste => FormulaGRFWProperties.MinWasteProperty;
        public override double MaxBundlesPerSquare => FormulaGRFWProperties.MaxBundlesProperty;
        public override double MinBundlesPerSquare => FormulaGRFWProperties.MinBundlesProperty;
        /// <summary>
        /// Main and other rafter bounds read the same two properties, so the main roof rafters
        /// share one range with the tie-in rafters.
        /// </summary>
        public override double MaxMainRafterLength => FormulaGRFWProperties.MaxRafterLengthProperty;
        public override double MinMainRafterLength => FormulaGRFWProperties.MinRafterLengthProperty;
        public override double MaxRafterLength => FormulaGRFWProperties.MaxRafterLengthProperty;
        public override double MinRafterLength => FormulaGRFWProperties.MinRafterLengthProperty;
        public override double MaxRoofLength => FormulaGRFWProperties.MaxRoofLengthProperty;
        public override double MinRoofLength => FormulaGRFWProperties.MinRoofLengthProperty;
        public override double MaxRoofWidth => FormulaGRFWProperties.MaxRoofWidthProperty;
        public override double MinRoofWidth => FormulaGRFWProperties.MinRoofWidthProperty;
        [NotNull]
        public override string Title => RS.FRMLA_GRFW_DESC;
        /// <summary>
        /// Returns true where the GRF2 controller returns false.
        /// </summary>
        public override bool WithWaste => true;
    }
}
