/*
 * Backs the mansard roof formula editor, which holds lower and upper roof dimensions, a rafter
 * length, bundles per square and a waste percentage. The constructor loads every value from
 * _formula, multiplying the five dimensions by 1524 and passing all seven values through
 * SysMath.KeepInRange with FormulaMANSProperties bounds. SaveFormulaValues divides the dimensions
 * by 1524 and stores bundle and waste unchanged. Each property setter raises OnChange,
 * OnFocusChanged picks a status text and picture per field, and ValidateFormula reports each
 * broken size rule as its own message.
 */
using System.Collections.Generic;
using Core.MP;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
    public class FormulaMansardRoofController : FormulaBusinessController<FormulaMANS>
    {
        /// <summary>
        /// Picture file names for GetImageString. MANSARD_ROOF is the general picture, used at load
        /// and for the name, bundle and waste fields.
        /// </summary>
        private const string MANSARD_ROOF = "Mansard.png";
        private const string MANSARD_ROOF_LENGTH = "MansardRoofLength.png";
        private const string MANSARD_ROOF_WIDTH = "MansardRoofWidth.png";
        private const string MANSARD_RAFTER_LENGTH = "MansardRafterLength.png";
        private const string MANSARD_UPPER_ROOF_WIDTH = "MansardUpperRoofWidth.png";
        private const string MANSARD_UPPER_ROOF_LENGTH = "MansardUpperRoofLength.png";

        public FormulaMansardRoofController([NotNull]FormulaMANS formula) : base(formula)
        {
            LoadValues();
        }

        public override void OnFocusChanged([NotNull] string focusedControl)
        {
            // Case labels match the property names below. Any other name falls to the empty
            // default and leaves Status and Image unchanged.
            switch (focusedControl)
            {
                case "Name":
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(MANSARD_ROOF);
                    break;
                case "RoofLength":
                    Status = RS.PROJCALCFORMULA_UI_MANS_LOWER_LENGTH;
                    Image = GetImageString(MANSARD_ROOF_LENGTH);
                    break;
                case "UpperRoofLength":
                    Status = RS.PROJCALCFORMULA_UI_MANS_UPPER_LENGTH;
                    Image = GetImageString(MANSARD_UPPER_ROOF_LENGTH);
                    break;
                case "RoofWidth":
                    Status = RS.PROJCALCFORMULA_UI_MANS_LOWER_WIDTH;
                    Image = GetImageString(MANSARD_ROOF_WIDTH);
                    break;
                case "UpperRoofWidth":
                    Status = RS.PROJCALCFORMULA_UI_MANS_UPPER_WIDTH;
                    Image = GetImageString(MANSARD_UPPER_ROOF_WIDTH);
                    break;
                case "RafterLength":
                    Status = RS.PROJCALCFORMULA_UI_MANS_RAFTER_LENGTH;
                    Image = GetImageString(MANSARD_RAFTER_LENGTH);
                    break;
                case "BundlesPerSquare":
                    Status = RS.PROJCALCFORMULA_UI_MANS_BUNDLE;
                    Image = GetImageString(MANSARD_ROOF);
                    break;
                case "WastePercentage":
                    Status = RS.PROJCALCFORMULA_UI_MANS_WASTE;
                    Image = GetImageString(MANSARD_ROOF);
                    break;
                default:
                    break;
            }
        }

        [NotNull]
        public override string Title
        {
            get { return RS.FRMLA_MANS_DESC; }
        }

        /// <summary>
        /// Holds the lower roof's length, loaded from LowerRoofLength. The other properties follow
        /// the same pattern: store the value, then call OnChange with a lambda that names the
        /// property.
        /// </summary>
        private double _roofLength;
        public double RoofLength
        {
            get { return _roofLength; }
            set
            {
                _roofLength = value;
                OnChange(() => RoofLength);
            }
        }

        private double _upperRoofLength;
        public double UpperRoofLength
        {
            get { return _upperRoofLength; }
            set
            {
                _upperRoofLength = value;
                OnChange(() => UpperRoofLength);
            }
        }

        private double _roofWidth;
        public double RoofWidth
        {
            get { return _roofWidth; }
            set
            {
                _roofWidth = value;
                OnChange(() => RoofWidth);
            }
        }

        private double _upperRoofWidth;
        public double UpperRoofWidth
        {
            get { return _upperRoofWidth; }
            set
            {
                _upperRoofWidth = value;
                OnChange(() => UpperRoofWidth);
            }
        }

        private double _rafterLength;
        public double RafterLength
        {
            get { return _rafterLength; }
            set
            {
                _rafterLength = value;
                OnChange(() => RafterLength);
            }
        }

        private double _bundlesPerSquare;
        public double BundlesPerSquare
        {
            get { return _bundlesPerSquare; }
            set
            {
                _bundlesPerSquare = value;
                OnChange(() => BundlesPerSquare);
            }
        }

        private double _wastePercentage;
        public double WastePercentage
        {
            get { return _wastePercentage; }
            set
            {
                _wastePercentage = value;
                OnChange(() => WastePercentage);
            }
        }

        private void LoadValues()
        {
            // Both lengths share the MinLength and MaxLength bounds, and both widths share
            // MinWidth and MaxWidth. The lower roof's values go into the plain RoofLength and
            // RoofWidth properties.
            RoofLength = SysMath.KeepInRange(_formula.LowerRoofLength * 1524, FormulaMANSProperties.MinLengthProperty, FormulaMANSProperties.MaxLengthProperty);
            UpperRoofLength = SysMath.KeepInRange(_formula.UpperRoofLength * 1524, FormulaMANSProperties.MinLengthProperty, FormulaMANSProperties.MaxLengthProperty);
            RoofWidth = SysMath.KeepInRange(_formula.LowerRoofWidth * 1524, FormulaMANSProperties.MinWidthProperty, FormulaMANSProperties.MaxWidthProperty);
            UpperRoofWidth = SysMath.KeepInRange(_formula.UpperRoofWidth * 1524, FormulaMANSProperties.MinWidthProperty, FormulaMANSProperties.MaxWidthProperty);
            RafterLength = SysMath.KeepInRange(_formula.RafterLength * 1524, FormulaMANSProperties.MinRafterLengthProperty, FormulaMANSProperties.MaxRafterLengthProperty);
            // Bundle and Waste go through KeepInRange but are not scaled, and they are saved back
            // unscaled.
            BundlesPerSquare = SysMath.KeepInRange(_formula.Bundle, FormulaMANSProperties.MinBundlesProperty, FormulaMANSProperties.MaxBundlesProperty);
            WastePercentage = SysMath.KeepInRange(_formula.Waste, FormulaMANSProperties.MinWasteProperty, FormulaMANSProperties.MaxWasteProperty);
            // The general picture is shown until a field takes focus.
            Image = GetImageString(MANSARD_ROOF);
        }

        protected override void SaveFormulaValues()
        {
            // Reverses LoadValues, so a RoofLength of 4572 saves as 3.
            _formula.LowerRoofLength = RoofLength / 1524;
            _formula.UpperRoofLength = UpperRoofLength / 1524;
            _formula.LowerRoofWidth = RoofWidth / 1524;
            _formula.UpperRoofWidth = UpperRoofWidth / 1524;
            _formula.RafterLength = RafterLength / 1524;
            _formula.Bundle = BundlesPerSquare;
            _formula.Waste = WastePercentage;
        }

        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // The checks are independent, so one call can yield several messages, and since this
            // is an iterator, nothing is checked until the result is enumerated. Only a
            // BundlesPerSquare that CompareDoubles judges equal to zero gives the zero-quantity
            // message.
            if (SysMath.CompareDoubles(BundlesPerSquare, 0) == 0)
            {
                yield return RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }

            // The lower roof must be at least as long as it is wide. For example, RoofLength 3048
            // with RoofWidth 4572 yields the dimension error.
            if (SysMath.CompareDoubles(RoofLength, RoofWidth) < 0)
            {
                yield return RS.PROJCALCFORMULA_UI_MANS_DIM_ERROR;
            }

            // The same length-versus-width rule, applied to the upper roof.
            if (SysMath.CompareDoubles(UpperRoofLength, UpperRoofWidth) < 0)
            {
                yield return RS.PROJCALCFORMULA_UI_MANS_UPPER_DIM_ERROR;
            }

            // The upper roof must fit within the lower one in both directions. An UpperRoofLength
            // above RoofLength gives the length error, and the next check does the same for the
            // widths.
            if (SysMath.CompareDoubles(RoofLength, UpperRoofLength) < 0)
            {
                yield return RS.PROJCALCFORMULA_UI_MANS_LENGTH_ERROR;
            }

            if (SysMath.CompareDoubles(RoofWidth, UpperRoofWidth) < 0)
            {
                yield return RS.PROJCALCFORMULA_UI_MANS_WIDTH_ERROR;
            }
        }
    }
}
