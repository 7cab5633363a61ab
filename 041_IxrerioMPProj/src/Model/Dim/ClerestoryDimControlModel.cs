/*
 * Edits the seven dimensions of a clerestory room shape through a DimCalculateCler calculator.
 * Stored values are multiplied into display units at construction and reported through
 * COLPropertyChanged when set. ValidateValues divides them back, then applies four height and
 * length rules in order. Each failing rule stops with a message and sends focus to the related
 * field through one of the SetFocus callbacks. Only values that pass all four rules are
 * recalculated and reported as valid.
 */
using System;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Core.MP.Model;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model.Dim
{
    public class ClerestoryDimControlModel : BaseDimControlModel
    {
        private DimCalculateCler _clerData;
        public Action<String> COLPropertyChanged;
        /// <summary>
        /// Each of these is called when the message for its validation rule is closed.
        /// </summary>
        public Action SetFocusHW;
        public Action SetFocusDistHighPoint;
        public Action SetFocusHighLowTrans;
        public Action SetFocusDistApart;

        /// <summary>
        /// Builds the calculator before InitUI loads the screen values from it; those loads raise
        /// no notifications because no callback can be attached yet.
        /// </summary>
        public ClerestoryDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(estData.Info.IsMetric)
        {
            // set data
            _clerData = new DimCalculateCler(estData, grpID, subroomNum, insertMode);
            InitUI();
        }

        private void InitUI()
        {
            _clerData.CalculateVars();
            setSpinnerValue();
        }

        /// <summary>
        /// Screen names differ from calculator names: DistanceApart maps to HWall2Peak,
        /// IrregularWall to PeakWallLen and DistanceToHighestPoint to PeakHeight. ValidateValues
        /// must write back with the same pairing.
        /// </summary>
        private void setSpinnerValue()
        {
            // set controls
            ConstantWall = _clerData.ConstWallLen * SketchUnitsInDefaultUnit;
            HighSupportWall = _clerData.HighWallHeight * SketchUnitsInDefaultUnit;
            DistanceApart = _clerData.HWall2Peak * SketchUnitsInDefaultUnit;
            IrregularWall = _clerData.PeakWallLen * SketchUnitsInDefaultUnit;
            LowSupportWall = _clerData.LowWallHeight * SketchUnitsInDefaultUnit;
            DistanceToHighestPoint = _clerData.PeakHeight * SketchUnitsInDefaultUnit;
            HighLowTransitionWall = _clerData.TransWallHeight * SketchUnitsInDefaultUnit;
        }

        private double _constantWall;
        public double ConstantWall
        {
            get { return _constantWall; }
            set
            {
                _constantWall = value;
                OnChange("ConstantWall");
            }
        }

        private double _highSupportWall;
        public double HighSupportWall
        {
            get { return _highSupportWall; }
            set
            {
                _highSupportWall = value;
                OnChange("HighSupportWall");
            }
        }

        private double _distanceApart;
        public double DistanceApart
        {
            get { return _distanceApart; }
            set
            {
                _distanceApart = value;
                OnChange("DistanceApart");
            }
        }

        private double _irregularWall;
        public double IrregularWall
        {
            get { return _irregularWall; }
            set
            {
                _irregularWall = value;
                OnChange("IrregularWall");
            }
        }

        private double _lowSupportWall;
        public double LowSupportWall
        {
            get { return _lowSupportWall; }
            set
            {
                _lowSupportWall = value;
                OnChange("LowSupportWall");
            }
        }

        private double _distanceToHighestPoint;
        public double DistanceToHighestPoint
        {
            get { return _distanceToHighestPoint; }
            set
            {
                _distanceToHighestPoint = value;
                OnChange("DistanceToHighestPoint");
            }
        }

        private double _highLowTransitionWall;
        public double HighLowTransitionWall
        {
            get { return _highLowTransitionWall; }
            set
            {
                _highLowTransitionWall = value;
                OnChange("HighLowTransitionWall");
            }
        }

        public override void CheckForCode(Action<bool> HandleCode)
        {
            if (HandleCode != null)
            {
                HandleCode(true);
            }
        }

        /// <summary>
        /// Writes all seven values to the calculator first, so a rejected entry still leaves them
        /// stored there, though CalculateVars is not rerun. The rules are then checked in order,
        /// and only the first failure is reported.
        /// </summary>
        public override void ValidateValues(Action<bool> HandleValidate)
        {
            // save off values
            _clerData.ConstWallLen = ConstantWall / SketchUnitsInDefaultUnit;
            _clerData.HighWallHeight = HighSupportWall / SketchUnitsInDefaultUnit;
            _clerData.HWall2Peak = DistanceApart / SketchUnitsInDefaultUnit;
            _clerData.PeakWallLen = IrregularWall / SketchUnitsInDefaultUnit;
            _clerData.LowWallHeight = LowSupportWall / SketchUnitsInDefaultUnit;
            _clerData.PeakHeight = DistanceToHighestPoint / SketchUnitsInDefaultUnit;
            _clerData.TransWallHeight = HighLowTransitionWall / SketchUnitsInDefaultUnit;

            // The low wall may equal the high wall but not exceed it: low 10 with high 8 fails,
            // while low 8 with high 8 passes.
            if (SysMath.CompareDoubles(_clerData.LowWallHeight, _clerData.HighWallHeight) == 1)
            {
                //Show message, "'Height of Low support wall...' can't be more than the 'height of high support wall'"
                string msg = RS.DIM_UI_CLERESTORY_HIGH_SUPPORT_WALL_ERROR;
                if (ShowMessage != null) ShowMessage(false, msg, (result, MessageBoxModel) => SetFocusHW());
                return;
            }
            // Here equality fails, because the peak must be strictly above the high wall: high 10
            // with peak 10 is rejected, while peak 14 passes.
            if (SysMath.CompareDoubles(_clerData.HighWallHeight, _clerData.PeakHeight) >= 0)
            {
                //Show message, "'Height of highest point...' should be more than the 'height of high support wall'"
                string msg = RS.DIM_UI_CLERESTORY_PEAK_ERROR;
                if (ShowMessage != null) ShowMessage(false, msg, (result, MessageBoxModel) => SetFocusDistHighPoint());
                return;
            }
            // The transition wall may not exceed the gap between the peak and the low wall. With
            // peak 14 and low 8 the gap is 6, so a transition of 6 passes and 7 fails.
            if (SysMath.CompareDoubles(_clerData.TransWallHeight, _clerData.PeakHeight - _clerData.LowWallHeight) == 1)
            {
                //Show message, "Transition height must be less than the distance between the topmost height of the room and the bottom of clerestory's low wall."
                string msg = RS.DIM_UI_CLERESTORY_TRANSITION_WALL_ERROR;
                if (ShowMessage != null) ShowMessage(false, msg, (result, MessageBoxModel) => SetFocusHighLowTrans());
                return;
            }
            // Distance apart must be strictly less than the irregular wall, so 4 against 4 fails
            // and 3 against 4 passes.
            if (SysMath.CompareDoubles(_clerData.HWall2Peak, _clerData.PeakWallLen) >= 0)
            {
                //Show message, "'Distance apart' must be smaller than 'Irregular wall length' to get a real trapezoid."
                string msg = RS.DIM_UI_CLERESTORY_DISTANCE_APART_ERROR;
                if (ShowMessage != null) ShowMessage(false, msg, (result, MessageBoxModel) => SetFocusDistApart());
                return;
            }

            // Reached only when all four rules pass; derived values are refreshed before the
            // caller is told to continue.
            _clerData.CalculateVars();
            if (HandleValidate != null)
            {
                HandleValidate(true);
            }
        }


        /// <summary>
        /// Gathers one line per zero display value, so several zeros share a single prompt. Yes
        /// passes true to HandleZero and any other answer passes false; with no zeros, true is
        /// passed at once.
        /// </summary>
        public override void CheckForZero(Action<bool> HandleZero)
        {
            string msg = "";
            if (SysMath.CompareDoubles(ConstantWall, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_CONST_WALL + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(HighSupportWall, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_HIGH_SUPP_WALL + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(DistanceApart, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_DIST_APART + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(IrregularWall, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_IRREGULAR_WALL + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(LowSupportWall, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_LOW_SUPP_WALL + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(DistanceToHighestPoint, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_DIST_TO_HIGH_PT + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(HighLowTransitionWall, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_HIGH_LOW_TRANS_WALL + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (msg.Length > 0)
            {
                msg += "\n\n" + RS.DIM_UI_CONTINUE;
                if (ShowMessage != null) ShowMessage(true, msg, (result, MessageBoxModel) => HandleZero(Result.Yes == result));
            }
            else if (HandleZero != null)
            {
                HandleZero(true);
            }
        }

        /// <summary>
        /// Saving is done by the calculator.
        /// </summary>
        public override void SaveOffVars()
        {
            _clerData.SaveVars();
        }

        public override string GetShapeInfoText()
        {
            return _clerData.FormulaInfo;
        }

        public override string GetShapeTitle()
        {
            return _clerData.InfoWindowTitle;
        }

        /// <summary>
        /// Silent when no callback is attached.
        /// </summary>
        private void OnChange(String propName)
        {
            if (COLPropertyChanged != null)
                COLPropertyChanged(propName);
        }
    }

}
