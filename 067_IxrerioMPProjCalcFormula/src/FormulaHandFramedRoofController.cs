/*
 * Edits a hand-framed roof formula. The constructor turns on the info panel and then loads the
 * formula's values into bound properties, scaling lengths by 1524. Roof length, rafter length and
 * the doubled-rafter count go through SysMath.KeepInRange with the formula's bounds, while rafter
 * centre and rafter width are only scaled, with their choices offered from the standard lists.
 * Focus changes swap the Status text and picture, SaveFormulaValues divides the lengths back by
 * 1524, and ValidateFormula flags a zero doubled-rafter count.
 */
using System.Collections.Generic;

using Core.Sys;

using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
    public class FormulaHandFramedRoofController
        : FormulaBusinessController<FormulaHFR>
    {
        /// <summary>
        /// Image names for GetImageString; Name and DoubledRafters reuse the general
        /// HAND_FRAMED_ROOF picture.
        /// </summary>
        const string HAND_FRAMED_ROOF = "HandFramedRoof.png";
        const string HAND_FRAMED_ROOF_RAFTER_CENTERS = "HandFramedRoofRafterCenters.png";
        const string HAND_FRAMED_ROOF_RAFTER_LENGTH = "HandFramedRoofRafterLength.png";
        const string HAND_FRAMED_ROOF_RAFTER_WIDTH = "HandFramedRoofRafterWidth.png";
        const string HAND_FRAMED_ROOF_ROOF_LENGTH = "HandFramedRoofRoofLength.png";

        /// <summary>
        /// Backing fields: every one except _doubledRafters holds a value scaled by 1524, and
        /// SaveFormulaValues reads _rafterCenter and _rafterWidth directly.
        /// </summary>
        private double _rafterWidth;
        private double _roofLength;
        private double _rafterLength;
        private double _rafterCenter;
        private double _doubledRafters;

        // ------------------------------------------------------------------
        public FormulaHandFramedRoofController([NotNull] FormulaHFR formula)
            : base(formula)
        {
            // Set before LoadValues, so ShowInfo is already on when the loading setters call
            // OnChange.
            ShowInfo = true;

            LoadValues();
        }

        public override void OnFocusChanged([NotNull] string focusedControl)
        {
            // Labels match property names exactly and case-sensitively; an unknown control name
            // changes neither Status nor Image.
            switch (focusedControl)
            {
                case "Name":
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(HAND_FRAMED_ROOF);
                    break;

                case "RafterWidth":
                    Status = RS.PROJCALCFORMULA_UI_HFR_RAFTER_WIDTH;
                    Image = GetImageString(HAND_FRAMED_ROOF_RAFTER_WIDTH);
                    break;

                case "RoofLength":
                    Status = RS.PROJCALCFORMULA_UI_HFR_ROOF_LENGTH;
                    Image = GetImageString(HAND_FRAMED_ROOF_ROOF_LENGTH);
                    break;

                case "RafterLength":
                    Status = RS.PROJCALCFORMULA_UI_HFR_RAFTER_LENGTH;
                    Image = GetImageString(HAND_FRAMED_ROOF_RAFTER_LENGTH);
                    break;

                case "RafterCenter":
                    Status = RS.PROJCALCFORMULA_UI_HFR_RAFTER_CENTER;
                    Image = GetImageString(HAND_FRAMED_ROOF_RAFTER_CENTERS);
                    break;

                case "DoubledRafters":
                    Status = RS.PROJCALCFORMULA_UI_HFR_COUNT;
                    Image = GetImageString(HAND_FRAMED_ROOF);
                    break;
            }
        }

        [NotNull]
        public override string InfoText
        {
            get
            {
                return RS.PROJCALCFORMULA_UI_HFR_INFO;
            }
        }

        [NotNull]
        public override string Title
        {
            get
            {
                return RS.FRMLA_HFR_DESC;
            }
        }

        /// <summary>
        /// Shared list from FormulaStaticSizeCollections; the tie-in controller offers the same
        /// collection for its rafter centres.
        /// </summary>
        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> RafterCenterOptions
        {
            get
            {
                return FormulaStaticSizeCollections.StandardRafterCenters;
            }
        }

        /// <summary>
        /// Same shared width list the tie-in controller exposes for both of its width fields.
        /// </summary>
        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> RafterWidthOptions
        {
            get
            {
                return FormulaStaticSizeCollections.StandardRafterWidths;
            }
        }

        /// <summary>
        /// Gets/sets the value of RafterCenter
        /// </summary>
        public double RafterCenter
        {
            get { return _rafterCenter; }
            // No equality check, so OnChange runs on every assignment, including each one
            // LoadValues makes.
            set
            {
                _rafterCenter = value;
                OnChange(() => RafterCenter);
            }
        }

        /// <summary>
        /// Gets/sets the value of RafterWidth
        /// </summary>
        public double RafterWidth
        {
            get { return _rafterWidth; }
            set
            {
                _rafterWidth = value;
                OnChange(() => RafterWidth);
            }
        }

        /// <summary>
        /// Gets/sets the value of RoofLength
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
        /// Holds a count, so it is copied to and from _formula.Count without the 1524 factor.
        /// </summary>
        public double DoubledRafters
        {
            get { return _doubledRafters; }
            set
            {
                _doubledRafters = value;
                OnChange(() => DoubledRafters);
            }
        }

        public double RafterLength
        {
            get
            {
                return _rafterLength;
            }
            set
            {
                _rafterLength = value;
                OnChange(() => RafterLength);
            }
        }

        // ------------------------------------------------------------------
        void LoadValues()
        {
            // Scaling comes before SysMath.KeepInRange, so the bounds apply to scaled values; a
            // stored roof length of 10 arrives as 15240.
            RoofLength = SysMath.KeepInRange(
                _formula.RoofLength * 1524,
                FormulaHFRProperties.MinRoofLengthProperty,
                FormulaHFRProperties.MaxRoofLengthProperty);

            RafterLength = SysMath.KeepInRange(
                _formula.RafterLength * 1524,
                FormulaHFRProperties.MinRafterLengthProperty,
                FormulaHFRProperties.MaxRafterLengthProperty);

            // The count goes in unscaled, checked against the count bounds.
            DoubledRafters = SysMath.KeepInRange(
                _formula.Count,
                FormulaHFRProperties.MinCountProperty,
                FormulaHFRProperties.MaxCountProperty);

            // Centre and width skip SysMath.KeepInRange; a stored centre of 0.5 becomes 762.
            RafterCenter = _formula.RafterCenter * 1524;
            RafterWidth = _formula.RafterWidth * 1524;
            // Starts on the general picture until a field takes focus.
            Image = GetImageString(HAND_FRAMED_ROOF);
        }

        protected override void SaveFormulaValues()
        {
            // Each scaled value is divided by the same 1524 used in LoadValues, so 15240 saves
            // back as 10; the count is written unchanged.
            _formula.RoofLength = RoofLength / 1524;
            _formula.RafterLength = RafterLength / 1524;
            _formula.Count = DoubledRafters;
            _formula.RafterCenter = _rafterCenter / 1524;
            _formula.RafterWidth = _rafterWidth / 1524;
        }

        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // Compared through SysMath.CompareDoubles rather than ==; a zero result yields the
            // zero-quantity message, and any other result yields nothing.
            if (SysMath.CompareDoubles(DoubledRafters, 0) == 0)
            {
                yield return RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }
        }
    }
}
