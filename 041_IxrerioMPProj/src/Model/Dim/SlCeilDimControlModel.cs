/*
 * Lets a user edit four dimensions of a DimCalculateSloped calculator: the tall and short wall
 * heights and the lengths of the sloping and non-sloping walls. Values are copied from the
 * calculator after CalculateVars, scaled into display units, and each setter raises
 * COLPropertyChanged. ValidateValues scales them back and enforces a single rule, that the short
 * wall is strictly lower than the tall wall. It recalculates and reports success only if that rule
 * holds. SaveOffVars saves the calculator's current state, so edited values reach it only through
 * ValidateValues.
 */
using System;
using Core.MP.Model;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EstimateData;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model.Dim
{
    public class SlCeilDimControlModel : BaseDimControlModel
    {
        public Action<string> COLPropertyChanged;
        /// <summary>
        /// Holds the sketch-unit values; the four double fields are display-unit copies of them.
        /// </summary>
        DimCalculateSloped _sData;
        double _tallWallHeight;
        double _slopingWallLength;
        double _nonSlopingWallLength;
        double _shortWallHeight;

        public double TallWallHeight
        {
            get { return _tallWallHeight; }
            set { _tallWallHeight = value; OnChange("TallWallHeight"); }
        }

        public double SlopingWallLength
        {
            get { return _slopingWallLength; }
            set { _slopingWallLength = value; OnChange("SlopingWallLength"); }
        }

        public double NonSlopingWallLength
        {
            get { return _nonSlopingWallLength; }
            set { _nonSlopingWallLength = value; OnChange("NonSlopingWallLength"); }
        }

        public double ShortWallHeight
        {
            get { return _shortWallHeight; }
            set { _shortWallHeight = value; OnChange("ShortWallHeight"); }
        }

        public SlCeilDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(estData.Info.IsMetric)
        {
            // The calculator must exist before InitUI reads it. Notifications raised during
            // construction have no subscriber.
            _sData = new DimCalculateSloped(estData, grpID, subroomNum, insertMode);
            InitUI();
        }

        void InitUI()
        {
            // Computes the calculator's values before setSpinnerValue copies them.
            _sData.CalculateVars();
            setSpinnerValue();
        }

        void setSpinnerValue()
        {
            // Display value equals stored value times SketchUnitsInDefaultUnit. A stored 8 with a
            // factor of 12 shows as 96.
            TallWallHeight = _sData.HighWallHeight * SketchUnitsInDefaultUnit;
            SlopingWallLength = _sData.SlopeWallLen * SketchUnitsInDefaultUnit;
            NonSlopingWallLength = _sData.ConstWallLen * SketchUnitsInDefaultUnit;
            ShortWallHeight = _sData.LowWallHeight * SketchUnitsInDefaultUnit;
        }

        /// <summary>
        /// No code check is needed for this shape, so a non-null callback always gets true.
        /// </summary>
        public override void CheckForCode(Action<bool> HandleCode)
        {
            if (HandleCode != null)
                HandleCode(true);
        }

        public override void ValidateValues(Action<bool> HandleValidate)
        {
            // validate value of Tall Height is greater than Short Height
                _sData.HighWallHeight = TallWallHeight / SketchUnitsInDefaultUnit;
                // Like the HighWallHeight line above, each value is divided back into sketch units
                // before the check. The calculator keeps the edits even when the check fails.
                _sData.SlopeWallLen = SlopingWallLength / SketchUnitsInDefaultUnit;
                _sData.ConstWallLen = NonSlopingWallLength / SketchUnitsInDefaultUnit;
                _sData.LowWallHeight = ShortWallHeight / SketchUnitsInDefaultUnit;

                // The >= 0 test rejects equal heights too: a 96 short wall against a 96 tall wall
                // fails here, although the peak model accepts that case.
                if (_sData.LowWallHeight.CompareDoubles(_sData.HighWallHeight) >= 0)
                {
                    string err = RS.DIM_UI_SHORT_WALL_ERROR;
                    if (ShowMessage != null)
                        ShowMessage(false, err,
                                    delegate(Result result, MessageBoxModel MessageBoxModel)
                                    {
                                        // Focus is moved through the base class's SetFocus rather
                                        // than through a field-specific action.
                                        SetFocus();
                                });
                    // Returning here skips CalculateVars and HandleValidate, so the caller gets no
                    // callback.
                    return;
                }

                _sData.CalculateVars();

            if (HandleValidate != null)
                HandleValidate(true);
        }

        /// <summary>
        /// Adds one line per field that compares equal to 0 and then asks whether to continue; only
        /// a Yes answer passes true. When no field is zero, HandleZero gets true without any
        /// message.
        /// </summary>
        public override void CheckForZero(Action<bool> HandleZero)
        {
            string err = "";
            if (TallWallHeight.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_TALL_WALL_HEIGHT + RS.DIM_UI_VER_ZERO_VAL;
            if (SlopingWallLength.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_SLOPING + RS.DIM_UI_VER_ZERO_VAL;
            if (NonSlopingWallLength.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_NON_SLOPING + RS.DIM_UI_VER_ZERO_VAL;
            if (ShortWallHeight.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_SHORT_WALL_ERROR + RS.DIM_UI_VER_ZERO_VAL;
            if (err.Length > 0)
            {
                err = err + "\n\n" + RS.DIM_UI_CONTINUE;
                if (ShowMessage != null)
                    ShowMessage(true, err,
                                delegate(Result result, MessageBoxModel MessageBoxModel)
                                {
                                    HandleZero(Result.Yes == result);
                                });
            }
            else
            {
                if (HandleZero != null)
                    HandleZero(true);
            }
        }

        /// <summary>
        /// Persists the calculator's current values, not the properties.
        /// </summary>
        public override void SaveOffVars()
        {
            _sData.SaveVars();
        }

        public override string GetShapeInfoText()
        {
            return _sData.FormulaInfo;
        }

        public override string GetShapeTitle()
        {
            return _sData.InfoWindowTitle;
        }

        /// <summary>
        /// Passes the key to COLPropertyChanged when a subscriber is set.
        /// </summary>
        void OnChange(string propName)
        {
            if (COLPropertyChanged != null)
                COLPropertyChanged(propName);
        }
    }
}
