/*
 * Edits the five dimensions of a bay-window room shape through a DimCalculateBayWin calculator.
 * Stored values are multiplied into display units at construction and reported through
 * COLPropertyChanged when set. ValidateValues divides them back, rejects a front wall longer than
 * the open wall, and recalculates. CheckForZero warns about zero entries, and SaveOffVars leaves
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
    public class BayWinControlModel : BaseDimControlModel
    {
        /// <summary>
        /// Holds the stored dimensions in default units; the display properties are scaled copies,
        /// so nothing reaches this object until ValidateValues runs.
        /// </summary>
        private DimCalculateBayWin _bayData;
        //code to connect screen to data
        public Action<string> COLPropertyChanged;

        /// <summary>
        /// The calculator must exist before InitUI reads from it.
        /// </summary>
        public BayWinControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(estData.Info.IsMetric)
        {
            // set data
            _bayData = new DimCalculateBayWin(estData, grpID, subroomNum, insertMode);
            InitUI();
        }

        private void InitUI()
        {
            _bayData.CalculateVars();
            setSpinnerValue();
        }

        /// <summary>
        /// Converts stored values to display values by multiplying. For example, with a factor of
        /// 12 a stored front wall of 10 shows as 120, and ValidateValues divides it back to 10.
        /// </summary>
        private void setSpinnerValue()
        {
            double unitMultiplier = SketchUnitsInDefaultUnit;

            // set controls
            FrontWall = _bayData.FrontWallLen * unitMultiplier;
            // The screen's open wall maps to the calculator's back wall, and the open wall height
            // maps to the room height; ValidateValues must write back with the same pairing.
            OpenWall = _bayData.BackWallLen * unitMultiplier;
            DistanceApart = _bayData.SpaceBetWalls * unitMultiplier;
            FrontWallHeight = _bayData.FrontWallHeight * unitMultiplier;
            OpenWallHeight = _bayData.RoomHeight * unitMultiplier;
        }

        private double _frontWall;
        public double FrontWall
        {
            get { return _frontWall; }
            set
            {
                _frontWall = value;
                OnChange("FrontWall");
            }
        }

        private double _openWall;
        public double OpenWall
        {
            get { return _openWall; }
            set
            {
                _openWall = value;
                OnChange("OpenWall");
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

        private double _frontWallHeight;
        public double FrontWallHeight
        {
            get { return _frontWallHeight; }
            set
            {
                _frontWallHeight = value;
                OnChange("FrontWallHeight");
            }
        }

        private double _openWallHeight;
        public double OpenWallHeight
        {
            get { return _openWallHeight; }
            set
            {
                _openWallHeight = value;
                OnChange("OpenWallHeight");
            }
        }

        /// <summary>
        /// No code check is made here; when a callback is given, it is always told to continue.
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
            // save off values
            _bayData.FrontWallLen = FrontWall / SketchUnitsInDefaultUnit;
            _bayData.BackWallLen = OpenWall / SketchUnitsInDefaultUnit;
            _bayData.SpaceBetWalls = DistanceApart / SketchUnitsInDefaultUnit;
            _bayData.FrontWallHeight = FrontWallHeight / SketchUnitsInDefaultUnit;
            _bayData.RoomHeight = OpenWallHeight / SketchUnitsInDefaultUnit;

            // Equal lengths pass, and only a strictly longer front wall is rejected (e.g. front 12
            // against open 10). All five values are already stored by this point, and
            // CalculateVars is not rerun when the entry is rejected.
            if (_bayData.FrontWallLen > _bayData.BackWallLen)
            {
                //Show message, "'Front Wall' must be smaller than 'Open Wall' to create a true trapezoid."
                string msg = RS.DIM_UI_VAL_LESS_THAN_FRONT_WALL;
                // Closing the message returns focus to the screen, and HandleValidate is not
                // called on this path.
                if (ShowMessage != null) ShowMessage(false, msg, (result, MessageBoxModel) => SetFocus());
                return;
            }

            // Derived values are refreshed only after the check passes, and only then is the
            // caller told to go on.
            _bayData.CalculateVars();
            if (HandleValidate != null)
            {
                HandleValidate(true);
            }
        }

        /// <summary>
        /// Tests the display values and gathers one line per zero field, so all zeros share one
        /// prompt. For example, a zero front wall and a zero open wall height give two lines plus
        /// the continue question. A Yes answer passes true and any other answer passes false; with
        /// no zeros, true is passed at once.
        /// </summary>
        public override void CheckForZero(Action<bool> HandleZero)
        {
            string msg = "";
            if (SysMath.CompareDoubles(FrontWall, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_FRONT_WALL + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(OpenWall, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_OPEN_WALL + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(DistanceApart, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_DIST_APART + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(FrontWallHeight, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_FRONT_WALL_HT + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(OpenWallHeight, 0d) == 0)
            {
                msg += "\n" + RS.DIM_UI_OPEN_WALL_HT + RS.DIM_UI_VER_ZERO_VAL;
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
            _bayData.SaveVars();
        }

        public override string GetShapeInfoText()
        {
            return _bayData.FormulaInfo;
        }

        public override string GetShapeTitle()
        {
            return _bayData.InfoWindowTitle;
        }

        private void OnChange(String propName)
        {
            if (COLPropertyChanged != null)
                COLPropertyChanged(propName);
        }
    }

}
