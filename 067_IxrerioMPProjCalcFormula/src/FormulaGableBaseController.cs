/*
 * Shared base for gable roof formula controllers over any FormulaGRFBase type. It holds a main
 * roof plus two optional tie-in roofs, each tie-in guarded by a checkbox flag, and leaves all
 * bounds and the WithWaste choice to subclasses through abstract properties. Unchecking a tie-in
 * resets its values to those minimum bounds, and unchecking the first tie-in also unchecks the
 * second. SaveFormulaValues divides lengths by 1524 and writes zeros for unchecked tie-ins, while
 * the text of ValidateFormula's width messages depends on WithWaste.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

using Core.Sys;

using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
    public abstract class FormulaGableBaseController<TFormula> : FormulaBusinessController<TFormula> where TFormula : FormulaGRFBase
    {
        #region Fields
        /// <summary>
        /// Backing fields for the main roof and the two tie-ins; their lengths and widths are the
        /// scaled numbers that SaveFormulaValues divides by 1524.
        /// </summary>
        private double _anticipatedWastePercentage;
        private double _bundlesPerSquare;
        private double _mainRoofLength;
        private double _mainRoofRafterLength;
        private double _mainRoofSecondRafterLength;

        /// <summary>
        /// Second tie-in values reach the formula only while _secondTieInChecked is true.
        /// </summary>
        private bool _secondTieInChecked;
        private double _secondTieInRoofLength;
        private double _secondTieInRoofRafterLength;
        private double _secondTieInRoofWidth;

        private bool _tieInChecked;
        private double _tieInRoofLength;
        private double _tieInRoofRafterLength;
        private double _tieInRoofWidth;

        /// <summary>
        /// Protected picture names for subclasses; this class itself uses none of them.
        /// </summary>
        protected const string GABLE = "Gable.png";
        protected const string GABLE_FAR_RAFTER_LENGTH = "GableFarRafterLength.png";
        protected const string GABLE_NEAR_RAFTER_LENGTH = "GableNearRafterLength.png";
        protected const string GABLE_ROOF_LENGTH = "GableRoofLength.png";
        protected const string GABLE_ROOF_RISE = "GableRoofRise.png";
        protected const string GABLE_ROOF_WIDTH = "GableRoofWidth.png";
        protected const string GABLE_TIE_IN_LENGTH = "GableTieInLength.png";
        protected const string GABLE_TIE_IN_RAFTER_LENGTH = "GableTieInRafterLength.png";
        protected const string GABLE_TIE_IN_RISE = "GableTieInRise.png";
        protected const string GABLE_TIE_IN_WIDTH = "GableTieInWidth.png";

        #endregion

        #region Constructor
        /// <summary>
        /// Constructs a new controller.
        /// </summary>
        /// <param name="formula">The formula to manage</param>
        protected FormulaGableBaseController([NotNull] TFormula formula)
            : base(formula)
        {

        }
        #endregion
        #region Properties
        public double AnticipatedWastePercentage
        {
            get { return _anticipatedWastePercentage; }
            set
            {
                _anticipatedWastePercentage = value;
                OnChange(() => AnticipatedWastePercentage);
            }
        }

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
        /// Constant 254 exposed to callers; nothing in this class reads it.
        /// </summary>
        public double Increment
        {
            get { return 254; }
        }

        /// <summary>
        /// Bounds are supplied by each subclass. MinRoofLength, MinRafterLength and MinRoofWidth
        /// also serve as the reset values when a tie-in is unchecked.
        /// </summary>
        public abstract double MaxAnticipatedWaste { get; }

        public abstract double MinAnticipatedWaste { get; }

        public abstract double MaxBundlesPerSquare { get; }

        public abstract double MinBundlesPerSquare { get; }

        public double MainRoofLength
        {
            get { return _mainRoofLength; }
            set
            {
                _mainRoofLength = value;
                OnChange(() => MainRoofLength);
            }
        }

        public double MainRoofRafterLength
        {
            get { return _mainRoofRafterLength; }
            set
            {
                _mainRoofRafterLength = value;
                OnChange(() => MainRoofRafterLength);
            }
        }

        public double MainRoofSecondRafterLength
        {
            get { return _mainRoofSecondRafterLength; }
            set
            {
                _mainRoofSecondRafterLength = value;
                OnChange(() => MainRoofSecondRafterLength);
            }
        }

        public abstract double MaxMainRafterLength { get; }

        public abstract double MinMainRafterLength { get; }

        public abstract double MaxRafterLength { get; }

        public abstract double MinRafterLength { get; }

        public abstract double MaxRoofLength { get; }

        public abstract double MinRoofLength { get; }

        public abstract double MaxRoofWidth { get; }

        public abstract double MinRoofWidth { get; }

        /// <summary>
        /// Checking only sets the flag. Unchecking also resets the three second tie-in values to
        /// the subclass minimums, each raising its own OnChange before this property's OnChange.
        /// </summary>
        public bool SecondTieInChecked
        {
            get { return _secondTieInChecked; }
            set
            {
                _secondTieInChecked = value;
                
                //if unchecking reset to min
                if(!value)
                {
                    SecondTieInRoofLength = MinRoofLength;
                    SecondTieInRoofRafterLength = MinRafterLength;
                    SecondTieInRoofWidth = MinRoofWidth;
                }

                OnChange(() => SecondTieInChecked);
            }
        }

        public double SecondTieInRoofLength
        {
            get { return _secondTieInRoofLength; }
            set
            {
                _secondTieInRoofLength = value;
                OnChange(() => SecondTieInRoofLength);
            }
        }

        public double SecondTieInRoofRafterLength
        {
            get { return _secondTieInRoofRafterLength; }
            set
            {
                _secondTieInRoofRafterLength = value;
                OnChange(() => SecondTieInRoofRafterLength);
            }
        }

        public double SecondTieInRoofWidth
        {
            get { return _secondTieInRoofWidth; }
            set
            {
                _secondTieInRoofWidth = value;
                OnChange(() => SecondTieInRoofWidth);
            }
        }

        /// <summary>
        /// Unchecking first clears SecondTieInChecked, which resets the second tie-in, and then
        /// resets this tie-in to the minimums, so turning off the first tie-in turns off both.
        /// Checking leaves the values as they were.
        /// </summary>
        public bool TieInChecked
        {
            get { return _tieInChecked; }
            set
            {
                _tieInChecked = value;
                
                //if unchecking reset to min
                if(!value)
                {
                    // Done before this tie-in's own resets, so unchecking the first tie-in cannot
                    // leave the second one checked.
                    SecondTieInChecked = false;
                    TieInRoofLength = MinRoofLength;
                    TieInRoofRafterLength = MinRafterLength;
                    TieInRoofWidth = MinRoofWidth;
                }

                OnChange(() => TieInChecked);
            }
        }

        public double TieInRoofLength
        {
            get { return _tieInRoofLength; }
            set
            {
                _tieInRoofLength = value;
                OnChange(() => TieInRoofLength);
            }
        }

        public double TieInRoofRafterLength
        {
            get { return _tieInRoofRafterLength; }
            set
            {
                _tieInRoofRafterLength = value;
                OnChange(() => TieInRoofRafterLength);
            }
        }

        public double TieInRoofWidth
        {
            get { return _tieInRoofWidth; }
            set
            {
                _tieInRoofWidth = value;
                OnChange(() => TieInRoofWidth);
            }
        }

        /// <summary>
        /// Chooses which message set ValidateFormula uses for the tie-in width checks.
        /// </summary>
        public abstract bool WithWaste{get;}

        #endregion

        #region Methods
        
        /// <summary>
        /// The first tie-in maps to the Roof2 fields and IsRoof1TieIn, and the second to Roof3 and
        /// IsRoof2TieIn. With TieInChecked true and TieInRoofLength 3048, Roof2Length becomes 2;
        /// with SecondTieInChecked false, every Roof3 value is 0 whatever the properties hold.
        /// </summary>
        protected override void SaveFormulaValues()
        {
            _formula.Roof1Length = MainRoofLength / 1524;

            _formula.Roof2Length = TieInChecked? TieInRoofLength / 1524 : 0;
            _formula.Roof2Width = TieInChecked ? TieInRoofWidth / 1524 : 0;
            _formula.Roof2RafterLength = TieInChecked ? TieInRoofRafterLength / 1524 : 0;

            _formula.Roof3Length = SecondTieInChecked ? SecondTieInRoofLength / 1524 : 0;
            _formula.Roof3Width = SecondTieInChecked ? SecondTieInRoofWidth / 1524 : 0;
            _formula.Roof3RafterLength = SecondTieInChecked ? SecondTieInRoofRafterLength / 1524 : 0;

            // Bundle is copied unscaled.
            _formula.Bundle = BundlesPerSquare;

            _formula.IsRoof1TieIn = TieInChecked;
            _formula.IsRoof2TieIn = SecondTieInChecked;
        }

        /// <summary>
        /// Validates the values of the formula
        /// </summary>
        /// <returns>A collection of all the problems with the current formula</returns>
        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // These checks run only when the result is enumerated, in this order. A
            // BundlesPerSquare equal to zero gives the zero-quantity message.
            if (SysMath.CompareDoubles(BundlesPerSquare, 0) == 0)
            {
                yield return RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }

            // The width checks read the tie-in widths whatever the checkbox flags say. A tie-in
            // width equal to the main roof length yields a message whose text depends on
            // WithWaste.
            if (SysMath.CompareDoubles(TieInRoofWidth, MainRoofLength) == 0)
            {
                yield return WithWaste
                  ? RS.PROJCALCFORMULA_UI_GRFW_ROOF2_ERROR
                  : RS.PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTHS;
            }

            if (SysMath.CompareDoubles(SecondTieInRoofWidth, MainRoofLength) == 0)
            {
                yield return WithWaste
                  ? RS.PROJCALCFORMULA_UI_GRFW_ROOF3_ERROR
                  : RS.PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTHS;
            }
        }
        #endregion
    }
}
