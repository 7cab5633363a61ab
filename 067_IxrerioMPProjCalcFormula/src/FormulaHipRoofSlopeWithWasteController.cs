/*
 * Edits the with-waste variant of the hip-roof formula. The constructor copies the three roofs'
 * dimensions, the bundle count and the waste value from _formula into the inherited properties.
 * SaveFormulaValues writes them back by running the base save first and then storing
 * WastePercentage. On load, lengths, widths and rises are multiplied by 1524 and passed through
 * SysMath.KeepInRange, and WithWaste reports true.
 */
using Core.MP;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
    public class FormulaHipRoofSlopeWithWasteController : FormulaHipRoofBaseController<FormulaHRFW>
    {
        public FormulaHipRoofSlopeWithWasteController([NotNull] FormulaHRFW formula) : base(formula)
        {
            // Called after base(formula), so _formula is already available to LoadValues.
            LoadValues();
        }

        public override bool WithWaste
        {
            get { return true; }
        }

        protected override void SaveFormulaValues()
        {
            // The base save handles the roof fields shared with the no-waste variant, and only the
            // waste value is added here. Any further field specific to this variant belongs after
            // this call.
            base.SaveFormulaValues();
            _formula.Waste = WastePercentage;
        }

        [NotNull]
        public override string Title
        {
            get { return RS.FRMLA_HRFW_DESC; }
        }

        private void LoadValues()
        {
            // Roof1 maps to the MainRoof properties, Roof2 to TieInRoof and Roof3 to
            // SecondTieInRoof, the same mapping the no-waste controller uses.
            MainRoofLength = SysMath.KeepInRange(_formula.Roof1Length * 1524, FormulaHRFBaseProperties.MinRoofLengthProperty, FormulaHRFBaseProperties.MaxRoofLengthProperty);
            MainRoofWidth = SysMath.KeepInRange(_formula.Roof1Width * 1524, FormulaHRFBaseProperties.MinRoofWidthProperty, FormulaHRFBaseProperties.MaxRoofWidthProperty);
            MainRoofRise = SysMath.KeepInRange(_formula.Roof1Rise * 1524, FormulaHRFBaseProperties.MinRoofRiseProperty, FormulaHRFBaseProperties.MaxRoofRiseProperty);
            IsTieInRoofChecked = _formula.IsRoof1TieIn;

            TieInRoofLength = SysMath.KeepInRange(_formula.Roof2Length * 1524, FormulaHRFBaseProperties.MinRoofLengthProperty, FormulaHRFBaseProperties.MaxRoofLengthProperty);
            TieInRoofWidth = SysMath.KeepInRange(_formula.Roof2Width * 1524, FormulaHRFBaseProperties.MinRoofWidthProperty, FormulaHRFBaseProperties.MaxRoofWidthProperty);
            TieInRoofRise = SysMath.KeepInRange(_formula.Roof2Rise * 1524, FormulaHRFBaseProperties.MinRoofRiseProperty, FormulaHRFBaseProperties.MaxRoofRiseProperty);
            IsSecondTieInRoofChecked = _formula.IsRoof2TieIn;

            SecondTieInRoofLength = SysMath.KeepInRange(_formula.Roof3Length * 1524, FormulaHRFBaseProperties.MinRoofLengthProperty, FormulaHRFBaseProperties.MaxRoofLengthProperty);
            SecondTieInRoofWidth = SysMath.KeepInRange(_formula.Roof3Width * 1524, FormulaHRFBaseProperties.MinRoofWidthProperty, FormulaHRFBaseProperties.MaxRoofWidthProperty);
            SecondTieInRoofRise = SysMath.KeepInRange(_formula.Roof3Rise * 1524, FormulaHRFBaseProperties.MinRoofRiseProperty, FormulaHRFBaseProperties.MaxRoofRiseProperty);
            BundlesPerSquare = SysMath.KeepInRange(_formula.Bundle, FormulaHRFBaseProperties.MinBundlesProperty, FormulaHRFBaseProperties.MaxBundlesProperty);
            // Waste is taken as stored, with neither the 1524 factor nor a KeepInRange call.
            WastePercentage = _formula.Waste;
        }
    }
}
