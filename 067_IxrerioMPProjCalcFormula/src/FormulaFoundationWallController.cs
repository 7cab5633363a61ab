/*
 * Edits a FormulaFW foundation wall formula through Length, Height, Thickness and SegmentCount.
 * The constructor loads the three lengths multiplied by 1524 and the count as stored, each passed
 * through KeepInRange with the FormulaFWProperties bounds. SaveFormulaValues reverses this by
 * dividing the lengths by 1524 and copying the count. Setters store the field and call OnChange,
 * and OnFocusChanged swaps the status text and picture for the focused control. ValidateFormula
 * checks only that the count is not zero.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

using Core.Sys;

using Ixrerio.Data.Res;
using Ixrerio.Data.ProjCalcFormula;

namespace Ixrerio.MP.ProjCalcFormula
{
    /// <summary>
    /// The controller to manage Foundation Wall formula.
    /// </summary>
    public class FormulaFoundationWallController : FormulaBusinessController<FormulaFW>
    {
        #region Fields
        /// <summary>
        /// Picture files; FOUNDATION_WALL serves Name, SegmentCount and the initial view.
        /// </summary>
        private const string FOUNDATION_WALL = "FoundationWall_Default.png";
        private const string FOUNDATION_WALL_THICKNESS = "FoundationWall_Thickness.png";
        private const string FOUNDATION_WALL_LENGTH = "FoundationWall_Length.png";
        private const string FOUNDATION_WALL_HEIGHT = "FoundationWall_Height.png";
        
        private double _length;
        private double _height;
        private double _thickness;
        /// <summary>
        /// Kept unscaled, unlike the three length fields.
        /// </summary>
        private double _segmentCount;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs a new controller.
        /// </summary>
        /// <param name="formula">The formula to manage</param>
        public FormulaFoundationWallController([NotNull] FormulaFW formula)
            : base(formula)
        {
            // Loading happens after the base constructor has received the formula, and each setter
            // calls OnChange as the values arrive.
            LoadFormulaValues();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The title of the view
        /// </summary>
        [NotNull]
        public override string Title
        {
            get { return RS.FRMLA_FW_DESC; }
        }

        public double Length
        {
            get { return _length; }
            set
            {
                _length = value;
                OnChange(() => Length);
            }
        }

        public double Height
        {
            get { return _height; }
            set
            {
                _height = value;
                OnChange(() => Height);
            }
        }

        public double Thickness
        {
            get { return _thickness; }
            set
            {
                _thickness = value;
                OnChange(() => Thickness);
            }
        }

        public double SegmentCount
        {
            get { return _segmentCount; }
            set
            {
                _segmentCount = value;
                OnChange(() => SegmentCount);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// A control name without a matching case leaves Status and Image untouched.
        /// </summary>
        public override void OnFocusChanged([NotNull] string focusedControl)
        {
            switch (focusedControl)
            {
                case "Name":
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(FOUNDATION_WALL);
                    break;
                case "Length":
                    Status = RS.PROJCALCFORMULA_UI_FW_LENGTH;
                    Image = GetImageString(FOUNDATION_WALL_LENGTH);
                    break;
                case "Height":
                    Status = RS.PROJCALCFORMULA_UI_FW_HEIGHT;
                    Image = GetImageString(FOUNDATION_WALL_HEIGHT);
                    break;
                case "Thickness":
                    Status = RS.PROJCALCFORMULA_UI_FW_THICK;
                    Image = GetImageString(FOUNDATION_WALL_THICKNESS);
                    break;
                case "SegmentCount":
                    Status = RS.PROJCALCFORMULA_UI_FW_COUNT;
                    Image = GetImageString(FOUNDATION_WALL);
                    break;
                
            }
        }

        /// <summary>
        /// Validates the values of the formula
        /// </summary>
        /// <returns>A collection of all the problems with the current formula</returns>
        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // A count that compares equal to zero yields the shared zero-quantity message. The
            // check runs only when the result is enumerated, so it reads SegmentCount at that
            // time.
            if (SysMath.CompareDoubles(SegmentCount, 0) == 0)
            {
                yield return RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }
        }

        /// <summary>
        /// Loads the values from the formula to the controller
        /// </summary>
        private void LoadFormulaValues()
        {
            // Lengths are scaled before KeepInRange, so a stored Height of 2 reaches the range
            // step as 3048.
            Length = (_formula.Length * 1524).KeepInRange(FormulaFWProperties.MinLengthProperty, FormulaFWProperties.MaxLengthProperty);
            Height = (_formula.Height * 1524).KeepInRange(FormulaFWProperties.MinHeightProperty, FormulaFWProperties.MaxHeightProperty);
            Thickness = (_formula.Thick * 1524).KeepInRange(FormulaFWProperties.MinThicknessProperty, FormulaFWProperties.MaxThicknessProperty);
            // The count is bounded without scaling, matching the unscaled write in
            // SaveFormulaValues.
            SegmentCount = _formula.Count.KeepInRange(FormulaFWProperties.MinSegmentCountProperty, FormulaFWProperties.MaxSegmentCountProperty);

            // Set last so the view opens on the default picture.
            Image = GetImageString(FOUNDATION_WALL);
        }

        /// <summary>
        /// Save the values from the controller to the formula
        /// </summary>
        
        protected override void SaveFormulaValues()
        {
            // Dividing by 1524 undoes the load scaling; SegmentCount is written back as it is.
            _formula.Length = Length / 1524;
            _formula.Height = Height / 1524;
            _formula.Thick = Thickness / 1524;
            _formula.Count = SegmentCount;
        }
        #endregion
    }
}
