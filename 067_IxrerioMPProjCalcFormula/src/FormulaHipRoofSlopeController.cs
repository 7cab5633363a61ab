/*
 * Edits a hip-roof formula of up to three roofs without waste. The constructor copies the stored
 * Roof1, Roof2 and Roof3 dimensions and the bundle count from _formula into the inherited
 * controller properties. Each length, width and rise is multiplied by 1524 and passed through
 * SysMath.KeepInRange with the FormulaHRFBaseProperties bounds. SaveFormulaValues is not
 * overridden here, so the inherited one applies, and WithWaste reports false.
 */
using Core.MP;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
    public class FormulaHipRoofSlopeController : FormulaHipRoofBaseController<FormulaHRF>
    {
        public FormulaHipRoofSlopeController([NotNull] FormulaHRF formula) : base(formula)
        {
            // Runs after base(formula) has been called, because LoadValues reads the formula
            // through _formula.
            LoadValues();
        }

        [NotNull]
        public override string Title
        {
            get { return RS.FRMLA_HRF_DESC; }
        }

        public override bool WithWaste
        {
            get { return false; }
        }

        private void LoadValues()
        {
            // Roof2 feeds the TieInRoof properties, Roof1 feeds MainRoof and Roof3 feeds
            // SecondTieInRoof. For example, a stored Roof2Length of 2 becomes 3048 before the
            // KeepInRange call.
            TieInRoofLength = SysMath.KeepInRange(_formula.Roof2Length * 1524, FormulaHRFBaseProperties.MinRoofLengthProperty, FormulaHRFBaseProperties.MaxRoofLengthProperty);
            TieInRoofWidth = SysMath.KeepInRange(_formula.Roof2Width * 1524, FormulaHRFBaseProperties.MinRoofWidthProperty, FormulaHRFBaseProperties.MaxRoofWidthProperty);
            TieInRoofRise = SysMath.KeepInRange(_formula.Roof2Rise * 1524, FormulaHRFBaseProperties.MinRoofRiseProperty, FormulaHRFBaseProperties.MaxRoofRiseProperty);
            IsSecondTieInRoofChecked = _formula.IsRoof2TieIn;

            MainRoofLength = SysMath.KeepInRange(_formula.Roof1Length * 1524, FormulaHRFBaseProperties.MinRoofLengthProperty, FormulaHRFBaseProperties.MaxRoofLengthProperty);
            MainRoofWidth = SysMath.KeepInRange(_formula.Roof1Width * 1524, FormulaHRFBaseProperties.MinRoofWidthProperty, FormulaHRFBaseProperties.MaxRoofWidthProperty);
            MainRoofRise = SysMath.KeepInRange(_formula.Roof1Rise * 1524, FormulaHRFBaseProperties.MinRoofRiseProperty, FormulaHRFBaseProperties.MaxRoofRiseProperty);
            IsTieInRoofChecked = _formula.IsRoof1TieIn;

            SecondTieInRoofLength = SysMath.KeepInRange(_formula.Roof3Length * 1524, FormulaHRFBaseProperties.MinRoofLengthProperty, FormulaHRFBaseProperties.MaxRoofLengthProperty);
            SecondTieInRoofWidth = SysMath.KeepInRange(_formula.Roof3Width * 1524, FormulaHRFBaseProperties.MinRoofWidthProperty, FormulaHRFBaseProperties.MaxRoofWidthProperty);
            SecondTieInRoofRise = SysMath.KeepInRange(_formula.Roof3Rise * 1524, FormulaHRFBaseProperties.MinRoofRiseProperty, FormulaHRFBaseProperties.MaxRoofRiseProperty);
            // Bundle goes through KeepInRange but, unlike the dimensions, is not multiplied by
            // 1524.
            BundlesPerSquare = SysMath.KeepInRange(_formula.Bundle, FormulaHRFBaseProperties.MinBundlesProperty, FormulaHRFBaseProperties.MaxBundlesProperty);
        }
    }
}
