/*
 * Edits the diameter and ceiling height of a circular room shape through a DimCalculateCircle
 * calculator. Stored values are multiplied into display units at construction and divided back in
 * ValidateValues, which checks no relation between them before recalculating. CheckForZero warns
 * about zero entries, and SaveOffVars leaves saving to the calculator.
 */
using System;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Core.MP.Model;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model.Dim
{
    public class CircleDimControlModel : BaseDimControlModel
    {
        private DimCalculateCircle _circleData;
        public Action<String> COLPropertyChanged;

        /// <summary>
        /// Creates the calculator first, then loads the screen values from it.
        /// </summary>
        public CircleDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(estData.Info.IsMetric)
        {
            // set data
            _circleData = new DimCalculateCircle(estData, grpID, subroomNum, insertMode);
            InitUI();
        }

        private void InitUI()
        {
            _circleData.CalculateVars();
            setSpinnerValue();
        }

        /// <summary>
        /// Runs from the constructor, before any callback can be attached, so these loads raise no
        /// change notifications.
        /// </summary>
        private void setSpinnerValue()
        {
            // set controls
            RoomDiameter = _circleData.Diameter * SketchUnitsInDefaultUnit;
            CeilingHeight = _circleData.CeilingHeight * SketchUnitsInDefaultUnit;
        }

        private double _roomDiameter;
        public double RoomDiameter
        {
            get { return _roomDiameter; }
            set
            {
                _roomDiameter = value;
                OnChange("RoomDiameter");
            }
        }

        private double _ceilingHeight;
        public double CeilingHeight
        {
            get { return _ceilingHeight; }
            set
            {
                _ceilingHeight = value;
                OnChange("CeilingHeight");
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
        /// Both values are accepted as entered: the calculator is updated and recalculated, and the
        /// callback always gets true.
        /// </summary>
        public override void ValidateValues(Action<bool> HandleValidate)
        {
            _circleData.Diameter = RoomDiameter / SketchUnitsInDefaultUnit;
            _circleData.CeilingHeight = CeilingHeight / SketchUnitsInDefaultUnit;

            _circleData.CalculateVars();
            if (HandleValidate != null)
            {
                HandleValidate(true);
            }
        }

        /// <summary>
        /// Adds one line per zero field, then a continue question. For example, diameter 0 with
        /// height 8 gives a single line; Yes passes true to HandleZero and any other answer passes
        /// false.
        /// </summary>
        public override void CheckForZero(Action<bool> HandleZero)
        {
            string msg = "";
            if (SysMath.CompareDoubles(RoomDiameter, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_ROOM_DIAMETER + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(CeilingHeight, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_CEILING_HEIGHT + RS.DIM_UI_VER_ZERO_VAL;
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

        public override void SaveOffVars()
        {
            _circleData.SaveVars();
        }

        public override string GetShapeInfoText()
        {
            return _circleData.FormulaInfo;
        }

        public override string GetShapeTitle()
        {
            return _circleData.InfoWindowTitle;
        }

        /// <summary>
        /// Does nothing when no callback is attached.
        /// </summary>
        private void OnChange(String propName)
        {
            if (COLPropertyChanged != null)
                COLPropertyChanged(propName);
        }
    }

}
