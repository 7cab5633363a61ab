namespace Ixrerio.MP.ProjCalcFormula
{
    using System.Collections.Generic;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjCalcFormula;
    using Core.Sys;
    using Res = Ixrerio.Data.Res.RS;

    /// <summary>
    /// Base Controller for the Hip Roof Formulas.
    /// </summary>
    /// <typeparam name="TFormula"></typeparam>
    public abstract class FormulaHipRoofBaseController<TFormula> : FormulaBusinessController<TFormula>
        where TFormula : FormulaHRFBase
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="FormulaHipRoofBaseController&lt;TFormula&gt;"/> class.
        /// </summary>
        /// <param name="formula">The formula.</param>
        protected FormulaHipRoofBaseController([NotNull] TFormula formula) : base(formula)
        {
            // Only the starting picture is set here. Loading stored values into the fields is left
            // to the derived controller.
            Image = GetImageString(HIP_ROOF);
        }
        #endregion

        #region Action Methods

        #region Payload methods

        /// <summary>
        /// Payload For Formula
        /// </summary>
        protected const string HIP_ROOF = "HipRoof.PNG";
        protected const string HIP_ROOF_MAIN_ROOF_LENGTH = "HipRoofMainRoofLength.PNG";
        protected const string HIP_ROOF_MAIN_ROOF_WIDTH = "HipRoofMainRoofWidth.PNG";
        protected const string HIP_ROOF_RAFTER_LENGTH = "HipRoofRafterLength.PNG";
        protected const string HIP_ROOF_TIE_IN_ROOF_LENGTH = "HipRoofTie-inRoofLength.PNG";
        /// <summary>
        /// The LENTGH spelling is the constant's name; derived classes must use it exactly as
        /// written.
        /// </summary>
        protected const string HIP_ROOF_TIE_IN_ROOF_RAFTER_LENTGH = "HipRoofTie-inRoofRafterLength.PNG";
        /// <summary>
        /// The WITH_WASTE pictures are used for rise and tie-in fields whether or not the derived
        /// formula has waste.
        /// </summary>
        protected const string HIP_ROOF_WITH_WASTE_MAIN_ROOF_RISE = "HipRoofWithWasteMainRoofRise.PNG";
        protected const string HIP_ROOF_WITH_WASTE_TIE_IN_ROOF_LENGTH = "HipRoofWithWasteTie-inRoofLength.PNG";
        protected const string HIP_ROOF_WITH_WASTE_TIE_IN_ROOF_RISE = "HipRoofWithWasteTie-inRoofRise.PNG";
        protected const string HIP_ROOF_WITH_WASTE_TIE_IN_ROOF_WIDTH = "HipRoofWithWasteTie-inRoofWidth.PNG";
        #endregion

        #endregion

        #region First Roof Surface Properties

        private double _mainRoofLength;
        /// <summary>
        /// Gets or sets the Main Roof Length.
        /// </summary>
        /// <value>
        /// The length of the main Roof.
        /// </value>
        public double MainRoofLength
        {
            get { return _mainRoofLength; }
            set
            {
                _mainRoofLength = value;
                OnChange(() => MainRoofLength);
            }
        }

        private double _mainRoofWidth;
        /// <summary>
        /// Gets or sets the Main Roof Width.
        /// </summary>
        /// <value>
        /// The width of the main Roof.
        /// </value>
        public double MainRoofWidth
        {
            get { return _mainRoofWidth; }
            set
            {
                _mainRoofWidth = value;
                OnChange(() => MainRoofWidth);
            }
        }

        private double _mainRoofRise;
        /// <summary>
        /// Gets or sets the Main Roof Rise.
        /// </summary>
        /// <value>
        /// The rise of the main Roof.
        /// </value>
        public double MainRoofRise
        {
            get { return _mainRoofRise; }
            set
            {
                _mainRoofRise = value;
                OnChange(() => MainRoofRise);
            }
        }

        private bool _isTieInRoofChecked;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is [tie in roof checked].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is tie in roof checked]; otherwise, <c>false</c>.
        /// </value>
        public bool IsTieInRoofChecked
        {
            get { return _isTieInRoofChecked; }
            set
            {
                // The second tie-in roof only makes sense with the first, so turning the first off
                // also turns the second off. This happens before the first flag changes, so
                // listeners of the first change already see the second off.
                if (!value)
                {
                    IsSecondTieInRoofChecked = false;
                }

                // Turning the first tie-in on leaves the second tie-in flag as it was.
                _isTieInRoofChecked = value;
                OnChange(() => IsTieInRoofChecked);
            }
        }

        #endregion

        #region Second Roof Surface Properties

        private double _tieInRoofLength;
        /// <summary>
        /// Gets or sets the Tie In Roof Length.
        /// </summary>
        /// <value>
        /// The length of the Tie In Roof.
        /// </value>
        public double TieInRoofLength
        {
            get { return _tieInRoofLength; }
            set
            {
                _tieInRoofLength = value;
                OnChange(() => TieInRoofLength);
            }
        }

        private double _tieInRoofWidth;
        /// <summary>
        /// Gets or sets the Tie In Roof Width.
        /// </summary>
        /// <value>
        /// The width of the Tie In Roof.
        /// </value>
        public double TieInRoofWidth
        {
            get { return _tieInRoofWidth; }
            set
            {
                _tieInRoofWidth = value;
                OnChange(() => TieInRoofWidth);
            }
        }

        private double _tieInRoofRise;
        /// <summary>
        /// Gets or sets the Tie In Roof Rise.
        /// </summary>
        /// <value>
        /// The rise of the Tie In Roof.
        /// </value>
        public double TieInRoofRise
        {
            get { return _tieInRoofRise; }
            set
            {
                _tieInRoofRise = value;
                OnChange(() => TieInRoofRise);
            }
        }

        #endregion
         
        #region Third Roof Surface Properties

        private bool _isSecondTieInRoofChecked;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is [second tie in roof checked].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is second tie in roof checked]; otherwise, <c>false</c>.
        /// </value>
        public bool IsSecondTieInRoofChecked
        {
            get { return _isSecondTieInRoofChecked; }
            set
            {
                _isSecondTieInRoofChecked = value;
                OnChange(() => IsSecondTieInRoofChecked);
            }
        }

        private double _secondTieInRoofLength;
        /// <summary>
        /// Gets or sets the second Tie In Roof Length.
        /// </summary>
        /// <value>
        /// The length of the second Tie In Roof.
        /// </value>
        public double SecondTieInRoofLength
        {
            get { return _secondTieInRoofLength; }
            set
            {
                _secondTieInRoofLength = value;
                OnChange(() => SecondTieInRoofLength);
            }
        }

        private double _secondTieInRoofWidth;
        /// <summary>
        /// Gets or sets the second Tie In Roof Width.
        /// </summary>
        /// <value>
        /// The width of the second Tie In Roof.
        /// </value>
        public double SecondTieInRoofWidth
        {
            get { return _secondTieInRoofWidth; }
            set
            {
                _secondTieInRoofWidth = value;
                OnChange(() => SecondTieInRoofWidth);
            }
        }

        private double _secondTieInRoofRise;

        /// <summary>
        /// Gets or sets the second Tie In Roof Rise.
        /// </summary>
        /// <value>
        /// The rise of the second Tie In Roof.
        /// </value>
        public double SecondTieInRoofRise
        {
            get { return _secondTieInRoofRise; }
            set
            {
                _secondTieInRoofRise = value;
                OnChange(() => SecondTieInRoofRise);
            }
        }
        #endregion

        #region General Properties

        private double _bundlesPerSquare;
        /// <summary>
        /// Gets or sets the Bundles per Square.
        /// </summary>
        /// <value>
        /// The number of bundles per square.
        /// </value>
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
        /// Shown and focus-linked, but SaveFormulaValues here does not write it; a derived
        /// controller that needs it saved must do that itself.
        /// </summary>
        private double _wastePercentage;
        /// <summary>
        /// Gets of sets the Waste in Percentage.
        /// </summary>
        /// <value>
        /// The percentage of the waste.
        /// </value>
        public double WastePercentage
        {
            get { return _wastePercentage; }
            set
            {
                _wastePercentage = value;
                OnChange(() => WastePercentage);
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The custom validation for a <see cref="FormulaHipRoofBaseController{TFormula}"/>.
        /// This can be overridden
        /// </summary>
        /// <returns>Collection of error messages as strings</returns>
        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // Zero bundles per square is refused. The check runs lazily, so nothing is tested
            // until the caller enumerates the errors.
            if (SysMath.CompareDoubles(BundlesPerSquare, 0) == 0)
                yield return Res.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;

            // A tie-in roof wider than the main roof is refused. The check runs whether or not the
            // tie-in box is ticked.
            if (SysMath.CompareDoubles(TieInRoofWidth, MainRoofWidth) > 0)
                yield return Res.PROJCALCFORMULA_UI_HRF_ROOF2_ERROR;

            // The second tie-in roof is checked against the main roof, not against the first
            // tie-in roof.
            if (SysMath.CompareDoubles(SecondTieInRoofWidth, MainRoofWidth) > 0)
                yield return Res.PROJCALCFORMULA_UI_HRF_ROOF3_ERROR;
        }

        /// <summary>
        /// Saves Values from the UI into the Formula.
        /// </summary>
        protected override void SaveFormulaValues()
        {
            // Every length and rise is divided by 1524d to undo the scaling used when the fields
            // are filled; a stored value of 2 is shown as 3048.
            _formula.Roof1Length = MainRoofLength / 1524d;
            _formula.Roof1Width = MainRoofWidth / 1524d;
            _formula.Roof1Rise = MainRoofRise / 1524d;
            _formula.IsRoof1TieIn = IsTieInRoofChecked;
            // Tie-in sizes are saved even when their box is unticked, so the entries come back if
            // the box is ticked again.
            _formula.Roof2Length = TieInRoofLength / 1524d;
            _formula.Roof2Width = TieInRoofWidth / 1524d;
            _formula.Roof2Rise = TieInRoofRise / 1524d;
            _formula.IsRoof2TieIn = IsSecondTieInRoofChecked;
            _formula.Roof3Length = SecondTieInRoofLength / 1524d;
            _formula.Roof3Width = SecondTieInRoofWidth / 1524d;
            _formula.Roof3Rise = SecondTieInRoofRise / 1524d;
            // Bundles per square is not a length, so it is saved unscaled.
            _formula.Bundle = BundlesPerSquare;
        }

        /// <summary>
        /// Indicates if the Hip Roof has Waste
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the Hip Roof with Waste; otherwise, <c>false</c>.
        /// </value>
        public abstract bool WithWaste
        {
            // Each derived hip roof controller states whether its formula includes waste.
            get;
        }

        /// <summary>
        /// Called when focus changes of a specified control.
        /// </summary>
        /// <param name="focusedControl">The focused control.</param>
        public override void OnFocusChanged([NotNull] string focusedControl)
        {
            // Control names not listed here leave Status and Image unchanged.
            switch (focusedControl)
            {
                case "Name":
                    Status = Res.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(HIP_ROOF);
                    break;
                case "MainRoofWidth":
                    Status = Res.PROJCALCFORMULA_UI_HRF_ROOF1_WIDTH;
                    Image = GetImageString(HIP_ROOF_MAIN_ROOF_WIDTH);
                    break;
                case "MainRoofLength":
                    Status = Res.PROJCALCFORMULA_UI_HRF_ROOF1_LENGTH;
                    Image = GetImageString(HIP_ROOF_MAIN_ROOF_LENGTH);
                    break;
                case "MainRoofRise":
                    Status = Res.PROJCALCFORMULA_UI_HRF_ROOF1_RISE;
                    // The main roof rise, and all tie-in fields below, show the with-waste
                    // pictures in every derived controller.
                    Image = GetImageString(HIP_ROOF_WITH_WASTE_MAIN_ROOF_RISE);
                    break;
                case "TieInRoofLength":
                    Status = Res.PROJCALCFORMULA_UI_HRF_ROOF2_LENGTH;
                    Image = GetImageString(HIP_ROOF_WITH_WASTE_TIE_IN_ROOF_LENGTH);
                    break;
                case "TieInRoofWidth":
                    Status = Res.PROJCALCFORMULA_UI_HRF_ROOF2_WIDTH;
                    Image = GetImageString(HIP_ROOF_WITH_WASTE_TIE_IN_ROOF_WIDTH);
                    break;
                case "TieInRoofRise":
                    Status = Res.PROJCALCFORMULA_UI_HRF_ROOF2_RISE;
                    Image = GetImageString(HIP_ROOF_WITH_WASTE_TIE_IN_ROOF_RISE);
                    break;
                // The first and second tie-in roofs share the same pictures; only the help text
                // tells them apart.
                case "SecondTieInRoofLength":
                    Status = Res.PROJCALCFORMULA_UI_HRF_ROOF3_LENGTH;
                    Image = GetImageString(HIP_ROOF_WITH_WASTE_TIE_IN_ROOF_LENGTH);
                    break;
                case "SecondTieInRoofWidth":
                    Status = Res.PROJCALCFORMULA_UI_HRF_ROOF3_WIDTH;
                    Image = GetImageString(HIP_ROOF_WITH_WASTE_TIE_IN_ROOF_WIDTH);
                    break;
                case "SecondTieInRoofRise":
                    Status = Res.PROJCALCFORMULA_UI_HRF_ROOF3_RISE;
                    Image = GetImageString(HIP_ROOF_WITH_WASTE_TIE_IN_ROOF_RISE);
                    break;
                case "BundlesPerSquare":
                    Status = Res.PROJCALCFORMULA_UI_HRF_BUNDLE;
                    Image = GetImageString(HIP_ROOF);
                    break;
                // There is no separate waste picture, so the general hip roof picture is shown.
                case "WastePercentage":
                    Status = Res.PROJCALCFORMULA_UI_HRFW_WASTE;
                    Image = GetImageString(HIP_ROOF);
                    break;
            }
        }
        #endregion
    }
}
