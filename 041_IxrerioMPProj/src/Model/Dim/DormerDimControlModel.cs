/*
 * Backs the dormer dimension dialog by converting between a DimCalculateDormer calculator and
 * seven bindable properties shown in display units. The constructor builds the calculator, runs
 * CalculateVars and copies its results into the properties, multiplying lengths by
 * SketchUnitsInDefaultUnit. Each property set raises COLPropertyChanged through OnChange. Edits
 * stay in the properties until ValidateValues divides them back into the calculator, checks two
 * geometric limits and recalculates. ValidateValues therefore has to run before SaveOffVars for
 * edits to be saved. CheckForZero lists every zero field and lets the user choose whether to
 * continue.
 */
using System;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Core.MP.Model;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model.Dim
{
    public class DormerDimControlModel : BaseDimControlModel
    {
        #region Public Controls

        private double _dormerWidth;
        /// <summary>
        /// Setters here do not compare before raising, so assigning an unchanged value still
        /// notifies listeners.
        /// </summary>
        public double DormerWidth
        {
            set
            {
                _dormerWidth = value;
                OnChange("DormerWidth");
            }
            get
            {
                return _dormerWidth;
            }
        }
        private double _fasciaLength;
        public double FasciaLength
        {
            set
            {
                _fasciaLength = value;
                OnChange("FasciaLength");
            }
            get
            {
                return _fasciaLength;
            }
        }
        private int _numDormersDimensioned;
        public int NumDormersDimensioned
        {
            set
            {
                _numDormersDimensioned = value;
                OnChange("NumDormersDimensioned");
            }
            get
            {
                return _numDormersDimensioned;
            }
        }
        private double _dormerHeight;
        public double DormerHeight
        {
            set
            {
                _dormerHeight = value;
                OnChange("DormerHeight");
            }
            get
            {
                return _dormerHeight;
            }
        }
        private double _overhangWidth;
        public double OverhangWidth
        {
            set
            {
                _overhangWidth = value;
                OnChange("OverhangWidth");
            }
            get
            {
                return _overhangWidth;
            }
        }
        private double _rafterLength;
        public double RafterLength
        {
            set
            {
                _rafterLength = value;
                OnChange("RafterLength");
            }
            get
            {
                return _rafterLength;
            }
        }
        private double _ridgeLength;
        public double RidgeLength
        {
            set
            {
                _ridgeLength = value;
                OnChange("RidgeLength");
            }
            get
            {
                return _ridgeLength;
            }
        }
        /// <summary>
        /// Callers attach these. COLPropertyChanged receives a property name on each set, and the
        /// two focus actions are passed as the callbacks of the two validation messages in
        /// ValidateValues.
        /// </summary>
        public Action<string> COLPropertyChanged;
        public Action SetFocusRaftLen;
        public Action SetFocusFasciaLen;
        #endregion

        #region members
        private DimCalculateDormer _dormerData;
        #endregion

        #region construction
        /// <summary>
        /// The cast to ProjectDoc throws InvalidCastException when estData is another EstData type.
        /// IsMetric from that cast is handed to the base before any field here is set.
        /// </summary>
        public DormerDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(((ProjectDoc)estData).Info.IsMetric)
        {
            _dormerData = new DimCalculateDormer(estData, grpID, subroomNum, insertMode);
            InitUI();
        }

        /// <summary>
        /// Initialize Spinner and dropdown value
        /// </summary>
        private void InitUI()
        {
            _dormerData.CalculateVars();
            setSpinnerValue();
        }
        #endregion
        #region Private Fun
        private void setSpinnerValue()
        {
            // Calculator lengths are multiplied by SketchUnitsInDefaultUnit for display, and
            // ValidateValues divides by the same factor. With a factor of 2, a stored front length
            // of 5 shows as 10 and is written back as 5.
            DormerWidth = _dormerData.DrmrFrontLen * SketchUnitsInDefaultUnit;
            FasciaLength = _dormerData.SideFasciaLen * SketchUnitsInDefaultUnit;

            // NumDormers is text. If it does not parse as an int, TryParse leaves numDormers at 0,
            // which CheckForZero then reports.
            int numDormers;
            Int32.TryParse(_dormerData.NumDormers, out numDormers);
            NumDormersDimensioned = numDormers;
            DormerHeight = _dormerData.DrmrHeight * SketchUnitsInDefaultUnit;
            OverhangWidth = _dormerData.OverhangWid * SketchUnitsInDefaultUnit;
            RafterLength = _dormerData.RafterLen * SketchUnitsInDefaultUnit;
            RidgeLength = _dormerData.RidgeLen * SketchUnitsInDefaultUnit;
        }
        #endregion
        #region Override function
        /// <summary>
        /// No code check applies to dormers, so the callback is told to proceed at once.
        /// </summary>
        public override void CheckForCode(Action<bool> HandleCode)
        {
            if (HandleCode != null)
            {
                HandleCode(true);
            }
        }

        public override void ValidateValues(Action<bool> HandleValidate)
        {
            string msg; 
            // Values are written into the calculator before the checks. A failed check therefore
            // still leaves the edited values in _dormerData, though CalculateVars is not run for
            // them.
            _dormerData.DrmrFrontLen = DormerWidth / SketchUnitsInDefaultUnit;
            _dormerData.SideFasciaLen = FasciaLength / SketchUnitsInDefaultUnit;
            _dormerData.NumDormers = NumDormersDimensioned.ToString();
            _dormerData.DrmrHeight = DormerHeight / SketchUnitsInDefaultUnit;
            _dormerData.OverhangWid = OverhangWidth / SketchUnitsInDefaultUnit;
            _dormerData.RafterLen = RafterLength / SketchUnitsInDefaultUnit;
            _dormerData.RidgeLen = RidgeLength / SketchUnitsInDefaultUnit;

            // Rafter length minus overhang must be at least half the dormer front width. Example:
            // width 10, rafter 6 and overhang 2 give 4 against 5, so the rafter message shows and
            // validation stops.
            if (SysMath.CompareDoubles((_dormerData.RafterLen - _dormerData.OverhangWid), _dormerData.DrmrFrontLen / 2) < 0)
            {
                msg = RS.DIM_UI_RAFTER_LENGTH_;
                if (ShowMessage != null)
                {
                    ShowMessage(false, msg, delegate
                    {
                        SetFocusRaftLen();
                    });
                }
                // Returning here skips HandleValidate, so the caller's continuation does not run;
                // the message callback only calls SetFocusRaftLen.
                return;
            }
            else if (_dormerData.SideFasciaLen > _dormerData.RidgeLen)
            {
                // This block is reached when side fascia exceeds ridge length; equal values pass
                // because the test is strict. It runs only if the rafter test passed, so one call
                // shows at most one message.
                msg = RS.DIM_UI_FASCIA_LENGTH_MSG;
                if (ShowMessage != null)
                {
                    ShowMessage(false, msg, delegate
                    {
                        SetFocusFasciaLen();
                    });
                }
                return;
            }
            // Recalculation happens only after both checks pass, and before HandleValidate, so
            // anything the callback triggers reads the recalculated calculator.
            _dormerData.CalculateVars();

            if (HandleValidate != null)
            {
                HandleValidate(true);
            }
        }

        public override void CheckForZero(Action<bool> HandleZero)
        {
            var msg = "";

            // Each zero field appends a line that starts with a newline, so msg stays empty only
            // when every field is nonzero. The int dormer count is widened to double for the same
            // test.
            if (SysMath.CompareDoubles(DormerWidth, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_DORMER_WIDTH + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(FasciaLength, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_FASCIA_LENGTH + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(NumDormersDimensioned, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_NUM_DORMERS + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(DormerHeight, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_DORMER_HEIGHT + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(OverhangWidth, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_LOW_SUPP_WALL + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(RafterLength, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_RAFTER_LENGTH + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(RidgeLength, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_RIDGE_LENGTH + RS.DIM_UI_VER_ZERO_VAL;
            }

            // With at least one zero, the user is asked whether to continue, and HandleZero gets
            // true only for Yes. With none, HandleZero gets true directly.
            if (msg.Length > 0)
            {
                msg = msg + "\n\n" + RS.DIM_UI_CONTINUE;
                if (ShowMessage != null)
                {
                    ShowMessage(true, msg, delegate(Result result, MessageBoxModel MessageBoxModel)
                    {
                        HandleZero(result == Result.Yes);
                    });
                }
            }
            else
            {
                if (HandleZero != null)
                {
                    HandleZero(true);
                }
            }
        }

        /// <summary>
        /// Delegates saving to the calculator; no property values are read here.
        /// </summary>
        public override void  SaveOffVars()
        {
            _dormerData.SaveVars();
        }

        public override string GetShapeInfoText()
        {
            return _dormerData.FormulaInfo;
        }
        public override string GetShapeTitle()
        {
            return _dormerData.InfoWindowTitle;
        }
        #endregion
        #region Private Helper members
        /// <summary>
        /// Listeners are optional; with none attached, a property set only stores the value.
        /// </summary>
        private void OnChange(string propName)
        {
            if (COLPropertyChanged != null)
            {
                COLPropertyChanged(propName);
            }
        }
        #endregion
    }
}
