/*
 * Edits a triangular ceiling as three wall lengths and a height, mirrored from a DimCalculateTri
 * object. Display values are the stored sketch-unit values multiplied by SketchUnitsInDefaultUnit,
 * and they are divided by it on the way back. The constructor computes the values and fills the
 * properties, and each setter raises COLPropertyChanged. ValidateValues accepts the walls only if
 * they can form a triangle, and it recalculates before reporting success. CheckForZero warns about
 * zero fields, and SaveOffVars persists the data.
 */
using System;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model.Dim
{
    /// <summary>
    /// Triangle ceiling object with its own attributes and functions
    /// </summary>
    public class TriDimControlModel : BaseDimControlModel
    {
        #region  MvvmLight Related

        /// <summary>
        /// Notifies the view something needs to be updated.
        /// </summary>
        public Action<string> COLPropertyChanged;

        /// <summary>
        /// Holds the authoritative values in sketch units. The four properties are display-unit
        /// copies of Longest, Middle, Shortest and Height.
        /// </summary>
        private DimCalculateTri _triData;

        //Longest - Wall
        private double _longestWall;
        //Long - Wall
        private double _longWall;
        //Short - Wall
        private double _shortWall;
        //Ceiling - Height
        private double _ceilingHeight;

        public double LongestWall
        {
            get { return _longestWall; }
            set { _longestWall = value; OnChange("LongestWall"); }
        }

        public double LongWall
        {
            get { return _longWall; }
            set { _longWall = value; OnChange("LongWall"); }
        }

        public double ShortWall
        {
            get { return _shortWall; }
            set { _shortWall = value; OnChange("ShortWall"); }
        }

        public double CeilingHeight
        {
            get { return _ceilingHeight; }
            set { _ceilingHeight = value; OnChange("CeilingHeight"); }
        }

        #endregion

        public TriDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(estData.Info.IsMetric)
        {
            _triData = new DimCalculateTri(estData, grpID, subroomNum, insertMode);
            InitUI();
        }

        private void InitUI()
        {
            // Computed before setSpinnerValue, so that the fields open showing the derived values.
            _triData.CalculateVars();
            setSpinnerValue();
        }

        private void setSpinnerValue()
        {
            // Each assignment raises COLPropertyChanged through its setter, so the view is
            // notified once for each of the four fields.
            LongestWall = _triData.Longest * SketchUnitsInDefaultUnit;
            LongWall = _triData.Middle * SketchUnitsInDefaultUnit;
            ShortWall = _triData.Shortest * SketchUnitsInDefaultUnit;
            CeilingHeight = _triData.Height * SketchUnitsInDefaultUnit;
        }

        /// <summary>
        /// There is no code check for this shape, so continuation is granted at once.
        /// </summary>
        public override void CheckForCode(Action<bool> HandleCode)
        {
            if (HandleCode != null)
                HandleCode(true);
        }

        public override void ValidateValues(Action<bool> HandleValidate)
        {
            // The values are written back before the triangle test. On failure, _triData still
            // keeps the rejected values, but they are not recalculated.
            _triData.Longest = LongestWall / SketchUnitsInDefaultUnit;
            _triData.Middle = LongWall / SketchUnitsInDefaultUnit;
            _triData.Shortest = ShortWall / SketchUnitsInDefaultUnit;
            _triData.Height = CeilingHeight / SketchUnitsInDefaultUnit;

            //Triangle Check
            double a = _triData.Longest;
            double b = _triData.Middle;
            double c = _triData.Shortest;
            // Uses the semiperimeter form of the triangle inequality. S − a > 0 holds exactly when
            // b + c > a. For walls 3, 4 and 5, S is 6 and the differences are 3, 2 and 1, so they
            // pass. For 3, 2 and 1, S is 3 and S − a is 0, so the flat triangle is rejected. The
            // walls are not required to be in size order, and the height is not tested.
            double S = (a + b + c) / 2;
            double ma = S - a;
            double mb = S - b;
            double mc = S - c;

            if (S > 0 && ma > 0 && mb > 0 && mc > 0)
            {
                _triData.CalculateVars();
            }
            else
            {
                //cannot be a (Triangle / Triangular)
                string ErrorMsg = RS.DIM_UI_NOT_TRIANGLE;
                // Unlike the tray model, nothing is corrected here. The user is only told and sent
                // back to a field, and HandleValidate is not called.
                if (ShowMessage != null)
                    ShowMessage(false, ErrorMsg, (result, messageBox) => SetFocus());
                return;
            }

            if (HandleValidate != null)
                HandleValidate(true);
        }

        /// <summary>
        /// Zero values are reported together in one message. The caller continues only when the
        /// user answers Yes, or at once when no field is zero.
        /// </summary>
        public override void CheckForZero(Action<bool> HandleZero)
        {
            // Zero fields are gathered one per line, so an empty result means every field is
            // non-zero.
            string ErrorMsg = "";

            if (SysMath.CompareDoubles(LongestWall, 0) == 0)
                ErrorMsg = ErrorMsg + "\n" + RS.DIM_UI_LONGEST_WALL + RS.DIM_UI_VER_ZERO_VAL;
            if (SysMath.CompareDoubles(LongWall, 0) == 0)
                ErrorMsg = ErrorMsg + "\n" + RS.DIM_UI_LONG_WALL + RS.DIM_UI_VER_ZERO_VAL;
            if (SysMath.CompareDoubles(ShortWall, 0) == 0)
                ErrorMsg = ErrorMsg + "\n" + RS.DIM_UI_SHORT_WALL + RS.DIM_UI_VER_ZERO_VAL;
            if (SysMath.CompareDoubles(CeilingHeight, 0) == 0)
                ErrorMsg = ErrorMsg + "\n" + RS.DIM_UI_CEILING_HEIGHT + RS.DIM_UI_VER_ZERO_VAL;

            if (ErrorMsg.Length > 0)
            {
                ErrorMsg = ErrorMsg + "\n\n" + RS.DIM_UI_CONTINUE;
                if (ShowMessage != null)
                    ShowMessage(true, ErrorMsg, (result, messageBox) => HandleZero(result == Result.Yes));
            }
            else
            {
                if (HandleZero != null)
                    HandleZero(true);
            }
        }

        public override void SaveOffVars()
        {
            // Persists _triData as it stands, normally after ValidateValues has recalculated it.
            _triData.SaveVars();
        }

        public override string GetShapeInfoText()
        {
            return _triData.FormulaInfo;
        }

        public override string GetShapeTitle()
        {
            return _triData.InfoWindowTitle;
        }

        /// <summary>
        /// The local copy of COLPropertyChanged guards against the handler being removed between
        /// the null test and the call.
        /// </summary>
        private void OnChange(string propName)
        {
            // Notify any observers that something has changed.
            Action<string> handler = COLPropertyChanged;
            if (handler != null)
                handler(propName);
        }
    }
}
