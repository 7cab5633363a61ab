/*
 * Edits a gambrel roof formula through a controller that copies the formula's values into its own
 * properties. The two widths and the roof length are multiplied by 1524 and passed through
 * SysMath.KeepInRange with the formula's min and max properties, while the bundle and waste values
 * are copied as they are. Each property setter stores its value and calls OnChange. OnFocusChanged
 * swaps the Status text and the illustration as focus moves between fields, SaveFormulaValues
 * divides the scaled values back before writing them to the formula, and ValidateFormula yields a
 * message when the upper width compares greater than the lower one.
 */
using System.Collections.Generic;

using Core.Sys;

using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
    public class FormulaGamrelController
        : FormulaBusinessController<FormulaGAMB>
    {
        /// <summary>
        /// Image file names handed to GetImageString; fields without a dedicated illustration fall
        /// back to the general gambrel picture.
        /// </summary>
        const string GAMBREL = "Gambrel.png";
        const string GAMBREL_LENGTH = "GambrelLength.png";
        const string GAMBREL_LOWER_SLOPE_LENGTH = "GambrelLowerSlopeLength.png";
        const string GAMBREL_UPPER_SLOPE_LENGTH = "GambrelUpperSlopeLength.png";

        /// <summary>
        /// Backing fields for the bound properties: the two widths and the length hold values
        /// scaled by 1524, and bundle and waste hold the formula's own numbers.
        /// </summary>
        private double _anticipatedWastePercentage;
        private double _bundlesPerSquare;
        private double _lowerSlopeWidth;
        private double _roofLength;
        private double _upperSlopeWidth;

        // ------------------------------------------------------------------
        public FormulaGamrelController([NotNull] FormulaGAMB formula)
            : base(formula)
        {
            // The scaling happens before SysMath.KeepInRange, so the min and max properties are
            // applied to the scaled value; a stored width of 2 arrives here as 3048.
            LowerSlopeWidth = SysMath.KeepInRange(
                _formula.LowerRoofWidth * 1524,
                FormulaGAMBProperties.MinLowerRoofWidthProperty,
                FormulaGAMBProperties.MaxLowerRoofWidthProperty);

            UpperSlopeWidth = SysMath.KeepInRange(
                _formula.UpperRoofWidth * 1524,
                FormulaGAMBProperties.MinUpperRoofWidthProperty,
                FormulaGAMBProperties.MaxUpperRoofWidthProperty);

            RoofLength = SysMath.KeepInRange(
                _formula.RoofLength * 1524,
                FormulaGAMBProperties.MinRoofLengthProperty,
                FormulaGAMBProperties.MaxRoofLengthProperty);

            // Bundle and waste are copied with no scaling or range call, and SaveFormulaValues
            // writes them back the same way.
            BundlesPerSquare = _formula.Bundle;
            AnticipatedWastePercentage = _formula.Waste;

            // Starts on the general picture until a field takes focus.
            Image = GetImageString(GAMBREL);
        }

        public override void OnFocusChanged([NotNull] string focusedControl)
        {
            // Case labels match the property names exactly, since C# string switches are
            // case-sensitive; any other control name leaves Status and Image as they were.
            switch (focusedControl)
            {
                case "AnticipatedWastePercentage":
                    Status = RS.PROJCALCFORMULA_UI_GAMB_WASTE;
                    Image = GetImageString(GAMBREL);
                    break;

                case "BundlesPerSquare":
                    Status = RS.PROJCALCFORMULA_UI_GAMB_BUNDLE;
                    Image = GetImageString(GAMBREL);
                    break;

                case "LowerSlopeWidth":
                    Status = RS.PROJCALCFORMULA_UI_GAMB_WIDTH;
                    Image = GetImageString(GAMBREL_LOWER_SLOPE_LENGTH);
                    break;

                case "Name":
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(GAMBREL);
                    break;

                case "RoofLength":
                    Status = RS.PROJCALCFORMULA_UI_GAMB_LENGTH;
                    Image = GetImageString(GAMBREL_LENGTH);
                    break;

                case "UpperSlopeWidth":
                    Status = RS.PROJCALCFORMULA_UI_GAMB_UPPER_WIDTH;
                    Image = GetImageString(GAMBREL_UPPER_SLOPE_LENGTH);
                    break;
            }
        }

        protected override void SaveFormulaValues()
        {
            // Divides by the same 1524 used when loading, so an untouched value round-trips: 3048
            // is saved back as 2.
            _formula.LowerRoofWidth = LowerSlopeWidth / 1524;
            _formula.UpperRoofWidth = UpperSlopeWidth / 1524;
            _formula.RoofLength = RoofLength / 1524;
            _formula.Bundle = BundlesPerSquare;
            _formula.Waste = AnticipatedWastePercentage;
        }

        // ------------------------------------------------------------------
        [NotNull]
        public override string Title
        {
            get
            {
                return RS.FRMLA_GAMB_DESC;
            }
        }

        /// <summary>
        /// Gets/sets AnticipatedWastePercentage
        /// </summary>
        public double AnticipatedWastePercentage
        {
            get { return _anticipatedWastePercentage; }
            // There is no equality check, so OnChange runs on every assignment, including the ones
            // the constructor makes.
            set
            {
                _anticipatedWastePercentage = value;
                OnChange(() => AnticipatedWastePercentage);
            }
        }

        /// <summary>
        /// Gets/sets BundlesPerSquare
        /// </summary>
        public double BundlesPerSquare
        {
            get { return _bundlesPerSquare; }
            set
            {
                _bundlesPerSquare = value;
                OnChange(() => BundlesPerSquare);
            }
        }

        /// <summary>
        /// Gets/sets LowerSlopeWidth
        /// </summary>
        public double LowerSlopeWidth
        {
            get { return _lowerSlopeWidth; }
            set
            {
                _lowerSlopeWidth = value;
                OnChange(() => LowerSlopeWidth);
            }
        }

        /// <summary>
        /// Gets/sets RoofLength
        /// </summary>
        public double RoofLength
        {
            get { return _roofLength; }
            set
            {
                _roofLength = value;
                OnChange(() => RoofLength);
            }
        }

        /// <summary>
        /// Gets/sets UpperSlopeWidth
        /// </summary>
        public double UpperSlopeWidth
        {
            get { return _upperSlopeWidth; }
            set
            {
                _upperSlopeWidth = value;
                OnChange(() => UpperSlopeWidth);
            }
        }

        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // Both widths are in the same scaled units, so the factor does not change the
            // comparison; only a positive CompareDoubles result yields the width message.
            if (SysMath.CompareDoubles(UpperSlopeWidth, LowerSlopeWidth) > 0)
            {
                yield return RS.PROJCALCFORMULA_UI_GAMB_ROOF_WIDTH;
            }
        }
    }
}
