/*
 * Edits a roof formula with a main roof and a tie-in roof. Each roof has its own ridge length,
 * rafter length, rafter width, rafter centres and doubled-rafter count, and the tie-in side adds a
 * fascia length. The constructor turns on the info panel, and LoadValues copies the formula's
 * fields into bound properties: lengths are scaled by 1524 and passed through SysMath.KeepInRange,
 * counts are passed through unscaled, and rafter widths and centres are only scaled. Tie-in
 * properties map to the formula's Roof2 and Count2 fields and reuse the main roof's bounds.
 * OnFocusChanged swaps help text and picture per field, SaveFormulaValues reverses the scaling,
 * and ValidateFormula checks the fascia against the ridge and the main count against zero.
 */
using System.Collections.Generic;

using Core.Sys;

using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
    public class FormulaHandFramedRoofTieInController
        : FormulaBusinessController<FormulaHFRT>
    {
        /// <summary>
        /// Image names for GetImageString; the width and count fields have no picture of their own
        /// and fall back to the general tie-in image.
        /// </summary>
        const string HAND_FRAMED_ROOF_TIE_IN = "HandFramedRoofTieIn.png";
        const string HAND_FRAMED_ROOF_TIE_IN_RAFTER_CENTERS = "HandFramedRoofTieInRafterCenters.png";
        const string HAND_FRAMED_ROOF_TIE_IN_RAFTER_LENGTH = "HandFramedRoofTieInRafterLength.png";
        const string HAND_FRAMED_ROOF_TIE_IN_ROOF_LENGTH = "HandFramedRoofTieInRoofLength.png";
        const string HAND_FRAMED_ROOF_TIE_IN_IN_FASCIA_LENGTH = "HandFramedRoofTieInTie-inFasciaLength.png";
        const string HAND_FRAMED_ROOF_TIE_IN_IN_RAFTER_CENTERS = "HandFramedRoofTieInTie-inRafterCenters.png";
        const string HAND_FRAMED_ROOF_TIE_IN_IN_RAFTER_LENGTH = "HandFramedRoofTieInTie-inRafterLength.png";
        const string HAND_FRAMED_ROOF_TIE_IN_IN_RIDGE_LENGTH = "HandFramedRoofTieInTie-inRidgeLength.png";
        
        /// <summary>
        /// Backing fields in main and tie-in pairs; all but the two counts hold values scaled by
        /// 1524.
        /// </summary>
        private double _roofLength;
        private double _tieInRidgeLength;
        private double _rafterLength;
        private double _tieInRafterLength;
        private double _doubledRafters;
        private double _tieInDoubledRafters;
        private double _tieInFasciaLength;
        private double _rafterWidth;
        private double _rafterCenters;
        private double _tieInRafterWidth;
        private double _tieInRafterCenters;
        
        // ------------------------------------------------------------------
        public FormulaHandFramedRoofTieInController([NotNull] FormulaHFRT formula)
            : base(formula)
        {
            // Enabled before LoadValues, so the info panel is already on while the loading setters
            // call OnChange.
            ShowInfo = true;

            LoadValues();
        }

        public override void OnFocusChanged([NotNull] string focusedControl)
        {
            // Each label matches a property name exactly and case-sensitively; an unmatched name
            // leaves Status and Image unchanged. The tie-in cases use the ROOF2 and COUNT2
            // resource texts.
            switch (focusedControl)
            {
                case "Name":
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN);
                    break;

                case "RoofLength":
                    Status = RS.PROJCALCFORMULA_UI_HFRT_ROOF_LENGTH;
                    Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN_ROOF_LENGTH);
                    break;

                case "TieInRidgeLength":
                    Status = RS.PROJCALCFORMULA_UI_HFRT_ROOF2_LENGTH;
                    Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN_IN_RIDGE_LENGTH);
                    break;

                case "RafterLength":
                    Status = RS.PROJCALCFORMULA_UI_HFRT_RAFTER_LENGTH;
                    Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN_RAFTER_LENGTH);
                    break;

                case "TieInRafterLength":
                    Status = RS.PROJCALCFORMULA_UI_HFRT_ROOF2_RAFTER_LENGTH;
                    Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN_IN_RAFTER_LENGTH);
                    break;

                case "RafterWidth":
                    Status = RS.PROJCALCFORMULA_UI_HFRT_RAFTER_WIDTH;
                    Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN);
                    break;

                case "TieInRafterWidth":
                    Status = RS.PROJCALCFORMULA_UI_HFRT_ROOF2_RAFTER_WIDTH;
                    Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN);
                    break;

                case "RafterCenters":
                    Status = RS.PROJCALCFORMULA_UI_HFRT_RAFTER_CENTER;
                    Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN_RAFTER_CENTERS);
                    break;

                case "TieInRafterCenters":
                    Status = RS.PROJCALCFORMULA_UI_HFRT_ROOF2_RAFTER_CENTER;
                    Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN_IN_RAFTER_CENTERS);
                    break;

                case "DoubledRafters":
                    Status = RS.PROJCALCFORMULA_UI_HFRT_COUNT;
                    Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN);
                    break;

                case "TieInDoubledRafters":
                    Status = RS.PROJCALCFORMULA_UI_HFRT_COUNT2;
                    Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN);
                    break;

                case "TieInFasciaLength":
                    Status = RS.PROJCALCFORMULA_UI_HFRT_ROOF2_FASCIA_LENGTH;
                    Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN_IN_FASCIA_LENGTH);
                    break;
            }
        }

        [NotNull]
        public override string InfoText
        {
            get
            {
                return RS.PROJCALCFORMULA_UI_HFRT_INFO;
            }
        }

        [NotNull]
        public override string Title
        {
            get
            {
                return RS.FRMLA_HFRT_DESC;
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
                // No equality check, so this and every other setter calls OnChange on each
                // assignment, including those made by LoadValues.
                _roofLength = value;
                OnChange(() => RoofLength);
            }
        }

        /// <summary>
        /// Loaded from and saved to the formula's Roof2Length; ValidateFormula compares
        /// TieInFasciaLength against it.
        /// </summary>
        public double TieInRidgeLength
        {
            get
            {
                return _tieInRidgeLength;
            }

            set
            {
                _tieInRidgeLength = value;
                OnChange(() => TieInRidgeLength);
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

        /// <summary>
        /// Loaded from and saved to Roof2RafterLength, under the same bounds as RafterLength.
        /// </summary>
        public double TieInRafterLength
        {
            get
            {
                return _tieInRafterLength;
            }

            set
            {
                _tieInRafterLength = value;
                OnChange(() => TieInRafterLength);
            }
        }

        /// <summary>
        /// Same shared lists the hand-framed roof controller exposes; both the main and the tie-in
        /// width fields choose from them.
        /// </summary>
        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> RafterWidthOptions
        {
            get
            {
                return FormulaStaticSizeCollections.StandardRafterWidths;
            }
        }

        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> RafterCenterOptions
        {
            get
            {
                return FormulaStaticSizeCollections.StandardRafterCenters;
            }
        }

        /// <summary>
        /// Scaled by 1524 on load but not passed through SysMath.KeepInRange, unlike the lengths.
        /// </summary>
        public double RafterWidth
        {
            get
            {
                return _rafterWidth;
            }
            set
            {
                _rafterWidth = value;
                OnChange(() => RafterWidth);
            }
        }

        /// <summary>
        /// Loaded from and saved to Roof2RafterWidth; like RafterWidth, it is scaled but not
        /// range-limited on load.
        /// </summary>
        public double TieInRafterWidth
        {
            get
            {
                return _tieInRafterWidth;
            }
            set
            {
                _tieInRafterWidth = value;
                OnChange(() => TieInRafterWidth);
            }
        }
        
        public double RafterCenters
        {
            get
            {
                return _rafterCenters;
            }
            set
            {
                _rafterCenters = value;
                OnChange(() => RafterCenters);
            }
        }
        /// <summary>
        /// Loaded from and saved to Roof2RafterCenter, scaled the same way as RafterCenters.
        /// </summary>
        public double TieInRafterCenters
        {
            get
            {
                return _tieInRafterCenters;
            }
            set
            {
                _tieInRafterCenters = value;
                OnChange(() => TieInRafterCenters);
            }
        }
        public double DoubledRafters
        {
            get
            {
                return _doubledRafters;
            }
            set
            {
                _doubledRafters = value;
                OnChange(() => DoubledRafters);
            }
        }
        /// <summary>
        /// Second count, loaded from and saved to Count2 under the same count bounds as
        /// DoubledRafters.
        /// </summary>
        public double TieInDoubledRafters
        {
            get
            {
                return _tieInDoubledRafters;
            }
            set
            {
                _tieInDoubledRafters = value;
                OnChange(() => TieInDoubledRafters);
            }
        }
        /// <summary>
        /// Loaded from and saved to Roof2FasciaLength, limited on load by the roof-length bounds.
        /// </summary>
        public double TieInFasciaLength
        {
            get
            {
                return _tieInFasciaLength;
            }
            set
            {
                _tieInFasciaLength = value;
                OnChange(() => TieInFasciaLength);
            }
        }

        // ------------------------------------------------------------------
        void LoadValues()
        {
            // Scaling comes before SysMath.KeepInRange, so the bounds apply to scaled values: a
            // stored roof length of 12 arrives as 18288.
            RoofLength = SysMath.KeepInRange(
                _formula.RoofLength * 1524,
                FormulaHFRTProperties.MinRoofLengthProperty,
                FormulaHFRTProperties.MaxRoofLengthProperty);

            // The tie-in ridge uses Min/MaxRoofLengthProperty too; no separate Roof2 bound is
            // applied here.
            TieInRidgeLength = SysMath.KeepInRange(
                _formula.Roof2Length * 1524,
                FormulaHFRTProperties.MinRoofLengthProperty,
                FormulaHFRTProperties.MaxRoofLengthProperty);

            RafterLength = SysMath.KeepInRange(
                _formula.RafterLength * 1524,
                FormulaHFRTProperties.MinRafterLengthProperty,
                FormulaHFRTProperties.MaxRafterLengthProperty);

            // The tie-in rafter length shares the main rafter-length bounds.
            TieInRafterLength = SysMath.KeepInRange(
                _formula.Roof2RafterLength * 1524,
                FormulaHFRTProperties.MinRafterLengthProperty,
                FormulaHFRTProperties.MaxRafterLengthProperty);
            // Counts go in unscaled, and both use the same count bounds.
            DoubledRafters = SysMath.KeepInRange(
                _formula.Count,
                FormulaHFRTProperties.MinCountProperty,
                FormulaHFRTProperties.MaxCountProperty);
            TieInDoubledRafters = SysMath.KeepInRange(
                _formula.Count2,
                FormulaHFRTProperties.MinCountProperty,
                FormulaHFRTProperties.MaxCountProperty);
            // The fascia is bounded only by the roof-length limits, not by TieInRidgeLength; the
            // relation between fascia and ridge is checked in ValidateFormula.
            TieInFasciaLength = SysMath.KeepInRange(
                _formula.Roof2FasciaLength * 1524,
                FormulaHFRTProperties.MinRoofLengthProperty,
                FormulaHFRTProperties.MaxRoofLengthProperty);

            // Widths and centres skip SysMath.KeepInRange; a stored centre of 0.4 becomes 609.6.
            RafterCenters = _formula.RafterCenter * 1524;
            TieInRafterCenters = _formula.Roof2RafterCenter * 1524;
            RafterWidth = _formula.RafterWidth * 1524;
            TieInRafterWidth = _formula.Roof2RafterWidth * 1524;

            // Starts on the general tie-in picture until a field takes focus.
            Image = GetImageString(HAND_FRAMED_ROOF_TIE_IN);
        }

        protected override void SaveFormulaValues()
        {
            // Reverses LoadValues: each scaled property is divided by 1524, so 18288 saves back as
            // 12, and the counts are written unchanged.
            _formula.RoofLength = RoofLength / 1524;
            _formula.RafterLength = RafterLength / 1524;
            _formula.Roof2Length = TieInRidgeLength / 1524;
            _formula.Roof2RafterLength = TieInRafterLength / 1524;
            _formula.Count = DoubledRafters;
            _formula.Count2 = TieInDoubledRafters;
            _formula.Roof2FasciaLength = TieInFasciaLength / 1524;

            // These four read backing fields directly; the getters return the same fields, so the
            // values written match the properties.
            _formula.RafterCenter = _rafterCenters / 1524;
            _formula.RafterWidth = _rafterWidth / 1524;
            _formula.Roof2RafterCenter = _tieInRafterCenters / 1524;
            _formula.Roof2RafterWidth = _tieInRafterWidth / 1524;
        }

        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // Both lengths are in the same scaled units, so the factor does not affect the
            // comparison; a fascia of 6096 against a ridge of 4572 yields the length message.
            if (SysMath.CompareDoubles(TieInFasciaLength, TieInRidgeLength) > 0)
            {
                yield return RS.PROJCALCFORMULA_UI_HFRT_LENGTH_ERROR;
            }

            // Runs whatever the first check found, so one enumeration can yield both messages.
            if (SysMath.CompareDoubles(DoubledRafters, 0) == 0)
            {
                yield return RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }
        }
    }
}
