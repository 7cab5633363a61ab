/*
 * Edits the height, length and width of a box room shape through a DimCalculateBox calculator.
 * Stored values are multiplied into display units at construction and reported through
 * COLPropertyChanged on each set. ValidateValues divides them back into stored units and keeps the
 * length no shorter than the width. CheckForZero warns about zero entries, and SaveOffVars leaves
 * saving to the calculator.
 */
using System;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Core.MP.Model;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model.Dim
{
    public class BoxDimControlModel : BaseDimControlModel
    {
        private DimCalculateBox _boxData;
        /// <summary>
        /// Receives the property name on every set, even when the value is unchanged.
        /// </summary>
        public Action<String> COLPropertyChanged;
        //code to connect screen to data
        public Action<Boolean> CloseForm;

        /// <summary>
        /// The calculator must exist before InitUI reads from it.
        /// </summary>
        public BoxDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(estData.Info.IsMetric)
        {
            // set data
            _boxData = new DimCalculateBox(estData, grpID, subroomNum, insertMode);
            InitUI();
        }

        private void InitUI()
        {
            _boxData.CalculateVars();
            setSpinnerValue();
        }

        /// <summary>
        /// Multiplies stored values by the display factor, which is the inverse of the division in
        /// ValidateValues.
        /// </summary>
        private void setSpinnerValue()
        {
            double unitMultiplier = SketchUnitsInDefaultUnit;

            // set controls
            RoomHeight = _boxData.RoomHeight * unitMultiplier;
            RoomLength = _boxData.RoomLength * unitMultiplier;
            RoomWidth = _boxData.RoomWidth * unitMultiplier;
        }

        private double _roomHeight;
        public double RoomHeight
        {
            get { return _roomHeight; }
            set
            {
                _roomHeight = value;
                OnChange("RoomHeight");
            }
        }

        private double _roomLength;
        public double RoomLength
        {
            get { return _roomLength; }
            set
            {
                _roomLength = value;
                OnChange("RoomLength");
            }
        }

        private double _roomWidth;
        public double RoomWidth
        {
            get { return _roomWidth; }
            set
            {
                _roomWidth = value;
                OnChange("RoomWidth");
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
        /// Height is always copied back, but length and width are copied only when the calculator
        /// value and the screen value differ.
        /// </summary>
        public override void ValidateValues(Action<bool> HandleValidate)
        {
            _boxData.RoomHeight = RoomHeight / SketchUnitsInDefaultUnit;
            if (SysMath.CompareDoubles(_boxData.RoomLength, RoomLength) != 0)
            {
                _boxData.RoomLength = RoomLength / SketchUnitsInDefaultUnit;
            }
            if (SysMath.CompareDoubles(_boxData.RoomWidth, RoomWidth) != 0)
            {
                _boxData.RoomWidth = RoomWidth / SketchUnitsInDefaultUnit;
            }
            // The length must not be shorter than the width. For example, length 8 and width 12
            // are swapped to length 12 and width 8, and the screen is updated to match; equal
            // values are left as they are.
            if (SysMath.CompareDoubles(_boxData.RoomLength, _boxData.RoomWidth) < 0) //length must be greater than width
            {
                double temp = _boxData.RoomLength;
                _boxData.RoomLength = _boxData.RoomWidth;
                _boxData.RoomWidth = temp;
                // The swapped stored values are copied back with the display factor, as in
                // setSpinnerValue.
                RoomLength = _boxData.RoomLength * SketchUnitsInDefaultUnit;
                RoomWidth = _boxData.RoomWidth * SketchUnitsInDefaultUnit;
            }
            // No entry is rejected here, so after recalculating, the callback is always given
            // true.
            _boxData.CalculateVars();
            if (HandleValidate != null)
            {
                HandleValidate(true);
            }
        }

        /// <summary>
        /// Checks the display values and gathers one line per zero field into a single prompt. A
        /// Yes answer becomes true and any other answer false; with no zeros, the callback gets
        /// true directly.
        /// </summary>
        public override void CheckForZero(Action<bool> HandleZero)
        {
            string msg = "";
            if (SysMath.CompareDoubles(RoomHeight, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_ENTERED_HEIGHT_0;
            }
            if (SysMath.CompareDoubles(RoomLength, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_ENTERED_LENGTH_0;
            }
            if (SysMath.CompareDoubles(RoomWidth, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_ENTERED_WIDTH_0;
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
        /// Persistence is handled by the calculator.
        /// </summary>
        public override void SaveOffVars()
        {
            _boxData.SaveVars();
        }

        public override string GetShapeInfoText()
        {
            return _boxData.FormulaInfo;
        }

        public override string GetShapeTitle()
        {
            return _boxData.InfoWindowTitle;
        }

        private void OnChange(String propName)
        {
            if (COLPropertyChanged != null)
                COLPropertyChanged(propName);
        }
    }

}
