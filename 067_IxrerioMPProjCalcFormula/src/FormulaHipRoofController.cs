namespace Ixrerio.MP.ProjCalcFormula
{
    using System.Collections.Generic;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjCalcFormula;
    using Core.Sys;
    using Res = Ixrerio.Data.Res.RS;

    /// <summary>
    /// This is the UI based controller for "Hip Roof" Formula.
    /// </summary>
    public class FormulaHipRoofController : FormulaBusinessController<FormulaHRF2>
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="FormulaHipRoofController"/> class.
        /// </summary>
        /// <param name="formula">The Formula to control</param>
        public FormulaHipRoofController([NotNull] FormulaHRF2 formula) : base(formula)
        {
            // All fields are filled from the stored formula in the constructor, so each field's
            // change notice fires once before the view binds.
            LoadValues();
        }
        #endregion

        #region Sizing Properties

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

        private double _mainRoofRafterLength;
        /// <summary>
        /// Gets or sets the Main Roof Rafter Length.
        /// </summary>
        /// <value>
        /// The length of the main Roof rafter.
        /// </value>
        public double MainRoofRafterLength
        {
            get { return _mainRoofRafterLength; }
            set
            {
                _mainRoofRafterLength = value;
                OnChange(() => MainRoofRafterLength);
            }
        }

        /// <summary>
        /// Unlike the hip roof base controller, clearing this flag leaves IsSecondTieInRoofChecked
        /// as it is.
        /// </summary>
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
                _isTieInRoofChecked = value;
                OnChange(() => IsTieInRoofChecked);
            }
        }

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

        private double _tieInRoofRafterLength;
        /// <summary>
        /// Gets or sets the Tie In Roof Rafter Length.
        /// </summary>
        /// <value>
        /// The length of the Tie In Roof Rafter.
        /// </value>
        public double TieInRoofRafterLength
        {
            get { return _tieInRoofRafterLength; }
            set
            {
                _tieInRoofRafterLength = value;
                OnChange(() => TieInRoofRafterLength);
            }
        }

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

        private double _secondTieInRoofRafterLength;
        /// <summary>
        /// Gets or sets the second Tie In Roof Rafter Length.
        /// </summary>
        /// <value>
        /// The length of the second Tie In Roof Rafter.
        /// </value>
        public double SecondTieInRoofRafterLength
        {
            get { return _secondTieInRoofRafterLength; }
            set
            {
                _secondTieInRoofRafterLength = value;
                OnChange(() => SecondTieInRoofRafterLength);
            }
        }

        /// <summary>
        /// Held as a double so SysMath can clamp it and compare it with zero.
        /// </summary>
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
            set {
                _bundlesPerSquare = value;
                OnChange(() => BundlesPerSquare);
            }
        }

        #endregion

        #region Action Methods

        #region Payload methods

        /// <summary>
        /// Payload For Formula
        /// </summary>
        private const string HIP_ROOF = "HipRoof.PNG";
        private const string HIP_ROOF_MAIN_ROOF_LENGTH = "HipRoofMainRoofLength.PNG";
        private const string HIP_ROOF_MAIN_ROOF_WIDTH = "HipRoofMainRoofWidth.PNG";
        private const string HIP_ROOF_RAFTER_LENGTH = "HipRoofRafterLength.PNG";
        private const string HIP_ROOF_TIE_IN_ROOF_LENGTH = "HipRoofTie-inRoofLength.PNG";
        /// <summary>
        /// The LENTGH spelling is the constant's name and is used by the rafter length focus cases
        /// below.
        /// </summary>
        private const string HIP_ROOF_TIE_IN_ROOF_RAFTER_LENTGH = "HipRoofTie-inRoofRafterLength.PNG";
        #endregion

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
                case "MainRoofLength":
                    Status = Res.PROJCALCFORMULA_UI_HRF2_ROOF1_LENGTH;
                    Image = GetImageString(HIP_ROOF_MAIN_ROOF_LENGTH);
                    break;
                case "MainRoofWidth":
                    Status = Res.PROJCALCFORMULA_UI_HRF2_ROOF1_WIDTH;
                    Image = GetImageString(HIP_ROOF_MAIN_ROOF_WIDTH);
                    break;
                case "MainRoofRafterLength":
                    Status = Res.PROJCALCFORMULA_UI_HRF2_RAFTER_LENGTH;
                    Image = GetImageString(HIP_ROOF_RAFTER_LENGTH);
                    break;
                case "TieInRoofLength":
                    Status = Res.PROJCALCFORMULA_UI_HRF2_ROOF2_LENGTH;
                    Image = GetImageString(HIP_ROOF_TIE_IN_ROOF_LENGTH);
                    break;
                case "TieInRoofRafterLength":
                    Status = Res.PROJCALCFORMULA_UI_HRF2_ROOF2_RAFTER_LENGTH;
                    Image = GetImageString(HIP_ROOF_TIE_IN_ROOF_RAFTER_LENTGH);
                    break;
                // The second tie-in roof reuses the first tie-in roof's pictures; only the help
                // text differs.
                case "SecondTieInRoofLength":
                    Status = Res.PROJCALCFORMULA_UI_HRF2_ROOF3_LENGTH;
                    Image = GetImageString(HIP_ROOF_TIE_IN_ROOF_LENGTH);
                    break;
                case "SecondTieInRoofRafterLength":
                    Status = Res.PROJCALCFORMULA_UI_HRF2_ROOF3_RAFTER_LENGTH;
                    Image = GetImageString(HIP_ROOF_TIE_IN_ROOF_RAFTER_LENTGH);
                    break;
                case "BundlesPerSquare":
                    Status = Res.PROJCALCFORMULA_UI_HRF2_BUNDLE;
                    Image = GetImageString(HIP_ROOF);
                    break;
            }
        }

        #endregion

        #region Overrides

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
                return Res.FRMLA_HRF2_DESC;
            }
        }

        /// <summary>
        /// Stored lengths are multiplied by 1524 for display and divided by 1524d on save. For
        /// example, a stored 1.5 is shown as 2286 and saved back as 1.5.
        /// </summary>
        private void LoadValues()
        {
            // Out-of-range stored values are pulled to the nearest limit so the fields open within
            // range.
            MainRoofLength = SysMath.KeepInRange(_formula.Roof1Length * 1524, FormulaHRF2Properties.MinRoofLengthProperty,
                                                 FormulaHRF2Properties.MaxRoofLengthProperty);
            
            // Width reads and writes RoofWidth, not Roof1Width, so it must stay paired with the
            // same member in SaveFormulaValues.
            MainRoofWidth = SysMath.KeepInRange(_formula.RoofWidth * 1524, FormulaHRF2Properties.MinRoofWidthProperty,
                                                FormulaHRF2Properties.MaxRoofWidthProperty);
            
            MainRoofRafterLength = SysMath.KeepInRange(_formula.RafterLength * 1524, FormulaHRF2Properties.MinRafterLengthProperty,
                                                       FormulaHRF2Properties.MaxRafterLengthProperty);
            
            // The flag is loaded as stored, with nothing to force the second tie-in off when the
            // first is off.
            IsTieInRoofChecked = _formula.IsRoof1TieIn;
            
            // Tie-in roofs use the same length and rafter limits as the main roof.
            TieInRoofLength = SysMath.KeepInRange(_formula.Roof2Length * 1524, FormulaHRF2Properties.MinRoofLengthProperty,
                                                  FormulaHRF2Properties.MaxRoofLengthProperty);
            
            TieInRoofRafterLength = SysMath.KeepInRange(_formula.Roof2RafterLength * 1524, FormulaHRF2Properties.MinRafterLengthProperty,
                                                        FormulaHRF2Properties.MaxRafterLengthProperty);
            
            IsSecondTieInRoofChecked = _formula.IsRoof2TieIn;
            
            SecondTieInRoofLength = SysMath.KeepInRange(_formula.Roof3Length * 1524, FormulaHRF2Properties.MinRoofLengthProperty,
                                                        FormulaHRF2Properties.MaxRoofLengthProperty);
            
            SecondTieInRoofRafterLength = SysMath.KeepInRange(_formula.Roof3RafterLength * 1524, FormulaHRF2Properties.MinRafterLengthProperty,
                                                              FormulaHRF2Properties.MaxRafterLengthProperty);
            
            // Bundle is clamped but not scaled, because it is a count per square rather than a
            // length.
            BundlesPerSquare = SysMath.KeepInRange(_formula.Bundle, FormulaHRF2Properties.MinBundlesProperty, FormulaHRF2Properties.MaxBundlesProperty);

            // Sets the starting picture, because no field has focus when the screen opens.
            Image = GetImageString(HIP_ROOF);
        }

        /// <summary>
        /// Saves Values from the UI into the Formula.
        /// </summary>
        protected override void SaveFormulaValues()
        {
            _formula.Roof1Length = MainRoofLength / 1524d;
            _formula.RoofWidth = MainRoofWidth / 1524d;
            _formula.RafterLength = MainRoofRafterLength / 1524d;
            _formula.IsRoof1TieIn = IsTieInRoofChecked;
            // Tie-in sizes are saved whether or not their boxes are ticked.
            _formula.Roof2Length = TieInRoofLength / 1524d;
            _formula.Roof2RafterLength = TieInRoofRafterLength / 1524d;
            _formula.IsRoof2TieIn = IsSecondTieInRoofChecked;
            _formula.Roof3Length = SecondTieInRoofLength / 1524d;
            _formula.Roof3RafterLength = SecondTieInRoofRafterLength / 1524d;
            // Saved unscaled, matching LoadValues.
            _formula.Bundle = BundlesPerSquare;
        }

        /// <summary>
        /// The custom validation for a <see cref="FormulaHipRoofController"/>.
        /// This can be overridden
        /// </summary>
        /// <returns>Collection of error messages as strings</returns>
        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // Only a zero bundle count is checked here; tie-in sizes are not compared with the
            // main roof in this controller.
            if (SysMath.CompareDoubles(BundlesPerSquare, 0) == 0)
                yield return Res.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
        }
        #endregion
    }
}
