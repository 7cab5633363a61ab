/*
 * Edits a FormulaGRF gable formula given by length, width and rise for a main roof and up to two
 * tie-in roofs, plus bundles per square. Unlike the other gable controllers it derives directly
 * from FormulaBusinessController and keeps every value in its own field; each setter stores the
 * value and then calls OnChange with a lambda naming that property. The constructor loads values
 * scaled by 1524 and bounded with FormulaHRFBaseProperties limits, then sets the tie-in flags,
 * whose setters reset the dependent dimensions when cleared. SaveFormulaValues reverses the
 * scaling and writes 0 for tie-ins that are not checked. ValidateFormula yields one message for
 * each failed check.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
    public class FormulaGableSlopeController : FormulaBusinessController<FormulaGRF>
    {
        /// <summary>
        /// Picture names passed to GetImageString by the constructor and OnFocusChanged. This
        /// formula has rise pictures instead of rafter pictures.
        /// </summary>
        private const string GABLE = "Gable.png";
        private const string GABLE_ROOF_LENGTH = "GableRoofLength.png";
        private const string GABLE_ROOF_RISE = "GableRoofRise.png";
        private const string GABLE_ROOF_WIDTH = "GableRoofWidth.png";
        private const string GABLE_TIE_IN_LENGTH = "GableTieInLength.png";
        private const string GABLE_TIE_IN_RISE = "GableTieInRise.png";
        private const string GABLE_TIE_IN_WIDTH = "GableTieInWidth.png";

        /// <summary>
        /// Dimension fields hold values already multiplied by 1524, not the values stored on the
        /// formula.
        /// </summary>
        private double _mainRoofLength;
        private double _mainRoofWidth;
        private double _mainRoofRise;

        private double _tieInRoofLength;
        private double _tieInRoofWidth;
        private double _tieInRoofRise;

        private double _secondTieInRoofLength;
        private double _secondTieInRoofWidth;
        private double _secondTieInRoofRise;

        private double _bundlesPerSquare;

        /// <summary>
        /// The tie-in flags decide whether the matching dimensions are saved and whether they are
        /// reset to their minimums.
        /// </summary>
        private bool _tieInChecked;
        private bool _secondTieInChecked;

        public FormulaGableSlopeController([NotNull] FormulaGRF formula)
            : base(formula)
        {
            // Worked example: a stored Roof1Length of 2 gives 3048, which is then passed through
            // KeepInRange with the FormulaHRFBaseProperties roof length bounds.
            MainRoofLength = (formula.Roof1Length * 1524d).KeepInRange(FormulaHRFBaseProperties.MinRoofLengthProperty, FormulaHRFBaseProperties.MaxRoofLengthProperty);
            MainRoofWidth = (formula.Roof1Width * 1524d).KeepInRange(FormulaHRFBaseProperties.MinRoofWidthProperty, FormulaHRFBaseProperties.MaxRoofWidthProperty);
            MainRoofRise = (formula.Roof1Rise * 1524d).KeepInRange(FormulaHRFBaseProperties.MinRoofRiseProperty, FormulaHRFBaseProperties.MaxRoofRiseProperty);

            TieInRoofLength = (formula.Roof2Length * 1524d).KeepInRange(FormulaHRFBaseProperties.MinRoofLengthProperty, FormulaHRFBaseProperties.MaxRoofLengthProperty);
            TieInRoofWidth = (formula.Roof2Width * 1524d).KeepInRange(FormulaHRFBaseProperties.MinRoofWidthProperty, FormulaHRFBaseProperties.MaxRoofWidthProperty);
            TieInRoofRise = (formula.Roof2Rise * 1524d).KeepInRange(FormulaHRFBaseProperties.MinRoofRiseProperty, FormulaHRFBaseProperties.MaxRoofRiseProperty);

            SecondTieInRoofLength = (formula.Roof3Length * 1524d).KeepInRange(FormulaHRFBaseProperties.MinRoofLengthProperty, FormulaHRFBaseProperties.MaxRoofLengthProperty);
            SecondTieInRoofWidth = (formula.Roof3Width * 1524d).KeepInRange(FormulaHRFBaseProperties.MinRoofWidthProperty, FormulaHRFBaseProperties.MaxRoofWidthProperty);
            SecondTieInRoofRise = (formula.Roof3Rise * 1524d).KeepInRange(FormulaHRFBaseProperties.MinRoofRiseProperty, FormulaHRFBaseProperties.MaxRoofRiseProperty);

            // Bundle is copied without the 1524 scaling, and only its range is applied.
            BundlesPerSquare = formula.Bundle.KeepInRange(FormulaHRFBaseProperties.MinBundlesProperty, FormulaHRFBaseProperties.MaxBundlesProperty);

            Image = GetImageString(GABLE);
            // This must follow the dimension loads. If IsRoof1TieIn is false, the setter
            // overwrites the loaded tie-in dimensions and both sets of second tie-in dimensions
            // with their minimums and clears SecondTieInChecked.
            TieInChecked = formula.IsRoof1TieIn;
            // This is assigned after TieInChecked, so a formula with IsRoof1TieIn false and
            // IsRoof2TieIn true ends with SecondTieInChecked true, even though its dimensions were
            // already reset to minimums.
            SecondTieInChecked = formula.IsRoof2TieIn;
        }

        /// <summary>
        /// The default branch returns early, so an unknown control name leaves Status and Image
        /// unchanged.
        /// </summary>
        public override void OnFocusChanged([NotNull] string focusedControl)
        {
            switch (focusedControl)
            {
                default:
                    return;
                case "Name":
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(GABLE);
                    break;
                case "MainRoofLength":
                    Status = RS.PROJCALCFORMULA_UI_GRF_ROOF1_LENGTH;
                    Image = GetImageString(GABLE_ROOF_LENGTH);
                    break;
                case "MainRoofWidth":
                    Status = RS.PROJCALCFORMULA_UI_GRF_ROOF1_WIDTH;
                    Image = GetImageString(GABLE_ROOF_WIDTH);
                    break;
                case "MainRoofRise":
                    Status = RS.PROJCALCFORMULA_UI_GRF_ROOF1_RISE;
                    Image = GetImageString(GABLE_ROOF_RISE);
                    break;

                case "TieInRoofLength":
                    Status = RS.PROJCALCFORMULA_UI_GRF_ROOF2_LENGTH;
                    Image = GetImageString(GABLE_TIE_IN_LENGTH);
                    break;
                case "TieInRoofWidth":
                    Status = RS.PROJCALCFORMULA_UI_GRF_ROOF2_WIDTH;
                    Image = GetImageString(GABLE_TIE_IN_WIDTH);
                    break;
                case "TieInRoofRise":
                    Status = RS.PROJCALCFORMULA_UI_GRF_ROOF2_RISE;
                    Image = GetImageString(GABLE_TIE_IN_RISE);
                    break;

                // The second tie-in shares the first tie-in's pictures, and only the status text
                // differs.
                case "SecondTieInRoofLength":
                    Status = RS.PROJCALCFORMULA_UI_GRF_ROOF3_LENGTH;
                    Image = GetImageString(GABLE_TIE_IN_LENGTH);
                    break;
                case "SecondTieInRoofWidth":
                    Status = RS.PROJCALCFORMULA_UI_GRF_ROOF3_WIDTH;
                    Image = GetImageString(GABLE_TIE_IN_WIDTH);
                    break;
                case "SecondTieInRoofRise":
                    Status = RS.PROJCALCFORMULA_UI_GRF_ROOF3_RISE;
                    Image = GetImageString(GABLE_TIE_IN_RISE);
                    break;

                case "BundlesPerSquare":
                    Status = RS.PROJCALCFORMULA_UI_GRF_BUNDLE;
                    Image = GetImageString(GABLE);
                    break;
            }
        }

        /// <summary>
        /// Each dimension is divided by 1524, which reverses the constructor scaling; for example,
        /// 3048 is saved as 2.
        /// </summary>
        protected override void SaveFormulaValues()
        {
            _formula.Roof1Length = MainRoofLength / 1524d;
            _formula.Roof1Width = MainRoofWidth / 1524d;
            _formula.Roof1Rise = MainRoofRise / 1524d;

            // An unchecked tie-in saves 0 rather than the minimum values its setter left in the
            // properties. Example: with TieInChecked false, Roof2Length is 0 whatever
            // TieInRoofLength holds.
            _formula.Roof2Length = TieInChecked ? TieInRoofLength / 1524d : 0;
            _formula.Roof2Width = TieInChecked ? TieInRoofWidth / 1524d : 0;
            _formula.Roof2Rise = TieInChecked ? TieInRoofRise / 1524d : 0;

            _formula.Roof3Length = SecondTieInChecked ? SecondTieInRoofLength / 1524d : 0;
            _formula.Roof3Width = SecondTieInChecked ? SecondTieInRoofWidth / 1524d : 0;
            _formula.Roof3Rise = SecondTieInChecked ? SecondTieInRoofRise / 1524d : 0;

            // Bundle is saved unscaled, matching how the constructor loaded it.
            _formula.Bundle = BundlesPerSquare;

            _formula.IsRoof1TieIn = TieInChecked;
            _formula.IsRoof2TieIn = SecondTieInChecked;
        }

        [NotNull]
        public override string Title => RS.FRMLA_GRF_DESC;

        /// <summary>
        /// This is an iterator, so the checks run only as the caller enumerates the result, and
        /// every failed check adds its own message.
        /// </summary>
        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // CompareDoubles returning 0 is treated as equality here, so a bundle count equal to
            // zero is reported.
            if (BundlesPerSquare.CompareDoubles(0) == 0)
            {
                yield return RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }

            // Both sides are scaled values, so they compare directly. Example: a main length of
            // 3048 and a tie-in width of 4572 give a positive result and yield the message.
            if (TieInRoofWidth.CompareDoubles(MainRoofLength) > 0)
            {
                yield return RS.PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTHS;
            }

            // The second tie-in check yields the same message string as the first tie-in, so if
            // both fail the message appears twice.
            if (SecondTieInRoofWidth.CompareDoubles(MainRoofLength) > 0)
            { 
                yield return RS.PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTHS;
            }
        }

        public double BundlesPerSquare
        {
            get { return _bundlesPerSquare; }
            set { _bundlesPerSquare = value; OnChange(() => BundlesPerSquare); }
        }

        public double MainRoofLength
        {
            get { return _mainRoofLength; }
            set { _mainRoofLength = value; OnChange(() => MainRoofLength); }
        }

        public double MainRoofRise
        {
            get { return _mainRoofRise; }
            set { _mainRoofRise = value; OnChange(() => MainRoofRise); }
        }

        public double MainRoofWidth
        {
            get { return _mainRoofWidth; }
            set { _mainRoofWidth = value; OnChange(() => MainRoofWidth); }
        }

        /// <summary>
        /// Clearing this flag resets the three second tie-in dimensions to their
        /// FormulaHRFBaseProperties minimums before OnChange is raised for the flag. Setting it
        /// true leaves the current values in place.
        /// </summary>
        public bool SecondTieInChecked
        {
            get { return _secondTieInChecked; }
            set
            {
                _secondTieInChecked = value;
                if (!value)
                {
                    SecondTieInRoofLength = FormulaHRFBaseProperties.MinRoofLengthProperty;
                    SecondTieInRoofWidth = FormulaHRFBaseProperties.MinRoofWidthProperty;
                    SecondTieInRoofRise = FormulaHRFBaseProperties.MinRoofRiseProperty;
                }
                OnChange(() => SecondTieInChecked);
            }
        }

        public double SecondTieInRoofLength
        {
            get { return _secondTieInRoofLength; }
            set { _secondTieInRoofLength = value; OnChange(() => SecondTieInRoofLength); }
        }

        public double SecondTieInRoofRise
        {
            get { return _secondTieInRoofRise; }
            set { _secondTieInRoofRise = value; OnChange(() => SecondTieInRoofRise); }
        }

        public double SecondTieInRoofWidth
        {
            get { return _secondTieInRoofWidth; }
            set { _secondTieInRoofWidth = value; OnChange(() => SecondTieInRoofWidth); }
        }

        /// <summary>
        /// Clearing this flag first clears SecondTieInChecked, which resets the second tie-in
        /// dimensions, then resets this tie-in's own dimensions to their minimums. Setting it back
        /// to true does not restore either tie-in's old values or re-check the second tie-in.
        /// </summary>
        public bool TieInChecked
        {
            get { return _tieInChecked; }
            set
            {
                _tieInChecked = value;
                if (!value)
                {
                    SecondTieInChecked = false;

                    TieInRoofLength = FormulaHRFBaseProperties.MinRoofLengthProperty;
                    TieInRoofWidth = FormulaHRFBaseProperties.MinRoofWidthProperty;
                    TieInRoofRise = FormulaHRFBaseProperties.MinRoofRiseProperty;
                }
                OnChange(() => TieInChecked);
            }
        }

        public double TieInRoofLength
        {
            get { return _tieInRoofLength; }
            set { _tieInRoofLength = value; OnChange(() => TieInRoofLength); }
        }

        public double TieInRoofRise
        {
            get { return _tieInRoofRise; }
            set { _tieInRoofRise = value; OnChange(() => TieInRoofRise); }
        }

        public double TieInRoofWidth
        {
            get { return _tieInRoofWidth; }
            set { _tieInRoofWidth = value; OnChange(() => TieInRoofWidth); }
        }
    }
}
