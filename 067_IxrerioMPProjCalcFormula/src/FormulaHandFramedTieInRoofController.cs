namespace Ixrerio.MP.ProjCalcFormula
{
    using System.Collections.Generic;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjCalcFormula;
    using Core.Sys;
    using Res = Ixrerio.Data.Res.RS;

    /// <summary>
    /// This is the UI based controller for "Hand Framed Tie In Roof" Formula.
    /// </summary>
    public class FormulaHandFramedTieInRoofController : FormulaBusinessController<FormulaHFTR>
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="FormulaHandFramedTieInRoofController"/> class.
        /// </summary>
        /// <param name="formula">The Formula to control</param>
        public FormulaHandFramedTieInRoofController([NotNull] FormulaHFTR formula) : base(formula)
        {
            // Info is switched on before the stored values are loaded, so it is already set when
            // LoadValues raises change notices for each field.
            ShowInfo = true;
            // Every assignment in LoadValues goes through a property setter, so building the
            // controller raises one change notice per field.
            LoadValues();
        }
        #endregion

        #region Sizing Properties

        /// <summary>
        /// Gets the Rafter Width options.
        /// </summary>
        /// <value>
        /// The Rafter Width Collection.
        /// </value>
        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> RafterWidthOptions
        {
            // The same shared rafter width list is handed out on each call; the controller keeps
            // no copy of its own.
            get { return FormulaStaticSizeCollections.StandardRafterWidths; }
        }

        /// <summary>
        /// Gets the Rafter Center options.
        /// </summary>
        /// <value>
        /// The Rafter Center Collection.
        /// </value>
        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> RafterCenterOptions
        {
            get
            {
                // The same shared rafter centre list is handed out on each call; the controller
                // keeps no copy of its own.
                return FormulaStaticSizeCollections.StandardRafterCenters;
            }
        }

        private double _roofLength;
        /// <summary>
        /// Gets or sets the Roof Length.
        /// </summary>
        /// <value>
        /// The total Roof length.
        /// </value>
        public double RoofLength
        {
            get { return _roofLength; }
            set
            {
                _roofLength = value;
                // The lambda names the property for the change notice, so renaming the property
                // also renames the notice the view binds to.
                OnChange(() => RoofLength);
            }
        }

        private double _rafterLength;
        /// <summary>
        /// Gets or sets the Rafter Length.
        /// </summary>
        /// <value>
        /// The Rafter length.
        /// </value>
        public double RafterLength
        {
            get { return _rafterLength; }
            set
            {
                _rafterLength = value;
                OnChange(() => RafterLength);
            }
        }

        private double _fasciaLength;
        /// <summary>
        /// Gets or sets the Fascia Length.
        /// </summary>
        /// <value>
        /// The Fascia length.
        /// </value>
        public double FasciaLength
        {
            get { return _fasciaLength; }
            set
            {
                _fasciaLength = value;
                OnChange(() => FasciaLength);
            }
        }

        private double _doubledRafters;
        /// <summary>
        /// Gets or sets the number of Doubled Rafters.
        /// </summary>
        /// <value>
        /// The number of doubled rafters.
        /// </value>
        public double DoubledRafters
        {
            get { return _doubledRafters; }
            set
            {
                _doubledRafters = value;
                // Held as a double so it can be clamped and compared with the same SysMath helpers
                // as the lengths, though it is a count.
                OnChange(() => DoubledRafters);
            }
        }

        private double _rafterCenter;
        /// <summary>
        /// Gets or sets the Rafter Center.
        /// </summary>
        /// <value>
        /// The Rafter Center.
        /// </value>
        public double RafterCenter
        {
            get { return _rafterCenter;}
            set
            {
                _rafterCenter = value;
                OnChange(() => RafterCenter);
            }
        }

        private double _rafterWidth;
        /// <summary>
        /// Gets or sets the Rafter Width.
        /// </summary>
        /// <value>
        /// The Rafter Width.
        /// </value>
        public double RafterWidth
        {
            get { return _rafterWidth; }
            set
            {
                _rafterWidth = value;
                OnChange(() => RafterWidth);
            }
        }

        #endregion

        #region Actions

        /// <summary>
        /// Payload For Formula
        /// </summary>
        private const string HAND_FRAMED_TIE_IN_ROOF = "HandFramedTieInRoof.png";
        /// <summary>
        /// Each focusable field has its own picture, except DoubledRafters and Name, which fall
        /// back to the general roof picture.
        /// </summary>
        private const string HAND_FRAMED_TIE_IN_ROOF_RAFTER_CENTERS = "HandFramedTieInRoofRafterCenters.png";
        private const string HAND_FRAMED_TIE_IN_ROOF_RAFTER_LENGTH = "HandFramedTieInRoofRafterLength.png";
        private const string HAND_FRAMED_TIE_IN_ROOF_RAFTER_WIDTH = "HandFramedTieInRoofRafterWidth.png";
        private const string HAND_FRAMED_TIE_IN_ROOF_FASCIA_LENGTH = "HandFramedTieInRoofFasciaLength.png";
        private const string HAND_FRAMED_TIE_IN_ROOF_ROOF_LENGTH = "HandFramedTieInRoofRoofLength.png";

        /// <summary>
        /// Called when focus changes of a specified control.
        /// </summary>
        /// <param name="focusedControl">The focused control.</param>
        public override void OnFocusChanged([NotNull] string focusedControl)
        {
            // Control names not listed here leave Status and Image as they were, so the last help
            // text and picture stay on screen.
            switch (focusedControl)
            {
                case "Name":
                    Status = Res.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(HAND_FRAMED_TIE_IN_ROOF);
                    break;
                case "RafterWidth":
                    Status = Res.PROJCALCFORMULA_UI_HFTR_RAFTER_WIDTH;
                    Image = GetImageString(HAND_FRAMED_TIE_IN_ROOF_RAFTER_WIDTH);
                    break;
                case "RoofLength":
                    Status = Res.PROJCALCFORMULA_UI_HFTR_ROOF_LENGTH;
                    Image = GetImageString(HAND_FRAMED_TIE_IN_ROOF_ROOF_LENGTH);
                    break;
                case "RafterLength":
                    Status = Res.PROJCALCFORMULA_UI_HFTR_RAFTER_LENGTH;
                    Image = GetImageString(HAND_FRAMED_TIE_IN_ROOF_RAFTER_LENGTH);
                    break;
                case "RafterCenter":
                    Status = Res.PROJCALCFORMULA_UI_HFTR_RAFTER_CENTER;
                    Image = GetImageString(HAND_FRAMED_TIE_IN_ROOF_RAFTER_CENTERS);
                    break;
                case "FasciaLength":
                    Status = Res.PROJCALCFORMULA_UI_HFTR_FASCIA_LENGTH;
                    Image = GetImageString(HAND_FRAMED_TIE_IN_ROOF_FASCIA_LENGTH);
                    break;
                // There is no picture just for doubled rafters, so the general roof picture is
                // shown.
                case "DoubledRafters":
                    Status = Res.PROJCALCFORMULA_UI_HFTR_COUNT;
                    Image = GetImageString(HAND_FRAMED_TIE_IN_ROOF);
                    break;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Extended Info Text on the Formula
        /// </summary>
        /// <value>
        /// The Infotext.
        /// </value>
        [NotNull]
        public override string InfoText
        {
            get { return Res.PROJCALCFORMULA_UI_HFTR_INFO; }
        }

        /// <summary>
        /// Gets the title of the Formula.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [NotNull]
        public override string Title
        {
            get
            {
                return Res.FRMLA_HFTR_DESC;
            }
        }

        /// <summary>
        /// Stored values are multiplied by 1524 for the screen fields, and SaveFormulaValues
        /// divides by 1524 on the way back; the two factors must stay the same or every save will
        /// rescale the roof. For example, a stored 2 is shown as 3048 and saved back as 2.
        /// </summary>
        private void LoadValues()
        {
            // A stored value outside the allowed range is pulled to the nearest limit here, so an
            // old or edited record still opens within range.
            RoofLength = SysMath.KeepInRange(_formula.RoofLength * 1524, FormulaHFTRProperties.MinRoofLengthProperty,
                                             FormulaHFTRProperties.MaxRoofLengthProperty);

            RafterLength = SysMath.KeepInRange(_formula.RafterLength * 1524, FormulaHFTRProperties.MinRafterLengthProperty,
                                               FormulaHFTRProperties.MaxRafterLengthProperty);

            // Fascia length is kept within the roof length limits, since it is checked against
            // roof length in ValidateFormula.
            FasciaLength = SysMath.KeepInRange(_formula.FasciaLength * 1524, FormulaHFTRProperties.MinRoofLengthProperty,
                                               FormulaHFTRProperties.MaxRoofLengthProperty);

            // Count is not scaled by 1524 because it is a number of rafters, not a length.
            DoubledRafters = SysMath.KeepInRange(_formula.Count, FormulaHFTRProperties.MinCountProperty,
                                                 FormulaHFTRProperties.MaxCountProperty);

            // Rafter centre and width are scaled but not clamped; the picked value has to match an
            // entry in the option lists to show as selected.
            RafterCenter = _formula.RafterCenter * 1524;

            RafterWidth = _formula.RafterWidth * 1524;

            // Sets the starting picture, because no field has focus yet when the screen opens.
            Image = GetImageString(HAND_FRAMED_TIE_IN_ROOF);
        }

        /// <summary>
        /// Saves Values from the UI into the Formula.
        /// </summary>
        protected override void SaveFormulaValues()
        {
            // The d suffix keeps the division in floating point, so values below 1524 are not cut
            // to zero.
            _formula.RoofLength = RoofLength / 1524d;
            _formula.RafterLength = RafterLength / 1524d;
            // Count is saved unscaled, matching how it was loaded.
            _formula.Count = DoubledRafters;
            // Reads the backing fields directly; the value is the same one the properties return.
            _formula.RafterCenter = _rafterCenter / 1524d;
            _formula.RafterWidth = _rafterWidth / 1524d;
            _formula.FasciaLength = FasciaLength / 1524d;
        }

        /// <summary>
        /// The custom validation for a <see cref="FormulaHandFramedTieInRoofController"/>.
        /// This can be overridden
        /// </summary>
        /// <returns>Collection of error messages as strings</returns>
        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // Fascia longer than the roof is refused. Equal lengths pass, because only a result
            // greater than zero is an error.
            if (SysMath.CompareDoubles(FasciaLength, RoofLength) > 0)
                yield return Res.PROJCALCFORMULA_UI_HFTR_LENGTH_ERROR;

            // A zero count is refused. Negative counts are not caught here; on load they are held
            // back by the count limits.
            if (SysMath.CompareDoubles(DoubledRafters, 0) == 0)
                yield return Res.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
        }
        #endregion
    }
}
