/*
 * Adapts a FormulaGRF2 gable formula for editing. The constructor reads each roof dimension from
 * the formula, multiplies it by 1524 and passes it through KeepInRange with the bounds that this
 * class's overrides take from FormulaGRF2Properties, then sets the two tie-in flags.
 * OnFocusChanged maps the name of the focused input to a help string and a picture name.
 * SaveFormulaValues writes values back after the base save, dividing by 1524. For this formula
 * both waste bounds are 0 and WithWaste is false.
 */
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
    public sealed class FormulaGableController : FormulaGableBaseController<FormulaGRF2>
    {
        public FormulaGableController([NotNull] FormulaGRF2 formula)
            : base(formula)
        {
            // The roof length bounds are read once into locals because the main roof and both
            // tie-in lengths use the same range.
            var minRLen = MinRoofLength;
            var maxRLen = MaxRoofLength;
            // Worked example: a stored Roof1Length of 2 becomes 3048 before KeepInRange applies
            // MinRoofLength and MaxRoofLength, so the property holds the scaled value and not the
            // stored one.
            MainRoofLength = (_formula.Roof1Length * 1524d).KeepInRange(minRLen, maxRLen);
            // The main roof rafter has its own bounds, MinMainRafterLength and
            // MaxMainRafterLength, while both tie-in rafters below use MinRafterLength and
            // MaxRafterLength.
            MainRoofRafterLength = (_formula.Roof1RafterLength * 1524d).KeepInRange(MinMainRafterLength, MaxMainRafterLength);
            TieInRoofLength = (_formula.Roof2Length * 1524d).KeepInRange(minRLen, maxRLen);
            TieInRoofWidth = (_formula.Roof2Width * 1524d).KeepInRange(MinRoofWidth, MaxRoofWidth);
            TieInRoofRafterLength = (_formula.Roof2RafterLength * 1524d).KeepInRange(MinRafterLength, MaxRafterLength);
            SecondTieInRoofLength = (_formula.Roof3Length * 1524d).KeepInRange(minRLen, maxRLen);
            SecondTieInRoofWidth = (_formula.Roof3Width * 1524d).KeepInRange(MinRoofWidth, MaxRoofWidth);
            SecondTieInRoofRafterLength = (_formula.Roof3RafterLength * 1524d).KeepInRange(MinRafterLength, MaxRafterLength);
            // Bundle is not scaled by 1524; only its range is applied.
            BundlesPerSquare = _formula.Bundle.KeepInRange(MinBundlesPerSquare, MaxBundlesPerSquare);
            Image = GetImageString(GABLE);
            // The tie-in flags are set after every dimension has been loaded, so whatever the base
            // setters do on these assignments sees the loaded values.
            TieInChecked = _formula.IsRoof1TieIn;
            SecondTieInChecked = _formula.IsRoof2TieIn;
        }

        /// <summary>
        /// There is no default branch, so a control name that is not listed leaves Status and Image
        /// as they were.
        /// </summary>
        public override void OnFocusChanged([NotNull] string focusedControl)
        {
            switch (focusedControl)
            {
                case "Name":
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(GABLE);
                    break;
                case "BundlesPerSquare":
                    Status = RS.PROJCALCFORMULA_UI_GRF2_BUNDLE;
                    Image = GetImageString(GABLE);
                    break;
                case "MainRoofLength":
                    Status = RS.PROJCALCFORMULA_UI_GRF2_ROOF1_LENGTH;
                    Image = GetImageString(GABLE_ROOF_LENGTH);
                    break;
                case "MainRoofRafterLength":
                    Status = RS.PROJCALCFORMULA_UI_GRF2_ROOF1_RAFTER_LENGTH;
                    Image = GetImageString(GABLE_NEAR_RAFTER_LENGTH);
                    break;
                // The second tie-in reuses the first tie-in's picture names, and only the help
                // string tells the two apart.
                case "SecondTieInRoofLength":
                    Status = RS.PROJCALCFORMULA_UI_GRF2_ROOF3_LENGTH;
                    Image = GetImageString(GABLE_TIE_IN_LENGTH);
                    break;
                case "SecondTieInRoofRafterLength":
                    Status = RS.PROJCALCFORMULA_UI_GRF2_ROOF3_RAFTER_LENGTH;
                    Image = GetImageString(GABLE_TIE_IN_RAFTER_LENGTH);
                    break;
                case "SecondTieInRoofWidth":
                    Status = RS.PROJCALCFORMULA_UI_GRF2_ROOF3_WIDTH;
                    Image = GetImageString(GABLE_TIE_IN_WIDTH);
                    break;
                case "TieInRoofLength":
                    Status = RS.PROJCALCFORMULA_UI_GRF2_ROOF2_LENGTH;
                    Image = GetImageString(GABLE_TIE_IN_LENGTH);
                    break;
                case "TieInRoofRafterLength":
                    Status = RS.PROJCALCFORMULA_UI_GRF2_ROOF2_RAFTER_LENGTH;
                    Image = GetImageString(GABLE_TIE_IN_RAFTER_LENGTH);
                    break;
                case "TieInRoofWidth":
                    Status = RS.PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTH;
                    Image = GetImageString(GABLE_TIE_IN_WIDTH);
                    break;
            }
        }

        /// <summary>
        /// The base save runs first, and this override then adds the main rafter length.
        /// </summary>
        protected override void SaveFormulaValues()
        {
            base.SaveFormulaValues();
            // This divides by 1524 and so reverses the constructor's scaling; for example, 3048 is
            // saved as 2. Because this is the last write in the method, this value is what
            // Roof1RafterLength holds afterwards.
            _formula.Roof1RafterLength = MainRoofRafterLength / 1524d;
        }

        /// <summary>
        /// With both waste bounds at 0, any waste value passed through these bounds can only be 0.
        /// </summary>
        public override double MaxAnticipatedWaste => 0;
        public override double MinAnticipatedWaste => 0;
        public override double MaxBundlesPerSquare => FormulaGRF2Properties.MaxBundlesProperty;
        public override double MinBundlesPerSquare => FormulaGRF2Properties.MinBundlesProperty;
        /// <summary>
        /// The main rafter bounds come from separate properties from the other rafter bounds, so
        /// the two ranges can differ.
        /// </summary>
        public override double MaxMainRafterLength => FormulaGRF2Properties.MaxMainRafterLengthProperty;
        public override double MinMainRafterLength => FormulaGRF2Properties.MinMainRafterLengthProperty;
        public override double MaxRafterLength => FormulaGRF2Properties.MaxOtherRafterLengthProperty;
        public override double MinRafterLength => FormulaGRF2Properties.MinOtherRafterLengthProperty;
        public override double MaxRoofLength => FormulaGRF2Properties.MaxRoofLengthProperty;
        public override double MinRoofLength => FormulaGRF2Properties.MinRoofLengthProperty;
        public override double MaxRoofWidth => FormulaGRF2Properties.MaxRoofWidthProperty;
        public override double MinRoofWidth => FormulaGRF2Properties.MinRoofWidthProperty;
        [NotNull]
        public override string Title => RS.FRMLA_GRF2_DESC;
        public override bool WithWaste => false;
    }
}
